// Host example: the three scenes built in code as the scene files held them. Each is built under an inactive root,
// wired, then activated, so the scripts wake with every field set.
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Builds the three game scenes in code for SceneManager, which Host.Setup registers as Build00 to
/// Build02. Each builder calls Begin, which makes an inactive root with a canvas and the objects
/// every scene shares, then adds and wires its own components, then calls End, which runs
/// Host.FillAll and activates the root. The static root, canvas and buttons fields hold the scene
/// under construction, so a builder must finish with End before another Begin overwrites them.
/// Fields of the game's own types are assigned by hand here because FillAll only supplies blank
/// engine objects and assets.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// The scene under construction; each Begin replaces these, and End does not clear them.
    /// </summary>
    private static GameObject root;
    private static Transform canvas;
    private static Buttons buttons;

    private static void Begin(string _name)
    {
        root = new GameObject(_name);
        // Deactivated before any child exists, so no component added below runs Awake or OnEnable
        // until End activates the root with its fields set.
        root.SetActive(false);
        canvas = Host.Obj("Canvas", root.transform).transform;
        Host.Add<Canvas>(canvas.gameObject);
        Host.Add<SingletonAuto>(Host.Obj("SingletonAuto", root.transform));
        Host.Add<DinoSound>(Host.Obj("DinoSound", root.transform));
        // Kept so builders can hand the same Buttons to every window that takes one.
        buttons = Host.Add<Buttons>(Host.Obj("Buttons", root.transform));
        Host.Add<EventSystem>(Host.Obj("EventSystem", root.transform));
    }

    private static void End()
    {
        // FillAll must come first: it fills every component queued by Host.Add since the last
        // call, and activating the root is what wakes them.
        Host.FillAll();
        root.SetActive(true);
    }

    private static PublicData Art()
    {
        // Each scene gets its own PublicData, but the arrays are the same instances Prefabs holds,
        // not copies.
        PublicData publicData = Host.Add<PublicData>(Host.Obj("PublicData", root.transform));
        publicData.spineUI = Prefabs.spineUI;
        publicData.spineSprite = Prefabs.spineSprite;
        publicData.head = Prefabs.head;
        publicData.illust = Prefabs.illust;
        return publicData;
    }

    /// <summary>
    /// A window that starts hidden: its scripts wake the first time the lobby opens it.
    /// </summary>
    private static T Window<T>(string _name) where T : Component
    {
        GameObject window = Host.Obj(_name, canvas);
        // The window's own inactive flag survives End activating the root, so it stays hidden
        // until a script activates it.
        window.SetActive(false);
        return Host.Add<T>(window);
    }

    /// <summary>
    /// The fading notice shared by the gacha and the purchase question: its texts sit inside it.
    /// </summary>
    private static GameObject Notice(Transform _parent, out Image _image, out Text _text1, out Text _text2)
    {
        // Starts inactive; the out parameters let a caller bind its own image and two text fields
        // in the same call, as BuyQuestion and Gacha do.
        GameObject alert = Host.Obj("alert", _parent);
        alert.SetActive(false);
        _image = Host.Ui<Image>("alertImage", alert.transform);
        _text1 = Host.Ui<Text>("alertText1", alert.transform);
        _text2 = Host.Ui<Text>("alertText2", alert.transform);
        return alert;
    }

    /// <summary>
    /// Lets a colour array be written as an argument list, e.g. Colors(Color.red, Color.blue) gives
    /// a two-element array.
    /// </summary>
    private static Color[] Colors(params Color[] _colors)
    {
        return _colors;
    }

    /// <summary>
    /// A private serialized field, as the scene file holds it.
    /// </summary>
    private static void Serialized(object _target, string _field, object _value)
    {
        // Looks only at instance fields declared on the target's own runtime type; GetField
        // returns null for a name not found there, and SetValue on that throws.
        _target.GetType().GetField(_field, BindingFlags.NonPublic | BindingFlags.Instance).SetValue(_target, _value);
    }

    public static void Build00()
    {
        Begin(GameConst.SCENE00);
        // The logo's sprite per language: blank placeholders that FillAll gives.
        Host.Add<SelectImage>(Host.Ui<Image>("logo", canvas).gameObject);
        Host.Ui<Scene00>("Scene00", canvas);
        SelectText startText = Host.Add<SelectText>(Host.Ui<Text>("startText", canvas).gameObject);
        // The per-language start texts go into SelectText's private fields en and ko.
        Serialized(startText, "en", "Tap to start");
        Serialized(startText, "ko", "화면을 터치하세요");
        End();
    }

    public static void Build01()
    {
        Begin(GameConst.SCENE01);
        PublicData publicData = Art();

        Scene01 scene01 = Host.Ui<Scene01>("Scene01", canvas);
        // Scene01's fields of game types are set here by hand; FillAll would leave them null.
        scene01.publicData = publicData;
        scene01.buttons = buttons;
        scene01.resourceBanner = Host.Ui<ResourceBanner>("ResourceBanner", canvas);
        scene01.spinePosition = Host.Obj("spinePosition", canvas).transform;
        scene01.cheatObejct = Host.Obj("Cheat", canvas);
        // The cheat panel is hidden, and its three button texts are built inside it.
        scene01.cheatObejct.SetActive(false);
        scene01.aiActionCheatButtonText = Host.Ui<Text>("aiActionCheatButtonText", scene01.cheatObejct.transform);
        scene01.playerDamageCheatButtonText = Host.Ui<Text>("playerDamageCheatButtonText", scene01.cheatObejct.transform);
        scene01.enemyDamageCheatButtonText = Host.Ui<Text>("enemyDamageCheatButtonText", scene01.cheatObejct.transform);
        // The option button's label, which no script sets.
        Host.Add<LanguageEventListener>(Host.Ui<Text>("optionButtonText", canvas).gameObject).UI = Xml.UIElement.Option;

        GameServiceUI serviceUI = Host.Ui<GameServiceUI>("GameService", canvas);
        serviceUI.scene01 = scene01;
        serviceUI.buttons = buttons;
        // Forty empty slots: FillAll fills them with blank sprites named classSprites0 to
        // classSprites39.
        serviceUI.classSprites = new Sprite[40];
        serviceUI.clickBlockObject = Host.Obj("clickBlockObject", serviceUI.transform);
        serviceUI.clickBlockObject.SetActive(false);
        // GameService sits on the same object as the GameServiceUI it is given.
        Host.Add<GameService>(serviceUI.gameObject).gameServiceUI = serviceUI;

        BuyQuestion buyQuestion = Window<BuyQuestion>("BuyQuestion");
        buyQuestion.buttons = buttons;
        // Notice returns the hidden alert object and writes the image and texts straight into the
        // window's fields.
        buyQuestion.alert = Notice(buyQuestion.transform, out buyQuestion.alertImage, out buyQuestion.alertText1, out buyQuestion.alertText2);

        Gacha gacha = Window<Gacha>("Gacha");
        // Scene01 is given each window's GameObject, here and for Management, Shop and
        // BattleSelect.
        scene01.gachaObject = gacha.gameObject;
        gacha.publicData = publicData;
        gacha.buttons = buttons;
        gacha.eggPrefab = Prefabs.egg;
        gacha.backLightParticlePrefab = Prefabs.backLight;
        gacha.dinoNameObject = Host.Obj("dinoNameObject", gacha.transform);
        gacha.dinoNameObject.SetActive(false);
        gacha.dinoGachaText = Host.Ui<Text>("dinoGachaText", gacha.dinoNameObject.transform);
        gacha.newDinoText = Host.Ui<Text>("newDinoText", gacha.transform);
        // The new-dino text starts hidden and carries the gradient component on its own object.
        gacha.newDinoText.gameObject.SetActive(false);
        gacha.textGradient = Host.Add<UITextGradient>(gacha.newDinoText.gameObject);
        // These arrays are only sized; FillAll fills the empty engine-typed elements, e.g.
        // buttonTexts gets one child Text named buttonTexts0.
        gacha.gachaIconSprite = new Sprite[4];
        gacha.textColors = Colors(Color.white, Color.cyan, Color.magenta, Color.yellow);
        gacha.leafTween = new EasyTween[2];
        gacha.leafClip = new AudioClip[3];
        gacha.buttonImage = new Image[1];
        gacha.buttonTexts = new Text[1];
        gacha.buttonOutlines = new Outline[1];
        gacha.alert = Notice(gacha.transform, out gacha.alertImage, out gacha.alertText1, out gacha.alertText2);

        Management management = Window<Management>("Management");
        scene01.managementObject = management.gameObject;
        management.publicData = publicData;
        management.scene01 = scene01;
        management.buttons = buttons;
        management.buyQuestion = buyQuestion;
        management.cardPrefab = Prefabs.card;
        // Sized arrays, filled by FillAll with blank children: skinImages0 to skinImages3 and
        // motionImages0 to motionImages6, each under the Management object.
        management.skinImages = new Image[4];
        management.skinTexts = new Text[4];
        management.motionImages = new Image[7];
        management.motionTexts = new Text[7];
        management.storyObject = Host.Obj("storyObject", management.transform);
        management.storyText = Host.Ui<Text>("storyText", management.storyObject.transform);

        Shop shop = Window<Shop>("Shop");
        scene01.shopObject = shop.gameObject;
        shop.scene01 = scene01;
        shop.buttons = buttons;
        // Each of the three product arrays gets four blank Text children from FillAll.
        shop.ConsumableproductNameText = new Text[4];
        shop.ConsumableproductInfoText = new Text[4];
        shop.ConsumableproductPriceText = new Text[4];

        BattleSelect battle = Window<BattleSelect>("BattleSelect");
        scene01.battleObject = battle.gameObject;
        battle.publicData = publicData;
        battle.scene01 = scene01;
        battle.buttons = buttons;
        battle.cardPrefab = Prefabs.card;
        battle.pageButtonSprites = new Sprite[2];
        // Four page buttons side by side: the page is the clicked button's sibling index.
        Transform pages = Host.Obj("Pages", battle.transform).transform;
        battle.pageButtonImages = new Image[4];
        for (int i = 0; i < 4; i++)
        {
            battle.pageButtonImages[i] = Host.Ui<Image>("Page" + (i + 1), pages);
            // Host.Click sets the clicked object as the event system's selection before invoking
            // this listener, so "click Page3" gives sibling index 2 under Pages.
            Host.Add<Button>(battle.pageButtonImages[i].gameObject).onClick.AddListener(battle._PageButton);
        }
        End();
    }

    public static void Build02()
    {
        Begin(GameConst.SCENE02);
        PublicData publicData = Art();

        GameObject game = Host.Obj("Scene02", canvas);
        // The side panels come first so they are awake when the battle data fills them.
        InfoContainer[] info = new InfoContainer[2];
        for (int i = 0; i < 2; i++)
        {
            info[i] = Host.Ui<InfoContainer>(i == 0 ? "PlayerInfo" : "EnemyInfo", canvas);
            info[i].publicData = publicData;
            // Three HP colours per side, ordered blue, yellow, red.
            info[i].hpColor = Colors(Color.blue, Color.yellow, Color.red);
            info[i].defeatImage = new Image[2];
        }

        // All six battle components share one object, and their references to one another are set
        // at the end of this method.
        Scene02 scene02 = Host.Add<Scene02>(game);
        Scene02GameData data = Host.Add<Scene02GameData>(game);
        Scene02GameAI ai = Host.Add<Scene02GameAI>(game);
        Scene02GameAction action = Host.Add<Scene02GameAction>(game);
        Scene02GameFlow flow = Host.Add<Scene02GameFlow>(game);
        Scene02GameUI ui = Host.Add<Scene02GameUI>(game);

        GameIcon icon = Host.Ui<GameIcon>("GameIcon", canvas);
        // Arrays sized here; the Image and Sprite elements come from FillAll, while the two icon
        // GameObjects become children named icon0 and icon1.
        icon.icon = new GameObject[2];
        icon.iconImage1 = new Image[2];
        icon.iconImage2 = new Image[2];
        icon.iconImage3 = new Image[2];
        icon.iconSprite = new Sprite[3];
        icon.iconColor = Colors(Color.red, Color.magenta, Color.blue);
        icon.backgroundColor = Colors(Color.white, Color.white, Color.white);
        icon.grayIconColor = Colors(Color.gray, Color.gray, Color.gray);
        icon.grayBackgroundColor = Colors(Color.gray, Color.gray, Color.gray);

        GameGuide guide = Host.Ui<GameGuide>("GameGuide", canvas);
        guide.gameIcon = icon;
        guide.iconImage1 = new Image[3];
        guide.iconImage2 = new Image[3];
        guide.iconImage3 = new Image[3];
        guide.arrowImage = new Image[3];

        GameInfo gameInfo = Host.Ui<GameInfo>("GameInfo", canvas);
        gameInfo.gameIcon = icon;
        gameInfo.gameGuide = guide;
        gameInfo.sceneFlow = flow;
        gameInfo.sceneData = data;
        gameInfo.sceneAI = ai;
        gameInfo.buttons = new Button[3];
        gameInfo.buttonImages1 = new Image[3];
        gameInfo.buttonImages2 = new Image[3];
        gameInfo.buttonImages3 = new Image[3];
        gameInfo.selectImageTrans = new Transform[2];

        ResultWindow result = Window<ResultWindow>("ResultWindow");
        result.sceneData = data;
        result.sceneAction = action;
        result.publicData = publicData;
        // One object each for the victory and defeat states, both hidden, holding the reward
        // buttons and texts.
        result.victoriyActive = new[] { Host.Obj("victoryReward", result.transform) };
        result.defeatActive = new[] { Host.Obj("revive", result.transform) };
        result.victoriyActive[0].SetActive(false);
        result.defeatActive[0].SetActive(false);
        result.victoriyRewardButton = Host.Ui<Button>("victoriyRewardButton", result.victoriyActive[0].transform);
        result.defeatRewardButton = Host.Ui<Button>("defeatRewardButton", result.defeatActive[0].transform);
        result.rewardAgainText = Host.Ui<Text>("rewardAgainText", result.defeatActive[0].transform);
        result.rewardDoubleText = Host.Ui<Text>("rewardDoubleText", result.victoriyActive[0].transform);

        scene02.buttons = buttons;
        scene02.resultWindow = result;
        scene02.playerInfoContainer = info[0];
        scene02.enemyInfoContainer = info[1];
        scene02.surrenderObject = Host.Obj("Surrender", canvas);
        // The surrender panel starts hidden with its text inside.
        scene02.surrenderObject.SetActive(false);
        scene02.surrenderText = Host.Ui<Text>("surrenderText", scene02.surrenderObject.transform);
        scene02.cheatObject = Host.Obj("Cheat", canvas);
        scene02.cheatText = Host.Ui<Text>("cheatText", scene02.cheatObject.transform);

        // The flow gets every other battle component plus the panels, icon and result window; none
        // of these can come from FillAll.
        flow.scene02 = scene02;
        flow.sceneData = data;
        flow.sceneAI = ai;
        flow.sceneAction = action;
        flow.sceneUI = ui;
        flow.gameInfo = gameInfo;
        flow.gameIcon = icon;
        flow.resultWindow = result;
        ui.playerInfoContainer = info[0];
        ui.enemyInfoContainer = info[1];

        // References go both ways, data to AI and AI to data, set before End so both hold them
        // when they wake.
        data.sceneAI = ai;
        data.sceneUI = ui;
        data.publicData = publicData;
        ai.sceneData = data;
        action.sceneData = data;
        action.sceneAI = ai;
        action.sceneFlow = flow;
        for (int i = 0; i < 2; i++)
        {
            // Both side panels read the same data and AI components.
            info[i].sceneData = data;
            info[i].sceneAI = ai;
        }
        // Activates the finished scene only after every cross reference above is in place.
        End();
    }
}
