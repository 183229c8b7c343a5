/*
 * Builds each of the three scenes in code, for Program's command loop to drive. Register gives
 * Host one builder per SCENE name, and each builder calls Data for the managers, camera and
 * loading panel that every scene shares, then adds its own objects and wires their fields. Objects
 * come from a chain of helpers: Go makes and parents an object, Img adds an Image with a sprite,
 * Panel sets whether it starts active, Btn adds a Button to a Panel, and Txt adds a Text. Private
 * serialized fields are written by reflection through Set, so the boxed type of each value must
 * match the field's type.
 */
using System.Linq;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The three scenes in build order, each built in code with the fields a scene file would set.
/// Prefabs sit under an inactive root, so that they are assets and not scene objects.
/// </summary>
public static class Scenes
{
    public static void Register()
    {
        // The key is the enum's name as text, the same text LoadingScene.ActiveLoadingUI loads
        // from targetScene.ToString(), so a loading panel always names a scene registered here.
        Host.AddScene(SCENE.INTRO.ToString(), Intro);
        Host.AddScene(SCENE.SELECTSTAGE.ToString(), SelectStage);
        Host.AddScene(SCENE.GAME.ToString(), Game);
    }

    static void Intro()
    {
        // The options popup is built before Data so that SoundBackgroundManager.popupOption can
        // point at it; both sound switches live inside it.
        var options = Panel("OptionsPopup", null);
        Switch("MusicSwitch", options, ButtonSwitch.TYPE_BUTTON.BACKGROUND_MUSIC);
        Switch("EffectSwitch", options, ButtonSwitch.TYPE_BUTTON.EFFECT_SOUND);
        var data = Data(SoundBackgroundManager.SOUNDBACKGROUND_LOCAL.INTRO_SCENE, options, SCENE.SELECTSTAGE);
        // Only INTRO sets auto_show on the Data object's AdsUnit; the other scenes leave that
        // private field at its default.
        Set(data.GetComponent<AdsUnit>(), "auto_show", true);
        // RatePopup starts inactive, as does the clear-data dialog, because Dialog builds its
        // panel inactive.
        Panel("RatePopup", null, false).AddComponent<RatePopup>();
        Dialog("ClearDataDialog", DialogReporter.DIALOG_TYPE.CLEAR_DATA);
        Btn("BtnPlay", null).AddComponent<EffectButtonPress>();
        // Only INTRO and GAME get the FPS counter; SelectStage does not call Fps.
        Fps();
    }

