/*
 * One buyable store entry. InitGoods is called from outside once StoreCategory's lists are loaded;
 * it finds this entry's StoreUIListItem by item type and order, fills the labels, prepares the
 * reward popup content and wires the buy button. A click logs an analytics event and plays a
 * sound. Unless paid billing is unavailable, it then points the shared
 * PlayerGetAssetDisplay.ShoppingDetailsShow hook at this item and invokes OnBuyRequest. A code
 * redeemed under productId runs OnRedeemSuccess and the same popup, and tapping the popup calls
 * BuyGoods, which reloads the labels and the user's info.
 */
using DG.Tweening;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
public class StoreItemCtr : StoreItem
{
    /// <summary>
    /// 商店中的物品序号
    /// </summary>
    public int ThisItemOrderInScrollView
    {
        get
        {
            // This value is the inner index into storeLists, so it must lie within the row for
            // thisItemType.
            return m_orderID;
        }
    }
    #region 各项物品属性定义
    //产品ID 需要指定为具体的内购点
    public string productId;
    //每个Item所属的ScrollView里ItemID
	public int m_orderID;
    //商品类型 需要在Inspector里进行指定
	public ItemType thisItemType;

	/// <summary>
	/// Cast to int, the type is the outer index into storeLists: coin 0, diamond 1, package 2.
	/// </summary>
	public enum ItemType
	{
		coin,//商店金币
		diamond,//荣誉点
		package,//礼包
	}

	public coinImages coinSprites = new coinImages();
	public gemImages gemSprites = new gemImages();
	public diamondImages diamondSprites = new diamondImages();

	//商品图标
	public Image imgHead;

    //双倍标志
	public GameObject doubleImage;

    //热销标志
    public GameObject objHot;
    //介绍文本
    public Text text1;
    //价格文本
    public Text text_price;
    //点击购买按钮
    public Button buy;
    /// <summary>
    /// This is child 0 of the item; only FirstImageAnimation changes it.
    /// </summary>
    private GameObject firstImage;
    #endregion

    [Serializable]
    public struct coinImages
    {
        public Sprite coin0;
        public Sprite coin1;
        public Sprite coin2;
        public Sprite coin3;
    }
    [Serializable]
    public struct gemImages
    {
        public Sprite gem0;
        public Sprite gem1;
        public Sprite gem2;
        public Sprite gem3;
    }
    [Serializable]
    public struct diamondImages
    {
        public Sprite diamond0;
        public Sprite diamond1;
        public Sprite diamond2;
        public Sprite diamond3;
    }


    private List<List<StoreUIListItem>> storeLists;
    private StoreUIListItem itemInfo;

    private PlayerGetAssetDisplay shopSuccessPanel;
    /// <summary>
    /// Holds the reward amounts passed to the popup; InitThisItemInfo and RefreshItemInfo rebuild
    /// it, and it stays unset for package items.
    /// </summary>
    private AwardsForPlayer awardPanelContent;
    /// <summary>
    /// OnRedeemSuccess is captured once in InitGoods, so later list reloads do not change it.
    /// </summary>
    private Action cdkAction;
    private void Awake()
    {
        firstImage = transform.GetChild(0).gameObject;
    }

    private void OnEnable()
    {
        // This needs an active PlayerGetAssetDisplay in the scene; if none is found, the next call
        // on the null result throws a NullReferenceException.
        shopSuccessPanel = FindObjectOfType<PlayerGetAssetDisplay>();
        shopSuccessPanel.SetTextDisplay(false);
    }
    private void Start () {
    }

