/*
 * Public handlers for UI events. Each one plays a click or cancel sound, shows or hides the option
 * panel, loads a scene, or sets Time.timeScale. Scene arguments are name suffixes, so passing "02"
 * loads "Scene02".
 */
using UnityEngine;

public class Buttons : MonoBehaviour
{
    public AudioClip clickAudioClip;
    public AudioClip cancelAudioClip;

    public void _ClickSound()
    {
        Singleton<SoundManager>.singleton.SEPlay(clickAudioClip);
    }

    public void _CancelSound()
    {
        Singleton<SoundManager>.singleton.SEPlay(cancelAudioClip);
    }


    public void _OptionActive(bool _active)
    {
        Option._OptionActive(_active);
    }

    public void _GoToScene(string _Scene)
    {
        Singleton<LoadManager>.singleton.JustLoadScene("Scene" + _Scene);
    }

    /// <summary>
    /// Unlike _GoToScene, the two loading handlers go through LoadingScene.Execute, passing mode 1
    /// or mode 2.
    /// </summary>
    public void _Loading1(string _Scene)
    {
        LoadingScene.Execute("Scene" + _Scene, 1);
    }

    public void _Loading2(string _Scene)
    {
        LoadingScene.Execute("Scene" + _Scene, 2);
    }
    public void _TimeSacle(float time)
    {
        Time.timeScale = time;
    }
}
