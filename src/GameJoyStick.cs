/*
 * Turns pointer drags on a UI image into a left or right direction with hysteresis and writes it
 * to GameController.sideMove as -1, 0 or 1. Pointer down starts a drag and handles the first
 * position. Each drag maps the screen point into the background's local space. A direction is
 * picked once the pointer leaves a dead zone and reverses only after the pointer crosses a swap
 * threshold on the other side. Pointer up and game over reset the direction, the handle and the
 * side colours, and Update checks movement tutorial goals for levels 0 and 3 while a drag is
 * active.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System.Collections;

public class GameJoyStick : MonoBehaviour, IDragHandler, IPointerUpHandler, IPointerDownHandler
{
    //[=============== Variables =================]

    private Vector3 inputVector;
    /// <summary>
    /// Target x for the move tutorial, computed once from the reborn point; 0 means it has not been
    /// computed yet.
    /// </summary>
    private float tutorial_move_taget_position_x;
    private bool is_drag;

    //[================= Fields ===================]

    [SerializeField] private float no_action_range;
    [SerializeField] private float tutorial_move_taget_space = 3f;
    /// <summary>
    /// Distance past the centre on the opposite side needed to reverse a held direction.
    /// </summary>
    [SerializeField] private float no_swap_range;

    public int handleOrder;
    public Image backgroundJoyStick;
    public Image handerJoystick;

    public Image imgSideLeft;
    public Image imgSideRight;

    //[================ Main Methods ================]

    private void Start()
    {
        backgroundJoyStick = GetComponent<Image>();
        // The handle is the child at index handleOrder, which must be a child carrying an Image.
        handerJoystick = backgroundJoyStick.transform.GetChild(handleOrder).GetComponent<Image>();
        GenericDelegate<GameMatchEventState.GAMEMATCH_STATE>.EventDelegate += IgnoreWithGameOver;
    }

    private void Update()
    {

        if (is_drag)
        {
            if (PlayerBaseManager.Instance.playerInfo.levelSelected == 0)
            {
                if (PlayerBaseManager.Instance.tutorials[0] == TutorialState.InProcess)
                {
                    if (tutorial_move_taget_position_x == 0)
                    {
                        // Example: with rebornLocal.x at 2 and the default space of 3, the target
                        // is 5, and the step completes once mcLocal.x reaches 5.
                        tutorial_move_taget_position_x = GameMatchManager.Instance.rebornLocal.x + tutorial_move_taget_space;
                    }
                    if (tutorial_move_taget_position_x <= GameMatchManager.Instance.mcLocal.x)
                    {
                        HudInGame.Instance.MoveTutorialDone();
                    }


                }

                if (PlayerBaseManager.Instance.tutorials[1] == TutorialState.InProcess)
                {
                    if (inputVector.x > 0)
                    {
                        HudInGame.Instance.JumpMoveTutorialDone();
                    }
                }
            }
            if (PlayerBaseManager.Instance.playerInfo.levelSelected == 3)
            {
                if (PlayerBaseManager.Instance.tutorials[8] == TutorialState.InProcess)
                {
                    if (inputVector.x > 0)
                    {
                        HudInGame.Instance.DoubleJumpTutorial_MoveDone();
                    }
                }
            }

           
        }
    }

    private void IgnoreWithGameOver(GameMatchEventState.GAMEMATCH_STATE eventparam)
    {
        if (eventparam == GameMatchEventState.GAMEMATCH_STATE.GAMEOVER)
        {
            IgnoreJoyControl();
        }
    }

    private void OnDestroy()
    {
        GenericDelegate<GameMatchEventState.GAMEMATCH_STATE>.EventDelegate -= IgnoreWithGameOver;
    }

    public void OnDrag(PointerEventData eventData)
    {
        if (is_drag == false)
        {
            return;
        }

        Vector2 inputHander = Vector2.zero;
        // When the point cannot be mapped into the rectangle, this drag event is ignored.
        if (RectTransformUtility.ScreenPointToLocalPointInRectangle(backgroundJoyStick.rectTransform, eventData.position, eventData.pressEventCamera, out inputHander))
        {
            // Example with no_action_range 10 and no_swap_range 20: from rest, x = 8 is ignored
            // and x = 15 selects right; while right is held, x = -15 keeps right and x = -25
            // switches to left.
            if (inputVector.x == 0)
            {
                if (Mathf.Abs(inputHander.x) <= no_action_range)
                {
                    return;
                }
                if (inputHander.x >= 0)
                {
                    inputVector = Vector3.right;
                }
                else
                {
                    inputVector = Vector3.left;
                }
            }
            else
            {
                if (inputVector.x > 0 && inputHander.x < -no_swap_range)
                {
                    inputVector = Vector3.left;
                }
                else if (inputVector.x < 0 && inputHander.x > no_swap_range)
                {
                    inputVector = Vector3.right;
                }
            }

            // Runs for every mapped event outside the initial dead zone, even when the direction
            // is unchanged.
            OnSide_Move();
        }
    }
    public void OnPointerUp(PointerEventData eventData)
    {
        is_drag = false;
        // Every release clears the direction and plays the UI click sound.
        IgnoreJoyControl();
    }
    public void OnPointerDown(PointerEventData eventData)
    {
        is_drag = true;
        // is_drag is set first because OnDrag ignores events while it is false.
        OnDrag(eventData);
    }

    private void OnSide_Move()
    {
        // Each call starts a new coroutine, which yields once before writing sideMove.
        StartCoroutine(UpdateSideMove());

        // The handle moves a third of the background's width toward the held side; a 300-wide
        // background puts it at x = 100 or x = -100.
        handerJoystick.rectTransform.anchoredPosition = new Vector3(inputVector.x * (backgroundJoyStick.rectTransform.sizeDelta.x / 3), 0);
        if (inputVector.x > 0)
        {
            imgSideRight.color = Color.gray;
            imgSideLeft.color = Color.white;
        }
        else
        {
            imgSideRight.color = Color.white;
            imgSideLeft.color = Color.gray;
        }
    }

    IEnumerator UpdateSideMove()
    {
        yield return new WaitForSeconds(0f);

        // A zero direction writes nothing and leaves sideMove as it was.
        if (inputVector.x > 0)
        {
            GameController.Instance.sideMove = 1;
        }
        if (inputVector.x < 0)
        {
            GameController.Instance.sideMove = -1;
        }
    }

    void IgnoreJoyControl()
    {
        inputVector = Vector3.zero;
        handerJoystick.rectTransform.anchoredPosition = Vector3.zero;
        GameController.Instance.sideMove = 0;
        imgSideLeft.color = Color.white;
        imgSideRight.color = Color.white;
        SoundEffectManager.Instance.PlaySoundEffect((int)SoundEffectEnums.SOUND.UI, (int)SoundEffectEnums.EFFECT_UI.BTN_CLICK);
    }
}
