// Host example: what the Unity project's assets held, built in code. Art is blank placeholders; the spines share one
// placeholder skeleton with every motion and skin the scripts name.
using System;
using System.Collections.Generic;
using Spine;
using Spine.Unity;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds in code the assets the game's scripts load. Register first makes one placeholder skeleton
/// shared by every spine, then for each dino index a UI spine prefab, a world spine prefab and
/// blank head and illustration sprites, then the alert, loading, option, card, egg and particle
/// prefabs, each under a root registered with Resources by its path. Components added through
/// Host.Add are queued, and the closing Host.FillAll gives their empty engine-typed fields blank
/// children or assets. Host.Blank also calls Asset for Sprite, AudioClip and Texture2D fields, so
/// placeholder assets all come from one method.
/// </summary>
public static class Prefabs
{
    /// <summary>
    /// Sizes every per-dino array here; index i in each array belongs to the same dino, and
    /// Scenes.Art hands these arrays to each scene's PublicData.
    /// </summary>
    public const int DINO_COUNT = 27;

    public static GameObject card;
    public static GameObject egg;
    public static GameObject backLight;
    public static GameObject[] spineUI = new GameObject[DINO_COUNT];
    public static GameObject[] spineSprite = new GameObject[DINO_COUNT];
    public static Sprite[] head = new Sprite[DINO_COUNT];
    public static Sprite[] illust = new Sprite[DINO_COUNT];
    /// <summary>
    /// Set by Register before any spine prefab is built, since every SkeletonGraphic and
    /// SkeletonAnimation shares this one instance.
    /// </summary>
    public static SkeletonData skeletonData;

    public static UnityEngine.Object Asset(Type _type, string _name)
    {
        if (_type == typeof(AudioClip))
        {
            // A second of silence, so a playing clip can be seen playing.
            return AudioClip.Create(_name, 44100, 1, 44100, false);
        }
        // Texture2D is built 4 by 4 through its constructor; any other type, such as Sprite, is
        // made by its parameterless constructor, and the name is set afterwards so placeholders
        // can be told apart, e.g. "head3".
        UnityEngine.Object asset = _type == typeof(Texture2D) ? new Texture2D(4, 4) : (UnityEngine.Object)Activator.CreateInstance(_type);
        asset.name = _name;
        return asset;
    }

    /// <summary>
    /// A prefab root, registered first so that nothing built under it wakes.
    /// </summary>
    private static GameObject Root(string _path)
    {
        // The object's name is the last path segment: "Spine/UI/3" gives "3" and
        // "Alert/AlertWindow" gives "AlertWindow"; a path without a slash keeps its whole text,
        // since LastIndexOf returns -1.
        GameObject root = new GameObject(_path.Substring(_path.LastIndexOf('/') + 1));
        Resources.Register(_path, root);
        return root;
    }

    public static void Register()
    {
        skeletonData = Skeleton();
        for (int i = 0; i < DINO_COUNT; i++)
        {
            head[i] = (Sprite)Asset(typeof(Sprite), "head" + i);
            illust[i] = (Sprite)Asset(typeof(Sprite), "illust" + i);

            GameObject ui = Root("Spine/UI/" + i);
            ui.AddComponent<SkeletonGraphic>().skeletonData = skeletonData;
            ui.AddComponent<Canvas>();
            // SpineController and Dino are added with AddComponent, not Host.Add, so FillAll
            // leaves their fields as set here.
            ui.AddComponent<SpineController>().isSprite = false;
            spineUI[i] = ui;

            GameObject sprite = Root("Spine/Sprite/" + i);
            sprite.AddComponent<SkeletonAnimation>().skeletonData = skeletonData;
            sprite.AddComponent<SpineController>().isSprite = true;
            sprite.AddComponent<Dino>();
            spineSprite[i] = sprite;
        }

        Alert alert = Host.Add<Alert>(Root("Alert/Alert"));
        // A one-slot array: FillAll later puts a blank child Image named alertImages0 into it.
        alert.alertImages = new Image[1];

        AlertWindow window = Host.Add<AlertWindow>(Root("Alert/AlertWindow"));
        window.yesButton = Host.Ui<Button>("Yes", window.transform);
        window.noButton = Host.Ui<Button>("No", window.transform);

        Host.Add<LoadingAnimation>(Root("Loading/Loading"));
        Host.Add<LoadingScene>(Root("Loading/LoadingScene1"));
        Host.Add<LoadingScene>(Root("Loading/LoadingScene2"));

        Option option = Host.Add<Option>(Root(GameConst.PATH_UI_OPTION));
        option.surrenderObject = Host.Obj("surrenderObject", option.transform);
        option.surrenderText = Host.Ui<Text>("surrenderText", option.surrenderObject.transform);

        Resources.Register("GPGS/Cover", Asset(typeof(Texture2D), "Cover"));

        card = Card();
        egg = Egg();
        backLight = Root("Particle/BackLight");
        Host.Add<ParticleSystem>(backLight);
        // Runs last, after every Host.Add above, so all queued prefab components are filled in one
        // pass.
        Host.FillAll();
    }

    private static GameObject Card()
    {
        GameObject root = Root("UI/DinoCard");
        DinoCard card = Host.Add<DinoCard>(root);
        card.collectTextColor = Color.white;
        card.collectTextOutColor = Color.black;
        card.collectTextCompleteColor = Color.yellow;
        card.collectTextCompleteOutColor = Color.black;
        // The progress text sits on the slider, so a battle card hides both.
        card.collectSlider = Host.Ui<Slider>("collectSlider", root.transform);
        card.sliderText = Host.Ui<Text>("sliderText", card.collectSlider.transform);
        card.sliderTextOutline = Host.Ui<Outline>("sliderTextOutline", card.collectSlider.transform);
        return root;
    }

    private static GameObject Egg()
    {
        GameObject root = Root("UI/GachaEgg");
        GachaEgg egg = Host.Add<GachaEgg>(root);
        egg.dustPaticles = new ParticleSystem[2];
        return root;
    }

    /// <summary>
    /// One placeholder skeleton: every SpineController motion (a second long, the cry and attacks with a sound
    /// event half way), the default skin and skin1-skin3.
    /// </summary>
    private static SkeletonData Skeleton()
    {
        SkeletonData data = new SkeletonData();
        // One animation per name of the motion enum, so any motion SpineController plays is found;
        // only N_cry and names containing atk carry an event.
        foreach (string motion in Enum.GetNames(typeof(SpineController.motion)))
        {
            Spine.Animation animation = new Spine.Animation(motion, 1f);
            if (motion == "N_cry")
            {
                animation.Events.Add(new Spine.Event(0.5f, new EventData("SE_DINO_CRY")));
            }
            else if (motion.Contains("atk"))
            {
                animation.Events.Add(new Spine.Event(0.5f, new EventData("SE_DINO_ATK1")));
            }
            data.Animations.Add(animation);
        }
        data.DefaultSkin = new Skin("default");
        // The default skin is also listed, so Skins holds four: default and skin1 to skin3.
        data.Skins.Add(data.DefaultSkin);
        for (int i = 1; i <= 3; i++)
        {
            data.Skins.Add(new Skin("skin" + i));
        }
        return data;
    }
}
