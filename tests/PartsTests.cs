/*
 * Exercises single game components inside a loaded scene: the localization parts, the text
 * gradient effect, the Spine dinosaur controller and assorted utilities on the Android host. Each
 * test starts with Play.Scene, which resets shared game state and loads a scene. Parts built on
 * the fly are added under an inactive parent from Parent, given their fields, and only wake when
 * that parent is activated. EngineLoop.Run and EngineLoop.Frame advance time so that timed
 * effects, motions and sounds can be checked.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using Spine.Unity;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class PartsTests
{
    static Transform Canvas
    {
        // Looked up by name on every access, so it always refers to the canvas of whichever scene
        // is currently loaded.
        get { return GameObject.Find("Canvas").transform; }
    }

    /// <summary>
    /// An inactive parent in the scene's canvas, so parts added under it wake with their fields set.
    /// </summary>
    static GameObject Parent(string _name)
    {
        // The parent is deactivated right after creation, so components added below it do not run
        // their wake-up code until the test has set their fields.
        GameObject parent = Host.Obj(_name, Canvas);
        parent.SetActive(false);
        return parent;
    }

    /// <summary>
    /// Creates a child with the given name under the parent through Host.Obj and attaches the
    /// component; while the parent is inactive the component stays dormant.
    /// </summary>
    static T Part<T>(GameObject _parent, string _name) where T : Component
    {
        return Host.Obj(_name, _parent.transform).AddComponent<T>();
    }

    [Fact]
    public void LocalizedPartsPickTheLanguageAndListenersFollowIt()
    {
        Play.Scene(GameConst.SCENE00);
        // The language is set before the scene is reloaded, so the title parts read Korean as they
        // start.
        LanguageUtil.Language = SystemLanguage.Korean;
        SceneManager.LoadScene(GameConst.SCENE00);
        EngineLoop.Run(0.1f);
        SelectImage logo = Play.Find<SelectImage>();
        Assert.Same(logo.ko, logo.GetComponent<Image>().sprite);
        Assert.Equal("화면을 터치하세요", Host.Text("startText"));
        LanguageUtil.Language = SystemLanguage.English;
        EventManager.TriggerEvent(EventManager.Events.LanguageEvent);
        // The start text keeps its Korean value after the language event, which shows it does not
        // listen for language changes.
        Assert.Equal("화면을 터치하세요", Host.Text("startText"));

        SceneManager.LoadScene(GameConst.SCENE01);
        EngineLoop.Run(0.1f);
        LanguageEventListener listener = Play.Find<LanguageEventListener>();
        // Setting only the dino name still gives "Option", so while a UI key is set that key wins.
        listener.dinoName = Xml.DinoNameElement.Dino1;
        EventManager.TriggerEvent(EventManager.Events.LanguageEvent);
        Assert.Equal("Option", Host.Text("optionButtonText"));
        listener.UI = Xml.UIElement.None;
        EventManager.TriggerEvent(EventManager.Events.LanguageEvent);
        // With the UI key cleared, the listener falls back to the dino name.
        Assert.Equal("Fryrigrail", Host.Text("optionButtonText"));

        LanguageUtil.Language = SystemLanguage.Japanese;
        // Any language other than Korean selects the first (English) argument.
        Assert.Equal("en", LanguageUtil.SelectString("en", "ko"));
        LanguageUtil.Language = SystemLanguage.Unknown;
        // Setting Unknown makes the getter report the device's system language.
        Assert.Equal(Application.systemLanguage, LanguageUtil.Language);
    }

    [Fact]
    public void TextGradientTintsEachGlyphQuadAlongItsAngleWhenTheTextRebuilds()
    {
        Play.Scene(GameConst.SCENE01);
        GameObject parent = Parent("Gradient");
        Text text = Part<Text>(parent, "gradientText");
        UITextGradient gradient = text.gameObject.AddComponent<UITextGradient>();
        gradient.m_color1 = Color.red;
        gradient.m_color2 = Color.blue;
        // Activating the parent wakes the gradient with both colours already set.
        parent.SetActive(true);

        Color32 red = Color.red, blue = Color.blue;
        // Vertices: top-left, top-right, bottom-right, bottom-left, for each character but the space.
        text.text = "A b";
        // At angle 0 the top two vertices of each quad get colour 1 and the bottom two get colour
        // 2; the space adds no quad, which leaves two quads and eight vertices.
        Assert.Equal(new[] { red, red, blue, blue, red, red, blue, blue }, text.vertices.Select(v => v.color));
        gradient.m_angle = 180;
        text.text = "A";
        // At 180 degrees the vertical order flips, putting blue at the top.
        Assert.Equal(new[] { blue, blue, red, red }, text.vertices.Select(v => v.color));
        gradient.m_angle = 90;
        // Changing the colour alone forces a rebuild; at 90 degrees the left vertices (top-left,
        // bottom-left) get red and the right ones get blue.
        text.color = Color.white;
        Assert.Equal(new[] { red, blue, blue, red }, text.vertices.Select(v => v.color));
    }

    [Fact]
    public void LobbyDinoPlaysMotionsAndWearsSkins()
    {
        Play.Scene(GameConst.SCENE01);
        SpineController dino = GameObject.Find("spinePosition").GetComponentInChildren<SpineController>();
        Assert.True(dino.GetSkin(SpineController.Skin.skin3));
        dino.SetSkin(SpineController.Skin.skin2);
        // Setting a skin switches the Spine skeleton to the skin of that name.
        Assert.Equal("skin2", dino.graphic.Skeleton.Skin.Name);
        dino.SetSkin(SpineController.Skin.none);
        // Skin.none falls back to the skeleton's "default" skin.
        Assert.Equal("default", dino.graphic.Skeleton.Skin.Name);

        dino.SmashMotion(1);
        Assert.True(dino.CompareCurrentMotion(SpineController.motion.N_atk5));
        dino.DefenceMotion(4);
        Assert.True(dino.CompareCurrentMotion(SpineController.motion.S1_dash));
        dino.AttackMotion(11);
        Assert.True(dino.CompareCurrentMotion(SpineController.motion.S3_atk3));
        // The attack motion runs for 1 second, so after 1.1 seconds the controller has gone back
        // to standing.
        Assert.Equal(1f, dino.GetCurrentMotionTime());
        EngineLoop.Run(1.1f);
        Assert.True(dino.CompareCurrentMotion(SpineController.motion.N_stand));
        dino.FlipX();
        Assert.True(dino.GetFlipX());
    }

    [Fact]
    public void QueuedMotionFollowsAndSpineEventPlaysItsDinoSound()
    {
        Play.Scene(GameConst.SCENE01);
        GameObject parent = Parent("Field");
        Part<SkeletonAnimation>(parent, "dino").skeletonData = Prefabs.skeletonData;
        SpineController dino = parent.GetComponentInChildren<SkeletonAnimation>(true).gameObject.AddComponent<SpineController>();
        dino.isSprite = true;
        parent.SetActive(true);
        EngineLoop.Frame();
        // The effect player is a private field of SoundManager, so it is read through reflection.
        AudioSource effects = (AudioSource)typeof(SoundManager).GetField("sePlayer", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(SoundManager.singleton);
        // Placeholder clips are a second long: earlier sounds end first.
        EngineLoop.Run(1);
        dino.SetMotion(SpineController.motion.N_atk1, false);
        dino.AddMotion(SpineController.motion.N_def, false);
        EngineLoop.Run(0.4f);
        // At 0.4 s into the attack its sound event has not fired yet.
        Assert.False(effects.isPlaying);
        // The attack's sound event sits at 0.5 s.
        EngineLoop.Run(0.2f);
        Assert.True(effects.isPlaying);
        Assert.True(dino.CompareCurrentMotion(SpineController.motion.N_atk1));
        EngineLoop.Run(0.5f);
        // At 1.1 s the attack has ended and the queued defence motion is playing.
        Assert.True(dino.CompareCurrentMotion(SpineController.motion.N_def));
    }

    [Fact]
    public void UtilitiesAnswerForTheAndroidHost()
    {
        Play.Scene(GameConst.SCENE01);
        Assert.True(Util.BoolByPlatform(RuntimePlatform.Android, true));
        Assert.False(Util.BoolByPlatform(RuntimePlatform.Android, false));
        // On the Android host a non-matching platform yields the opposite of the value passed in,
        // so IPhonePlayer with false gives true.
        Assert.True(Util.BoolByPlatform(RuntimePlatform.IPhonePlayer, false));
        Assert.True(Util.IsDevice() && Util.IsAndroid() && !Util.IsIOS());
        Assert.Equal(Color.red, Util.singleton.HexToGetColor("FF0000"));
        Assert.False(Util.FindInActiveInUI("Cheat").activeSelf);
        Assert.Equal(new[] { 6, 3000, 0, 600, 5, 100000, 100000 }, new[] { GameMath.GetUpgradeCardCost(2), GameMath.GetLevelUpCost(3),
            GameMath.GetStatChageCost(1), GameMath.GetStatChageCost(3), GameMath.GetUpgradeIronCost(5), GameMath.GetCoinLimit(), GameMath.GetIronLimit() });

        // DebugX output is caught by redirecting standard error; the finally block restores both
        // the debug flag and the writer so later tests are unaffected.
        StringWriter log = new StringWriter();
        TextWriter error = Console.Error;
        Console.SetError(log);
        try
        {
            DebugX.Log("shown");
            DebugX.debug = false;
            DebugX.LogError("hidden");
        }
        finally
        {
            DebugX.debug = true;
            Console.SetError(error);
        }
        Assert.Contains("shown", log.ToString());
        Assert.DoesNotContain("hidden", log.ToString());

        GameObject parent = Parent("Devices");
        Part<IsDeviceActive>(parent, "deviceOnly");
        // With set left at its default the object stays on the device host; set to false, the
        // object is gone after one frame.
        Part<IsDeviceActive>(parent, "editorOnly").set = false;
        GizmoPivot pivot = Part<GizmoPivot>(parent, "pivot");
        pivot.gizmoColor = Color.cyan;
        parent.SetActive(true);
        EngineLoop.Frame();
        Assert.NotNull(GameObject.Find("deviceOnly"));
        Assert.Null(GameObject.Find("editorOnly"));
        // OnDrawGizmos is private, so it is invoked through reflection to check that it applies
        // the chosen colour.
        typeof(GizmoPivot).GetMethod("OnDrawGizmos", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(pivot, null);
        Assert.Equal(Color.cyan, Gizmos.color);

        // The capture is screen-wide at 1024:700; a destroyed copy of the singleton leaves it reachable.
        byte[] png = Util.singleton.GetScreenshot();
        // PNG width and height are big-endian 32-bit values at byte offsets 16 and 20; only the
        // low 16 bits are read, which fits any real screen. A width of 1024 would give a height of
        // 700.
        Assert.Equal((Screen.width, Screen.width * 700 / 1024), (png[18] << 8 | png[19], png[22] << 8 | png[23]));
        UnityEngine.Object.Destroy(Host.Obj("Util copy", null).AddComponent<Util>());
        EngineLoop.Frame();
        Assert.NotNull(Util.singleton);

        TimeSpan second = TimeSpan.FromSeconds(1);
        byte[] played = new DataToBinary().ToBytes();
        System.Threading.Thread.Sleep(50);
        // Decoding 50 ms after encoding already counts those 50 ms in the playing time.
        Assert.InRange(DataToBinary.FromBytes(played).totalPlayingTime, TimeSpan.FromMilliseconds(50), second);
        Assert.InRange(new GPGSSaveData().totalPlayingTime, TimeSpan.Zero, second);
    }
}
