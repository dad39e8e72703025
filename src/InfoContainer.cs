/*
 * Status panel for one fighter in battle. It shows the name, the head illustration, an animated HP
 * bar and a two-part defeat banner that wipes in and out. Each public call takes a side flag and
 * turns it into the PLAYER index for sceneData's per-side lists. Each SetHp call starts its own
 * coroutine.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

public class InfoContainer : MonoBehaviour
{
    //info is player or enemy
    Dictionary<int, DinoSetting.Dino> setting = null;

    #region EDITOR
    [Space]
    public Scene02GameData sceneData;
    public Scene02GameAI sceneAI;
    public PublicData publicData;

    [Space]
    public Text nameText;

    [Space]
    public Image illust;

    [Space]
    public Slider hpBar;
    public Image hpBarImage;
    public Color[] hpColor;

    [Space]
    public Image[] defeatImage;
    public AudioClip brushingClip;
    #endregion

    void Awake()
    {
        setting = DinoSetting.setting;
    }

    public void UpdateInfo(bool _player)
    {
        SetHp(_player);
        SetText(_player);
        SetSprite(_player);
    }

    public void SetHp(bool _player)
    {
        StartCoroutine(IESetHp(_player));
    }

    /// <summary>
    /// Steps the bar 0.2 per wait toward the current hp, then, within one step of it, snaps to hp
    /// rounded to one decimal.
    /// For example, hp 7.46 becomes 74.6, rounds to 75, and shows 7.5.
    /// </summary>
    IEnumerator IESetHp(bool _player)
    {
        int player = _player ? (int)GameConst.PLAYER.player : (int)GameConst.PLAYER.enemy;
        // maxValue is reset from the fighter on every call, so the bar scales to that fighter's
        // max HP.
        hpBar.maxValue = sceneData.dinoList[player].maxHp;
        bool check = false;

        while (true)
        {
            float compareHp = hpBar.value - sceneData.dinoList[player].hp;

            // A difference of exactly 0 takes the decrease branch. The snap below then restores
            // the exact value.
            if (compareHp >= 0)
            {
                hpBar.value -= 0.2f;
            }

            else if (compareHp <= 0)
            {
                hpBar.value += 0.2f;
            }

            // The snap tests the difference measured before this step's 0.2 move and overwrites
            // that move.
            if(Mathf.Abs(compareHp) < 0.2f)
            {
                float round = sceneData.dinoList[player].hp * 10;
                round = Mathf.Round(round);
                hpBar.value = round / 10;
                check = true;
            }

            // The colour follows the animated bar, not the target hp, so it changes while the bar
            // slides. For example, maxHp 20 with the bar at 9.8 gives 49 percent, which is red.
            float percent = hpBar.value / sceneData.dinoList[player].maxHp * 100;

            if(percent >= GameConst.HP_BAR_COLOR_BLUE)
            {
                hpBarImage.color = hpColor[(int)GameConst.HP.blue];
            }

            else if (percent >= GameConst.HP_BAR_COLOR_YELLOW)
            {
                hpBarImage.color = hpColor[(int)GameConst.HP.yellow];
            }

            else
            {
                hpBarImage.color = hpColor[(int)GameConst.HP.red];
            }

            if (check == true)
            {
                break;
            }


            // Each step waits about one frame. At 0.2 per step, a change of 10 hp takes about 50
            // steps.
            yield return new WaitForSeconds(Time.deltaTime);
        }
    }

    /// <summary>
    /// Both parts start empty so the banner can wipe in from nothing.
    /// </summary>
    public void PlayDefeat()
    {
        // defeatImage[0] = top
        // defeatImage[1] = bot

        defeatImage[(int)GameConst.PLAYER.player].fillAmount = 0;
        defeatImage[(int)GameConst.PLAYER.enemy].fillAmount = 0;

        StartCoroutine(IEPlayDefeatImage());
    }

    /// <summary>
    /// The top part animates first. It starts at scale 1.2, and each frame it shrinks by 0.04 and
    /// fills by 0.2, reaching full in about five frames at a scale near 1.0. The bottom part then
    /// does the same, with a second brushing sound.
    /// </summary>
    IEnumerator IEPlayDefeatImage()
    {
        defeatImage[(int)GameConst.PLAYER.player].transform.localScale = new Vector2(1.2f, 1.2f);
        Singleton<SoundManager>.singleton.SEPlay(brushingClip);

        while (defeatImage[(int)GameConst.PLAYER.player].fillAmount < 1)
        {
            defeatImage[(int)GameConst.PLAYER.player].transform.localScale -= new Vector3(0.04f, 0.04f);
            defeatImage[(int)GameConst.PLAYER.player].fillAmount += 0.2f;
            yield return null;
        }
        Singleton<SoundManager>.singleton.SEPlay(brushingClip);

        defeatImage[(int)GameConst.PLAYER.enemy].transform.localScale = new Vector2(1.2f, 1.2f);

        while (defeatImage[(int)GameConst.PLAYER.enemy].fillAmount < 1)
        {
            defeatImage[(int)GameConst.PLAYER.enemy].transform.localScale -= new Vector3(0.04f, 0.04f);
            defeatImage[(int)GameConst.PLAYER.enemy].fillAmount += 0.2f;
            yield return null;
        }
        yield return null;
    }

    public void PlayerDefeatRemove()
    {
        // defeatImage[0] = top
        // defeatImage[1] = bot

        defeatImage[(int)GameConst.PLAYER.player].fillAmount = 1;
        defeatImage[(int)GameConst.PLAYER.enemy].fillAmount = 1;

        StartCoroutine(IEPlayerDefeatRemove());
    }

    /// <summary>
    /// Removal runs in reverse order. The bottom part empties first, then the top, each losing 0.2
    /// per frame.
    /// </summary>
    IEnumerator IEPlayerDefeatRemove()
    {
        while (defeatImage[(int)GameConst.PLAYER.enemy].fillAmount > 0)
        {
            defeatImage[(int)GameConst.PLAYER.enemy].fillAmount -= 0.2f;
            yield return null;
        }

        while (defeatImage[(int)GameConst.PLAYER.player].fillAmount > 0)
        {
            defeatImage[(int)GameConst.PLAYER.player].fillAmount -= 0.2f;
            yield return null;
        }

        yield return null;
    }

    public void SetText(bool _player)
    {
        int player = _player ? (int)GameConst.PLAYER.player : (int)GameConst.PLAYER.enemy;
        // The name key is "Dino" plus the side's dinosaur number, so number 12 looks up "Dino12".
        nameText.text = Xml.GetXmlString(ref Xml.DinoName, "Dino" + sceneData.numberList[player] );
    }

    void SetSprite(bool _player)
    {
        int player = _player ? (int)GameConst.PLAYER.player : (int)GameConst.PLAYER.enemy;
        // The head sprite comes from indexList, while the name comes from numberList. These are
        // two separate per-side lists.
        illust.sprite = publicData.head[sceneData.indexList[player]];
    }
}
