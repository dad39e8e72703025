using System;
using System.IO;
using System.Reflection;
using Spine.Unity;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PartsTests
{
    static Transform Canvas
    {
        get { return GameObject.Find("Canvas").transform; }
    }

    /// <summary>
    /// An inactive parent in the scene's canvas, so parts added under it wake with their fields set.
    /// </summary>
    static GameObject Parent(string _name)
    {
        GameObject parent = Host.Obj(_name, Canvas);
        parent.SetActive(false);
        return parent;
    }

    static T Part<T>(GameObject _parent, string _name) where T : Component
    {
        return Host.Obj(_name, _parent.transform).AddComponent<T>();
    }

    static void SetField(object _target, string _field, object _value)
    {
        _target.GetType().GetField(_field, BindingFlags.NonPublic | BindingFlags.Instance).SetValue(_target, _value);
    }

    static Sprite Art(int _width)
    {
        return Sprite.Create(new Texture2D(_width, 8), new Rect(0, 0, _width, 8), new Vector2(0, 0));
    }

    [Fact]
    public void LocalizedPartsPickTheLanguageAndListenersFollowIt()
    {
        Play.Scene(GameConst.SCENE01);
        LanguageUtil.Language = SystemLanguage.Korean;
        GameObject parent = Parent("Parts");
        Text listened = Part<Text>(parent, "listened");
        LanguageEventListener listener = listened.gameObject.AddComponent<LanguageEventListener>();
        listener.dinoName = Xml.DinoNameElement.Dino1;
        listener.UI = Xml.UIElement.Gacha;
        Text selected = Part<Text>(parent, "selected");
        SelectText select = selected.gameObject.AddComponent<SelectText>();
        SetField(select, "en", "Hello");
        SetField(select, "ko", "안녕");
        SetField(select, "_KrFontSize", 40);
        Image image = Part<Image>(parent, "image");
        SelectImage pick = image.gameObject.AddComponent<SelectImage>();
        pick.en = Art(8);
        pick.ko = Art(16);
        parent.SetActive(true);
        EngineLoop.Frame();

        Assert.Equal("뽑기", listened.text);
        Assert.Equal(("안녕", 40), (selected.text, selected.fontSize));
        Assert.Same(pick.ko, image.sprite);
        Assert.Equal(16, image.rectTransform.sizeDelta.x);

        LanguageUtil.Language = SystemLanguage.English;
        EventManager.TriggerEvent(EventManager.Events.LanguageEvent);
        Assert.Equal("Gacha", listened.text);
        Assert.Equal("안녕", selected.text);

        LanguageUtil.Language = SystemLanguage.Japanese;
        Assert.Equal("en", LanguageUtil.SelectString("en", "ko"));
        LanguageUtil.Language = SystemLanguage.Unknown;
        Assert.Equal(Application.systemLanguage, LanguageUtil.Language);
    }

    static Color32[] Tint(UITextGradient _gradient)
    {
        VertexHelper quad = new VertexHelper();
        for (int i = 0; i < 4; i++)
        {
            quad.AddVert(new UIVertex { color = new Color32(255, 255, 255, 255) });
        }
        _gradient.ModifyMesh(quad);
        Color32[] colors = new Color32[4];
        UIVertex vertex = default(UIVertex);
        for (int i = 0; i < 4; i++)
        {
            quad.PopulateUIVertex(ref vertex, i);
            colors[i] = vertex.color;
        }
        return colors;
    }

    [Fact]
    public void TextGradientTintsAQuadAlongItsAngle()
    {
        Play.Scene(GameConst.SCENE01);
        GameObject parent = Parent("Gradient");
        Part<Text>(parent, "gradientText");
        UITextGradient gradient = parent.GetComponentInChildren<Text>(true).gameObject.AddComponent<UITextGradient>();
        gradient.m_color1 = Color.red;
        gradient.m_color2 = Color.blue;
        parent.SetActive(true);

        Color32 red = Color.red, blue = Color.blue;
        // Vertices: top-left, top-right, bottom-right, bottom-left.
        Assert.Equal(new[] { red, red, blue, blue }, Tint(gradient));
        gradient.m_angle = 180;
        Assert.Equal(new[] { blue, blue, red, red }, Tint(gradient));
        gradient.m_angle = 90;
        Assert.Equal(new[] { red, blue, blue, red }, Tint(gradient));
    }

    [Fact]
    public void LobbyDinoPlaysMotionsAndWearsSkins()
    {
        Play.Scene(GameConst.SCENE01);
        SpineController dino = GameObject.Find("spinePosition").GetComponentInChildren<SpineController>();
        Assert.True(dino.GetSkin(SpineController.Skin.skin3));
        dino.SetSkin(SpineController.Skin.skin2);
        Assert.Equal("skin2", dino.graphic.Skeleton.Skin.Name);
        dino.SetSkin(SpineController.Skin.none);
        Assert.Equal("default", dino.graphic.Skeleton.Skin.Name);

        dino.SmashMotion(1);
        Assert.True(dino.CompareCurrentMotion(SpineController.motion.N_atk5));
        dino.DefenceMotion(4);
        Assert.True(dino.CompareCurrentMotion(SpineController.motion.S1_dash));
        dino.AttackMotion(11);
        Assert.True(dino.CompareCurrentMotion(SpineController.motion.S3_atk3));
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
        AudioSource effects = (AudioSource)typeof(SoundManager).GetField("sePlayer", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(SoundManager.singleton);
        // Placeholder clips are a second long: earlier sounds end first.
        EngineLoop.Run(1);
        dino.SetMotion(SpineController.motion.N_atk1, false);
        dino.AddMotion(SpineController.motion.N_def, false);
        EngineLoop.Run(0.4f);
        Assert.False(effects.isPlaying);
        // The attack's sound event sits at 0.5 s.
        EngineLoop.Run(0.2f);
        Assert.True(effects.isPlaying);
        Assert.True(dino.CompareCurrentMotion(SpineController.motion.N_atk1));
        EngineLoop.Run(0.5f);
        Assert.True(dino.CompareCurrentMotion(SpineController.motion.N_def));
    }

    [Fact]
    public void UtilitiesAnswerForTheAndroidHost()
    {
        Play.Scene(GameConst.SCENE01);
        Assert.True(Util.BoolByPlatform(RuntimePlatform.Android, true));
        Assert.False(Util.BoolByPlatform(RuntimePlatform.Android, false));
        Assert.True(Util.BoolByPlatform(RuntimePlatform.IPhonePlayer, false));
        Assert.True(Util.IsDevice() && Util.IsAndroid() && !Util.IsIOS());
        Assert.Equal(Color.red, Util.singleton.HexToGetColor("FF0000"));
        Assert.False(Util.FindInActiveInUI("Cheat").activeSelf);
        Assert.Equal(new[] { 6, 3000, 0, 600, 5, 100000, 100000 }, new[] { GameMath.GetUpgradeCardCost(2), GameMath.GetLevelUpCost(3),
            GameMath.GetStatChageCost(1), GameMath.GetStatChageCost(3), GameMath.GetUpgradeIronCost(5), GameMath.GetCoinLimit(), GameMath.GetIronLimit() });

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
        Part<IsDeviceActive>(parent, "editorOnly").set = false;
        GizmoPivot pivot = Part<GizmoPivot>(parent, "pivot");
        pivot.gizmoColor = Color.cyan;
        parent.SetActive(true);
        EngineLoop.Frame();
        Assert.NotNull(GameObject.Find("deviceOnly"));
        Assert.Null(GameObject.Find("editorOnly"));
        typeof(GizmoPivot).GetMethod("OnDrawGizmos", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(pivot, null);
        Assert.Equal(Color.cyan, Gizmos.color);

        TimeSpan second = TimeSpan.FromSeconds(1);
        Assert.InRange(DataToBinary.FromBytes(new DataToBinary().ToBytes()).totalPlayingTime, TimeSpan.Zero, second);
        Assert.InRange(new GPGSSaveData().totalPlayingTime, TimeSpan.Zero, second);
    }
}
