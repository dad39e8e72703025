// Test helper: the host example's setup with a save folder of the run's own, and the fresh start every test takes.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The game keeps its state in statics, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public static class Play
{
    public static readonly string SaveFolder = Path.Combine(Path.GetTempPath(), "dino-tests-" + Environment.ProcessId);

    static Play()
    {
        if (Directory.Exists(SaveFolder))
        {
            Directory.Delete(SaveFolder, true);
        }
        Host.Setup(SaveFolder);
    }

    /// <summary>
    /// Default progress and flags, English, time running, then the scene loaded and past its Start.
    /// </summary>
    public static void Scene(string _name)
    {
        Time.timeScale = 1;
        LanguageUtil.Language = SystemLanguage.English;
        GameData.singleton.SystemData = new SystemData();
        GameData.singleton.DinoData = new DinoData();
        foreach (DataManager.boolData flag in Enum.GetValues(typeof(DataManager.boolData)))
        {
            DataManager.SetBool(flag, false);
        }
        ResultWindow.isGiveUp = false;
        BattleSelect.randomBattle = false;
        SceneManager.LoadScene(_name);
        EngineLoop.Run(0.5f);
    }

    /// <summary>
    /// A typed tap as the host makes it, then the frames that follow it.
    /// </summary>
    public static void Tap(string _line, float _seconds = Host.SECONDS_PER_TAP)
    {
        Assert.Null(Host.Tap(_line));
        EngineLoop.Run(_seconds);
    }

    public static T Find<T>() where T : UnityEngine.Object
    {
        return UnityEngine.Object.FindObjectsOfType<T>().FirstOrDefault();
    }

    public static SystemData System
    {
        get { return GameData.singleton.SystemData; }
    }
}