    static void SelectStage()
    {
        // Here Data targets GAME, so this scene's loading panel leads into the game.
        Data(SoundBackgroundManager.SOUNDBACKGROUND_LOCAL.SELECTLEVEL_SCENE, null, SCENE.GAME);
        // Forty-five level buttons: idButton runs 0 to 44 while the names run Level1 to Level45,
        // and each sits 3 units right of the one before, so Level10 (i = 9) is at x 27.
        for (int i = 0; i < 45; i++)
        {
            var level = Btn("Level" + (i + 1), null);
            level.transform.position = new Vector3(i * 3, 0);
            var button = level.AddComponent<ButtonLevel>();
            button.idButton = i;
            // The level text is a TextMeshProUGUI on the button object itself, so Show prints it
            // on the same line as the button's image.
            button.txtLevelDisplay = level.AddComponent<TextMeshProUGUI>();
            button.buttonBlocker = Panel("Blocker", level.transform);
            button.iconSelected = Panel("Selected", level.transform);
        }
        var gemCounter = Txt("GemCounter", null);
        // TextFieldGem writes into the Text on its own object.
        gemCounter.gameObject.AddComponent<TextFieldGem>().txtGemCollected = gemCounter;

        // The tile sits under an inactive Prefabs root, so activeInHierarchy is false: Find and
        // Show skip it, and the shop reaches it through itemCharacterPrefab.
        var tile = Btn("CharacterTile", Go("Prefabs", null, false).transform);
        var item = tile.AddComponent<ItemCharacter>();
        item.iconEquipted = Img("Equipped", tile.transform);
        item.iconOfPrice = Img("PriceIcon", tile.transform);
        item.iconCharacter = Img("Portrait", tile.transform);
        item.iconGold = new Sprite("gold");
        item.iconIAP = new Sprite("iap");
        item.statusOfPrice = Txt("Status", tile.transform);
        item.txtCharacterName = Txt("Name", tile.transform);
        item.buttonBlocker = Panel("Blocker", tile.transform);
        // The tab name matches one of the two ButtonShopTab names built below.
        tile.AddComponent<ItemShopController>().thisTabName = "CHARACTER_TAB";

        // The shop starts hidden.
        var shopPanel = Panel("Shop", null, false);
        var shop = shopPanel.AddComponent<ShopContainer>();
        shop.txtGemCollected = Txt("ShopGem", shopPanel.transform);
        shop.txtCharacterGemNotify = Txt("ShopNotice", shopPanel.transform);
        shop.itemContainer = Go("Items", shopPanel.transform);
        shop.itemCharacterPrefab = item;
        shop.itemWatchVideo = Btn("WatchVideo", shopPanel.transform);
        shop.itemWatchVideo.AddComponent<AdsUnit>();
        // Three gem packs of 100, 500 and 1200 gems, priced i * 2 + 0.99, so 0.99, 2.99 and 4.99,
        // with icons pack1 to pack3.
        shop.iapPack = new[] { 100f, 500f, 1200f }.Select((gems, i) => new IAPPackList { numberOfPack = gems, numberOfPrice = i * 2 + 0.99f, iconOfPack = new Sprite("pack" + (i + 1)) }).ToArray();
        // Each pack also gets a live button under Items, with the same numbers copied onto its
        // ItemIAP; iapPackage holds these objects in pack order.
        shop.iapPackage = shop.iapPack.Select((pack, i) =>
        {
            var pack_object = Btn("GemPack" + (i + 1), shop.itemContainer.transform);
            var iap = pack_object.AddComponent<ItemIAP>();
            iap.numberOfPack = pack.numberOfPack;
            iap.numberOfPrice = pack.numberOfPrice;
            iap.iconOfPack = Img("PackIcon", pack_object.transform);
            iap.txtDisplayNumber = Txt("Amount", pack_object.transform);
            iap.txtDisplayPrice = Txt("Price", pack_object.transform);
            return pack_object;
        }).ToArray();
        // The first pack's ItemIAP doubles as the prefab, so itemIAPPrefab is a live object under
        // Items, not an inactive asset.
        shop.itemIAPPrefab = shop.iapPackage[0].GetComponent<ItemIAP>();
        // One blocker panel is shared by both tabs.
        var tabBlocker = Panel("TabBlocker", shopPanel.transform);
        foreach (var name in new[] { "GEM_TAB", "CHARACTER_TAB" })
        {
            // A tab's iconTab is the Image that Btn already put on the same object.
            var tab = Btn(name, shopPanel.transform).AddComponent<ButtonShopTab>();
            tab.thisTabName = name;
            tab.iconTab = tab.GetComponent<Image>();
            tab.iconDefault = new Sprite("tab");
            tab.iconHolding = new Sprite("tab_holding");
            tab.buttonBlocker = tabBlocker;
        }
        Dialog("MoneyDialog", DialogReporter.DIALOG_TYPE.MONEY_NOT_ENOUGHT);
    }

