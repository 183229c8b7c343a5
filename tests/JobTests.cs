/*
 * xUnit facts that play the game through its scenes, one per feature: saved progress, the level
 * map, moving and jumping, skills, hero swaps, the shop, sound, menus, ads, analytics, the camera
 * and the terrain helpers. Every test but TerrainHelpers begins with Play.Start or Play.Level and
 * drives the game with Play.Do command strings such as waits, joystick presses and calls like
 * "Data SaveData". Results are read back from the managers' singletons, object visibility and
 * enabled state, texts, the PlayerPrefs XML strings and the console output returned by
 * Play.Printed. The host advances time in fixed 0.02 s frames, so timing checks bracket a
 * threshold with two waits, such as 1.8 and then 0.2 more seconds.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>One test for each of the game's jobs, played through the example's scenes.</summary>
public class JobTests
{
    [Fact]
    public void SavedProgress()
    {
        // The temp file starts with one stale key, so the first start sees prefs it did not write;
        // the test expects it to print "reset data", drop the key and set prefs_version to 1.
        string file = Path.GetTempFileName();
        File.WriteAllText(file, "{\"stale\":\"x\"}");
        Play.Start(file);
        Assert.Contains("reset data", Play.Printed());
        Assert.False(PlayerPrefs.HasKey("stale"));
        Assert.Equal(1, PlayerPrefs.GetInt("prefs_version"));

        // Progress is changed both through fields and through commands, then stored by Data
        // SaveData; PlayerPrefs.Save is what writes the file, since prefs stay in memory until
        // then.
        Play.Player.levelUnlocked = 3;
        CharacterBaseManager.Instance.characterPref.charactersGroup[0].characters[1].isUnlocked = true;
        CharacterBaseManager.Instance.characterPref.charactersGroup[0].idCharacterEquipted = 1;
        Play.Do("Data CollectCoin 30", "Data ShowUINonScaleTime OptionsPopup", "MusicSwitch OnSwitch", "Data SaveData");
        PlayerPrefs.Save();

        // Starting again on the same file reads the saved JSON back; with no reset this time, the
        // 30 coins, level 3, the music off with effects still on, and the unlocked, equipped hero
        // 1 must all come back.
        Play.Start(file);
        Assert.DoesNotContain("reset data", Play.Printed());
        Assert.Equal(30, Play.Player.coin);
        Assert.Equal(3, Play.Player.levelUnlocked);
        Assert.False(Play.Player.isOnBackgroundSound);
        Assert.True(Play.Player.isOnEffectSound);
        var group = CharacterBaseManager.Instance.characterPref.charactersGroup[0];
        Assert.True(group.characters[1].isUnlocked);
        Assert.Equal(1, group.idCharacterEquipted);

        // An update with a higher prefs_version resets the older prefs.
        var update = new GameObject("Update");
        // The object is made inactive before the component is added, so its Awake and OnEnable
        // wait until the private prefs_version is set to 2 by reflection; SetActive(true) then
        // runs them at once through the host, with no frame stepped.
        update.SetActive(false);
        var prefs = update.AddComponent<PrefCustomer>();
        typeof(PrefCustomer).GetField("prefs_version", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(prefs, 2);
        prefs.playerPrefKey = "player";
        update.SetActive(true);
        // The higher version makes it wipe the older prefs: the stored version is now 2 and the
        // character key is gone.
        Assert.Equal(2, PlayerPrefs.GetInt("prefs_version"));
        Assert.False(PlayerPrefs.HasKey("character"));
        File.Delete(file);
    }

    [Fact]
    public void LevelMap()
    {
        Play.Start();
        Play.Player.levelUnlocked = 2;
        PlayerBaseManager.Instance.SaveData();
        // With levelUnlocked at 2, Level3 shows its number, is not blocked and is the selected
        // one, while Level4 shows a blank and is blocked.
        Play.Do("Data GoToTargetScene", "wait 0.1");
        Assert.Equal("3", Play.Get<TextMeshProUGUI>("Level3").text);
        Assert.False(Play.Child("Level3", "Blocker").activeSelf);
        Assert.True(Play.Child("Level3", "Selected").activeSelf);
        Assert.False(Play.Child("Level2", "Selected").activeSelf);
        Assert.Equal(" ", Play.Get<TextMeshProUGUI>("Level4").text);
        Assert.True(Play.Child("Level4", "Blocker").activeSelf);
        // The map camera is expected at x = 6 for this unlock state.
        Assert.Equal(6, Camera.main.transform.position.x);

        // SendMessage calls OnPointerDown directly with a null event; the tap is expected to show
        // the loading panel and save level index 1 as selected.
        GameObject.Find("Level2").SendMessage("OnPointerDown", null);
        Assert.True(Play.Find("LoadingPanel").activeSelf);
        Assert.Contains("<levelSelected>1</levelSelected>", PlayerPrefs.GetString("player"));
        // SceneManager.LoadScene only requests the load and the host switches scenes at the end of
        // a frame, so one Frame is needed before GAME is active.
        Host.Frame();
        Assert.Equal("GAME", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void StartingLevel()
    {
        // The lambda sets the player's coins to 7; level index 1 is expected to start with hero
        // type 2, two keys to find, camera bounds from -5 to 40 on x, the gem package shown and
        // the chapter panel hidden.
        Play.Level(1, p => p.coin = 7);
        Assert.Equal(2, GameMatchManager.Instance.idCharacterTypeActive);
        Assert.Equal("0 / 2", Play.Text("KeyText"));
        Assert.Equal("7", Play.Text("GemText"));
        Assert.Equal(-5, CameraFollow.Instance.minPosition.x);
        Assert.Equal(40, CameraFollow.Instance.maxPosition.x);
        Assert.True(Play.Shown("GemPackage"));
        Assert.False(Play.Shown("ChapterPanel"));
        // Half a second later the chapter text reads Chapter 2.
        Play.Do("wait 0.5");
        Assert.Equal("Chapter 2", Play.Text("ChapterText"));
    }

    [Fact]
    public void Moving()
    {
        Play.Level(5);
        // Pressing the joystick 50 to the right puts its handle at 100 and sets sideMove to 1,
        // graying the right side image and leaving the left one white.
        Play.Do("press JoyStick 50", "wait 0.1");
        Assert.Equal(1, GameController.Instance.sideMove);
        Assert.Equal(100, Play.Get<Image>("Handle").rectTransform.anchoredPosition.x);
        Assert.Equal(Color.gray, Play.Get<Image>("SideRight").color);
        Assert.Equal(Color.white, Play.Get<Image>("SideLeft").color);
        // Over one second of holding, the hero is expected to travel 5 units, checked to one
        // decimal place.
        float x = Play.Hero.x;
        Play.Do("wait 1");
        Assert.Equal(x + 5, Play.Hero.x, 1);
        // Printed returns what was printed since its previous call, as the exact comparisons in
        // Ads show, so a bare call discards the earlier output.
        Play.Printed();
        // Releasing recenters the handle, stops sideMove, plays the click sound at 0.5 and leaves
        // the hero where it stopped.
        Play.Do("release JoyStick", "wait 0.5");
        Assert.Equal(0, GameController.Instance.sideMove);
        Assert.Equal(0, Play.Get<Image>("Handle").rectTransform.anchoredPosition.x);
        Assert.Contains("sound: click 0.5", Play.Printed());
        Assert.Equal(x + 5, Play.Hero.x, 1);
    }

    [Fact]
    public void Jumping()
    {
        Play.Level(5);
        // Three jump calls give a numberJump of 2, so the third is not counted; after two seconds
        // the hero is back at y = 0 with the count reset, and a new jump lifts it again.
        Play.Do("Controller Jumping", "Controller Jumping", "Controller Jumping", "wait 0.1");
        Assert.Equal(2, GameController.Instance.numberJump);
        Assert.True(Play.Hero.y > 0);
        Play.Do("wait 2");
        Assert.Equal(0, Play.Hero.y);
        Assert.Equal(0, GameController.Instance.numberJump);
        Play.Do("Controller Jumping", "wait 0.1");
        Assert.True(Play.Hero.y > 0);
    }

    [Fact]
    public void Skills()
    {
        Play.Level(1);
        // At 2.6 seconds level index 1 shows only the tiny skill button.
        Play.Do("wait 2.6");
        Assert.True(Play.Shown("BtnTiny"));
        Assert.False(Play.Shown("BtnPush"));
        Assert.False(Play.Shown("BtnInvisible"));
        // Using the tiny skill halves the hero's scale and finishes tutorial 4; one second in, the
        // cooldown fill is 0.8 with the blocker shown and the button disabled, and 4.1 seconds
        // later the fill is 0 and the button works again.
        Play.Do("Controller SwapTinyType", "wait 1");
        Assert.Equal(0.5f, Play.Find("Hero").transform.localScale.x);
        Assert.Equal(TutorialState.Done, PlayerBaseManager.Instance.tutorials[4]);
        Assert.Equal(0.8f, Play.Get<Image>("SkillCooldown").fillAmount, 1);
        Assert.True(Play.Shown("SkillBlocker"));
        Assert.False(Play.Enabled("BtnTiny"));
        Play.Do("wait 4.1");
        Assert.Equal(0, Play.Get<Image>("SkillCooldown").fillAmount);
        Assert.False(Play.Shown("SkillBlocker"));
        Assert.True(Play.Enabled("BtnTiny"));
    }

    [Fact]
    public void SwappingHeroes()
    {
        Play.Level(3);
        // Level index 3 opens the swap tutorial: the third avatar is hidden and the current avatar
        // and the pause button are disabled while it waits.
        Play.Do("wait 2.6");
        Assert.Equal("Choose the avatar to change hero", Play.Text("TutorialText"));
        Assert.False(Play.Shown("Avatar2"));
        Assert.False(Play.Enabled("Avatar0"));
        Assert.False(Play.Enabled("BtnPause"));
        Play.Printed();
        // Pressing Avatar1 swaps to hero type 1 with the swap sound, finishes tutorial 6 and shows
        // the invisibility button in place of push, with the avatar's fill dropping below 0.1.
        Play.Do("Avatar1 PressDown", "Avatar1 ResetFillValue", "wait 0.1");
        Assert.Equal(1, GameMatchManager.Instance.idCharacterTypeActive);
        Assert.Contains("sound: swap 0.5", Play.Printed());
        Assert.Equal(TutorialState.Done, PlayerBaseManager.Instance.tutorials[6]);
        Assert.True(Play.Shown("BtnInvisible"));
        Assert.False(Play.Shown("BtnPush"));
        Assert.True(Play.Get<Image>("Avatar1").fillAmount < 0.1f);
        // Three seconds later Avatar1 is disabled while Avatar0 is ready again, and Avatar1's back
        // image is filled almost to 1.
        Play.Do("wait 3");
        Assert.False(Play.Enabled("Avatar1"));
        Assert.True(Play.Enabled("Avatar0"));
        Assert.True(Play.Child("Avatar1", "AvatarBack").GetComponent<Image>().fillAmount > 0.99f);
    }

    [Fact]
    public void KeysAndGems()
    {
        // With 7 coins stored, a key and a 5-gem pickup update the HUD to "1 / 2" and "+ 5"; the
        // pickup text clears to a blank after about a second.
        Play.Level(5, p => p.coin = 7);
        Play.Do("Match BonusKey 1", "Hud DisplayGemValueCollected 5");
        Assert.Equal("1 / 2", Play.Text("KeyText"));
        Assert.Equal("+ 5", Play.Text("PickupText"));
        Play.Do("wait 1.1");
        Assert.Equal(" ", Play.Text("PickupText"));
        // After DisplayGem the counter reads 10, the stored 7 plus the 3 collected in this run.
        PlayerBaseManager.Instance.tempInfo.coinCollected = 3;
        Play.Do("Match DisplayGem");
        Assert.Equal("10", Play.Text("GemText"));
    }

    [Fact]
    public void GameOver()
    {
        Play.Level(5);
        PlayerBaseManager.Instance.tempInfo.coinCollected = 4;
        // Game over while the joystick is held must block the controls, cancel movement, recenter
        // the handle, put the camera's Animator in CameraVariable, make its body static and drop
        // the gems collected in this run.
        Play.Do("press JoyStick 50", "wait 0.1", "GameMatchStateControl MakeGameOver");
        Assert.True(Play.Shown("ControlBlocker"));
        Assert.Equal(0, GameController.Instance.sideMove);
        Assert.Equal(0, Play.Get<Image>("Handle").rectTransform.anchoredPosition.x);
        Assert.Equal("CameraVariable", Play.Get<Animator>("MainCamera").state);
        Assert.Equal(RigidbodyType2D.Static, Play.Get<Rigidbody2D>("MainCamera").bodyType);
        Assert.Equal(0, PlayerBaseManager.Instance.tempInfo.coinCollected);
        // The revive dialog appears between 1.8 and 2.0 seconds after game over, along with a
        // bottom banner; its NoThanks option shows only about three seconds later.
        Play.Do("wait 1.8");
        Assert.False(Play.Shown("ReviveDialog"));
        Play.Do("wait 0.2");
        Assert.True(Play.Shown("ReviveDialog"));
        Assert.Contains("ads: banner loaded BOTTOM", Play.Printed());
        Assert.False(Play.Shown("NoThanks"));
        Play.Do("wait 3.1");
        Assert.True(Play.Shown("NoThanks"));
        // Giving up closes the revive dialog and shows the game over dialog within half a second.
        Play.Do("Results ShowGameOverDialog", "wait 0.5");
        Assert.False(Play.Shown("ReviveDialog"));
        Assert.True(Play.Shown("GameOverDialog"));
    }

    [Fact]
    public void Revive()
    {
        // With 60 coins, a 50-gem revive leaves 10 in the saved player XML and adds 50 to the
        // generousity achievement, also saved.
        Play.Level(5, p => p.coin = 60);
        Play.Do("press JoyStick 50", "wait 0.5", "release JoyStick");
        // The invisibility cooldown is set by hand so the revive can be seen to clear it to 0.
        GameController.Instance.timeInvisibleCooldown = 3;
        Play.Do("GameMatchStateControl MakeGameOver", "wait 2.1", "Match RebornCharacter 50", "wait 0.1");
        Assert.Contains("<coin>10</coin>", PlayerPrefs.GetString("player"));
        Assert.Equal(50, AchievementBaseManager.Instance.achievementInfo.generousity);
        Assert.Contains("<generousity>50</generousity>", PlayerPrefs.GetString("achievement"));
        Assert.False(Play.Shown("ReviveDialog"));
        Assert.False(Play.Shown("ControlBlocker"));
        Assert.False(Play.Shown("RevivePopup"));
        Assert.Equal(0, GameController.Instance.timeInvisibleCooldown);
        // The revived hero is expected back at the match's rebornLocal x.
        Assert.Equal(GameMatchManager.Instance.rebornLocal.x, Play.Hero.x);
        Assert.Contains("fb: event 17_Revive_gem_level_5", Play.Printed());

        // The second game over is revived by a rewarded video instead: the output has the video
        // and its revive event, no gem revive event and no shortage notice.
        Play.Do("GameMatchStateControl MakeGameOver", "wait 2.1", "Match RebornCharacter 50", "Data PushTypeVideo 2", "wait 0.1", "show");
        string printed = Play.Printed();
        Assert.DoesNotContain("So sorry", printed);
        Assert.Contains("ads: rewarded video played", printed);
        Assert.Contains("fb: event 17_Revive_video_level_5", printed);
        Assert.DoesNotContain("17_Revive_gem", printed);
        Assert.False(Play.Shown("ReviveDialog"));
        Assert.False(Play.Shown("ControlBlocker"));
    }

    [Fact]
    public void Winning()
    {
        // Winning level index 0 with 4 gems collected: the win dialog appears between 3.9 and 4.1
        // seconds, shows "Collected + 10" with the win sound, saves levelUnlocked 1 and counts the
        // newplayer and effort achievements once each.
        Play.Level(0);
        PlayerBaseManager.Instance.tempInfo.coinCollected = 4;
        Play.Do("GameMatchStateControl MakeGameWin", "wait 3.9");
        Assert.False(Play.Shown("WinDialog"));
        Play.Do("wait 0.2");
        Assert.True(Play.Shown("WinDialog"));
        Assert.Equal("Collected + 10", Play.Text("WinGems"));
        string printed = Play.Printed();
        Assert.Contains("sound: win 0.5", printed);
        Assert.Contains("fb: event 17_LevelUnlocked_1", printed);
        Assert.Contains("<levelUnlocked>1</levelUnlocked>", PlayerPrefs.GetString("player"));
        Assert.Equal(1, AchievementBaseManager.Instance.achievementInfo.newplayer);
        Assert.Equal(1, AchievementBaseManager.Instance.achievementInfo.effort);

        // The x2 video raises the shown reward from 10 to 14 and disables its button, which is
        // still disabled two seconds later.
        Play.Do("BtnX2 PushTypeVideo 3", "BtnX2 DisableAfterPress");
        Assert.Equal("Collected + 14", Play.Text("WinGems"));
        Assert.False(Play.Enabled("BtnX2"));
        Play.Do("wait 2.1");
        Assert.False(Play.Enabled("BtnX2"));

        // Back on the stage select the 14 gems are in the player's coins and the counter, and
        // Level2 shows its number.
        Play.Do("Data BackSelectStageWhenWin", "wait 0.1");
        Assert.Equal(14, Play.Player.coin);
        Assert.Equal("14", Play.Text("GemCounter"));
        Assert.Equal("2", Play.Get<TextMeshProUGUI>("Level2").text);
    }

    [Fact]
    public void NextLevelReplayAndHome()
    {
        Play.Level(0);
        PlayerBaseManager.Instance.tempInfo.coinCollected = 5;
        // Going to the next level banks the 5 collected gems, clears the run's count, selects
        // level index 1 and shows its Level2 object and the Chapter 2 text.
        Play.Do("Match GoToNextLevel", "wait 0.3");
        Assert.Equal(1, Play.Player.levelSelected);
        Assert.Equal(5, Play.Player.coin);
        Assert.Equal(0, PlayerBaseManager.Instance.tempInfo.coinCollected);
        Assert.True(Play.Shown("Level2"));
        Assert.False(Play.Shown("Level1"));
        Assert.Equal("Chapter 2", Play.Text("ChapterText"));

        PlayerBaseManager.Instance.tempInfo.coinCollected = 3;
        // A replay banks 3 more (5 + 3 = 8), keeps level index 1 and leaves exactly one active
        // Level2 object, so the reloaded level is not duplicated.
        Play.Do("Match RePlayMatch", "wait 0.3");
        Assert.Equal(1, Play.Player.levelSelected);
        Assert.Equal(8, Play.Player.coin);
        Assert.True(Play.Shown("Level2"));
        Assert.Equal(1, Host.Live().Count(g => g.name == "Level2" && g.activeInHierarchy));

        Play.Printed();
        // Going home shows an interstitial and reaches INTRO without any wait command.
        Play.Do("Results Goto_Intro");
        Assert.Contains("ads: interstitial shown and closed", Play.Printed());
        Assert.Equal("INTRO", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void Tutorials()
    {
        // Level index 0 runs its tutorials in order: the welcome text at 1 s with the joystick
        // hidden, then the move prompt at 2.5 s.
        Play.Level(0);
        Play.Do("wait 1");
        Assert.Equal("Welcome my hero. I will show you how to fight!", Play.Text("TutorialText"));
        Assert.False(Play.Shown("JoyStick"));
        Play.Do("wait 1.5");
        Assert.Equal("Drag to move hero", Play.Text("TutorialText"));
        // A second of movement finishes tutorial 0, and the jump prompt follows 0.6 s later.
        Play.Do("press JoyStick 50", "wait 1", "release JoyStick");
        Assert.Equal(TutorialState.Done, PlayerBaseManager.Instance.tutorials[0]);
        Play.Do("wait 0.6");
        Assert.Equal("Press to jump", Play.Text("TutorialText"));
        Play.Do("Controller Jumping", "wait 0.2");
        // The drag-right step freezes time (timeScale 0) until a joystick press and release, which
        // restores 1 and finishes tutorial 1.
        Assert.Equal("Drag right to move hero", Play.Text("TutorialText"));
        Assert.Equal(0, Time.timeScale);
        Play.Do("press JoyStick 50", "release JoyStick");
        Assert.Equal(1, Time.timeScale);
        Assert.Equal(TutorialState.Done, PlayerBaseManager.Instance.tutorials[1]);

        // The push tutorial shows a wall that goes away once pushing starts, finishing tutorial 2.
        Play.Do("Hud PushTutorial");
        Assert.Equal("Hold this and drag joystick to push or pull", Play.Text("TutorialText"));
        Assert.True(Play.Shown("Wall"));
        Play.Do("Controller Pushing true");
        Assert.False(Play.Shown("Wall"));
        Assert.Equal(TutorialState.Done, PlayerBaseManager.Instance.tutorials[2]);

        Play.Do("Hud CollectedKeyTutorial");
        Assert.Equal("Treasure the stone key to unlock the gate", Play.Text("TutorialText"));
        // The key tutorial text clears to a blank after three seconds, hiding the key icon and
        // finishing tutorial 3.
        Play.Do("wait 3.1");
        Assert.Equal(" ", Play.Text("TutorialText"));
        Assert.False(Play.Shown("KeyIcon"));
        Assert.Equal(TutorialState.Done, PlayerBaseManager.Instance.tutorials[3]);

        Play.Level(2);
        // After a next-level move from level index 2, a swap to avatar 1 and 1.2 s of movement,
        // the jump prompt is shown again.
        Play.Do("Match GoToNextLevel", "wait 2.6", "Avatar1 PressDown", "press JoyStick 50", "wait 1.2");
        Assert.Equal("Press to jump", Play.Text("TutorialText"));
    }

    [Fact]
    public void Shop()
    {
        Play.Start();
        Play.Do("Data GoToTargetScene", "wait 0.1", "Data ShowUINonScaleTime Shop", "wait 0.1");
        // Gem pack 2 is listed as 500 gems for 2.99$.
        Assert.Equal("500", Play.Child("GemPack2", "Amount").GetComponent<Text>().text);
        Assert.Equal("2.99$", Play.Child("GemPack2", "Price").GetComponent<Text>().text);
        // The character tab hides the gem packs and shows nine tiles; tile 2 costs 50 and tile 1
        // has its button blocked.
        Play.Do("CHARACTER_TAB SendEventShopTab", "wait 0.1");
        Assert.False(Play.Shown("GemPack1"));
        Assert.Equal(9, Host.Live().Count(g => g.name == "CharacterTile" && g.activeInHierarchy));
        Assert.Equal("50", Play.Tile(2).statusOfPrice.text);
        Assert.True(Play.Tile(1).buttonBlocker.activeSelf);

        // With no gems the purchase fails with a notice that clears after about a second, and the
        // hero stays locked.
        Play.Do("CharacterTile#2 InteractiveWithButton");
        Assert.Equal("So sorry! Gem is not enought", Play.Text("ShopNotice"));
        Assert.False(CharacterBaseManager.Instance.characterPref.charactersGroup[0].characters[1].isUnlocked);
        Play.Do("wait 1.1");
        Assert.Equal(" ", Play.Text("ShopNotice"));

        // The shop video grants 100 gems, shown in both counters.
        Play.Do("WatchVideo PushTypeVideo 1");
        Assert.Equal("100", Play.Text("ShopGem"));
        Assert.Equal("100", Play.Text("GemCounter"));
        // Buying tile 2 spends 50, saves the coins and the equipped id 1, blocks tile 2's button,
        // marks tile 1 Unlocked and logs a purchase event.
        Play.Do("CharacterTile#2 InteractiveWithButton");
        Assert.Equal("50", Play.Text("ShopGem"));
        Assert.Equal("50", Play.Text("GemCounter"));
        Assert.Contains("<coin>50</coin>", PlayerPrefs.GetString("player"));
        Assert.Contains("<idCharacterEquipted>1</idCharacterEquipted>", PlayerPrefs.GetString("character"));
        Assert.True(Play.Tile(2).buttonBlocker.activeSelf);
        Assert.Equal("Unlocked", Play.Tile(1).statusOfPrice.text);
        Assert.Contains("fb: event 17_Buy_Ranger", Play.Printed());

        // Choosing tile 1 again equips id 0 without spending: coins stay at 50.
        Play.Do("CharacterTile#1 InteractiveWithButton");
        Assert.Equal(0, CharacterBaseManager.Instance.characterPref.charactersGroup[0].idCharacterEquipted);
        Assert.Equal("Unlocked", Play.Tile(2).statusOfPrice.text);
        Assert.Equal(50, Play.Player.coin);

        // The gem tab leaves no character tile active, and buying a pack plays the click sound.
        Play.Do("GEM_TAB SendEventShopTab", "wait 0.1", "GemPack2 PurchesPack");
        Assert.Equal(0, Host.Live().Count(g => g.name == "CharacterTile" && g.activeInHierarchy));
        Assert.True(Play.Shown("GemPack2"));
        Assert.Contains("sound: click 0.5", Play.Printed());
    }

    [Fact]
    public void Sound()
    {
        Play.Start();
        // Intro music starts within the first 0.1 s and plays again 30 s later, bracketed by the
        // 29.8 and 0.2 waits.
        Play.Do("wait 0.1");
        Assert.Contains("sound: intro_music 0.3", Play.Printed());
        Play.Do("wait 29.8");
        Assert.DoesNotContain("intro_music", Play.Printed());
        Play.Do("wait 0.2");
        Assert.Contains("sound: intro_music 0.3", Play.Printed());

        Play.Do("Data ShowUINonScaleTime OptionsPopup");
        Assert.Contains("sound: click 0.5", Play.Printed());
        // Both switches turn sound off: the music switch shows its off sprite, both audio sources
        // mute, and both flags are saved as false.
        Play.Do("MusicSwitch OnSwitch", "EffectSwitch OnSwitch");
        Assert.Equal("switch_off", Play.Get<Image>("MusicSwitch").sprite.name);
        Assert.True(SoundBackgroundManager.Instance.audioSource.mute);
        Assert.True(SoundEffectManager.Instance.fxAudio.mute);
        Assert.Contains("<isOnBackgroundSound>false</isOnBackgroundSound>", PlayerPrefs.GetString("player"));
        Assert.Contains("<isOnEffectSound>false</isOnEffectSound>", PlayerPrefs.GetString("player"));
        Play.Printed();
        // The AudioSource here prints even when muted, so no sound line in these 31 seconds, past
        // the music's repeat, means nothing was played.
        Play.Do("Data CloseUINonScaleTime OptionsPopup", "wait 31");
        Assert.DoesNotContain("sound:", Play.Printed());
    }

    [Fact]
    public void MenusAndNavigation()
    {
        Play.Start();
        // The clear data dialog reports its result; the rate flow opens the market address and
        // then the web store page.
        Play.Do("Data ShowUINonScaleTime ClearDataDialog", "wait 0.1");
        Assert.Equal("Data cleaned!", Play.Text("Message"));
        Play.Do("Data ShowUINonScaleTime RatePopup", "RatePopup OnClick_RateNow", "Data OpenRateLink");
        string printed = Play.Printed();
        Assert.Contains("open url: market://details?id=" + Application.identifier, printed);
        Assert.Contains("open url: https://play.google.com/store/apps/details?id=", printed);

        Play.Do("Data GoToGame", "wait 0.1");
        Assert.Equal("GAME", SceneManager.GetActiveScene().name);
        // Dialogs opened with scale time stop the game (timeScale 0) and closing them restores 1;
        // the non-scale variant leaves time running.
        Play.Do("Data ShowUIWithScaleTime PauseMenu");
        Assert.True(Play.Shown("PauseMenu"));
        Assert.Equal(0, Time.timeScale);
        Play.Do("Data CloseUIWithScaleTime PauseMenu");
        Assert.False(Play.Shown("PauseMenu"));
        Assert.Equal(1, Time.timeScale);
        Play.Do("Data ShowUINonScaleTime PauseMenu");
        Assert.Equal(1, Time.timeScale);

        // The pause blocker stays shown until the match is won; RebornWithVideo outside a game
        // over leaves the revive popup hidden.
        Play.Do("BtnPause OnBlocker");
        Assert.True(Play.Shown("PauseBlocker"));
        Play.Do("Match RebornWithVideo");
        Assert.False(Play.Shown("RevivePopup"));
        Play.Do("GameMatchStateControl MakeGameWin");
        Assert.False(Play.Shown("PauseBlocker"));

        // Rebuilding reloads GAME, after which the revive popup is shown and the pause menu is
        // not.
        Play.Do("Data RebuildSceneActive", "wait 0.1");
        Assert.Equal("GAME", SceneManager.GetActiveScene().name);
        Assert.True(Play.Shown("RevivePopup"));
        Assert.False(Play.Shown("PauseMenu"));
    }

    [Fact]
    public void Ads()
    {
        Play.Start();
        Play.Do("wait 0.1");
        string printed = Play.Printed();
        // The first frames load and show a top banner.
        Assert.Contains("ads: banner loaded TOP", printed);
        Assert.Contains("ads: banner shown", printed);
        Play.Do("Data BannerBottom_Show");
        // Moving the banner to the bottom hides and destroys the top one before loading and
        // showing the bottom one; once hidden, showing it again only shows it. Replace strips the
        // carriage returns that Console.WriteLine adds on Windows, so the exact comparisons hold
        // on every platform.
        Assert.Equal("ads: banner hidden\nads: banner destroyed\nads: banner loaded BOTTOM\nads: banner shown\n", Play.Printed().Replace("\r", ""));
        Play.Do("Data Banner_Hide");
        Assert.Equal("ads: banner hidden\n", Play.Printed().Replace("\r", ""));
        Play.Do("Data BannerBottom_Show");
        Assert.Equal("ads: banner shown\n", Play.Printed().Replace("\r", ""));
    }

    [Fact]
    public void Analytics()
    {
        Play.Start();
        Play.Do("wait 0.1");
        Assert.Contains("fb: activate app", Play.Printed());
        // Host.Pause sends OnApplicationPause to the active behaviours; pausing logs nothing,
        // while resuming activates the app again.
        Host.Pause(true);
        Assert.DoesNotContain("fb:", Play.Printed());
        Host.Pause(false);
        Assert.Contains("fb: activate app", Play.Printed());

        // Playing level 0 to a win and its x2 video logs the select, unlock, win and video events;
        // the expected win event text ends with a space, so it matches only where a space follows
        // the level number.
        Play.Do("Data GoToTargetScene", "wait 0.1", "Level1 OnPointerDown", "wait 0.1", "GameMatchStateControl MakeGameWin", "wait 4.1", "BtnX2 PushTypeVideo 3");
        string printed = Play.Printed();
        Assert.Contains("fb: event 17_LevelSelected_0", printed);
        Assert.Contains("fb: event 17_LevelUnlocked_1", printed);
        Assert.Contains("fb: event 17_Level_Win_0 ", printed);
        Assert.Contains("fb: event 17_Video_X2_Gem_Level_0", printed);
    }

    [Fact]
    public void CameraAndBackground()
    {
        Play.Level(5);
        var camera = Camera.main;
        // The camera starts at (0, 0, -10); 200 steps of BonusSizeView take the orthographic size
        // from 5 to about 8, and 200 of MinusSizeView bring it back to about 5.
        Assert.Equal(new Vector3(0, 0, -10), camera.transform.position);
        Play.Do(Enumerable.Repeat("MainCamera BonusSizeView", 200).ToArray());
        Assert.InRange(camera.orthographicSize, 8f, 8.03f);
        Play.Do(Enumerable.Repeat("MainCamera MinusSizeView", 200).ToArray());
        Assert.InRange(camera.orthographicSize, 4.97f, 5f);

        // Three seconds of movement carry the camera to between 12 and 15 on x and scroll the
        // background texture.
        Play.Do("press JoyStick 50", "wait 3");
        Assert.InRange(camera.transform.position.x, 12, 15);
        Assert.True(Play.Get<MeshRenderer>("Background").material.mainTextureOffset.x > 0);
        // Game over freezes the camera; a video revive brings it back near x = 0 within 3 s, and 9
        // s of movement take it to x = 40 with the background offset at 2.
        Play.Do("GameMatchStateControl MakeGameOver");
        var frozen = camera.transform.position;
        Play.Do("wait 1");
        Assert.Equal(frozen, camera.transform.position);
        Play.Do("Match RebornWithVideo", "wait 3");
        Assert.InRange(camera.transform.position.x, 0, 0.1f);
        Play.Do("press JoyStick 50", "wait 9");
        Assert.Equal(new Vector3(40, 0, -10), camera.transform.position);
        Assert.Equal(2f, Play.Get<MeshRenderer>("Background").material.mainTextureOffset.x, 3);
    }

    [Fact]
    public void ButtonFeedback()
    {
        Play.Start();
        // A press with 0.1 shrinks the play button to 0.9 scale, and releasing restores 1.
        Play.Do("wait 0.1", "BtnPlay PressDown 0.1");
        Assert.Equal(0.9f, Play.Find("BtnPlay").transform.localScale.x, 3);
        Play.Do("BtnPlay PressUp");
        Assert.Equal(1, Play.Find("BtnPlay").transform.localScale.x);
        Play.Do("wait 3");
        // After 3 seconds the FPS text reads exactly 51; the host's fixed step makes this reading
        // repeatable.
        Assert.Equal("FPS: 51", Play.Text("FpsText"));

        Play.Level(0);
        // On level 0 the push tutorial shows the push button but keeps it disabled.
        Play.Do("wait 0.5", "Hud PushTutorial");
        Assert.True(Play.Shown("BtnPush"));
        Assert.False(Play.Enabled("BtnPush"));
    }

    [Fact]
    public void TerrainHelpers()
    {
        var numbers = new List<int> { 3, 1, 2 };
        // The comparer returns b - a, so the list sorts descending: {3, 1, 2} becomes {3, 2, 1}.
        numbers.Sort(new Ferr.LambdaComparer<int>((a, b) => b - a));
        Assert.Equal(new[] { 3, 2, 1 }, numbers);
        // A new segment description holds one 50 by 50 body piece and applies to the Top
        // direction.
        var segment = new Ferr2DT_SegmentDescription();
        Assert.Single(segment.body);
        Assert.Equal(50, segment.body[0].width);
        Assert.Equal(50, segment.body[0].height);
        Assert.Equal(Ferr2DT_TerrainDirection.Top, segment.applyTo);
    }
}