    public override  void InitGoods()
    {
        shopSuccessPanel = FindObjectOfType<PlayerGetAssetDisplay>();
        shopSuccessPanel.SetTextDisplay(false);
        
        firstImage = transform.GetChild(0).gameObject;
        storeLists = StoreCategory.Instance.storeLists;
        // Example: a diamond item with m_orderID 2 reads storeLists[1][2].
        itemInfo = storeLists[(int)thisItemType][ThisItemOrderInScrollView ];

        cdkAction = itemInfo.OnRedeemSuccess;
        // Call InitGoods only once per item, because each call adds another listener and a second
        // call makes one click log and buy twice.
        buy.onClick.AddListener(() =>
        {
            if(thisItemType == ItemType.diamond)
                switch (ThisItemOrderInScrollView)
                {
                    case 0:
                        FenreVik.AreAnalyticsUnityClient.BrameroDesignEvent("ClickPurchaseSmallbagDiamond"); 
                        break;
                    case 1:
                        FenreVik.AreAnalyticsUnityClient.BrameroDesignEvent("ClickPurchaseBigbagDiamond");
                        break;
                    case 2:
                        FenreVik.AreAnalyticsUnityClient.BrameroDesignEvent("ClickPurchaseHugebagDiamond");
                        break;
                    case 3:
                        FenreVik.AreAnalyticsUnityClient.BrameroDesignEvent("ClickPurchaseLuxuriousbagDiamond");
                        break;
                    default:
                        break;
                }
            else
                switch (ThisItemOrderInScrollView)
                {
                    case 0:
                        FenreVik.AreAnalyticsUnityClient.BrameroDesignEvent("ClickPurchaseSmallbagGold");
                        break;
                    case 1:
                        FenreVik.AreAnalyticsUnityClient.BrameroDesignEvent("ClickPurchaseBigbagGold");
                        break;
                    case 2:
                        FenreVik.AreAnalyticsUnityClient.BrameroDesignEvent("ClickPurchaseHugebagGold");
                        break;
                    case 3:
                        FenreVik.AreAnalyticsUnityClient.BrameroDesignEvent("ClickPurchaseLuxuriousbagGold");
                        break;
                    default:
                        break;
                }
            AudioManager.Instance.Play(SoundEffectDefine.UI_COMMON_CLICK);
            // Only non-coin items are blocked when billing is unavailable; coin items go on to
            // OnBuyRequest.
            if (AndroidCall.StoreWorked() == false && (int)thisItemType != 0)//如果支付操作不可用 1为钻石 0为金币
            {
                GamePopOutTips.Instance.CreateTip("该计费暂不可用");
                return;
            }
            else
            {
                // The hook is static and shared by all items, so it is set again on every click
                // and the popup always follows the item clicked last.
                PlayerGetAssetDisplay.ShoppingDetailsShow = PopOutShoppingDetails;
                itemInfo.OnBuyRequest.Invoke();
            }
        });
		InitThisItemInfo(itemInfo,thisItemType);
        // "-1" marks an item with no billing point. Every other item registers a code exchange
        // keyed by productId, which runs the saved redeem action and then the popup.
        if (productId == "-1")
        {
            Debug.Log("金币非计费点");
        }
        else
        {
            MCSingleton.Singleton<CDKExchangeMgr>.Instance.addExchange(productId, () =>
            {
                cdkAction();
                PopOutShoppingDetails();
            });
        }

    }
    
    //刷新列表
    private void RegetStoreUIListItem()
    {
        StoreCategory.Instance.ReGetStoreList();
        // This indexes by sibling position minus one rather than by m_orderID, which assumes
        // exactly one sibling before the items: an item at sibling index 3 reads entry 2.
        itemInfo = StoreCategory.Instance.storeLists[(int)thisItemType][transform.GetSiblingIndex()-1];
    }

