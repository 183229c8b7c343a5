/*
 * Each fact launches the game through the Play helpers, drives it with text commands run by
 * Program.Run, then asserts on the game's singletons, on which UI objects are found and on console
 * output. A test may call Play.Level or Play.Start several times, because each launch resets the
 * host, reloads INTRO and starts a new console log. Play.Printed clears that log as it reads it,
 * so each Contains or DoesNotContain only sees output since the previous read. All this shared
 * static state is why test parallelization is disabled for the assembly.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>The rules, branches and error paths that the jobs rest on.</summary>
public class RuleTests
{
    /// <summary>
    /// A press at -15 leaves sideMove at 0. A drag to -50 sets it to -1. Once a side is chosen, a
    /// drag of 30 toward the other side does not swap it, and a drag of 50 does.
    /// </summary>
    [Fact]
    public void JoyStickDeadZoneAndSwapRange()
    {
        // Play.Level(5) taps the map button "Level6", because the index is shifted by one.
        Play.Level(5);
        Play.Do("press JoyStick -15", "wait 0.1");
        Assert.Equal(0, GameController.Instance.sideMove);
        Play.Do("drag JoyStick -50", "wait 0.1");
        Assert.Equal(-1, GameController.Instance.sideMove);
        Assert.Equal(Color.gray, Play.Get<Image>("SideLeft").color);
        Play.Do("drag JoyStick 30", "wait 0.1");
        Assert.Equal(-1, GameController.Instance.sideMove);
        Play.Do("drag JoyStick 50", "wait 0.1");
        Assert.Equal(1, GameController.Instance.sideMove);
        Play.Do("drag JoyStick -30", "wait 0.1");
        Assert.Equal(1, GameController.Instance.sideMove);
        // After a release, a drag with no fresh press leaves sideMove at 0.
        Play.Do("release JoyStick", "drag JoyStick 50", "wait 0.1");
        Assert.Equal(0, GameController.Instance.sideMove);
    }

    [Fact]
    public void JumpWhileClingingIsNotCounted()
    {
        Play.Level(5);
        // Setting isCling directly puts the hero in the cling state without any gameplay. Three
        // jumps then leave numberJump at 0 even though the hero rises above 0.
        GameController.Instance.isCling = true;
        Play.Do("Controller Jumping", "Controller Jumping", "Controller Jumping");
        Assert.Equal(0, GameController.Instance.numberJump);
        Assert.True(Play.Hero.y > 0);
    }

    [Fact]
    public void SkillButtonsFollowTheActiveHero()
    {
        Play.Level(5);
        Assert.True(Play.Shown("BtnPush"));
        // BtnPush is found but not interactable, and SkillBlocker covers it until isHang is set.
        Assert.False(Play.Enabled("BtnPush"));
        Assert.True(Play.Shown("SkillBlocker"));
        GameController.Instance.isHang = true;
        Play.Do("wait 0.1");
        Assert.True(Play.Enabled("BtnPush"));
        Assert.False(Play.Shown("SkillBlocker"));

        Play.Level(2);
        Play.Do("wait 2.6");
        // On this level the invisible skill button is found and the tiny one is not.
        Assert.True(Play.Shown("BtnInvisible"));
        Assert.False(Play.Shown("BtnTiny"));
        Play.Do("Controller Invisible", "wait 0.1");
        // Using the skill hides "Skin" and marks tutorials[5] Done. Within a further 4 seconds,
        // Skin is found again.
        Assert.False(Play.Shown("Skin"));
        Assert.Equal(TutorialState.Done, PlayerBaseManager.Instance.tutorials[5]);
        Play.Do("wait 4");
        Assert.True(Play.Shown("Skin"));

        Play.Level(1);
        // With isTouching set, BtnTiny turns non-interactable and the blocker returns.
        GameController.Instance.isTouching = true;
        Play.Do("wait 0.1");
        Assert.False(Play.Enabled("BtnTiny"));
        Assert.True(Play.Shown("SkillBlocker"));
    }

    [Fact]
    public void ReviveByLevelAndGems()
    {
        // After a game over and a 2.1 second wait, this level shows the revive tutorial instead of
        // the revive dialog, and the banner is hidden.
        Play.Level(4);
        Play.Do("GameMatchStateControl MakeGameOver", "wait 2.1");
        Assert.True(Play.Shown("ReviveTutorial"));
        Assert.False(Play.Shown("ReviveDialog"));
        Assert.Contains("ads: banner hidden", Play.Printed());

        Play.Level(3);
        // This level goes straight to GameOverDialog with no revive dialog.
        Play.Do("GameMatchStateControl MakeGameOver", "wait 2.1");
        Assert.True(Play.Shown("GameOverDialog"));
        Assert.False(Play.Shown("ReviveDialog"));
        Assert.Contains("fb: event 17_Level_Lose_3", Play.Printed());

        // The setup runs before SaveData, so the saved player starts with 40 coin. A revive
        // costing 50 fails, leaves the coin at 40, and keeps the dialog and ControlBlocker up.
        Play.Level(6, p => p.coin = 40);
        Play.Do("GameMatchStateControl MakeGameOver", "wait 2.1", "Match RebornCharacter 50");
        Assert.Equal("So sorry! Gem is not enought", Play.Text("ReviveGemText"));
        Assert.Equal(40, Play.Player.coin);
        Assert.True(Play.Shown("ReviveDialog"));
        Assert.True(Play.Shown("ControlBlocker"));
    }

    [Fact]
    public void DoubleRewardOverTen()
    {
        Play.Level(5);
        // With 25 coins collected, the win dialog offers a doubling. PushTypeVideo makes the total
        // 50 and updates the text.
        PlayerBaseManager.Instance.tempInfo.coinCollected = 25;
        Play.Do("GameMatchStateControl MakeGameWin", "wait 4.1");
        Assert.Equal("Collected + 25", Play.Text("WinGems"));
        Assert.Equal("+ 25", Play.Get<Text>("BtnX2").text);
        Play.Do("BtnX2 PushTypeVideo 3");
        Assert.Equal(50, PlayerBaseManager.Instance.tempInfo.coinCollected);
        Assert.Equal("Collected + 50", Play.Text("WinGems"));
    }

    [Fact]
    public void NextLevelShowsAnInterstitialAboveFiveAndTheMapAfterTheLast()
    {
        Play.Level(4);
        Play.Do("Match GoToNextLevel");
        Assert.DoesNotContain("interstitial shown", Play.Printed());
        // Starting from Play.Level(4), only the second advance prints an interstitial, and after
        // it levelSelected is 6.
        Play.Do("Match GoToNextLevel");
        Assert.Contains("ads: interstitial shown and closed", Play.Printed());
        Assert.Equal(6, Play.Player.levelSelected);

        Play.Level(44);
        // This calls SendMessage directly with no wait, so LoadingPanel and levelSelected are
        // checked before Host.Frame moves on to SELECTSTAGE.
        GameObject.Find("Match").SendMessage("GoToNextLevel", null);
        Assert.True(Play.Find("LoadingPanel").activeSelf);
        Assert.Equal(44, Play.Player.levelSelected);
        Host.Frame();
        Assert.Equal("SELECTSTAGE", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void InterstitialReadyOrNot()
    {
        Play.Start();
        // When showInterstitial is called right after launch, the next request logs that no ad is
        // ready. The callback still runs before the call returns. After 0.1 seconds an ad is shown
        // and closed.
        IronSource.Agent.showInterstitial();
        bool done = false;
        AdsManager.Instance.ShowIntersititialAds(() => done = true);
        Assert.True(done);
        Assert.Contains("ads: interstitial ready False", Play.Printed());

        Play.Do("wait 0.1");
        done = false;
        AdsManager.Instance.ShowIntersititialAds(() => done = true);
        Assert.True(done);
        Assert.Contains("ads: interstitial shown and closed", Play.Printed());
    }

    [Fact]
    public void RatingPopupOnLevelFourteen()
    {
        Play.Level(14);
        // Winning level index 14 shows RatingDialog in place of WinDialog and prints no win sound.
        Play.Do("GameMatchStateControl MakeGameWin", "wait 4.1");
        Assert.True(Play.Shown("RatingDialog"));
        Assert.False(Play.Shown("WinDialog"));
        Assert.DoesNotContain("sound: win", Play.Printed());
    }

    [Fact]
    public void PremiumCharactersUseTheIapBalance()
    {
        Play.Start();
        Play.Player.coin = 500;
        PlayerBaseManager.Instance.SaveData();
        Play.Do("Data GoToTargetScene", "wait 0.1", "Data ShowUINonScaleTime Shop", "wait 0.1", "CHARACTER_TAB SendEventShopTab", "wait 0.1");
        // Tile counts active tiles from 1, so Tile(3) pairs with characters[2], which counts from
        // 0. That tile is priced in iap, not coin.
        Assert.Equal("iap", Play.Tile(3).iconOfPrice.sprite.name);
        // With iap at 0, the tap unlocks nothing, leaves ShopNotice blank and leaves the 500 coin
        // untouched.
        Play.Do("CharacterTile#3 InteractiveWithButton");
        var hunter = CharacterBaseManager.Instance.characterPref.charactersGroup[0].characters[2];
        Assert.False(hunter.isUnlocked);
        Assert.Equal(" ", Play.Text("ShopNotice"));
        Assert.Equal(500, Play.Player.coin);

        Play.Player.iap = 5;
        // With iap at 5, the tap unlocks the character and takes all 5 iap while coin stays at
        // 500. The tile's blocker turns on, and tile 1 reads "Unlocked".
        Play.Do("CharacterTile#3 InteractiveWithButton");
        Assert.True(hunter.isUnlocked);
        Assert.Equal(0, Play.Player.iap);
        Assert.Equal(500, Play.Player.coin);
        Assert.True(Play.Tile(3).buttonBlocker.activeSelf);
        Assert.Equal("Unlocked", Play.Tile(1).statusOfPrice.text);
    }

    [Fact]
    public void PassedLevelsHideTheGemPackAndUnlockNothing()
    {
        // levelUnlocked is 2, so index 0 is a passed level. It hides GemPackage, and a win neither
        // raises levelUnlocked nor prints "LevelUnlocked".
        Play.Level(0, p => p.levelUnlocked = 2);
        Assert.False(Play.Shown("GemPackage"));
        Play.Do("GameMatchStateControl MakeGameWin");
        Assert.Equal(2, Play.Player.levelUnlocked);
        Assert.DoesNotContain("LevelUnlocked", Play.Printed());

        // At index 44 with levelUnlocked 44, GemPackage is shown and a win leaves the count at 44.
        Play.Level(44, p => p.levelUnlocked = 44);
        Assert.True(Play.Shown("GemPackage"));
        Play.Do("GameMatchStateControl MakeGameWin");
        Assert.Equal(44, Play.Player.levelUnlocked);
    }

    [Fact]
    public void TutorialStatesResetOnANewLevel()
    {
        Play.Level(0);
        Play.Do("wait 2.6");
        Assert.Equal(TutorialState.InProcess, PlayerBaseManager.Instance.tutorials[0]);
        // RePlayMatch sets every tutorial state back to None, including the InProcess state at
        // index 0.
        Play.Do("Match RePlayMatch");
        Assert.All(PlayerBaseManager.Instance.tutorials, state => Assert.Equal(TutorialState.None, state));
    }

    [Fact]
    public void DoubleJumpTutorialFollowsTheSwapAndStopsTime()
    {
        Play.Level(3);
        // Holding right for 1.2 seconds alone does not bring up the jump prompt. It appears only
        // after the further wait and the Avatar1 press.
        Play.Do("press JoyStick 50", "wait 1.2", "release JoyStick");
        Assert.NotEqual("Press to jump", Play.Text("TutorialText"));
        Play.Do("wait 1.5", "Avatar1 PressDown", "wait 0.1");
        Assert.Equal("Press to jump", Play.Text("TutorialText"));
        Play.Do("Controller Jumping", "wait 0.2");
        // The jump freezes time at 0. A right press with a 0.8 second wait changes the prompt
        // while time stays frozen.
        Assert.Equal(0, Time.timeScale);
        Play.Do("press JoyStick 50", "release JoyStick", "wait 0.8");
        Assert.Equal("Keep drag right. Press to double jump", Play.Text("TutorialText"));
        Assert.Equal(0, Time.timeScale);
        // The second jump restores timeScale to 1 and Avatar2 is shown.
        Play.Do("Controller Jumping");
        Assert.Equal(1, Time.timeScale);
        Assert.True(Play.Shown("Avatar2"));
    }
}