    static void Game()
    {
        // From the game, the loading panel leads back to SELECTSTAGE.
        var data = Data(SoundBackgroundManager.SOUNDBACKGROUND_LOCAL.GAME_SCENE, null, SCENE.SELECTSTAGE);
        // This relies on Data having just created MainCamera; called before Data, it would find no
        // camera to add the follow parts to.
        var camera = GameObject.Find("MainCamera");
        // MCController.Update moves the camera by setting this body's velocity toward the hero,
        // scaled by speedFollow.
        camera.AddComponent<Rigidbody2D>();
        camera.AddComponent<Animator>();
        var follow = camera.AddComponent<CameraFollow>();
        follow.minSize = 5;
        follow.maxSize = 8;
        follow.speedFollow = 2;
        var background = Go("Background", null);
        // Show reports this renderer's texture offset.
        background.AddComponent<MeshRenderer>();
        background.AddComponent<QuadLayer>().speedFollow = 50;

        var hud = Go("Hud", null);
        // MCController reads and writes this manager's rebornLocal and mcLocal.
        var match = Go("Match", hud.transform).AddComponent<GameMatchManager>();
        match.txtKeyCollected = Txt("KeyText", hud.transform);
        match.txtGemCollected = Txt("GemText", hud.transform);
        Levels();

        var controller = Go("Controller", null).AddComponent<GameController>();
        var skills = Go("SkillButtons", hud.transform);
        // The skill buttons are push, invisible and tiny in that order; only the first gets
        // ButtonPushing.
        controller.btnSkills = new[] { "BtnPush", "BtnInvisible", "BtnTiny" }.Select(name => Btn(name, skills.transform)).ToArray();
        controller.btnSkills[0].AddComponent<ButtonPushing>();
        controller.imgSkillCooldown = Img("SkillCooldown", skills.transform);
        controller.skillBlocker = Panel("SkillBlocker", skills.transform);
        controller.controlBlocker = Panel("ControlBlocker", hud.transform);

        var hudInGame = hud.AddComponent<HudInGame>();
        hudInGame.chapterDisplay = Panel("ChapterPanel", hud.transform);
        hudInGame.txtLevel = Txt("ChapterText", hudInGame.chapterDisplay.transform);
        hudInGame.txtGemCollected = Txt("PickupText", hud.transform);
        // The tutorial shadow starts hidden.
        hudInGame.tuttorialShadowPanel = Panel("TutorialShadow", hud.transform, false);
        hudInGame.txtTutorial = Txt("TutorialText", hud.transform);
        hudInGame.joyStickControl = JoyStick(hud.transform);
        hudInGame.btnJump = Btn("BtnJump", hud.transform);
        hudInGame.btnJump.AddComponent<EffectButtonPress>();
        hudInGame.btnSkillContainer = skills;
        hudInGame.imgKeyIcon = Panel("KeyIcon", hud.transform);
        hudInGame.avatarContainer = Go("Avatars", hud.transform);
        // Avatars 0 to 2 match the hero ids used by ButtonSwapMC, and the third, Avatar2, is the
        // one listed in avatarDisable.
        var avatars = Enumerable.Range(0, 3).Select(id => Avatar(id, hudInGame.avatarContainer.transform)).ToArray();
        hudInGame.avatarDisable = new[] { avatars[2] };
        hudInGame.position_start_tuttorial_swap = 4;

        var results = Go("Results", null).AddComponent<ResultUIInGameController>();
        // The results controller uses the SceneTransporter on this scene's Data object.
        results.scene_transporter = data.GetComponent<SceneTransporter>();
        results.tutorialReborn = Panel("ReviveTutorial", null);
        results.gameRebornDialog = Panel("ReviveDialog", null);
        // This text belongs to the match manager, though it sits inside the revive dialog.
        match.txtRebornGemNotify = Txt("ReviveGemText", results.gameRebornDialog.transform);
        // btn_not_reborn is private, so Set writes it with the dialog's NoThanks button.
        Set(results.gameRebornDialog.AddComponent<GameRebornPopup>(), "btn_not_reborn", Btn("NoThanks", results.gameRebornDialog.transform));
        results.gameOverDialog = Panel("GameOverDialog", null);
        results.gameRattingDialog = Panel("RatingDialog", null);
        results.gameRattingDialog.AddComponent<RatePopup>();
        results.gameWinDialog = Panel("WinDialog", null);
        // TxtGemCollected gets the Text on its own object as thisText.
        var gems = Txt("WinGems", results.gameWinDialog.transform).gameObject.AddComponent<TxtGemCollected>();
        gems.thisText = gems.GetComponent<Text>();
        // BtnX2 has its own AdsUnit. Its Button is shared by TxtGemCollected and ResultPopup, and
        // its Text is added to the button object itself.
        var x2 = Btn("BtnX2", results.gameWinDialog.transform);
        x2.AddComponent<AdsUnit>();
        gems.btnX2Reward = x2.GetComponent<Button>();
        gems.btn_X2Reward_Text = x2.AddComponent<Text>();
        x2.AddComponent<ResultPopup>().btnX2Reward = gems.btnX2Reward;
        results.gameIGM = Panel("PauseMenu", null);

        var pause = Btn("BtnPause", hud.transform);
        // The pause blocker starts hidden.
        pause.AddComponent<ButtonBlocker>().btnBlocker = Panel("PauseBlocker", hud.transform, false);
        pause.AddComponent<TutorialBlockButton>();
        Panel("RevivePopup", hud.transform).AddComponent<PopupController>();
        Fps();
    }

