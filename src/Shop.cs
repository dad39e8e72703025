/*
 * Runs the paid shop window: it fills the product texts and prices from IAPManager and GameConst,
 * forwards purchase buttons to IAPManager and offers a video ad reward. On each enable it
 * refreshes the text and registers itself with UIObejctDeepManager so the back action can close
 * it. The ad reward is gated by Scene01.CheckRewardTime; a watched ad resets the 30-minute timer
 * and adds 5 coins.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Purchasing;

public class Shop : MonoBehaviour
{
	public Scene01 scene01;
	public Buttons buttons;

	[Space]
	public Text rewardNameText;
	public Text rewardInfoText;

	[Space]
	public Text shopString;
	
	public Text thankString;

	[Space]
	public Text[] ConsumableproductNameText;
	public Text[] ConsumableproductInfoText;
	public Text[] ConsumableproductPriceText;

	private static System.Action<bool> UnlockCoin = null;
	private static System.Action UnlockTicket = null;
	
	/// <summary>
	/// Runs on every opening of the shop, so texts and prices reflect the language at that moment.
	/// </summary>
	private void OnEnable()
    {
		SetLanguage();

		UIObejctDeepManager.PushWindow(this.gameObject);
	}

	private void SetLanguage()
	{
		this.SetProductUI();

		this.shopString.text = Xml.GetXmlString(Xml.ResourceElement.PaidShop);
		this.thankString.text = Xml.GetXmlString(Xml.ResourceElement.ThankPurchase);

		this.rewardNameText.text = Xml.GetXmlString(Xml.ResourceElement.DinoCoin);
		this.rewardInfoText.text = Xml.GetXmlString(Xml.ResourceElement.WatchReward);
	}
	
	// 뒤로가기 버튼을 누를 경우
	public void _ShopCancelButton()
	{
		UIObejctDeepManager.EscapeKeyDown();
	}
	
	/// <summary>
	/// Fills slot i only when the store returns product i and reports it available to purchase;
	/// other slots keep their previous text. The name, info and price arrays must be at least as
	/// long as androConsumable.
	/// </summary>
	private void SetProductUI()
	{
		Product product = null;

		for (int i = 0; i < IAPManager.androConsumable.Length; i++)
		{
			product = IAPManager.singleton.GetProduct(IAPManager.androConsumable[i]);

			if (product != null && product.availableToPurchase)
			{
				this.ConsumableproductNameText[i].text = Xml.GetXmlString(Xml.ResourceElement.DinoCoin);
				// Info reads as the coin name, " X " and the coin count from
				// GameConst.SHOP_COIN[i].
				this.ConsumableproductInfoText[i].text = Xml.GetXmlString(Xml.ResourceElement.DinoCoin) + " X " + GameConst.SHOP_COIN[i].ToString();

				try
				{
					string locationString = string.Empty;
					// Korean shows the won price with a size-18 "₩" label, and every other
					// language shows the dollar price with "USD".
					locationString += LanguageUtil.SelectString(GameConst.SHOP_DOLLAR[i], GameConst.SHOP_WON[i]);
					locationString += " <size=18>" + LanguageUtil.SelectString("USD", "₩") + "</size>";

					this.ConsumableproductPriceText[i].text = locationString;
				}
				catch { }
			}
		}
	}

	/// <summary>
	/// The four buttons buy products 0 to 3, in the same order as the slots filled by SetProductUI.
	/// </summary>
	public void _Consumable1()
	{
		IAPManager.singleton.BuyConsumable(0);
	}

	public void _Consumable2()
	{
		IAPManager.singleton.BuyConsumable(1);
	}

	public void _Consumable3()
	{
		IAPManager.singleton.BuyConsumable(2);
	}
	
	public void _Consumable4()
	{
		IAPManager.singleton.BuyConsumable(3);
	}

	/// <summary>
	/// Before 30 minutes have passed since RewardTime, only the cancel sound plays and no ad is
	/// shown.
	/// </summary>
	public void _ShowVideoRewardButton()
	{
		if (this.scene01.CheckRewardTime() == false)
		{
			this.buttons._CancelSound();
			return;
		}

		this.buttons._ClickSound();

		AdManager.singleton.ShowReward((reward) =>
		{
			if (reward == true)
			{
				// Resetting RewardTime to now restarts Scene01's 30-minute countdown.
				GameData.singleton.SystemData.RewardTime = System.DateTime.Now;
				GameData.singleton.SystemData.DinoCoin += 5;
				EventManager.TriggerEvent(EventManager.Events.SetResource);

				// The success alert is passed as a callback to the cloud-save event, after the new
				// coins and time have been written.
				EventManager.TriggerEvent(EventManager.Events.TryCloudSave, () =>
				{
					Alert.instance.Execute(Xml.GetXmlString(Xml.ResourceElement.WatchRewardResult1) + "5 " + Xml.GetXmlString(Xml.ResourceElement.WatchRewardResult2), false, 32);
				});
			}
			else
			{
				print("reward_Error");
				Alert.instance.Execute(Xml.GetXmlString(Xml.ResourceElement.RewardFail1), false, 32);
			}
		});
	}
}