    /// <summary>
    /// 弹出购买成功的奖励界面
    /// </summary>
    private void PopOutShoppingDetails()
    {
        AudioManager.Instance.Play(AudioModel.SE.buy);
        // The reload only changes itemInfo, so the popup still shows the awardPanelContent built
        // earlier; BuyGoods later rebuilds it from the reloaded data, doubled as InitThisItemInfo does.
        RegetStoreUIListItem();
        if(thisItemType == ItemType.diamond)
        {
            // A diamond purchase made while CanvasRoot reports FromEnterGame goes straight to
            // GotoEnterGame instead of waiting for a screen tap.
            if (!CanvasRoot.Instance.FromEnterGame())
            {
                shopSuccessPanel.SetActive().SetAwardsContent(awardPanelContent).SetContentsImageInfo().FullScreenClick.AddListener(() =>
                {
                    BuyGoods();
                });
            }
            else
            {
                shopSuccessPanel.SetActive().SetAwardsContent(awardPanelContent).SetContentsImageInfo().GotoEnterGame();
            }
        }
        else
        {
            shopSuccessPanel.SetActive().SetAwardsContent(awardPanelContent).SetContentsImageInfo().FullScreenClick.AddListener(() =>
            {
                BuyGoods();
            });
        }
        
    }
    public void BuyGoods()
    {
        RefreshItemInfo(itemInfo, thisItemType);
        GameUIController.Instance.RefreshUserInfo();
    }
    /// <summary>
    /// 点击列表选项后 序号为0 的按钮的动画
    /// </summary>
    public void FirstImageAnimation()
    {
        // The image starts at 30% size and grows to full size over half a second; InOutBack
        // overshoots slightly before it settles.
        firstImage.transform.localScale = 0.3f * Vector3.one;
        firstImage.transform.DOScale(1f, 0.5f).SetEase(Ease.InOutBack);
    }

    private void InitThisItemInfo(StoreUIListItem storeUIListItem,ItemType itemType)
    {
        switch (itemType)
        {
            case ItemType.coin:
                // Example: a goldReward of 1000 with isDouble set shows "1000" on the label but
                // puts 2000 in the popup content.
                int total_coin = storeUIListItem.isDouble ? storeUIListItem.pack.goldReward*2 : storeUIListItem.pack.goldReward;
                text1.text = storeUIListItem.pack.goldReward.ToString();
                text_price.text = storeUIListItem.priceString.ToString();
                objHot.SetActive(storeUIListItem.isDouble);

                awardPanelContent = new AwardsForPlayer();
                awardPanelContent.contentInfoDic.Add(AwardsForPlayer.AwardItem.coin, total_coin);
                break;
            case ItemType.diamond:
                int total_diamond = storeUIListItem.isDouble ? storeUIListItem.pack.diamondReward * 2 : storeUIListItem.pack.diamondReward;
                text1.text = storeUIListItem.pack.diamondReward.ToString();
                text_price.text = storeUIListItem.priceString.ToString();
                objHot.SetActive(storeUIListItem.isDouble);

                awardPanelContent = new AwardsForPlayer();
                awardPanelContent.contentInfoDic.Add(AwardsForPlayer.AwardItem.diamond, total_diamond);
                break;
            case ItemType.package:
                // Package items get no labels and no popup content.
                break;
            default:
                break;
        }
    }

    private void RefreshItemInfo(StoreUIListItem storeUIListItem, ItemType itemType)
    {
        switch (itemType)
        {
            case ItemType.coin:
                text1.text = storeUIListItem.pack.goldReward.ToString();
                text_price.text = storeUIListItem.priceString.ToString();

                awardPanelContent = new AwardsForPlayer();
                awardPanelContent.contentInfoDic.Add(AwardsForPlayer.AwardItem.coin, storeUIListItem.isDouble ? storeUIListItem.pack.goldReward * 2 : storeUIListItem.pack.goldReward);

                objHot.SetActive(storeUIListItem.isDouble);
                break;
            case ItemType.diamond:
                text1.text = storeUIListItem.pack.diamondReward.ToString();
                text_price.text = storeUIListItem.priceString.ToString();
                awardPanelContent = new AwardsForPlayer();
                awardPanelContent.contentInfoDic.Add(AwardsForPlayer.AwardItem.diamond, storeUIListItem.isDouble ? storeUIListItem.pack.diamondReward * 2 : storeUIListItem.pack.diamondReward);

                objHot.SetActive(storeUIListItem.isDouble);
                break;
            case ItemType.package:
                break;
            default:
                break;
        }
    }
}