    /// <summary>45 level prefabs in stage 0, each with its settings, a gem pack and the hero.</summary>
    static void Levels()
    {
        // This inactive root keeps the 45 level prefabs out of the live scene; GameLevelManager
        // reaches them through stages.
        var prefabs = Go("Prefabs", null, false);
        var stage = new GameStage
        {
            levelStage = Enumerable.Range(0, 45).Select(i =>
            {
                var level = Go("Level" + (i + 1), prefabs.transform);
                var capacity = level.AddComponent<LevelCapacity>();
                // idMCFirst picks the starting hero: 2 for Level2 (i = 1), 1 for Level3 (i = 2),
                // and 0 for every other level.
                capacity.idMCFirst = i == 1 ? 2 : i == 2 ? 1 : 0;
                capacity.keyNumberNeed = 2;
                // Every level gets the same bounds, x from -5 to 40 and y from -2 to 4.
                capacity.minPosition = new Vector2(-5, -2);
                capacity.maxPosition = new Vector2(40, 4);
                capacity.gemPackage = Panel("GemPackage", level.transform);
                // With these numbers MCController's jump starts at 10 units a second and loses 30
                // a second, so it rises for about 0.33 s to about 1.67 units above the ground.
                var hero = Go("Hero", level.transform).AddComponent<MCController>();
                hero.speed = 5;
                hero.jumpSpeed = 10;
                hero.gravity = 30;
                // Tiny halves x and y and keeps z.
                hero.tinyScale = new Vector3(0.5f, 0.5f, 1);
                hero.tinyCooldown = 5;
                hero.invisibleCooldown = 4;
                hero.skin = Panel("Skin", hero.transform);
                // Only Level1 gets the tutorial wall.
                if (i == 0) Panel("Wall", level.transform).AddComponent<TutorialWall>();
                return level;
            }).ToArray()
        };
        // One stage holds all 45 levels.
        Go("LevelManager", null).AddComponent<GameLevelManager>().stages = new[] { stage };
    }

    static GameObject JoyStick(Transform parent)
    {
        var control = Img("JoyStick", parent);
        // The joystick is 300 by 100.
        control.rectTransform.sizeDelta = new Vector2(300, 100);
        var joyStick = control.gameObject.AddComponent<GameJoyStick>();
        Img("Handle", control.transform);
        joyStick.imgSideLeft = Img("SideLeft", control.transform);
        joyStick.imgSideRight = Img("SideRight", control.transform);
        // The floats are passed as 20f and 40f because FieldInfo.SetValue rejects a boxed int for
        // a float field.
        Set(joyStick, "no_action_range", 20f);
        Set(joyStick, "no_swap_range", 40f);
        return control.gameObject;
    }

