/*
 * Drives the Play Games login button and the player's class panel. A click either signs in and
 * loads the cloud save, creating one from local data when the cloud file is empty, or, when
 * already signed in, confirms, saves, signs out and resets local progress. While a step runs,
 * SetLogingAnimPlay spins the button icon, hides its label and shows a click blocker, and the
 * loging flag makes further clicks do nothing. Cloud saves also run on each scene load and on the
 * TryCloudSave event.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;

public class GameServiceUI : MonoBehaviour {
    public Scene01 scene01;
    public Buttons buttons;

    [Space]
    public Sprite rotationSprite;
    public Sprite loginSprite;

    [Space]
    public GameObject clickBlockObject;

    public Button loginButton;
    public Image loginButtonImage;
    public Text nameText;

    [Space]
    public EasyTween tween;

    [Header("UI Lnaguage")]
    public Text sign;
    public Text signInfo;

    private bool loging;
    /// <summary>
    /// Handle of the running spin coroutine, kept so StopAnimation stops that same one.
    /// </summary>
    private Coroutine loginAnim;

    enum Stat {
        Run,
        End,
    }

    //Class
    public Slider expSlider;
    public Text expText;
    public Image classIcon;
    public Sprite[] classSprites;

    /// <summary>
    /// Ascending unlock thresholds, one per class level; the icon for a level is classSprites at
    /// the same index, so classSprites needs an entry for each of the 40 thresholds.
    /// </summary>
    private int[] classExp = {
        0,20,40,60,80,100,150,200,250,300,
        400,500,600,700,800,1000,1200,1400,1600,1800,
        2000,2200,2400,2600,2800,3000,3200,3400,3600,3800,
        4000,4200,4400,4600,4800,5000,5200,5400,5600,5800};

    private void Start() {
        SetLanguage();

        UpdateClassIconAndExpSlider();
    }

    /// <summary>
    /// Adding listeners on enable and removing them on disable means a disabled panel gets no
    /// language, save or class-update events.
    /// </summary>
    private void OnEnable() {
        EventManager.AddListening(EventManager.Events.LanguageEvent, SetLanguage);
        EventManager.AddListening(EventManager.Events.TryCloudSave, TryCloudSave);
        EventManager.AddListening(EventManager.Events.GpgsClassExpUiUpdate, UpdateClassIconAndExpSlider);
    }

    private void OnDisable() {
        EventManager.RemoveListening(EventManager.Events.LanguageEvent, SetLanguage);
        EventManager.RemoveListening(EventManager.Events.TryCloudSave, TryCloudSave);
        EventManager.RemoveListening(EventManager.Events.GpgsClassExpUiUpdate, UpdateClassIconAndExpSlider);
    }

    private void OnLevelWasLoaded(int level) {
        TryCloudSave();
    }

    /// <summary>
    /// Also the LanguageEvent listener, so a language switch relabels the button and hint.
    /// </summary>
    private void SetLanguage() {
        SetSignText(Stat.End);
        signInfo.text = Xml.GetXmlString(Xml.SystemElement.LoginInfo);
    }

    /// <summary>
    /// Run hides the label while the spinner shows; End shows it as Logout when signed in or Login
    /// otherwise, with the hint visible only when signed out.
    /// </summary>
    private void SetSignText(Stat _stat) {
        switch (_stat) {
            case Stat.Run:
                sign.gameObject.SetActive(false);
                break;
            case Stat.End:
                sign.gameObject.SetActive(true);
                if (GameService.GetSign) {
                    sign.text = Xml.GetXmlString(Xml.SystemElement.Logout);
                    signInfo.gameObject.SetActive(false);
                }
                else {
                    sign.text = Xml.GetXmlString(Xml.SystemElement.Login);
                    signInfo.gameObject.SetActive(true);
                }
                break;
        }
    }

    public void SilentLogin() {
        // Silent login is tried only when CheckDeletedBefore is already true; the successful
        // sign-in paths in this class set it.
        bool isFileDeleted = DataManager.GetBool(DataManager.boolData.CheckDeletedBefore);
        if (!isFileDeleted)
            return;

        SetLogingAnimPlay(true, false);
        // On failure only the spinner stops and no alert is shown, as GameService.Awake starts
        // this without a click.
        GameService.SilentLogin((bool success) => {
            if (success) {
                PlayTween();
                nameText.text = GameService.GetName();
                DataManager.SetBool(DataManager.boolData.CheckDeletedBefore, true);
                UpdateClassIconAndExpSlider();
            }

            SetLogingAnimPlay(false);
        });
    }


    public void _SingAndLoad() {
        buttons._ClickSound();
        // loging is set by SetLogingAnimPlay(true) and cleared by SetLogingAnimPlay(false), so
        // clicks during a login or save return here.
        if (loging)
            return;
        loging = true;
        SetLogingAnimPlay(true);

        if (!GameService.GetSign) {
            GameService.SignIn((bool success) => {
                if (success) {
                    // LoadSuccess fires SetResource so listeners apply the loaded data; LoadFail
                    // and DataOpenFail sign the player out again.
                    GameService.CloudLoad((GPGSCloud.CallbackState cloudStat) => {
                        switch (cloudStat) {
                            case GPGSCloud.CallbackState.LoadSuccess:
                                EventManager.TriggerEvent(EventManager.Events.SetResource);
                                nameText.text = GameService.GetName();
                                PlayTween();
                                SetLogingAnimPlay(false);
                                Alert.instance.Execute(Xml.GetXmlString(Xml.SystemElement.SuccessLogin), false);

                                DataManager.SetBool(DataManager.boolData.CheckDeletedBefore, true);
                                UpdateClassIconAndExpSlider();
                                break;
                            case GPGSCloud.CallbackState.LoadFail:
                                GameService.SignOut();
                                SetLogingAnimPlay(false);
                                Alert.instance.Execute(Xml.GetXmlString(Xml.SystemElement.FailLogin), false);
                                break;
                            case GPGSCloud.CallbackState.FileEmpty:
                                // An empty cloud file is filled by saving the local data, so the
                                // first sign-in keeps current progress.
                                GameService.CloudSave((GPGSCloud.CallbackState save) => {
                                    switch (save) {
                                        case GPGSCloud.CallbackState.SaveSuccess:
                                            nameText.text = GameService.GetName();
                                            PlayTween();
                                            Alert.instance.Execute(Xml.GetXmlString(Xml.SystemElement.SuccessLogin), false);
                                            DataManager.SetBool(DataManager.boolData.CheckDeletedBefore, true);
                                            UpdateClassIconAndExpSlider();
                                            break;
                                        case GPGSCloud.CallbackState.SaveFail:
                                            GameService.SignOut();
                                            Alert.instance.Execute(Xml.GetXmlString(Xml.SystemElement.FailLogin), false);
                                            break;
                                        case GPGSCloud.CallbackState.DataOpenFail:
                                            GameService.SignOut();
                                            Alert.instance.Execute(Xml.GetXmlString(Xml.SystemElement.FailOpen), false);
                                            break;
                                    }
                                    SetLogingAnimPlay(false);
                                });
                                break;
                            case GPGSCloud.CallbackState.DataOpenFail:
                                GameService.SignOut();
                                SetLogingAnimPlay(false);
                                Alert.instance.Execute(Xml.GetXmlString(Xml.SystemElement.FailOpen), false);
                                break;
                        }
                    });
                }
                else {
                    SetLogingAnimPlay(false);
                    Alert.instance.Execute(Xml.GetXmlString(Xml.SystemElement.FailLogin), false);
                }
            });
        }
        else {
            // Sign-out happens only after SaveSuccess, followed by a reset of local data through
            // scene01._Cheat_Reset; on SaveFail or DataOpenFail the player stays signed in.
            AlertWindow.instance.Execute(Xml.GetXmlString(Xml.SystemElement.LogoutQuestion), () => {
                GameService.CloudSave((GPGSCloud.CallbackState save) => {
                    switch (save) {
                        case GPGSCloud.CallbackState.SaveSuccess:
                            GameService.SignOut();
                            PlayTween();
                            scene01._Cheat_Reset();
                            Alert.instance.Execute(Xml.GetXmlString(Xml.SystemElement.SuccessSave), false);
                            break;
                        case GPGSCloud.CallbackState.SaveFail:
                            Alert.instance.Execute(Xml.GetXmlString(Xml.SystemElement.FailSave), false);
                            break;
                        case GPGSCloud.CallbackState.DataOpenFail:
                            Alert.instance.Execute(Xml.GetXmlString(Xml.SystemElement.FailOpen), false);
                            break;
                    }

                    SetLogingAnimPlay(false);
                });
            }, () => {
                // Cancel stops the spinner and clears loging without touching the session.
                loging = false;
                SetLogingAnimPlay(false);
            });
        }
    }

    /// <summary>
    /// true starts the spin coroutine, shows the blocker and hides the label; false stops the
    /// stored coroutine and relabels for the current sign state.
    /// </summary>
    private void SetLogingAnimPlay(bool _run, bool _block = true) {
        loging = _run;
        clickBlockObject.SetActive(_run);
        if (_run) {
            loginAnim = PlayAnimation();
            SetSignText(Stat.Run);
        }
        else {
            if (loginAnim != null)
                StopAnimation(loginAnim);
            SetSignText(Stat.End);
        }
    }

    /// <summary>
    /// The blocker and loading animation cover the whole save; _action runs after the result alert,
    /// whatever the outcome.
    /// </summary>
    public void TryCloudSave(Action _action = null) {
        clickBlockObject.SetActive(true);
        LoadingAnimation.instance.Play();
        GameService.CloudSave((GPGSCloud.CallbackState success) => {
            clickBlockObject.SetActive(false);
            LoadingAnimation.instance.Stop();
            switch (success) {
                case GPGSCloud.CallbackState.SaveSuccess:
                    Alert.instance.Execute(Xml.GetXmlString(Xml.SystemElement.SuccessSave), false);
                    break;
                case GPGSCloud.CallbackState.SaveFail:
                    Alert.instance.Execute(Xml.GetXmlString(Xml.SystemElement.FailSave), false);
                    break;
                case GPGSCloud.CallbackState.DataOpenFail:
                    Alert.instance.Execute(Xml.GetXmlString(Xml.SystemElement.FailOpen), false);
                    break;
            }

            if (_action != null)
                _action();
        });
    }

    /// <summary>
    /// Example: with 45 unlocks the first larger threshold is 60 at index 3, so the icon is
    /// classSprites[2], the text is NextLevel (45 / 60) and the slider gets max 60, value 45. At
    /// 5800 or more no threshold is larger, the last icon is used and text and slider keep their
    /// old values.
    /// </summary>
    private void UpdateClassIconAndExpSlider() {
        List<List<int>> unlock = Management.GetUnlockCount();
        // Only the first entry of each of the first two unlock lists is summed.
        int totalUnlock = unlock[0][0] + unlock[1][0];
        for (int i = 0; i < classExp.Length; i++) {
            if (totalUnlock < classExp[i]) {
                classIcon.sprite = classSprites[i - 1];
                expText.text = "NextLevel (" + totalUnlock + " / " + classExp[i] + ")";
                print(i);

                expSlider.maxValue = classExp[i];
                // Dividing by the threshold and multiplying back leaves the value equal to
                // totalUnlock, as a float.
                expSlider.value = (float)totalUnlock / classExp[i] * classExp[i];
                break;
            }
            else if (i == classExp.Length - 1) {
                classIcon.sprite = classSprites[i];
            }
        }
        // Resizes the icon to the chosen sprite's own size.
        classIcon.SetNativeSize();
    }

    private void PlayTween() {
        tween.OpenCloseObjectAnimation();
    }

    private Coroutine PlayAnimation() {
        sign.gameObject.SetActive(false);

        loginButtonImage.sprite = rotationSprite;

        return StartCoroutine(IERotationAnimation());
    }

    private void StopAnimation(Coroutine _coroutine) {
        StopCoroutine(_coroutine);
        sign.gameObject.SetActive(true);
        // Resetting to identity undoes whatever angle the spin had reached.
        loginButtonImage.transform.rotation = Quaternion.identity;

        loginButtonImage.sprite = loginSprite;
    }

    private IEnumerator IERotationAnimation() {
        loginButtonImage.sprite = rotationSprite;
        Transform trans = loginButtonImage.transform;
        Vector3 dir = new Vector3(0, 0, 1);
        float speed = 30;
        // Turns 30 degrees per second about the z axis, scaled by frame time, until the coroutine
        // is stopped.
        while (true) {
            trans.Rotate(dir, speed * Time.deltaTime);
            yield return null;
        }
    }
}
