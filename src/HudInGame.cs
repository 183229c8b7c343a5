/*
 * Runs the in-game HUD. Half a second after start it shows the chapter label and starts the
 * tutorial sequence for the selected level, and it shows a collected-gem value that clears after a
 * second. Each tutorial step moves the control it teaches under the shadow panel, sets the hint
 * text and marks its slot in PlayerBaseManager.tutorials InProcess. The matching Done method moves
 * the control back under this transform and marks the slot Done. Steps are chained with Invoke by
 * name, and some freeze the game with Time.timeScale 0 until the player acts.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class HudInGame : SpecialComponentBase
{

    #region property
    static HudInGame mInstance;
    public GameObject chapterDisplay;
    public Text txtLevel;
    public Text txtGemCollected;

    public Text txtTutorial;
    public GameObject tuttorialShadowPanel;
	public GameObject joyStickControl;
	public GameObject btnJump;
	public GameObject btnSkillContainer;
	public GameObject imgKeyIcon;
	public GameObject avatarContainer;
	/// <summary>
	/// Hidden during the swap tutorial and shown again only when the double-jump tutorial ends;
	/// null entries are skipped.
	/// </summary>
	public GameObject [] avatarDisable;
	/// <summary>
	/// The x position the hero must pass on level 3 before the double-jump tutorial starts.
	/// </summary>
	public float position_start_tuttorial_swap;
    #endregion

    #region  Properties
    /// <summary>
    /// Found with FindObjectOfType on first use and cached.
    /// </summary>
    public static HudInGame Instance
    {
        get
        {
            if (mInstance == null)
                mInstance = FindObjectOfType(typeof(HudInGame)) as HudInGame;
            return mInstance;
        }
    }
    #endregion

    #region  Unity Method
    protected override void OnInit()
    {

        chapterDisplay.SetActive(false);
        StartCoroutine(ActiveDisplay());
        txtGemCollected.text = " ";
		StartCoroutine(ShowCheckTutorial());
    }
	
	/// <summary>
	/// Waits 0.5 seconds of scaled time before choosing the tutorial.
	/// </summary>
	IEnumerator ShowCheckTutorial(){
		yield return new WaitForSeconds(0.5f);
		 CheckTutorialShow();
	}
	
	public void CheckTutorialShow(){
		// Levels 0 to 3 each start one tutorial and hide the controls it introduces until then;
		// any other level shows none. Invoke calls by method name, so a renamed tutorial method
		// would no longer be called.
		switch(PlayerBaseManager.Instance.playerInfo.levelSelected){
			case 0:
				joyStickControl.SetActive(false);
				btnSkillContainer.SetActive(false);
				btnJump.SetActive(false);
				// Level 0 shows the welcome text at 0.5 seconds, then the joystick step at 2
				// seconds.
				Invoke("FirstTutorial",0.5f);
				Invoke("MoveTutorial",2);
				break;
			case 1:
				btnSkillContainer.SetActive(false);
				Invoke("TinyTutorial",2);
				break;
			case 2:
				btnSkillContainer.SetActive(false);
				Invoke("InviTutorial",2);
				break;
			case 3:
				avatarContainer.SetActive(false);
				Invoke("SwapTutorial",2);
				break;
		}
		
	}

    protected override void OnPlaying()
    {
		// Polled every frame; because DoubleJumpTutorial_OneJump moves slot 8 out of Block, the
		// step starts only once.
		if(PlayerBaseManager.Instance.playerInfo.levelSelected == 3 && PlayerBaseManager.Instance.tutorials[6] == 
		TutorialState.Done &&  PlayerBaseManager.Instance.tutorials[8] == TutorialState.Block
		&& GameMatchManager.Instance.mcLocal.x > position_start_tuttorial_swap){
			DoubleJumpTutorial_OneJump();
		}
    }
    #endregion

    #region Custom Method
    IEnumerator ActiveDisplay()
    {
        yield return new WaitForSeconds(0.5f);
        chapterDisplay.SetActive(true);
        DisplayChapterLevel();
    }
    public void DisplayGemValueCollected(float valueCollected)
    {
        // Example: 5 becomes "+ 5". Each call schedules its own clear, so if two calls come half a
        // second apart, the first clear blanks the second value after half a second.
        txtGemCollected.text = "+ " + valueCollected;
        Invoke("ClearDisplayGemValueCollected", 1.0f);
    }
    public void DisplayChapterLevel()
    {
        // levelSelected is zero-based, so level 0 shows Chapter 1.
        txtLevel.text = "Chapter " + (PlayerBaseManager.Instance.playerInfo.levelSelected +1);

        
    }
    #endregion
    void ClearDisplayGemValueCollected()
    {
        txtGemCollected.text = " ";
    }
	#region  Tutorial

	void FirstTutorial(){
		tuttorialShadowPanel.SetActive(true);
		txtTutorial.text  = "Welcome my hero. I will show you how to fight!";
	}
	void MoveTutorial(){
		joyStickControl.SetActive(true);
		txtTutorial.text  = "Drag to move hero";
		 // The joystick stays under the shadow panel while this step runs; MoveTutorialDone
		 // returns it under this transform.
		 joyStickControl.transform.SetParent(tuttorialShadowPanel.transform);
		 PlayerBaseManager.Instance.tutorials[0] = TutorialState.InProcess;
	}

	public void MoveTutorialDone(){
		txtTutorial.text  = " ";
		joyStickControl.transform.SetParent(transform);
		// Calls the joystick's pointer-up handler with null event data before moving on.
		joyStickControl.transform.GetComponentInChildren<GameJoyStick>().OnPointerUp(null);
		 PlayerBaseManager.Instance.tutorials[0] = TutorialState.Done;
		// Both calls are scheduled 0.5 seconds later; JumpTutorial sets the panel active again for
		// the jump step.
		Invoke("UnActiveTutorial" ,0.5f);
		Invoke("JumpTutorial",0.5f);
	}
	public void JumpTutorial(){
		btnJump.SetActive(true);
		tuttorialShadowPanel.SetActive(true);
		txtTutorial.text  = "Press to jump";
		btnJump.transform.SetParent(tuttorialShadowPanel.transform);
		PlayerBaseManager.Instance.tutorials[1] = TutorialState.InProcess;
	}
	public void JumpTutorial_ClickJump(){
		// Acts only while slot 1 is InProcess; it stays so until JumpMoveTutorialDone, so repeated
		// presses just repeat this step.
		if(PlayerBaseManager.Instance.tutorials[1] != TutorialState.InProcess)
			return;
		txtTutorial.text  = "Drag right to move hero";
		btnJump.transform.SetParent(transform);
		joyStickControl.transform.SetParent(tuttorialShadowPanel.transform);
		// Freezes scaled time, including physics and Invoke timers, until JumpMoveTutorialDone
		// sets it back to 1.
		Time.timeScale = 0;
		
	}
	public void JumpMoveTutorialDone(){
		txtTutorial.text  = " ";
		joyStickControl.transform.SetParent(transform);
		Time.timeScale = 1;
		 PlayerBaseManager.Instance.tutorials[1] = TutorialState.Done;
		Invoke("UnActiveTutorial",0.5f);
		
	}
	public void PushTutorial(){
		btnSkillContainer.SetActive(true);
		tuttorialShadowPanel.SetActive(true);
		txtTutorial.text  = "Hold this and drag joystick to push or pull";
		btnSkillContainer.transform.SetParent(tuttorialShadowPanel.transform);
		joyStickControl.transform.SetParent(tuttorialShadowPanel.transform);
		 PlayerBaseManager.Instance.tutorials[2] = TutorialState.InProcess;
	}
	public void PushTutorialDone(){
		txtTutorial.text  = " ";
		btnSkillContainer.transform.SetParent(transform);
		joyStickControl.transform.SetParent(transform);
		 PlayerBaseManager.Instance.tutorials[2] = TutorialState.Done;
		Invoke("UnActiveTutorial",0.5f);
	}
	public void CollectedKeyTutorial(){
		tuttorialShadowPanel.SetActive(true);
		txtTutorial.text  = "Treasure the stone key to unlock the gate";
		imgKeyIcon.SetActive(true);
		imgKeyIcon.transform.SetParent(tuttorialShadowPanel.transform);
		// The key hint closes by itself after 3 seconds.
		Invoke("CollectedKeyDone",3);
		 PlayerBaseManager.Instance.tutorials[3] = TutorialState.InProcess;
	}
	public void CollectedKeyDone(){
		txtTutorial.text  = " ";
		imgKeyIcon.SetActive(false);
		tuttorialShadowPanel.SetActive(false);
		imgKeyIcon.transform.SetParent(transform);
		 PlayerBaseManager.Instance.tutorials[3] = TutorialState.Done;
	}

	public void TinyTutorial(){
		btnSkillContainer.SetActive(true);
		tuttorialShadowPanel.SetActive(true);
		txtTutorial.text  = "Press to change size of hero";
		btnSkillContainer.transform.SetParent(tuttorialShadowPanel.transform);
		 PlayerBaseManager.Instance.tutorials[4] = TutorialState.InProcess;
	}
	public void TinyTutorialDone(){
		txtTutorial.text  = " ";
		btnSkillContainer.transform.SetParent(transform);
		 PlayerBaseManager.Instance.tutorials[4] = TutorialState.Done;
		Invoke("UnActiveTutorial",0.5f);
	}
	public void InviTutorial(){
		btnSkillContainer.SetActive(true);
		tuttorialShadowPanel.SetActive(true);
		txtTutorial.text  = "Press to invisible front of enemy";
		btnSkillContainer.transform.SetParent(tuttorialShadowPanel.transform);
		 PlayerBaseManager.Instance.tutorials[5] = TutorialState.InProcess;
	}
	public void InviTutorialDone(){
		txtTutorial.text  = " ";
		btnSkillContainer.transform.SetParent(transform);
		 PlayerBaseManager.Instance.tutorials[5] = TutorialState.Done;
		Invoke("UnActiveTutorial",0.5f);
	}
	public void SwapTutorial(){
		avatarContainer.SetActive(true);
		txtTutorial.text  = "Choose the avatar to change hero";
		tuttorialShadowPanel.SetActive(true);
		avatarContainer.transform.SetParent(tuttorialShadowPanel.transform);
		// Releases the joystick before showing the avatars, then hides every listed avatar object
		// until the double-jump tutorial ends.
		joyStickControl.transform.GetComponentInChildren<GameJoyStick>().OnPointerUp(null);
		for (int  i = 0 ; i <avatarDisable.Length ; i ++){
			if(avatarDisable[i] != null)
			{avatarDisable[i].SetActive(false);}
		}
		PlayerBaseManager.Instance.tutorials[6] = TutorialState.InProcess;
	}
	public void SwapTutorialDone(){
		txtTutorial.text  = " ";
		avatarContainer.transform.SetParent(transform);
		 PlayerBaseManager.Instance.tutorials[6] = TutorialState.Done;
		Invoke("UnActiveTutorial",0.5f);
	}
	public void RebornTutorial(){
		tuttorialShadowPanel.SetActive(true);
		txtTutorial.text  = "You can reborn form location of prisoner when you rescue them";
		Invoke("RebornTutorialDone",3);
		 PlayerBaseManager.Instance.tutorials[7] = TutorialState.InProcess;
	}
	public void RebornTutorialDone(){
		txtTutorial.text  = " ";
        PlayerBaseManager.Instance.SaveData();
		PlayerBaseManager.Instance.tutorials[7] = TutorialState.Done;
		tuttorialShadowPanel.SetActive(false);
	}
	public  void DoubleJumpTutorial_OneJump(){
		// Slot 8 goes from Block to InProcess to Done; this check makes the step start once.
		if(PlayerBaseManager.Instance.tutorials[8] != TutorialState.Block)
			return;
		tuttorialShadowPanel.SetActive(true);
		txtTutorial.text  = "Press to jump";
		btnJump.SetActive(true);
		btnJump.transform.SetParent(tuttorialShadowPanel.transform);
		joyStickControl.transform.GetComponentInChildren<GameJoyStick>().OnPointerUp(null);
		
		PlayerBaseManager.Instance.tutorials[8] = TutorialState.InProcess;
	}
	public void DoubleJumpTutorial_OneJumpDone(){
		if(PlayerBaseManager.Instance.tutorials[8] != TutorialState.InProcess)
			return;
		txtTutorial.text  = "Drag right to move hero";
		btnJump.transform.SetParent(transform);
		joyStickControl.transform.SetParent(tuttorialShadowPanel.transform);
		// Freezes time until DoubleJumpTutorial_MoveDone restores it.
		Time.timeScale = 0;
	}
	public void DoubleJumpTutorial_MoveDone(){
		if(PlayerBaseManager.Instance.tutorials[8] != TutorialState.InProcess)
			return;
		txtTutorial.text  = "Keep drag right to move hero";
		Time.timeScale = 1;
		// Time is restored before the Invoke, since a 0.7-second timer would never elapse at
		// timeScale 0; slot 9 then starts only from Block.
		PlayerBaseManager.Instance.tutorials[8] = TutorialState.Done;
		Invoke("DoubleJumpTutorial_TwoJump", 0.7f);
		
	}
	public void DoubleJumpTutorial_TwoJump(){
		if(PlayerBaseManager.Instance.tutorials[9] != TutorialState.Block)
			return;
		txtTutorial.text  = "Keep drag right. Press to double jump";
		btnJump.transform.SetParent(tuttorialShadowPanel.transform);
		PlayerBaseManager.Instance.tutorials[9] = TutorialState.InProcess;
		// Time stays frozen until DoubleJumpTutorial_TwoJumpDone.
		Time.timeScale = 0;
	}

	public void DoubleJumpTutorial_TwoJumpDone(){
		if(PlayerBaseManager.Instance.tutorials[9] != TutorialState.InProcess)
			return;
		txtTutorial.text  = " ";
		 joyStickControl.transform.SetParent(transform);
		btnJump.transform.SetParent(transform);
		Time.timeScale = 1;
		PlayerBaseManager.Instance.tutorials[9] = TutorialState.Done;
		// Shows the avatars hidden by SwapTutorial again, ending the level 3 sequence.
		for (int  i = 0 ; i <avatarDisable.Length ; i ++){
			if(avatarDisable[i] != null)
			{avatarDisable[i].SetActive(true);}
		}
		Invoke("UnActiveTutorial", 0.3f);
	}

	void UnActiveTutorial (){
		tuttorialShadowPanel.SetActive(false);
	}
	#endregion
}