    static GameObject Avatar(int id, Transform parent)
    {
        var avatar = Btn("Avatar" + id, parent);
        var swap = avatar.AddComponent<ButtonSwapMC>();
        swap.idMC = id;
        // The swap cooldown and the fill time are both 3.
        swap.timeSwapCooldown = 3;
        swap.iconAvatar = avatar.GetComponent<Image>();
        // Sprites are named by hero id, so Avatar0 uses hero0 and hero0_using.
        swap.iconDefault = new Sprite("hero" + id);
        swap.iconUsing = new Sprite("hero" + id + "_using");
        // The same background image becomes the fill's iconAvatar, so the cooldown fill draws on
        // it.
        swap.backgroundAvatar = Img("AvatarBack", avatar.transform);
        swap.block_swap = Panel("SwapBlock", avatar.transform);
        var fill = avatar.AddComponent<IconAvatarFill>();
        fill.timeCooldown = 3;
        fill.iconAvatar = swap.backgroundAvatar;
        return avatar;
    }

    /// <summary>The objects every scene holds: the ads manager, the Data managers, the camera and the loading panel.</summary>
    static GameObject Data(SoundBackgroundManager.SOUNDBACKGROUND_LOCAL scenePlay, GameObject popupOption, SCENE target)
    {
        // 100 is a boxed int, so the private rewarded_coin field must be an int for SetValue to
        // take it.
        Set(Go("AdsManager", null).AddComponent<AdsManager>(), "rewarded_coin", 100);
        var data = Go("Data", null);
        var prefs = data.AddComponent<PrefCustomer>();
        Set(prefs, "prefs_version", 1);
        prefs.playerPrefKey = "player";
        prefs.archievermentPrefKey = "achievement";
        prefs.characterPrefKey = "character";

        var player = data.AddComponent<PlayerBaseManager>();
        // Both music and effects start switched on.
        player.playerInfo = new PlayerDB { isOnBackgroundSound = true, isOnEffectSound = true };
        // Ten tutorial slots, each starting at TutorialState.None, the zero value.
        player.tutorials = new TutorialState[10];
        player.tempInfo = new PlayerDBTemp();
        data.AddComponent<AchievementBaseManager>().achievementInfo = new AchievementDB();

        // Three hero types with three names each; a type's index is its idCharacterType.
        var heroes = new[] { new[] { "Archer", "Ranger", "Hunter" }, new[] { "Ninja", "Shadow", "Ghost" }, new[] { "Gnome", "Pixie", "Sprite" } };
        var characters = data.AddComponent<CharacterBaseManager>();
        // In each group the first hero is unlocked, the second costs 50 + 100 * type (50, 150,
        // 250) and keeps the default Gold, and the third costs 5 with moneyType IAP.
        characters.characterPref = new CharacterDataBase
        {
            charactersGroup = heroes.Select((names, type) => new CharacterGroupInFo
            {
                idCharacterType = type,
                characters = new[]
                {
                    new CharacterInFoBase { characterName = names[0], isUnlocked = true },
                    new CharacterInFoBase { characterName = names[1], numberOfPrice = 50 + 100 * type },
                    new CharacterInFoBase { characterName = names[2], numberOfPrice = 5, moneyType = TypeOfPrice.IAP }
                }
            }).ToArray()
        };
        // The core list mirrors the groups, with each preview sprite named after the lower-cased
        // hero, such as archer.
        characters.characterCore = heroes.Select((names, type) => new CharacterSkeletonGroup
        {
            idCharacterType = type,
            characters = names.Select(name => new CharacterSkeletonCore { characterName = name, iconPreview = new Sprite(name.ToLower()) }).ToArray()
        }).ToArray();

        var effects = data.AddComponent<SoundEffectManager>();
        effects.fxAudio = data.AddComponent<AudioSource>();
        // The group order matters: ui is fifth (index 4) and click is its first clip, the numbers
        // SoundEffectEnums gives.
        effects.soundGroup = new[]
        {
            Sounds("hero", "run", "jump", "land"),
            Sounds("skill", "push", "tiny", "big", "invisible", "visible", "revive", "swap"),
            Sounds("pickup", "gem", "key"),
            Sounds("enemy", "hit"),
            Sounds("ui", "click", "win", "lose")
        };
        var music = data.AddComponent<SoundBackgroundManager>();
        // Music plays through its own AudioSource, separate from the effects source.
        music.audioSource = data.AddComponent<AudioSource>();
        music.scenePlay = scenePlay;
        music.timePlayAgain = 30;
        music.introSceneSound = new AudioClip("intro_music");
        music.selectLevelSceneSound = new AudioClip("map_music");
        music.soundStage = new[] { new SoundStageBackground { soundName = "stage1", soundClip = new AudioClip("stage1_music") } };
        music.popupOption = popupOption;

        data.AddComponent<FBManager>();
        data.AddComponent<AdsUnit>();
        data.AddComponent<SceneTransporter>();
        data.AddComponent<MenuUIController>();
        // The camera is made here, which is why Game can find MainCamera after Data returns.
        Go("MainCamera", null).AddComponent<Camera>();
        var loading = Go("Loading", null).AddComponent<LoadingScene>();
        // The panel stays hidden until ActiveLoadingUI turns it on and loads targetScene.
        loading.loadingPanel = Panel("LoadingPanel", loading.transform, false);
        loading.targetScene = target;
        return data;
    }

