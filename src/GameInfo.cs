/*
 * Drives the player's turn panel during a battle. It shows the enemy's predicted action with its
 * odds and lets the player pick attack, smash or defence. A pick writes the action number into
 * Scene02GameData.actionNum[0] and highlights its button. The action button then plays a cancel
 * sound until a pick exists; otherwise it clears the guide, calls Scene02GameFlow.ActionTurn and
 * hides the panel. Colors and sprites come from GameIcon's per-action arrays, and the prediction
 * is redrawn on each language event.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class GameInfo : MonoBehaviour {
    [Space(10)]
    public GameIcon gameIcon;
    public GameGuide gameGuide;
    public Scene02GameFlow sceneFlow;
    public Scene02GameData sceneData;
    public Scene02GameAI sceneAI;

    [Space(10)]
    public EasyTween playerTween;
    public EasyTween enemyTween;

    [Space(10)]
    public Image aiActionImage;
    public Image aiActionBackgroundImage;
    public Text aiActionText;
    public Text aiPercentText;
    [Space(10)]
    public Button[] buttons;
    public Image[] buttonImages1;
    public Image[] buttonImages2;
    public Image[] buttonImages3;
    [Space(10)]
    public AudioClip clickAudioClip;
    public AudioClip cancelAudioClip;
    public Transform[] selectImageTrans;

    /// <summary>
    /// Holds the last state passed to _Viewer, so repeated calls with the same value do nothing.
    /// </summary>
    private bool viewerStat;
    /// <summary>
    /// Holds the action shown in the prediction panel, so a language change redraws the same action
    /// instead of drawing a new one.
    /// </summary>
    private int actionNum;
    /// <summary>
    /// Set by the three choice buttons and cleared when the action is confirmed; _ActionButton
    /// refuses to act while it is false.
    /// </summary>
    private bool buttonClick = false;
    /// <summary>
    /// Sets the bob of the select markers: Sin(Time.time × 9) × 6 moves them up to 6 units either
    /// side, one full cycle every 2π/9 ≈ 0.7 seconds.
    /// </summary>
    private float animSpeed = 9f;
    private float animSize = 6f;
    /// <summary>
    /// Holds the handles of the two bobbing coroutines, so SelectImageAnimationStop can stop
    /// exactly those.
    /// </summary>
    private Coroutine[] selectCoroutine = new Coroutine[2];

    private void OnEnable () {
        EventManager.AddListening(EventManager.Events.LanguageEvent, SetLanguage);
    }

    private void OnDisable () {
        EventManager.RemoveListening(EventManager.Events.LanguageEvent, SetLanguage);
    }

    private void SetLanguage () {
        SetPredict(actionNum);
    }

    public void _Viewer (bool _set) {
        // Acts only on a real change of state: all buttons are enabled or disabled together, all
        // are dimmed, and both tweens run.
        if (viewerStat != _set) {
            viewerStat = _set;
            for (int i = 0; i < buttons.Length; i++) {
                buttons[i].interactable = _set;
            }
            ButtonAllGray();
            playerTween.OpenCloseObjectAnimation();
            enemyTween.OpenCloseObjectAnimation();
        }
    }

    public void Set () {
        SetPredict();
        ButtonReset();


    }

    /// <summary>
    /// With the default -1, a new random action 0 to 2 is drawn (Random.Range with int bounds
    /// excludes 3); any other value is shown as given. sceneAI.aiPercent is read at the same index,
    /// so it must hold at least three entries.
    /// </summary>
    private void SetPredict (int _actionNum = -1) {
        if (_actionNum == -1) {
            actionNum = UnityEngine.Random.Range(0, 3);
        } else {
            actionNum = _actionNum;
        }
        string str = string.Empty;
        switch (actionNum) {
            case 0:
                str = Xml.GetXmlString(Xml.BattleElement.Attack);
                break;
            case 1:
                str = Xml.GetXmlString(Xml.BattleElement.Smash);
                break;
            case 2:
                str = Xml.GetXmlString(Xml.BattleElement.Defence);
                break;
        }
        aiActionText.text = str;
        aiPercentText.text = sceneAI.aiPercent[actionNum].ToString() + "%";

        aiActionImage.sprite = gameIcon.iconSprite[actionNum];
        aiActionImage.color = gameIcon.iconColor[actionNum];
        aiActionBackgroundImage.color = gameIcon.backgroundColor[actionNum];
    }

    //버튼 셋
    public void _AttackButton () {
        // Slot 0 of actionNum holds the player's choice; Scene02GameAI writes slot 1 for the
        // enemy.
        sceneData.actionNum[0] = 0;
        buttonClick = true;
        ButtonClickColor();
        gameGuide.SetGuide(0);
    }
    public void _PowerAttackButton () {
        sceneData.actionNum[0] = 1;
        buttonClick = true;
        ButtonClickColor();
        gameGuide.SetGuide(1);
    }
    public void _DefenseButton () {
        sceneData.actionNum[0] = 2;
        buttonClick = true;
        ButtonClickColor();
        gameGuide.SetGuide(2);
    }

    public void _ActionButton () {
        // No action has been picked this turn, so only the cancel sound plays and nothing else
        // changes.
        if (!buttonClick) {
            Singleton<SoundManager>.singleton.SEPlay(cancelAudioClip);
            return;
        }
        Singleton<SoundManager>.singleton.SEPlay(clickAudioClip);
        buttonClick = false;
        gameGuide.GuideReset();
        sceneFlow.ActionTurn();
        // Hides and locks the panel after handing over the turn. buttonClick is already false, so
        // the next turn needs a fresh pick.
        _Viewer(false);
    }

    private void ButtonClickColor () {
        // Grays every button first so only the new pick shows its colors. For example, picking
        // smash sets actionNum[0] to 1, so button 1 is colored while buttons 0 and 2 stay gray.
        int actionNum = sceneData.actionNum[0];
        ButtonAllGray();
        buttonImages1[actionNum].color = gameIcon.iconColor[actionNum];
        buttonImages2[actionNum].color = gameIcon.backgroundColor[actionNum];
        buttonImages3[actionNum].color = new Color32(155, 255, 155, 255);
    }

    private void ButtonAllGray () {
        for (int i = 0; i < buttonImages1.Length; i++) {
            // Button i takes GameIcon's colors for action i, so the buttons must be ordered by
            // action number.
            buttonImages1[i].color = gameIcon.grayIconColor[i];
            buttonImages2[i].color = gameIcon.grayBackgroundColor[i];
            buttonImages3[i].color = new Color(0.5f, 0.5f, 0.5f, 1f);
        }
    }

    private void ButtonReset () {
        for (int i = 0; i < buttonImages1.Length; i++) {
            buttonImages1[i].color = gameIcon.iconColor[i];
            buttonImages2[i].color = gameIcon.backgroundColor[i];
            buttonImages3[i].color = new Color(1, 1, 1, 1);
        }
    }

    public void SelectImageAnimationStart() {
        selectImageTrans[0].gameObject.SetActive(true);
        selectImageTrans[1].gameObject.SetActive(true);
        selectCoroutine[0] = StartCoroutine(IESelectImage(0));
        selectCoroutine[1] = StartCoroutine(IESelectImage(1));
    }

    public void SelectImageAnimationStop() {
        selectImageTrans[0].gameObject.SetActive(false);
        selectImageTrans[1].gameObject.SetActive(false);
        StopCoroutine(selectCoroutine[0]);
        StopCoroutine(selectCoroutine[1]);
    }

    private IEnumerator IESelectImage (int _player) {
        // The start position is captured once, and each frame's offset is computed from Time.time
        // rather than added up, so the marker stays around that base while it runs.
        Vector3 v = selectImageTrans[_player].localPosition;
        while (true) {
            selectImageTrans[_player].localPosition = new Vector3(v.x, v.y + (Mathf.Sin(Time.time * animSpeed) * animSize), v.z);
            yield return null;
        }
    }
}
