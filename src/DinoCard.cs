/*
 * One dinosaur card in a selection grid, used by two screens. function 0 sends clicks to
 * Management, and 1 sends them to BattleSelect with a true flag. The owning screen fills the
 * hidden fields and then calls SetIllust and CardUpdate to refresh the visuals. CardUpdate reads
 * the unlock state from GameData by number, so number must be a key in that dictionary.
 */
using UnityEngine;
using UnityEngine.UI;

public class DinoCard : MonoBehaviour
{
    #region HIDE
    [HideInInspector] public PublicData publicData;
    [HideInInspector] public Management management;
    [HideInInspector] public BattleSelect battleSelect;

    [HideInInspector] public bool newUpdateDino;

    // 0 : management = contorl and changes
    // 1 : battleSelect = enemy battle selection
    [HideInInspector] public int function;

    // head image array number
    [HideInInspector] public int index;
    /// <summary>
    /// number is the key into GameData's DinoData dictionary. index separately picks the sprite in
    /// publicData.head.
    /// </summary>
    [HideInInspector] public int number;

    [HideInInspector] public int collectNum;
    [HideInInspector] public int collectMaxNum;

    [HideInInspector] public bool playerSelect;
    [HideInInspector] public bool enemySelect;
    #endregion

    #region PANEL_OBJECT_ARRAY

    [Header("Color")]
    public Color collectTextColor;
    public Color collectTextOutColor;
    public Color collectTextCompleteColor;
    public Color collectTextCompleteOutColor;

    [Header("Images")]
    public Image illustImage;
    public Image selectImage;
    public Image selectOutLineImage;

    [Space]
    public Image sliderFillImage;

    [Header("Sprite")]
    public Sprite sliderSprtie;
    public Sprite sliderCompleteSprtie;

    [Header("GameObject")]
    public GameObject lockImageObject;
    public GameObject newTextObject;

    [Header("ETC")]
    public Slider collectSlider;
    public Text sliderText;
    public Outline sliderTextOutline;
    #endregion

    /// <summary>
    /// Values of function other than 0 and 1 make a click do nothing.
    /// </summary>
    public void _click()
    {
        switch(function)
        {
            case 0 :
                management.DinoClick(index);
                break;

            case 1 :
                battleSelect.DinoClick(index, true);
                break;
        }
    }

    public void SetIllust()
    {
        illustImage.sprite = publicData.head[index];
    }

    public void CardUpdate()
    {
        lockImageObject.SetActive(!Singleton<GameData>.singleton.DinoData.data[number].unlock.dino);
        newTextObject.SetActive(newUpdateDino);
        UpdateSlider();

        // The player selection is checked first, so if both flags are set the card shows the green
        // tint.
        if (playerSelect == true)
        {
            selectOutLineImage.color = new Color32(70, 250, 70, 255);
            selectImage.color = new Color32(70, 250, 70, 255);
        }

        else if (enemySelect == true)
        {
            selectOutLineImage.color = new Color32(250, 130, 130, 255);
            selectImage.color = new Color32(250, 130, 130, 255);
        }

        else
        {
            // new Color() is all zero, which is fully transparent, so the selection frame
            // disappears.
            selectOutLineImage.color = new Color();
            selectImage.color =  new Color();
        }

    }

    private void UpdateSlider()
    {
        // This is worked out before the mode check. With collectMaxNum 0 the card counts as
        // complete, so the division below is never reached with a zero divisor.
        bool checkComplete = collectNum >= collectMaxNum;

        // The progress bar appears only in management mode and is hidden on the battle-select
        // screen.
        if(function != 0)
        {
            collectSlider.gameObject.SetActive(false);
            return;
        }

        collectSlider.gameObject.SetActive(true);

        if (Singleton<GameData>.singleton.DinoData.data[number].unlock.dino == true)
        {
            sliderText.text = checkComplete ? Xml.GetXmlString(Xml.UIElement.Complete) : collectNum + "/" + collectMaxNum;
            // The slider works in percent. For example, 3 of 8 gives 37.5, and a complete card is
            // pinned to 100.
            collectSlider.value = checkComplete ? 100 : (float)collectNum / collectMaxNum * 100;
        }

        else
        {
            // A locked dinosaur shows empty text and an empty bar. The colours and sprite below
            // still follow checkComplete.
            sliderText.text = string.Empty;
            collectSlider.value = 0;
        }

        sliderText.color = checkComplete ? collectTextCompleteColor : collectTextColor;
        sliderTextOutline.effectColor = checkComplete ? collectTextCompleteOutColor : collectTextOutColor;
        sliderFillImage.sprite = checkComplete ? sliderCompleteSprtie : sliderSprtie;
    }
}