    /// <summary>
    /// Each clip is named after its sound.
    /// </summary>
    static SoundGroupInFo Sounds(string group, params string[] clips) => new SoundGroupInFo
    {
        groupName = group,
        SoundFileFile = clips.Select(clip => new SoundFileInFo { soundName = clip, soundClip = new AudioClip(clip) }).ToArray()
    };

    static void Switch(string name, GameObject options, ButtonSwitch.TYPE_BUTTON type)
    {
        var button = Btn(name, options.transform).AddComponent<ButtonSwitch>();
        button.typeSelected = type;
        // iconButton is the Image that Btn already put on the switch.
        button.iconButton = button.GetComponent<Image>();
        button.iconSwitchOn = new Sprite("switch_on");
        button.iconSwitchOff = new Sprite("switch_off");
    }

    static void Dialog(string name, DialogReporter.DIALOG_TYPE type)
    {
        // Dialogs start inactive, each with a Message text inside.
        var dialog = Panel(name, null, false).AddComponent<DialogReporter>();
        dialog.typeSelected = type;
        dialog.txtReported = Txt("Message", dialog.transform);
    }

    static void Fps()
    {
        var fps = Txt("FpsText", null);
        fps.gameObject.AddComponent<FPSRender>().fpsText = fps;
    }

    /// <summary>
    /// A null parent leaves the object at the root. An inactive object also hides its children,
    /// which is how the Prefabs roots keep their contents out of the scene.
    /// </summary>
    static GameObject Go(string name, Transform parent, bool active = true)
    {
        var go = new GameObject(name);
        go.transform.SetParent(parent);
        go.SetActive(active);
        return go;
    }

    static Text Txt(string name, Transform parent) => Go(name, parent).AddComponent<Text>();

    /// <summary>An image whose blank sprite is named after the object.</summary>
    static Image Img(string name, Transform parent)
    {
        var image = Go(name, parent).AddComponent<Image>();
        // The sprite is the object's name in lower case, so BtnPlay gets btnplay, and Show prints
        // [btnplay].
        image.sprite = new Sprite(name.ToLower());
        return image;
    }

    static GameObject Panel(string name, Transform parent, bool active = true)
    {
        var panel = Img(name, parent).gameObject;
        // Setting active after Img means a hidden panel keeps its Image and sprite.
        panel.SetActive(active);
        return panel;
    }

    static GameObject Btn(string name, Transform parent)
    {
        // Every button is a Panel, so it has an Image named after it, which code such as
        // tab.GetComponent<Image>() relies on.
        var button = Panel(name, parent);
        button.AddComponent<Button>();
        return button;
    }

    /// <summary>Sets a private [SerializeField] field, as the scene file does.</summary>
    static void Set(object target, string field, object value) =>
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);
}
