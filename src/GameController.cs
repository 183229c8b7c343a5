/*
 * Holds the player's input and movement flags as public fields that other components write and
 * read; for example, the joystick sets sideMove. It also drives the skill buttons. On each playing
 * tick it shows only the skill button whose index equals GameMatchManager's active character type
 * and counts down both cooldowns. It then sets the cooldown fill, the blocker and the button's
 * interactability for that one skill. Skill and action methods raise character events and advance
 * tutorial steps by selected level. Match events reset the flags: game over and win freeze control
 * behind controlBlocker, while reborn and new level clear movement and cooldowns.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class GameController : SpecialComponentBase
{
    private static GameController mInstance;
    public static GameController Instance
    {
        get
        {
            if (mInstance == null)
            {
                mInstance = FindObjectOfType<GameController>();
            }
            return mInstance;
        }
    }

    //[==================== PlayerInput ====================]
    public float sideMove;
    public bool isJumping;
    /// <summary>
    /// Jumps counted since the last reset; Jumping adds one only while it is below 2, and
    /// SwapControl zeroes it on game over and win.
    /// </summary>
    public int numberJump;
    public bool isGround;
    public bool isPushing;
    public bool isTouching;

    //[==================== Personal ====================]
    public bool isHang;
    public bool isCling;
    public bool isSwim;

    public bool isGravityNegative;
    /// <summary>
    /// Remaining seconds; SwapTinyType copies its current value into timeTinyCooldownMax, so it
    /// must already hold the full cooldown when that method runs.
    /// </summary>
    public float timeTinyCooldown;
    public float timeInvisibleCooldown;
    /// <summary>
    /// Copied from GameMatchManager.idCharacterTypeActive each playing tick; selects both the
    /// visible button and the case handled in the switch.
    /// </summary>
    public int idBtnSkill;
    public GameObject[] btnSkills;
    public Image imgSkillCooldown;
    public GameObject skillBlocker;
    /// <summary>
    /// Full cooldown captured when the skill is used, serving as the denominator of the fill ratio.
    /// </summary>
    private float timeTinyCooldownMax;
    private float timeInvisibleCooldownMax;

    //[==================== Player Controlled ====================]
    public GameObject controlBlocker;

    protected override void OnInit()
    {
        // Control starts unblocked; SwapControl toggles the blocker on match events.
        controlBlocker.SetActive(false);

        // The static event keeps a reference to this handler, so OnDestroy must remove it again.
        GenericDelegate<GameMatchEventState.GAMEMATCH_STATE>.EventDelegate += SwapControl;
    }

    protected override void OnPlaying()
    {
        idBtnSkill = GameMatchManager.Instance.idCharacterTypeActive;
        if (btnSkills.Length < 0 || btnSkills == null)
        {
            return;
        }
        // Only the button whose index matches the character type is shown; an idBtnSkill outside
        // the array's range hides all of them.
        for (int i = 0; i < btnSkills.Length; i++)
        {
            if (i == idBtnSkill)
            {
                btnSkills[i].SetActive(true);
            }
            else
            {
                btnSkills[i].SetActive(false);
            }
        }

        // Example: at 3.0 seconds with a 0.02 frame delta it becomes 2.98; once it reaches or
        // passes zero, the next tick sets it to exactly 0.
        if (timeTinyCooldown > 0)
        {
            timeTinyCooldown -= Time.deltaTime;
        } 
        else
        {
            timeTinyCooldown = 0;
        }
        if (timeInvisibleCooldown > 0)
        {
            timeInvisibleCooldown -= Time.deltaTime;
        }
        else
        {
            timeInvisibleCooldown = 0;
        }
        // Only the active skill's UI is updated each tick; a value other than 0, 1 or 2 leaves the
        // fill, the blocker and the buttons as they were.
        switch (idBtnSkill)
        {
            case 0:
                imgSkillCooldown.fillAmount = 0;
                // This skill has no cooldown and is usable only while isHang is true; otherwise
                // isPushing is also cleared, because it is assigned isHang, which is false here.
                if (isHang == false)
                {
                    isPushing = isHang;
                    btnSkills[0].GetComponent<Button>().interactable = false;
                    skillBlocker.SetActive(true);
                }
                else
                {
                    skillBlocker.SetActive(false);
                    btnSkills[0].GetComponent<Button>().interactable = true;
                }
                break;
            case 1:
                //Invisible skill
                if (timeInvisibleCooldown > 0f)
                {
                    // Example: 1.5 seconds left of a 3-second cooldown gives a fill of 0.5, which
                    // shrinks toward 0 as the timer runs out.
                    imgSkillCooldown.fillAmount = timeInvisibleCooldown / timeInvisibleCooldownMax;
                    skillBlocker.SetActive(true);
                    btnSkills[1].GetComponent<Button>().interactable = false;
                }
                else
                {
                    imgSkillCooldown.fillAmount = 0;
                    skillBlocker.SetActive(false);
                    btnSkills[1].GetComponent<Button>().interactable = true;
                }

                break;
            case 2:
                //Tiny skill
                if (timeTinyCooldown > 0f)
                {
                    imgSkillCooldown.fillAmount = timeTinyCooldown / timeTinyCooldownMax;
                    skillBlocker.SetActive(true);
                    btnSkills[2].GetComponent<Button>().interactable = false;
                }
                else
                {
                    imgSkillCooldown.fillAmount = 0;
                    // Even after the cooldown ends, the tiny skill stays blocked while isTouching
                    // is true.
                    if (isTouching == false)
                    {
                        skillBlocker.SetActive(false);
                        btnSkills[2].GetComponent<Button>().interactable = true;
                    }
                    else
                    {
                        skillBlocker.SetActive(true);
                        btnSkills[2].GetComponent<Button>().interactable = false;
                    }
                }
                break;
        }
    }

    public void Moving(int sideParam)
    {
        sideMove = sideParam;
    }

    public void Jumping()
    {
        // While clinging, a jump is requested without checking or increasing the counter;
        // otherwise at most two jumps are counted (0 to 1 to 2) until numberJump is reset.
        if (isCling == false)
        {
            if (numberJump < 2)
            {
                numberJump += 1;
                isJumping = true;
            }
        }
        else
        {
            isJumping = true;
        }
        
        // Tutorial steps are chosen by selected level and tutorial slot; Invoke calls the HUD
        // method by its name after 0.15 seconds, so the string must match a method on HudInGame.
        if (PlayerBaseManager.Instance.playerInfo.levelSelected == 0)
        {
            if (PlayerBaseManager.Instance.tutorials[1] == TutorialState.InProcess)
            {
                HudInGame.Instance.Invoke("JumpTutorial_ClickJump", 0.15f);
            }
        }
        if (PlayerBaseManager.Instance.playerInfo.levelSelected == 3)
        {
            if (PlayerBaseManager.Instance.tutorials[8] == TutorialState.InProcess)
            {
                HudInGame.Instance.Invoke("DoubleJumpTutorial_OneJumpDone", 0.15f);
            }
            if (PlayerBaseManager.Instance.tutorials[9] == TutorialState.InProcess)
            {
                HudInGame.Instance.DoubleJumpTutorial_TwoJumpDone();
            }
        }
    }

    public void SwapTinyType()
    {
        // The maximum is read after the event's handlers have run, so whatever timeTinyCooldown
        // holds at that point becomes the fill denominator.
        GenericDelegate<MCEventState.MC_STATE>.TriggerEvent(MCEventState.MC_STATE.TINY_SIZE);

        timeTinyCooldownMax = timeTinyCooldown;
        if (PlayerBaseManager.Instance.playerInfo.levelSelected == 1)
        {
            HudInGame.Instance.TinyTutorialDone();
        }
    }

    public void Invisible()
    {
        GenericDelegate<MCEventState.MC_STATE>.TriggerEvent(MCEventState.MC_STATE.INVISIBLE);

        timeInvisibleCooldownMax = timeInvisibleCooldown;
        if (PlayerBaseManager.Instance.playerInfo.levelSelected == 2)
        {
            HudInGame.Instance.InviTutorialDone();
        }
    }

    public void Pushing(bool pushParam)
    {
        // Outside level 0 this only sets the flag; in level 0 every call, including one passing
        // false, completes the push tutorial step and raises ENDPUSH_TUTORIAL.
        isPushing = pushParam;
        if (PlayerBaseManager.Instance.playerInfo.levelSelected == 0)
        {
            HudInGame.Instance.PushTutorialDone();
            GenericDelegate<MCEventState.MC_STATE>.TriggerEvent(MCEventState.MC_STATE.ENDPUSH_TUTORIAL);
        }
    }

    /// <summary>
    /// Repeats the button-visibility pass from OnPlaying, using whatever idBtnSkill was last set,
    /// so a character swap updates the buttons immediately.
    /// </summary>
    public void ActiveBtnSkill()
    {
        if (btnSkills.Length < 0 || btnSkills == null)
        {
            return;
        }
        for (int i = 0; i < btnSkills.Length; i++)
        {
            if (i == idBtnSkill)
            {
                btnSkills[i].SetActive(true);
            }
            else
            {
                btnSkills[i].SetActive(false);
            }
        }
    }

    //[============ Event Control ============]
    void SwapControl(GameMatchEventState.GAMEMATCH_STATE eventParam)
    {
        // Game over and win block input and zero the jump state; reborn and new level unblock
        // input and clear movement, cooldowns and the state flags, but leave numberJump and
        // isJumping unchanged.
        switch (eventParam)
        {
            case GameMatchEventState.GAMEMATCH_STATE.GAMEOVER:
                controlBlocker.SetActive(true);

                numberJump = 0;
                isJumping = false;
                sideMove = 0;
                break;
            case GameMatchEventState.GAMEMATCH_STATE.GAMEWIN:
                controlBlocker.SetActive(true);

                numberJump = 0;
                isJumping = false;
                sideMove = 0;
                break;
            case GameMatchEventState.GAMEMATCH_STATE.SWAPCHARACTER:
                isPushing = false;
                isCling = false;
                ActiveBtnSkill();
                break;
            case GameMatchEventState.GAMEMATCH_STATE.REBORNCHARACTER:
                controlBlocker.SetActive(false);

                sideMove = 0;
                timeTinyCooldown = 0;
                timeInvisibleCooldown = 0;
                isPushing = false;
                isHang = false;
                isSwim = false;
                isCling = false;
                isGravityNegative = false;
                break;
            case GameMatchEventState.GAMEMATCH_STATE.GAMENEWLEVEL:
                controlBlocker.SetActive(false);

                sideMove = 0;
                timeTinyCooldown = 0;
                timeInvisibleCooldown = 0;
                isPushing = false;
                isHang = false;
                isSwim = false;
                isCling = false;
                isGravityNegative = false;
                break;
            default:
                break;
        }
    }

    void OnDestroy()
    {
        GenericDelegate<GameMatchEventState.GAMEMATCH_STATE>.EventDelegate -= SwapControl;
    }

    IEnumerator DecreaseTinyCooldown()
    {
        yield return new WaitForSeconds(2f);
        timeTinyCooldown -= 1;
    }

    IEnumerator DecreaseInvisibleCooldown()
    {
        yield return new WaitForSeconds(2f);
        timeInvisibleCooldown -= 1;
    }

    void UnActiveControlBlock()
    {
        controlBlocker.SetActive(false);
    }
}
