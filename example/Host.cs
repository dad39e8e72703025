// Host example: the part Unity plays for the scripts. Setup registers the assets and scenes, Tap turns one typed
// line into a tap, Screen prints what a player would read.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Host
{
    public const float SECONDS_PER_TAP = 3.5f;

    private static bool registered;
    private static readonly List<Component> unfilled = new List<Component>();

    /// <summary>
    /// Plays an Android phone whose app data lives in _saveFolder. Assets and scenes are registered once per run.
    /// </summary>
    public static void Setup(string _saveFolder)
    {
        Application.platform = RuntimePlatform.Android;
        Application.identifier = SystemConst.GMAE_ID;
        Application.persistentDataPath = Path.GetFullPath(_saveFolder);

        if (registered)
        {
            return;
        }
        registered = true;
        Prefabs.Register();
        SceneManager.Register(GameConst.SCENE00, Scenes.Build00);
        SceneManager.Register(GameConst.SCENE01, Scenes.Build01);
        SceneManager.Register(GameConst.SCENE02, Scenes.Build02);
    }

    /// <summary>
    /// One typed line: `Type.Method [argument]`, `click Name`, `back` or `wait S`. Returns a line to show when the
    /// tap cannot be read, else null.
    /// </summary>
    public static string Tap(string _line)
    {
        string[] words = _line.Trim().Split(new[] { ' ' }, 2, StringSplitOptions.RemoveEmptyEntries);
        string argument = words.Length > 1 ? words[1].Trim() : null;
        try
        {
            switch (words[0])
            {
                case "back":
                    Input.PressKey(KeyCode.Escape);
                    return null;
                case "wait":
                    EngineLoop.Run(float.Parse(argument, CultureInfo.InvariantCulture));
                    return null;
                case "click":
                    return Click(argument);
                default:
                    return Call(words[0], argument);
            }
        }
        catch (Exception e)
        {
            if (e is TargetInvocationException && e.InnerException != null)
            {
                e = e.InnerException;
            }
            return "cannot do '" + _line + "': " + e.GetType().Name + ": " + e.Message;
        }
    }

    private static string Click(string _name)
    {
        GameObject target = _name == null ? null : GameObject.Find(_name);
        Button button = target == null ? null : target.GetComponent<Button>();
        if (button == null)
        {
            return "no button named '" + _name + "' on the screen";
        }
        // BattleSelect's page buttons read the clicked object, as Unity's event system sets it.
        EventSystem.current.SetSelectedGameObject(target);
        button.onClick.Invoke();
        return null;
    }

    private static string Call(string _handler, string _argument)
    {
        int dot = _handler.LastIndexOf('.');
        if (dot <= 0)
        {
            return "cannot read '" + _handler + "': write Type.Method [argument], click Name, back or wait S";
        }
        Type type = typeof(GameData).Assembly.GetType(_handler.Substring(0, dot));
        if (type == null)
        {
            return "no type " + _handler.Substring(0, dot);
        }
        int given = _argument == null ? 0 : 1;
        MethodInfo method = type.GetMethods(BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static)
            .FirstOrDefault(m => m.Name == _handler.Substring(dot + 1)
                && m.GetParameters().Count(p => !p.IsOptional) <= given && given <= m.GetParameters().Length);
        if (method == null)
        {
            return "no handler " + _handler + (given == 1 ? " taking an argument" : " without an argument");
        }
        object target = null;
        if (!method.IsStatic)
        {
            target = UnityEngine.Object.FindObjectsOfType(type).FirstOrDefault();
            if (target == null)
            {
                return "no active " + type.Name + " on the screen";
            }
        }
        ParameterInfo[] parameters = method.GetParameters();
        object[] values = new object[parameters.Length];
        for (int i = 0; i < parameters.Length; i++)
        {
            values[i] = i < given ? Convert.ChangeType(_argument, parameters[i].ParameterType, CultureInfo.InvariantCulture) : parameters[i].DefaultValue;
        }
        method.Invoke(target, values);
        return null;
    }

    /// <summary>
    /// Runs _seconds of frames, as the time a player spends watching after a tap, and gives back the texts that
    /// showed for a moment in the scene shown at its end but are gone by then (fading notices).
    /// </summary>
    public static List<string> Watch(float _seconds)
    {
        List<string> seen = new List<string>();
        string scene = SceneManager.GetActiveScene().name;
        for (double time = 0; time < _seconds - 1e-6; time += EngineLoop.step)
        {
            EngineLoop.Frame();
            // The screen a scene load left behind is not a notice.
            if (scene != SceneManager.GetActiveScene().name)
            {
                scene = SceneManager.GetActiveScene().name;
                seen.Clear();
            }
            seen.AddRange(TextLines().Except(seen));
        }
        return seen.Except(TextLines()).ToList();
    }

    /// <summary>
    /// The active scene, the coin balance and every active, non-empty Text as `name: text`.
    /// </summary>
    public static string Screen()
    {
        return "== " + SceneManager.GetActiveScene().name + " | coins " + GameData.singleton.SystemData.DinoCoin + " ==\n"
            + string.Join("\n", TextLines());
    }

    private static List<string> TextLines()
    {
        List<string> lines = new List<string>();
        foreach (Text text in UnityEngine.Object.FindObjectsOfType<Text>())
        {
            if (!string.IsNullOrEmpty(text.text))
            {
                lines.Add(text.name + ": " + text.text.Replace("\n", " / "));
            }
        }
        return lines;
    }

    /// <summary>
    /// The texts the screen shows now, by object name, for tests.
    /// </summary>
    public static string Text(string _name)
    {
        GameObject target = GameObject.Find(_name);
        return target == null ? null : target.GetComponent<Text>().text;
    }

    #region Building
    public static GameObject Obj(string _name, Transform _parent)
    {
        GameObject target = new GameObject(_name);
        target.transform.SetParent(_parent);
        return target;
    }

    /// <summary>
    /// Adds a component whose empty inspector fields Fill gives blank objects later.
    /// </summary>
    public static T Add<T>(GameObject _target) where T : Component
    {
        T component = _target.AddComponent<T>();
        if (typeof(T).Assembly == typeof(GameData).Assembly)
        {
            unfilled.Add(component);
        }
        return component;
    }

    public static T Ui<T>(string _name, Transform _parent) where T : Component
    {
        return Add<T>(Obj(_name, _parent));
    }

    /// <summary>
    /// What the scene file held for fields that the scripts only fill or show: each empty engine-typed inspector
    /// field (and each empty element of a sized array) gets a blank child object or a blank asset named after it.
    /// Fields of the game's own types are wired by hand.
    /// </summary>
    public static void FillAll()
    {
        for (int i = 0; i < unfilled.Count; i++)
        {
            Fill(unfilled[i]);
        }
        unfilled.Clear();
    }

    private static void Fill(Component _owner)
    {
        for (Type type = _owner.GetType(); type != null && type != typeof(MonoBehaviour); type = type.BaseType)
        {
            foreach (FieldInfo field in type.GetFields(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly))
            {
                bool serialized = (field.IsPublic && !field.IsDefined(typeof(NonSerializedAttribute), true)) || field.IsDefined(typeof(SerializeField), true);
                if (!serialized || field.IsDefined(typeof(HideInInspector), true))
                {
                    continue;
                }
                if (field.FieldType.IsArray)
                {
                    Array array = field.GetValue(_owner) as Array;
                    for (int i = 0; array != null && i < array.Length; i++)
                    {
                        if (array.GetValue(i) == null)
                        {
                            array.SetValue(Blank(field.FieldType.GetElementType(), field.Name + i, _owner), i);
                        }
                    }
                }
                else if (field.GetValue(_owner) == null || field.GetValue(_owner).Equals(null))
                {
                    object blank = Blank(field.FieldType, field.Name, _owner);
                    if (blank != null)
                    {
                        field.SetValue(_owner, blank);
                    }
                }
            }
        }
    }

    private static object Blank(Type _type, string _name, Component _owner)
    {
        if (_type == typeof(GameObject))
        {
            return Obj(_name, _owner.transform);
        }
        if (_type == typeof(Transform) || _type == typeof(RectTransform))
        {
            return Obj(_name, _owner.transform).transform;
        }
        if (_type == typeof(Sprite) || _type == typeof(AudioClip) || _type == typeof(Texture2D))
        {
            return Prefabs.Asset(_type, _name);
        }
        if (typeof(Component).IsAssignableFrom(_type) && _type.Assembly != typeof(GameData).Assembly)
        {
            return Obj(_name, _owner.transform).AddComponent(_type);
        }
        return null;
    }
    #endregion
}
