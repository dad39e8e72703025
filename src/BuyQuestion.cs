/*
 * Shows a confirmation window for spending DinoCoin on an unlock picked by index, and runs a
 * caller-supplied callback once the price is paid. ViewBuyQuestion stores the callback, activates
 * the window, which OnEnable registers with UIObejctDeepManager, then fills in the text and price.
 * The OK handler reads that stored price, so SetBuyQuestion must run before it. When coins fall
 * short, a fading alert appears instead, and it is hidden whenever the window is disabled.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class BuyQuestion : MonoBehaviour {
    public Buttons buttons;
    public Text infoText;
    public Text priceText;
    public Text priceNumberText;



    [Space]
    public GameObject alert;
    public Image alertImage;
    public Text alertText1;
    public Text alertText2;

    int price;

    /// <summary>
    /// Replaced on each ViewBuyQuestion call and invoked only after the coins have been deducted.
    /// </summary>
    System.Action unlockAction;

    void OnEnable()
    {
        UIObejctDeepManager.PushWindow(gameObject);
    }
    void OnDisable()
    {
        alert.SetActive(false);
    }
    public void ViewBuyQuestion(int _select, System.Action _unlockAction)
    {
        unlockAction = _unlockAction;
        // Activating first lets OnEnable push the window before its contents are set.
        gameObject.SetActive(true);
        SetBuyQuestion(_select);
    }
    public void _OkButtonClick()
    {
        // An equal balance is enough: with 10 coins and a price of 10, the purchase goes through
        // and leaves 0.
        if (Singleton<GameData>.singleton.SystemData.DinoCoin >= price)
        {
            buttons._ClickSound();
            Singleton<GameData>.singleton.SystemData.DinoCoin -= price;
            // Raised after the deduction so listeners see the new balance before the unlock runs.
            EventManager.TriggerEvent(EventManager.Events.SetResource);

            unlockAction();

            // Pops the entry pushed in OnEnable before the window hides.
            UIObejctDeepManager.PopWindow();
            gameObject.SetActive(false);
        }
        else
        {
            buttons._CancelSound();
            ViewAlert();
        }
    }
    public void _BuyQuestionCancelButton()
    {
        UIObejctDeepManager.EscapeKeyDown();
    }

    void ViewAlert()
    {
        alertText1.text = Xml.GetXmlString(Xml.UIElement.CoinEnough);
        alertText2.text = Xml.GetXmlString(Xml.UIElement.CoinGetTip);
        alert.gameObject.SetActive(true);
        StartCoroutine(IEAlert());
    }
    IEnumerator IEAlert()
    {
        float imageAlpha = 0.8f;
        float textAlpha = 1;

        alertImage.color = new Color(alertImage.color.r, alertImage.color.g, alertImage.color.b, imageAlpha);
        alertText1.color = new Color(alertText1.color.r, alertText1.color.g, alertText1.color.b, textAlpha);
        alertText2.color = new Color(alertText2.color.r, alertText2.color.g, alertText2.color.b, textAlpha);
        // The alert stays fully visible for one second before it starts to fade.
        yield return new WaitForSeconds(1);

        while (true)
        {
            alertImage.color = new Color(alertImage.color.r, alertImage.color.g, alertImage.color.b, imageAlpha);
            alertText1.color = new Color(alertText1.color.r, alertText1.color.g, alertText1.color.b, textAlpha);
            alertText2.color = new Color(alertText2.color.r, alertText2.color.g, alertText2.color.b, textAlpha);
            if (alertText1.color.a <= 0)
            {
                alert.gameObject.SetActive(false);
                break;
            }
            else
            {
                // Each frame lowers both alphas by 0.04, so the text goes from 1 to about 0 in
                // roughly 25 frames, and the image, starting at 0.8, ends below zero.
                imageAlpha -= 0.04f;
                textAlpha -= 0.04f;
            }
            yield return null;
        }
    }
    void SetBuyQuestion(int _select)
    {
        // An index outside 0 to 3 changes nothing, so the previous text and price remain, and
        // price starts at 0.
        switch (_select)
        {
            case 0:
                infoText.text = Xml.GetXmlString(Xml.UIElement.BuyDino);
                price = GameConst.PRICE_DINO;
                break;
            case 1:
                infoText.text = Xml.GetXmlString(Xml.UIElement.BuyStory);
                price = 10;
                break;
            case 2:
                infoText.text = Xml.GetXmlString(Xml.UIElement.BuySkin);
                price = GameConst.PRICE_SKIN;
                break;
            case 3:
                infoText.text = Xml.GetXmlString(Xml.UIElement.BuyMotion);
                price = GameConst.PRICE_MOTION;
                break;
        }
        priceText.text = Xml.GetXmlString(Xml.ResourceElement.Price) + " : ";
        priceNumberText.text = price.ToString();
    }
}
