/*
 * Runs a gacha window where the player spends 3 coins to unlock one random still-locked item: a
 * dino, its story, a skin, or a skin motion. Each time the window opens and before each draw,
 * GetLockItem rebuilds a table of six buckets from the live dino data, where the bucket index
 * equals the item type and each entry is a four-int list of type, dino key, skin and motion index.
 * _GachaButton checks coins, GachaSet picks an entry and writes its unlock flag straight into the
 * shared data, and IEGachaAnimation then opens an egg, spawns and grows the dino, plays the
 * matching animation and gives the controls back. GachaReset clears spawned objects and stops this
 * behaviour's coroutines; it runs before each draw and when the window closes.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

public class Gacha : MonoBehaviour
{
    //Inspector
    [Header("Inspector")]
    public PublicData publicData;
    public Buttons buttons;
    [Space]
    public GameObject eggPrefab;
    public GameObject backLightParticlePrefab;
    [Space]
    public RectTransform eggPosition;
    public RectTransform dinoPosition;
    [Space]
    public GameObject dinoNameObject;
    [Space]
    public Button cancelButton;
    public Button gachaButton;
    [Space]
    public Sprite[] gachaIconSprite;
    public Image gachaIconImage;
    [Space]
    public UITextGradient textGradient;
    public Text newDinoText;
    /// <summary>
    /// Indexed by the same 0-3 display category as the icon, so at least four colors are needed.
    /// </summary>
    public Color[] textColors;
    public EasyTween[] leafTween;
    /// <summary>
    /// IEPlayLeafSound plays indices 0, 1 and 2, so at least three clips are required.
    /// </summary>
    public AudioClip[] leafClip;
    public Text dinoGachaText;
    [Space]
    public Image[] buttonImage;
    public Text[] buttonTexts;
    public Outline[] buttonOutlines;
    [Space]
    public GameObject alert;
    public Image alertImage;
    public Text alertText1;
    public Text alertText2;

    //Local
    private Dictionary<int, DinoData.Dino> data;
    private Dictionary<int, DinoSetting.Dino> setting;
    /// <summary>
    /// Becomes true only in GachaEnd and gates _GachaDinoClick, so the dino cannot be replayed
    /// while the reveal is still running.
    /// </summary>
    private bool clickable = false;
    /// <summary>
    /// Six buckets of locked entries whose index matches the entry type. Each entry is {type, dino
    /// key, skin, motion index}.
    /// </summary>
    private List<List<int>>[] gachaAllList;
    private int gachaType;
    private int gachaDinoNumber;
    private int gachaSkin;
    private int gachaUnlock;
    /// <summary>
    /// True when the pick came from bucket 0. It decides whether a back-light particle is spawned
    /// around the egg.
    /// </summary>
    private bool isDinoGacha;

    private SpineController spine;
    private GameObject backLight;
    private ParticleSystem backLightParticle;

    [Header("UI Lnaguage Text")]
    public Text gacha;
    public Text allUnlock;
    public Text howTo;

    private void Awake()
    {
        // Awake runs before OnEnable, so data and setting are ready when GetLockItem first reads
        // them.
        data = Singleton<GameData>.singleton.DinoData.data;
        setting = DinoSetting.setting;
    }

    private void OnEnable()
    {
        UIObejctDeepManager.PushWindow(this.gameObject);
        // Rebuilt before GachaButtonCheck, because that check counts the entries in these buckets.
        gachaAllList = GetLockItem();
        clickable = false;
        SetLanguageText();
        GachaButtonCheck();
        PlayLeaf();
        StartCoroutine(IEPlayLeafSound());
    }

    private void OnDisable()
    {
        // GachaReset stops all coroutines, so closing the window mid-reveal halts the sequence; by
        // then the coins were already spent and the unlock already written.
        GachaReset();
        alert.gameObject.SetActive(false);
        // Called on both enable and disable, so each leaf tween's OpenCloseObjectAnimation runs
        // once when the window shows and once when it hides.
        PlayLeaf();
    }

    private void SetLanguageText()
    {
        gacha.text = Xml.GetXmlString(Xml.UIElement.Gacha);
        allUnlock.text = Xml.GetXmlString(Xml.UIElement.AllUnlock);
        howTo.text = Xml.GetXmlString(Xml.UIElement.HowTo);
    }

    public void _GachaCancelButton()
    {
        UIObejctDeepManager.EscapeKeyDown();
    }

    private void GachaButtonCheck()
    {
        // Totals every bucket. A total of zero means nothing is left to unlock.
        int remain = 0;
        foreach(List<List<int>> list in gachaAllList)
        {
            remain += list.Count;
        }

        if(remain == 0)
        {
            // Disables the draw button and swaps the how-to text for the all-unlocked message.
            SetGachaButtonEffect(false);
            howTo.gameObject.SetActive(false);
            allUnlock.gameObject.SetActive(true);
        }
        else
        {
            SetGachaButtonEffect(true);
            allUnlock.gameObject.SetActive(false);
        }
    }

    private void PlayLeaf()
    {
        foreach(EasyTween tween in leafTween)
        {
            tween.OpenCloseObjectAnimation();
        }
    }

    private IEnumerator IEPlayLeafSound()
    {
        // The three leaf clips start at about 0, 0.4 and 1.1 seconds after the window opens.
        Singleton<SoundManager>.singleton.SEPlay(leafClip[0]);
        yield return new WaitForSeconds(0.4f);
        Singleton<SoundManager>.singleton.SEPlay(leafClip[1]);
        yield return new WaitForSeconds(0.7f);
        Singleton<SoundManager>.singleton.SEPlay(leafClip[2]);
    }

    public void _GachaButton()
    {
        // The 3-coin cost is checked here but deducted only after GachaSet succeeds, so a draw
        // that finds nothing costs nothing.
        if(3 <= Singleton<GameData>.singleton.SystemData.DinoCoin)
        {
            howTo.gameObject.SetActive(false);
            // Clears the previous egg and dino and rebuilds gachaAllList from current data, so the
            // item unlocked by the last draw cannot be drawn again.
            GachaReset();
            if(GachaSet())
            {
                buttons._ClickSound();
                // Coins are deducted only after GachaSet has already written the unlock.
                // SetResource is raised right after the change.
                Singleton<GameData>.singleton.SystemData.DinoCoin -= 3;
                EventManager.TriggerEvent(EventManager.Events.SetResource);
                StartCoroutine(IEGachaAnimation());
            }
            else
            {
                buttons._CancelSound();
                return;
            }
        }
        else
        {
            buttons._CancelSound();
            ViewAlert();
        }
    }

    private void SetGachaButtonEffect(bool _set)
    {
        gachaButton.interactable = _set;

        // Enabled means full opacity with a dark outline. Disabled means 0.6 alpha with a dimmer,
        // semi-transparent outline.
        Color color = _set ? new Color(1f, 1f, 1f, 1f) : new Color(1f, 1f, 1f, 0.6f);
        Color32 outlineColor = _set ? new Color32(78, 76, 74, 255) : new Color32(53, 52, 51, 160);

        foreach (Image image in buttonImage)
        {
            image.color = color;
        }

        foreach(Text text in buttonTexts)
        {
            text.color = color;
        }

        foreach(Outline outline in buttonOutlines)
        {
            outline.effectColor = outlineColor;
        }
    }

    public void _GachaDinoClick()
    {
        // Replays the reveal motion only when a dino exists, it is in its looping stand (not
        // mid-motion), and the sequence has finished.
        if (spine != null && spine.CompareCurrentMotion(SpineController.motion.N_stand) && clickable)
            GachaExecute();
    }

    private void ViewAlert()
    {
        alertText1.text = Xml.GetXmlString(Xml.UIElement.CoinEnough);
        alertText2.text = Xml.GetXmlString(Xml.UIElement.CoinGetTip);
        alert.gameObject.SetActive(true);
        StartCoroutine(IEAlert());
    }

    private IEnumerator IEAlert()
    {
        // The alert holds fully visible for one second, then both alphas drop by 0.04 per frame.
        // Text alpha goes from 1.0 to 0 in about 25 frames.
        float imageAlpha = 0.8f;
        float textAlpha = 1.0f;

        alertImage.color = new Color(alertImage.color.r, alertImage.color.g, alertImage.color.b, imageAlpha);
        alertText1.color = new Color(alertText1.color.r, alertText1.color.g, alertText1.color.b, textAlpha);
        alertText2.color = new Color(alertText2.color.r, alertText2.color.g, alertText2.color.b, textAlpha);

        yield return new WaitForSeconds(1);

        while (true)
        {
            alertImage.color = new Color(alertImage.color.r, alertImage.color.g, alertImage.color.b, imageAlpha);
            alertText1.color = new Color(alertText1.color.r, alertText1.color.g, alertText1.color.b, textAlpha);
            alertText2.color = new Color(alertText2.color.r, alertText2.color.g, alertText2.color.b, textAlpha);

            // Only the first text's alpha is tested. It starts at 1.0, above the image's 0.8, so
            // the image is already invisible by the time this check hides the alert.
            if (alertText1.color.a <= 0)
            {
                alert.gameObject.SetActive(false);
                break;
            }

            imageAlpha -= 0.04f;
            textAlpha -= 0.04f;
            yield return null;
        }
    }

    private bool GachaSet()
    {
        // In the dino case this variable is pointed at bucket 0 itself. Otherwise it is a new list
        // merging buckets 1-5.
        List<List<int>> gachaList = new List<List<int>>();

        int remainCount = 0;

        foreach (List<List<int>> list in gachaAllList)
        {
            remainCount += list.Count;
        }

        // Recomputes the button state so an exhausted table shows the all-unlocked view.
        if(remainCount == 0)
        {
            GachaButtonCheck();
            return false;
        }

        // When locked dinos remain, a new dino is drawn with roughly 7% chance, e.g. a roll of 6.9
        // picks from bucket 0 and 7.1 picks from buckets 1-5. Once no dino is locked every draw
        // comes from buckets 1-5, and once only dinos are locked every draw comes from bucket 0.
        if (gachaAllList[0].Count != 0)
        {
            float percent = Random.Range(0f, 100f);

            // The second condition forces a dino draw whenever the remaining entries are all in
            // bucket 0, whatever the roll.
            if (percent <= GameConst.DINO_GACHA_PERCENT || remainCount == gachaAllList[0].Count)
            {
                gachaList = gachaAllList[0];
                isDinoGacha = true;
            }
            else
            {
                for (int i = 1; i < gachaAllList.Length; i++)
                {
                    gachaList.AddRange(gachaAllList[i]);
                }
                isDinoGacha = false;
            }
        }
        else
        {
            for(int i = 1; i < gachaAllList.Length; i++)
            {
                gachaList.AddRange(gachaAllList[i]);
            }
            isDinoGacha = false;
        }

        // The integer Random.Range excludes its upper bound, so every entry in the pool is equally
        // likely. A type with more entries is drawn more often: with 2 story and 10 motion
        // entries, a story comes up 2 times in 12.
        List<int> selectIndex = gachaList[Random.Range(0, gachaList.Count)];

        // Unpacks the {type, dino key, skin, motion index} layout built in GetLockItem.
        gachaType = selectIndex[0];
        gachaDinoNumber = selectIndex[1];
        gachaSkin = selectIndex[2];
        gachaUnlock = selectIndex[3];

        string text = string.Empty;

        // The name is looked up with the key "Dino" followed by the dino key, for example Dino7.
        string dinoName = Xml.GetXmlString(ref Xml.DinoName, "Dino" + gachaDinoNumber);

        switch (gachaType)
        {
            case 0:
                text = dinoName;
                // The unlock is committed here, before any animation plays.
                data[gachaDinoNumber].unlock.dino = true;
                break;
            case 1:
                text = dinoName + "\n" + Xml.GetXmlString(Xml.UIElement.Stroy);
                data[gachaDinoNumber].unlock.story = true;
                break;
            case 2:
                text = dinoName + "\n" + GetSkinName();
                data[gachaDinoNumber].unlock.skin[gachaSkin] = true;
                break;
            case 3:
            case 4:
            case 5:
                {
                    text = dinoName + "\n" + GetSkinName() + "\n" + GetMotionName();
                    // Motion flags are indexed first by skin and then by motion index, matching
                    // the loops in GetLockItem.
                    data[gachaDinoNumber].unlock.motion[gachaSkin][gachaUnlock] = true;
                    break;
                }
        }

        // Types 4 and 5 are clamped to 3 and share the motion icon.
        gachaIconImage.sprite = gachaIconSprite[gachaType > 3 ? 3 : gachaType];
        gachaIconImage.SetNativeSize();
        dinoGachaText.text = text;

        EventManager.TriggerEvent(EventManager.Events.GpgsClassExpUiUpdate);
        // The same clamp gives the banner text and color one motion category for types 3-5.
        SetNewDinoText(gachaType > 3 ? 3 : gachaType);
        return true;
    }

    public void SetNewDinoText(int _select)
    {
        // Builds the New Dino banner and appends the story, skin or motion word for categories
        // 1-3. Category 0 only adds an exclamation mark.
        newDinoText.text = Xml.GetXmlString(Xml.UIElement.New) + " " + Xml.GetXmlString(Xml.UIElement.Dino);

        switch (_select)
        {
            case 0:
                newDinoText.text += "!"; break;
            case 1:
                newDinoText.text += " " + Xml.GetXmlString(Xml.UIElement.Stroy) + "!"; break;
            case 2:
                newDinoText.text += " " + Xml.GetXmlString(Xml.UIElement.Skin) + "!"; break;
            case 3:
                newDinoText.text += " " + Xml.GetXmlString(Xml.UIElement.Motion) + "!"; break;
        }

        // The banner's first gradient color follows the category, so textColors needs an entry for
        // each of 0-3.
        textGradient.m_color1 = textColors[_select];
    }

    private string GetSkinName()
    {
        string skinName = string.Empty;
        switch (gachaSkin)
        {
            case 0:
                // Skin 0 uses a generic default label. Skins 1-3 use per-dino names from three
                // separate tables.
                skinName = Xml.GetXmlString(ref Xml.UI, "Default");
                break;
            case 1:
                skinName = Xml.GetXmlString(ref Xml.DinoSkinName1, "Dino" + gachaDinoNumber);
                break;
            case 2:
                skinName = Xml.GetXmlString(ref Xml.DinoSkinName2, "Dino" + gachaDinoNumber);
                break;
            case 3:
                skinName = Xml.GetXmlString(ref Xml.DinoSkinName3, "Dino" + gachaDinoNumber);
                break;
        }
        skinName += " " + Xml.GetXmlString(Xml.UIElement.Skin);
        return skinName;
    }

    private string GetMotionName()
    {
        string motionName = string.Empty;
        // Maps the motion index to a group and a 1-based number: 0-2 become Attack 1-3, 3-4 become
        // Smash 1-2, and 5-6 become Defence 1-2. For example, gachaUnlock 4 gives Smash, 4 - 2 =
        // 2, so the text ends in Motion2 with no space.
        int motionIndex = gachaUnlock;
        if (gachaUnlock < 3)
        {
            motionName = Xml.GetXmlString(Xml.BattleElement.Attack);
            motionIndex += 1;
        }
        else if (gachaUnlock < 5)
        {
            motionName = Xml.GetXmlString(Xml.BattleElement.Smash);
            motionIndex = gachaUnlock - 2;
        }
        else if (gachaUnlock < 7)
        {
            motionName = Xml.GetXmlString(Xml.BattleElement.Defence);
            motionIndex = gachaUnlock - 4;
        }
        motionName += " " + Xml.GetXmlString(Xml.UIElement.Motion) + motionIndex;
        return motionName;
    }

    private void GachaCreate()
    {
        // The dino's setting index selects the spine prefab. overrideSorting lets the dino's
        // canvas use its own sort order.
        GameObject dinoObject = Instantiate(publicData.spineUI[setting[gachaDinoNumber].index], dinoPosition);
        dinoObject.GetComponent<Canvas>().overrideSorting = true;
        spine = dinoObject.GetComponent<SpineController>();
    }

    private void GachaExecute()
    {
        // The skin is set before any motion, so the reveal animation plays with the drawn skin.
        switch (gachaSkin)
        {
            case 0:
                spine.SetSkin(SpineController.Skin.none);
                break;
            case 1:
                spine.SetSkin(SpineController.Skin.skin1);
                break;
            case 2:
                spine.SetSkin(SpineController.Skin.skin2);
                break;
            case 3:
                spine.SetSkin(SpineController.Skin.skin3);
                break;
        }

        switch (gachaType)
        {
            case 0:
            case 1:
                // Dino and story unlocks play the cry motion once, then queue a looping stand with
                // no delay.
                spine.SetMotion(SpineController.motion.N_cry, false);
                spine.AddMotion(SpineController.motion.N_stand, true, 0);
                break;
            case 2:
                // Skin unlocks play that skin's transform motion once, then return to the looping
                // stand.
                switch (gachaSkin)
                {
                    case 1:
                        spine.SetMotion(SpineController.motion.S1_trans, false);
                        spine.AddMotion(SpineController.motion.N_stand, true, 0);
                        break;
                    case 2:
                        spine.SetMotion(SpineController.motion.S2_trans, false);
                        spine.AddMotion(SpineController.motion.N_stand, true, 0);
                        break;
                    case 3:
                        spine.SetMotion(SpineController.motion.S3_trans, false);
                        spine.AddMotion(SpineController.motion.N_stand, true, 0);
                        break;
                }
                break;
            case 3:
            case 4:
            case 5:
                switch (gachaSkin)
                {
                    case 0:
                        // On the default skin, indices 0-4 play atk1 to atk5, and indices 5 and 6
                        // play the S1_def and S1_dash motions.
                        switch (gachaUnlock)
                        {

                            case 0: spine.SetMotion(SpineController.motion.N_atk1, false); break;
                            case 1: spine.SetMotion(SpineController.motion.N_atk2, false); break;
                            case 2: spine.SetMotion(SpineController.motion.N_atk3, false); break;
                            case 3: spine.SetMotion(SpineController.motion.N_atk4, false); break;
                            case 4: spine.SetMotion(SpineController.motion.N_atk5, false); break;
                            case 5: spine.SetMotion(SpineController.motion.S1_def, false); break;
                            case 6: spine.SetMotion(SpineController.motion.S1_dash, false); break;
                        }
                        break;
                    case 1:
                        switch (gachaUnlock)
                        {
                            case 0: spine.SetMotion(SpineController.motion.S1_atk1, false); break;
                            case 1: spine.SetMotion(SpineController.motion.S1_atk2, false); break;
                            case 2: spine.SetMotion(SpineController.motion.S1_atk3, false); break;
                            case 3: spine.SetMotion(SpineController.motion.S1_atk4, false); break;
                            case 5: spine.SetMotion(SpineController.motion.S1_def, false); break;
                            case 6: spine.SetMotion(SpineController.motion.S1_dash, false); break;
                        }
                        break;
                    case 2:
                        switch (gachaUnlock)
                        {
                            case 0: spine.SetMotion(SpineController.motion.S2_atk1, false); break;
                            case 1: spine.SetMotion(SpineController.motion.S2_atk2, false); break;
                            case 2: spine.SetMotion(SpineController.motion.S2_atk3, false); break;
                            case 3: spine.SetMotion(SpineController.motion.S2_atk4, false); break;
                            case 5: spine.SetMotion(SpineController.motion.S2_def, false); break;
                            case 6: spine.SetMotion(SpineController.motion.S2_dash, false); break;
                        }
                        break;
                    case 3:
                        switch (gachaUnlock)
                        {
                            case 0: spine.SetMotion(SpineController.motion.S3_atk1, false); break;
                            case 1: spine.SetMotion(SpineController.motion.S3_atk2, false); break;
                            case 2: spine.SetMotion(SpineController.motion.S3_atk3, false); break;
                            case 3: spine.SetMotion(SpineController.motion.S3_atk4, false); break;
                            case 5: spine.SetMotion(SpineController.motion.S3_def, false); break;
                            case 6: spine.SetMotion(SpineController.motion.S3_dash, false); break;
                        }
                        break;
                }
                // Whatever motion played, the looping stand is queued after it. _GachaDinoClick
                // needs the stand to be the current motion.
                spine.AddMotion(SpineController.motion.N_stand, true, 0);
                break;
        }
    }

    private IEnumerator IEGachaAnimation()
    {
        // Locks the draw and cancel buttons and calls UIObejctDeepManager.SetFunction(false) for
        // the whole reveal.
        GachaRun();

        GachaEgg egg = Instantiate(eggPrefab, eggPosition).GetComponent<GachaEgg>();

        if (isDinoGacha)
        {
            // The back light is created with the egg but only starts after the egg has opened.
            backLightParticle = Instantiate(backLightParticlePrefab, eggPosition).GetComponent<ParticleSystem>();
        }

        // Waits for the egg's own opening coroutine before showing anything.
        yield return StartCoroutine(egg.IEEggOpen());

        if (isDinoGacha)
        {
            backLightParticle.Play();
        }

        GachaCreate();

        // The dino grows first, and its name and banner appear, before the reveal motion starts.
        yield return StartCoroutine(IEDinoSize());

        GachaExecute();

        // One more second passes before GachaEnd hands control back.
        yield return new WaitForSeconds(1);

        GachaEnd();

        // Only the egg is destroyed here. The dino stays on screen until the next GachaReset.
        Destroy(egg.gameObject);
    }

    public IEnumerator IEDinoSize()
    {
        while (true)
        {
            // Starting from the 0.2 scale set in GachaReset and adding 0.03 per frame, the 0.5
            // threshold is reached after about 10 frames.
            if (dinoPosition.localScale.x >= 0.5f)
            {
                if (gachaDinoNumber != -1)
                {
                    dinoNameObject.SetActive(true);
                    newDinoText.gameObject.SetActive(true);
                }
                break;
            }

            // The added vector has z = 0, so only x and y grow.
            dinoPosition.localScale = dinoPosition.localScale + new Vector3(0.03f, 0.03f);
            yield return null;
        }
    }

    private void GachaRun()
    {
        SetGachaButtonEffect(false);

        cancelButton.interactable = false;
        UIObejctDeepManager.SetFunction(false);
    }

    private void GachaEnd()
    {
        // This is the only place that sets clickable to true, enabling replays by tapping the
        // dino.
        clickable = true;

        SetGachaButtonEffect(true);

        cancelButton.interactable = true;
        UIObejctDeepManager.SetFunction(true);
    }

    private void GachaReset()
    {
        // Destroy takes effect at the end of the frame. It removes the previous dino and the egg
        // with its back-light particle.
        foreach (Transform child in dinoPosition)
        {
            Destroy(child.gameObject);
        }
        foreach (Transform child in eggPosition)
        {
            Destroy(child.gameObject);
        }

        // Rebuilt here so the unlock written by the previous draw is excluded from the next pick.
        gachaAllList = GetLockItem();

        // Also stops the alert fade and the leaf sounds, since they run as coroutines on this same
        // behaviour.
        StopAllCoroutines();

        dinoNameObject.SetActive(false);
        newDinoText.gameObject.SetActive(false);

        SetGachaButtonEffect(true);

        cancelButton.interactable = true;
        // Restores the 0.2 starting size that IEDinoSize grows from. The Vector2 conversion sets z
        // to 0.
        dinoPosition.localScale = new Vector2(0.2f, 0.2f);

        GachaButtonCheck();
    }

    private List<List<int>>[] GetLockItem()
    {
        // Six buckets, one per type 0-5. The bucket index is repeated as the first element of each
        // entry.
        List<List<int>>[] lockItems = new List<List<int>>[6] { new List<List<int>>(), new List<List<int>>(), new List<List<int>>(), new List<List<int>>(), new List<List<int>>(), new List<List<int>>() };
        foreach (var dino in data)
        {
            var unlock = dino.Value.unlock;
            // A locked dino adds only its bucket-0 entry. Its story, skins and motions are skipped
            // until the dino itself is unlocked.
            if (unlock.dino == false)
            {
                lockItems[0].Add(new List<int> { 0, dino.Key, 0, 0 });
                continue;
            }

            if (unlock.story == false)
            {
                lockItems[1].Add(new List<int> { 1, dino.Key, 0, 0 });
            }

            for (int skin = 0; skin < unlock.skin.Count; skin++)
            {
                // Only skins the dino's setting marks as used are considered. A locked usable skin
                // goes to bucket 2, and its motions wait until the skin is unlocked.
                if ((unlock.skin[skin] == false) && (setting[dino.Key].useSkin[skin] == true))
                {
                    lockItems[2].Add(new List<int> { 2, dino.Key, skin, 0 });
                    continue;
                }
                else if (unlock.skin[skin] == true && setting[dino.Key].useSkin[skin] == true)
                {
                    for (int motion = 0; motion < unlock.motion[skin].Count; motion++)
                    {
                        if (unlock.motion[skin][motion] == false)
                        {
                            // Motion indices 0-2 go to bucket 3 and 3-4 go to bucket 4, with index
                            // 4 added only for the default skin when useAtk5 is set. Indices 5-6
                            // go to bucket 5, and any index of 7 or above is never queued.
                            if (motion < 3)
                            {
                                lockItems[3].Add(new List<int> { 3, dino.Key, skin, motion });
                            }
                            else if (motion < 5)
                            {
                                if (motion == 4)
                                {
                                    if (skin == 0 && setting[dino.Key].useAtk5)
                                    {
                                        lockItems[4].Add(new List<int> { 4, dino.Key, skin, motion });
                                    }
                                }
                                else
                                {
                                    lockItems[4].Add(new List<int> { 4, dino.Key, skin, motion });
                                }
                            }
                            else if (motion < 7)
                            {
                                lockItems[5].Add(new List<int> { 5, dino.Key, skin, motion });
                            }
                        }
                    }
                }
            }
        }

        return lockItems;
    }
}
