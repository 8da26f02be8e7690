/*
 * A purchasable growth package. On Android the entry is hidden when the store-state call returns
 * false. Buy starts the purchase and stores the delivery callback in the static
 * ExtraGrowPackageOnBuySucceed. In the editor that callback runs at once. Delivery grants stones
 * and gold, shows the award panel, saves, and closes the entry. Closing sets a PlayerPrefs flag
 * that makes init hide the entry from then on. Start also registers the same delivery with
 * CDKExchangeMgr under productId.
 */
using UnityEngine;
using UnityEngine.Events;

public class GrowUpPackage : GuoNeiLiBao {

	public string productId;

	/// <summary>
	/// Static, so it holds only the delegate from the most recent Buy, across all instances.
	/// </summary>
	public static UnityAction ExtraGrowPackageOnBuySucceed;

	private static UnityAction iu;

	void OnEnable() {

		if (Application.platform == RuntimePlatform.Android) {
			this.gameObject.SetActive(AndroidCall.Call<bool>("GetAppStoreState"));	// 应用不正常	不显示按钮
		}
	}

	// Use this for initialization
	void Start() {
		MCSingleton.Singleton<CDKExchangeMgr>.Instance.addExchange(productId, deliverGoodsActions);
	}

	public override void Buy() {
		base.Buy();
		// base.Buy runs before this check. When the store is unavailable, no delivery delegate is
		// assigned.
		if (!AndroidCall.StoreWorked()) {
			GamePopOutTips.Instance.CreateTip("该计费暂不可用");
			return;
		}
		if (Application.platform == RuntimePlatform.Android) {
			GameContext.Instance.Buy("magic.vs.monster.brickbreaker.bobble.free.android.GrowUpPackage");
			FenreVik.AreAnalyticsUnityClient.BrameroDesignEvent("Purchasemagic.vs.monster.brickbreaker.bobble.free.android.GrowUpPackageFinish");
		}

		ExtraGrowPackageOnBuySucceed = delegate
		{
			deliverGoodsActions();
		};

		// In the editor a purchase counts as successful at once, and the delegate is then cleared.
		if (Application.isEditor) {
			ExtraGrowPackageOnBuySucceed.Invoke();
			ExtraGrowPackageOnBuySucceed = null;
		}


	}

	private void deliverGoodsActions() {

		PlayerGetAssetDisplay playerGetAssetDisplay = GameUITool.FindObjectInScene<PlayerGetAssetDisplay>();

		playerGetAssetDisplay.SetTextDisplay(2);

		AwardsForPlayer awardsForPlayer = new AwardsForPlayer();

		// This dictionary only feeds the award display. The profile is credited separately below
		// with the same amounts: 50 of each stone and 500 gold.
		awardsForPlayer.contentInfoDic.Add(AwardsForPlayer.AwardItem.magicStone, 50);
		awardsForPlayer.contentInfoDic.Add(AwardsForPlayer.AwardItem.purpleStone, 50);
		awardsForPlayer.contentInfoDic.Add(AwardsForPlayer.AwardItem.yellowStone, 50);
		awardsForPlayer.contentInfoDic.Add(AwardsForPlayer.AwardItem.coin, 500);
		GameContext.Instance.GetUserProfiles().gold += 500;

		GameContext.Instance.GetUserProfiles().hpStone += 50;
		GameContext.Instance.GetUserProfiles().effectStone += 50;
		GameContext.Instance.GetUserProfiles().dmgStone += 50;
		playerGetAssetDisplay.SetActive()
				.SetAwardsContent(awardsForPlayer)
				.SetContentsImageInfo()
				.FullScreenClick.AddListener(delegate
		{
			GameUIController.Instance.RefreshUserInfo();
		});

		// Saves before CloseEntry, so the granted assets are stored even though the entry is then
		// hidden.
		GameContext.Instance.SaveAll();
		CloseEntry();
	}

	public override void CloseEntry() {
		base.CloseEntry();
		PlayerPrefs.SetInt(hasBuyGrowPackage, 1);
	}

	public override void init() {

		// GetInt returns 0 for a missing key, so the entry stays visible until a purchase closes
		// it.
		if(PlayerPrefs.GetInt(hasBuyGrowPackage) == 1) {
			CloseEntry();
		}
	}


}
