using UnityEngine;
using UnityEngine.UI;

public class ResourceBanner : MonoBehaviour
{
    [Space(20)]
    public Text dinoCoinText;          // 다이노 보유코인

    private void Start()
    {
        SetResource();
    }

    private void OnEnable()
    {
        // The listener is added while the banner is active, so a coin change raised while it was
        // hidden is shown now.
        EventManager.AddListening(EventManager.Events.SetResource, SetResource);
        SetResource();
    }

    private void OnDisable()
    {
        EventManager.RemoveListening(EventManager.Events.SetResource, SetResource);
    }

    public void SetResource()
    {
        // The balance is shown with a leading "X ", for example "X 120".
        dinoCoinText.text = "X " + Singleton<GameData>.singleton.SystemData.DinoCoin;
    }

    // 이동 
    public void _Move1()
    {
        GetComponent<RectTransform>().anchoredPosition = new Vector2(-12f, -41f);
    }

    // 이동
    public void _Move2()
    {
        GetComponent<RectTransform>().anchoredPosition = new Vector2(-20f, -10f);
    }
}
