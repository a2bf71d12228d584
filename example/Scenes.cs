/*
 * Builds each scene's objects when Engine loads it. Register sets the PlayFab title id and maps
 * the names Splash, MainMenu, Main and SnapScene to builder methods. Every builder starts with
 * Common, then creates named objects through small helpers and wires them into the public fields
 * of the game's scripts. Where a script has several fields of one type (AudioClip, Button,
 * Sprite), reflection gives each field an object named after it. Btn and Named look up objects
 * that earlier steps created, so the order of steps inside a builder matters.
 */
using System.Linq;
using System.Reflection;
using GoogleMobileAds.Api;
using PlayFab;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.UI;

/// <summary>
/// Builds each scene's objects as Unity's scene files would hold them: the names, tags, children,
/// components and inspector values that the scripts look up or read. Art is blank.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// One constant feeds both PlayFabSettings.TitleId and the OnlineServicesSettings asset built
    /// in BuildSplash, so the two cannot disagree.
    /// </summary>
    public const string TitleId = "5A1E7";

    public static void Register()
    {
        // As the PlayFab SDK's own settings asset sets it.
        PlayFabSettings.TitleId = TitleId;
        // Program calls Register before it loads Splash, so every one of these names already has a
        // builder by then.
        Engine.RegisterScene("Splash", BuildSplash);
        Engine.RegisterScene("MainMenu", BuildMainMenu);
        Engine.RegisterScene("Main", BuildMain);
        Engine.RegisterScene("SnapScene", BuildSnapScene);
    }

    /// <summary>
    /// Every scene object is created here. The tag is set at construction, a parented object is
    /// moved onto its parent, and the active flag is applied last.
    /// </summary>
    static GameObject Make(string name, GameObject parent = null, bool active = true, string tag = "Untagged")
    {
        var go = new GameObject(name) { tag = tag };
        if (parent != null)
        {
            go.transform.parent = parent.transform;
            // Zeroing the local position puts a child exactly on its parent; Place can move it
            // afterwards.
            go.transform.localPosition = Vector3.zero;
        }
        go.SetActive(active);
        return go;
    }

    static T Add<T>(string name, GameObject parent = null, bool active = true) where T : Component, new()
    {
        return Make(name, parent, active).AddComponent<T>();
    }

    /// <summary>
    /// Sets the world position, so for a parented object it overrides the zero local position Make
    /// gave it. Returning the object lets calls nest, as in Place(Make(...)).
    /// </summary>
    static GameObject Place(GameObject go, float x, float y, float z)
    {
        go.transform.position = new Vector3(x, y, z);
        return go;
    }

    /// <summary>
    /// Gives the object a Collider sized width by height by depth with the given trigger flag.
    /// Returning the collider lets a caller reach its gameObject and add a component, as the
    /// boundaries and Target do.
    /// </summary>
    static Collider Box(GameObject go, float width, float height, float depth, bool trigger = false)
    {
        Collider box = go.AddComponent<Collider>();
        box.size = new Vector3(width, height, depth);
        box.isTrigger = trigger;
        return box;
    }

    /// <summary>
    /// A sprite here carries only a name, which is what show prints after sprite=.
    /// </summary>
    static Sprite Art(string name)
    {
        return new Sprite { name = name };
    }

    static Text Label(string name, GameObject parent, string text = "")
    {
        Text label = Add<Text>(name, parent);
        label.text = text;
        return label;
    }

    static Image Picture(string name, GameObject parent, bool active = true)
    {
        Image image = Add<Image>(name, parent, active);
        image.sprite = Art(name);
        return image;
    }

    static Button Btn(string name, GameObject parent, bool active = true)
    {
        Picture(name, parent, active);
        // Picture already made the child, so it is looked up by name under the parent to take the
        // Button. Children of one parent therefore need distinct names, or the Button lands on the
        // first child with that name. The parent must not be null.
        return parent.transform.Find(name).gameObject.AddComponent<Button>();
    }

    static GameObject Panel(string name, GameObject canvas)
    {
        // Panels start inactive and carry the tag panel.
        return Make(name, canvas, false, "panel");
    }

    /// <summary>Every scene has a camera tagged MainCamera and an EventManager.</summary>
    static Camera Common()
    {
        Camera camera = Make("Main Camera", null, true, "MainCamera").AddComponent<Camera>();
        Add<EventManager>("EventManager");
        return camera;
    }

    /// <summary>The ten masks, named as the Masks members, each with its eyes as first child.</summary>
    static GameObject[] MaskModels(GameObject parent)
    {
        // The order matches the Masks members after None, and BuildInventory and BuildMain rely on
        // it: index 0 is Mask and index 9 is BullSkull.
        return new[] { "Mask", "CrackedMask", "CatMask", "Clown", "Moustach", "Uncle", "UncleWhistle", "Elephant", "Party", "BullSkull" }
            .Select(name =>
            {
                // All ten share the world point (-11.79, 0, 9) whatever their parent's position,
                // and their Eyes start inactive.
                GameObject mask = Place(Make(name, parent), -11.79f, 0f, 9f);
                Make("Eyes", mask, false);
                return mask;
            }).ToArray();
    }

    static void BuildSplash()
    {
        Common();
        Add<Splash>("Splash");

        AudioManager audio = Add<AudioManager>("AudioManager");
        // Every public AudioClip field on AudioManager gets a clip named after the field with Clip
        // and Audio removed, so a field named MenuClip would get a clip named Menu.
        foreach (FieldInfo field in typeof(AudioManager).GetFields().Where(f => f.FieldType == typeof(AudioClip)))
        {
            string clip = field.Name.Replace("Clip", "").Replace("Audio", "");
            // Gameplay and Menu clips last 30 seconds, all others a quarter second.
            field.SetValue(audio, new AudioClip { name = clip, length = clip == "Gameplay" || clip == "Menu" ? 30f : 0.25f });
        }
        audio.SoundBtnEnabledImage = Art("SoundOn");
        audio.SoundBtnDisabledImage = Art("SoundOff");
        audio.MusicBtnEnabledImage = Art("MusicOn");
        audio.MusicBtnDisabledImage = Art("MusicOff");
        audio.MusicMixer = new AudioMixerGroup { name = "Music" };
        audio.effectMixer = new AudioMixerGroup { name = "Effects" };

        PlayFabManager playFab = Add<PlayFabManager>("PlayFabManager");
        // The local save starts with IsClownUnloacked set to true.
        playFab.LocalGameData = new GameData { name = "GameData", IsClownUnloacked = true };
        // These flags follow Application.platform, which Program sets before Splash loads. For the
        // three platforms Program can set, exactly one flag is true.
        playFab.Editor = Application.platform == RuntimePlatform.LinuxEditor;
        playFab.Android = Application.platform == RuntimePlatform.Android;
        playFab.Ios = Application.platform == RuntimePlatform.IPhonePlayer;

        Add<OnlineServicesManager>("OnlineServicesManager").OnlineServicesSettingsAsset =
            new OnlineServicesSettings { name = "OnlineServicesSettings", TitleId = TitleId, PhotonAppID = "photon-app-0001" };

        // The ad asset holds a plain key and an iOs key for each of interstitial, rewarded video
        // and banner. The lines below put the banner at the bottom and switch all three ad kinds
        // on.
        TalvaZaMonetization ads = Add<TalvaZaMonetization>("TalvaZaMonetization");
        ads.MonetizationAsset = new MonetizationSettings
        {
            name = "MonetizationSettings",
            InterstitialKey = "ca-app-pub-0000000000000000/1111111111",
            RewardVideoKey = "ca-app-pub-0000000000000000/2222222222",
            BannerKey = "ca-app-pub-0000000000000000/3333333333",
            InterstitialKeyiOs = "ca-app-pub-0000000000000000/4444444444",
            RewardVideoKeyiOs = "ca-app-pub-0000000000000000/5555555555",
            BannerKeyiOs = "ca-app-pub-0000000000000000/6666666666"
        };
        ads.BannerAdPosition = AdPosition.Bottom;
        ads.UseBannerAds = true;
        ads.UseInterstitialAds = true;
        ads.UseRewardAds = true;
    }

    static void BuildMainMenu()
    {
        Common();
        // Prefabs is inactive, so templates built under it, such as Tab, are not active in the
        // hierarchy and show skips them.
        GameObject prefabs = Make("Prefabs", null, false);
        GameObject canvas = Make("Canvas");

        UIEventManager ui = Add<UIEventManager>("UIEventManager");
        ui.Logo = Picture("Logo", canvas).transform;
        ui.StoneLogo = Picture("StoneLogo", canvas).transform;
        ui.LightGameObject = Picture("Light", canvas).transform;
        ui.yCenter = 0f;
        ui.hight = 10;
        ui.LeaderBoardButton = Btn("LeaderBoardButton", canvas);
        ui.Socialmediabutton = Btn("SocialMediaButton", canvas);
        ui.SettingButton = Btn("SettingButton", canvas);
        // The three social buttons and the settings buttons start inactive; SettingOptions reuses
        // the Music and Sound buttons and adds InfoButton.
        ui.SocialOptions = new[] { "FacebookButton", "YoutubeButton", "TwitterButton" }.Select(name => Btn(name, canvas, false).gameObject).ToArray();
        ui.MusicButton = Btn("MusicButton", canvas, false);
        ui.SoundButton = Btn("SoundButton", canvas, false);
        ui.SettingOptions = new[] { ui.MusicButton.gameObject, ui.SoundButton.gameObject, Btn("InfoButton", canvas, false).gameObject };

        ui.Panel_Leaderboard = Panel("Panel_Leaderboard", canvas);
        // Content, inside the leaderboard panel, is what LeaderboardManager receives as Parent.
        GameObject content = Make("Content", ui.Panel_Leaderboard);
        GameObject tab = Make("Tab", prefabs);
        // The Tab template's children 1 to 5, position, GooglePlay and GameCenter start inactive.
        // The position child gets its Text only after this loop has created it; name and score are
        // active labels.
        foreach (string child in new[] { "1", "2", "3", "4", "5", "position", "GooglePlay", "GameCenter" }) Make(child, tab, false);
        tab.transform.Find("position").gameObject.AddComponent<Text>();
        Label("name", tab);
        Label("score", tab);
        LeaderboardManager leaderboard = Add<LeaderboardManager>("LeaderboardManager");
        leaderboard.Parent = content.transform;
        leaderboard.Tab = tab;

        ui.InfoPanel = Panel("InfoPanel", canvas);
        ui.InfoContainer = Make("InfoContainer", ui.InfoPanel);
        ui.btnFacebook = Picture("InfoFacebook", ui.InfoContainer).gameObject;
        ui.btnYoutube = Picture("InfoYoutube", ui.InfoContainer).gameObject;
        ui.btnTwitter = Picture("InfoTwitter", ui.InfoContainer).gameObject;
        ui.logo = Picture("InfoLogo", ui.InfoContainer).gameObject;

        // In the menu the masks hang under a root named MaskModels, while Main builds the same set
        // under Face.
        BuildInventory(Panel("MaskPanel", canvas), MaskModels(Make("MaskModels")));

        GameObject tutorialPanel = Panel("TutorialPanel", canvas);
        TutorialManager tutorial = Add<TutorialManager>("TutorialManager");
        tutorial.TutorialSlides = Make("Slides", tutorialPanel).transform;
        // Slides holds Slide1 to Slide4, in that order.
        for (int i = 1; i <= 4; i++) Picture("Slide" + i, tutorial.TutorialSlides.gameObject);
        tutorial.SkipButton = Btn("SkipButton", tutorialPanel, false).gameObject;

        BuildEscape(canvas);
        Add<SoundListnerManager>("SoundListnerManager");
        MaskAnimation maskAnimation = Add<MaskAnimation>("MaskAnimation");
        // These lookups must follow MaskModels, which created the objects they name.
        maskAnimation.Mask = Named("Mask");
        maskAnimation.Clown = Named("Clown");
        maskAnimation.CrackedMasked = Named("CrackedMask");
        maskAnimation.CatMask = Named("CatMask");
        maskAnimation.Mousetach = Named("Moustach");
    }

    /// <summary>
    /// Returns the first object with the name, active or not. First throws
    /// InvalidOperationException when none exists.
    /// </summary>
    static GameObject Named(string name)
    {
        return Engine.AllObjects.First(go => go.name == name);
    }

    static void BuildInventory(GameObject panel, GameObject[] masks)
    {
        Inventory inventory = Add<Inventory>("Inventory");
        // The indices follow the order of MaskModels.
        inventory.Mask = masks[0];
        inventory.CrackedMask = masks[1];
        inventory.CatMask = masks[2];
        inventory.Clown = masks[3];
        inventory.Moustach = masks[4];
        inventory.UncleMask = masks[5];
        inventory.UncleWhistleMask = masks[6];
        inventory.ElephantMask = masks[7];
        inventory.PartyMask = masks[8];
        inventory.BullSkullMask = masks[9];
        // Every public Button field on Inventory gets an active button on the panel named after
        // the field, so a new Button field is filled without changing this method.
        foreach (FieldInfo field in typeof(Inventory).GetFields().Where(f => f.FieldType == typeof(Button)))
        {
            field.SetValue(inventory, Btn(field.Name, panel));
        }
        inventory.Name = Label("MaskName", panel);
        inventory.Status = Label("MaskStatus", panel);
    }

    static void BuildEscape(GameObject canvas)
    {
        OnEscapePress escape = Add<OnEscapePress>("OnEscapePress");
        escape.Canvas = canvas;
        escape.QuitPanel = Panel("QuitPanel", canvas);
    }

    static void BuildMain()
    {
        // Main renames the Common camera to AR Camera; its MainCamera tag stays.
        Camera arCamera = Common();
        arCamera.name = "AR Camera";
        // This second camera, with a field of view of 40, goes to both InputController and
        // GameManager as the pointer camera.
        Camera pointerCamera = Add<Camera>("Pointer Camera");
        pointerCamera.fieldOfView = 40f;
        GameObject prefabs = Make("Prefabs", null, false);
        GameObject canvas = Make("Canvas");
        GameObject hud = Make("Hud", canvas);

        // The player's body, with their own eyes; a backdrop behind everything; the side boundaries.
        GameObject body = Place(Make("Body", null, true, "body"), -4f, 0f, 10f);
        // The body, tagged body, is a 3 by 6 by 1 box at (-4, 0, 10); its two eyes start inactive.
        Box(body, 3f, 6f, 1f);
        GameObject[] eyes = { Make("LeftEye", body, false), Make("RightEye", body, false) };
        // Along z, the body and fruits sit at 10, the backdrop tagged boundary at 15, and the
        // trigger Target at 20, beyond the backdrop. The side boundaries stand at x = -10 and x =
        // 10.
        Box(Place(Make("Backdrop", null, true, "boundary"), 0f, 0f, 15f), 100f, 100f, 1f);
        Box(Place(Make("LeftBoundary"), -10f, 0f, 10f), 1f, 20f, 1f).gameObject.AddComponent<SideBoundary>();
        Box(Place(Make("RightBoundary"), 10f, 0f, 10f), 1f, 20f, 1f).gameObject.AddComponent<SideBoundary>();
        Box(Place(Make("Target"), 0f, 0f, 20f), 100f, 100f, 1f, true).gameObject.AddComponent<Target>();

        // The Blast template, with four Rigidbody pieces, sits under the inactive Prefabs root.
        // Fruit.ShowParticle instantiates it at a fruit's position.
        GameObject blast = Make("Blast", prefabs);
        blast.AddComponent<BlastFruit>();
        for (int i = 1; i <= 4; i++) Add<Rigidbody>("Piece" + i, blast);

        // The stone: a root that flies, and a child bullet that Target stops.
        GameObject stone = Make("Stone", prefabs);
        // The stone root is ready to move and has its own Rigidbody. Its Bullet child, tagged
        // bullet, has a 0.5 trigger box and a second Arrow with Speed 720.
        stone.AddComponent<Arrow>().isReadyToMove = true;
        stone.AddComponent<Rigidbody>();
        GameObject bullet = Make("Bullet", stone, true, "bullet");
        Box(bullet, 0.5f, 0.5f, 0.5f, true);
        bullet.AddComponent<Arrow>().Speed = 720f;

        GameObject fruitRoot = Make("Fruits");
        // Five fruits share the point (4, 2, 10), and only Fruit1 starts active. Each fruit's
        // first child is its Model tagged fruit, which is the child Fruit.ShowParticle hides, so
        // Model must stay the first child.
        GameObject[] fruits = Enumerable.Range(1, 5).Select(i =>
        {
            GameObject fruit = Place(Make("Fruit" + i, fruitRoot, i == 1), 4f, 2f, 10f);
            fruit.AddComponent<Fruit>().BlastPrefab = blast;
            fruit.AddComponent<RoateFruit>().Speed = 90f;
            Box(Make("Model", fruit, true, "fruit"), 2f, 2f, 1f);
            return fruit;
        }).ToArray();

        GameObject[] masks = MaskModels(Make("Face"));
        BuildInventory(Panel("MaskPanel", canvas), masks);

        // Slingshot, with an Animator, stands at (0, -4, 5) and Pointer at (0, -2, 20); both go to
        // InputController and UIManager.
        GameObject slingshot = Place(Make("Slingshot"), 0f, -4f, 5f);
        slingshot.AddComponent<Animator>();
        GameObject pointer = Place(Make("Pointer"), 0f, -2f, 20f);

        InputController input = Add<InputController>("InputController");
        input.Speed = 4f;
        input.Camera = pointerCamera;
        input.Pointer = pointer.transform;
        input.Slingshot = slingshot.transform;
        input.Eyes = eyes;
        input.StoneGameObject = stone;
        input.SapwnPoint = Place(Make("SpawnPoint"), 0f, -3f, 5f).transform;
        // SpawnPoint sits at (0, -3, 5), and RaycastPoint is set far back at z = -1000.
        input.RaycastPoint = Place(Make("RaycastPoint"), 0f, 0f, -1000f).transform;
        input.SliderImage = Picture("PowerBar", hud);
        // The power bar starts empty.
        input.SliderImage.fillAmount = 0f;

        GameManager game = Add<GameManager>("GameManager");
        game.Fruits = fruits;
        // Three tries, matching the three Try pictures on the HUD.
        game.Tries = 3;
        game.TriesImges = new[] { Picture("Try1", hud).gameObject, Picture("Try2", hud).gameObject, Picture("Try3", hud).gameObject };
        game.Points = Label("Points", hud, "0");
        game.ArCamera = arCamera;
        game.PointerCamera = pointerCamera;
        game.Level = 5;
        // Quad is a root object holding only a Renderer.
        game.QuadRenderer = Add<Renderer>("Quad");
        // The same index order as in BuildInventory, so GameManager and Inventory point at the
        // same mask objects.
        game.Mask = masks[0];
        game.CrackedMask = masks[1];
        game.CatMask = masks[2];
        game.Clown = masks[3];
        game.Moustach = masks[4];
        game.UncleMask = masks[5];
        game.UncleWhistleMask = masks[6];
        game.ElephantMask = masks[7];
        game.PartyMask = masks[8];
        game.BullSkullMask = masks[9];
        // LevelUp starts inactive and scaled to zero.
        game.LevelUpGameObject = Picture("LevelUp", canvas, false).gameObject;
        game.LevelUpGameObject.transform.localScale = Vector3.zero;
        // Every public Sprite field on GameManager gets a sprite named after that field.
        foreach (FieldInfo field in typeof(GameManager).GetFields().Where(f => f.FieldType == typeof(Sprite)))
        {
            field.SetValue(game, Art(field.Name));
        }
        // Six fruit sprites, FruitSprite1 to FruitSprite6.
        game.FruitsSprite = Enumerable.Range(1, 6).Select(i => Art("FruitSprite" + i)).ToArray();
        // The achievement panel starts inactive, with an icon and a text child.
        game.AchievementPanel = Make("AchievementPanel", canvas, false);
        Picture("AchievementIcon", game.AchievementPanel);
        Label("AchievementText", game.AchievementPanel);

        UIManager uiManager = Add<UIManager>("UIManager");
        uiManager.Hud = hud;
        uiManager.Slingshot = slingshot;
        uiManager.PointerGameObject = pointer;
        // The pause panel starts inactive and parked at world x = -2000.
        uiManager.PasuePanel = Place(Panel("PausePanel", canvas), -2000f, 0f, 0f).transform;
        uiManager.GameOverPanel = Panel("GameOverPanel", canvas);
        // The game-over box starts at world y = -800 inside its inactive panel.
        uiManager.GameOverTransform = Place(Make("GameOverBox", uiManager.GameOverPanel), 0f, -800f, 0f).transform;
        uiManager.GameOverScoreText = Label("GameOverScore", uiManager.GameOverTransform.gameObject, "0");
        uiManager.PictureConfirmationPanel = Panel("PictureConfirmationPanel", canvas);
        uiManager.Picture = Add<RawImage>("Picture", uiManager.PictureConfirmationPanel);

        BuildEscape(canvas);
        Add<GeneralSharing>("GeneralSharing");
    }

    static void BuildSnapScene()
    {
        Common();
        // The left side is evaluated first, so CameraFeed is created before Photo; the TakePicture
        // on CameraFeed gets the Photo object.
        Add<Renderer>("CameraFeed").gameObject.AddComponent<TakePicture>().PictureGameObject = Add<Renderer>("Photo").gameObject;
    }
}
