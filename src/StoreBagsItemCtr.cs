/*
 * A store entry showing one package's name, price and discount badge. SetItemPack fills these from
 * a StoreUIListItem and wires the buy button. A click plays a sound and checks
 * AndroidCall.StoreWorked, showing a tip when billing is unavailable. Otherwise it registers
 * PopOutShoppingDetails as PlayerGetAssetDisplay.ShoppingDetailsShow and then invokes the item's
 * OnBuyRequest. That popup later lists the package's positive rewards and refreshes the user info
 * when the player clicks it away.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 商店里的一个礼包，由PackageGenerater按goodsID生成
/// </summary>
public class StoreBagsItemCtr : MonoBehaviour
{
    //礼包ID 需要在Inspector里进行指定
    public GoodsId goodsID;
    //名称文本
    public Text text_name;
    //价格文本
    public Text text_price;
    //折扣标志
    public GameObject objDiscount;
    //点击购买按钮
    public Button buy;

    private StoreUIListItem itemInfo;

    public void SetItemPack(StoreUIListItem item)
    {
        itemInfo = item;
        text_name.text = item.name;
        text_price.text = item.priceString;
        objDiscount.SetActive(item.isDiscount);

        buy.onClick.AddListener(() =>
        {
            AudioManager.Instance.Play(SoundEffectDefine.UI_COMMON_CLICK);
            if (AndroidCall.StoreWorked() == false)//如果支付操作不可用
            {
                GamePopOutTips.Instance.CreateTip("该计费暂不可用");
                return;
            }
            // The callback is set before the request starts, so the purchase flow can find this
            // item's reward popup.
            PlayerGetAssetDisplay.ShoppingDetailsShow = PopOutShoppingDetails;
            itemInfo.OnBuyRequest.Invoke();
        });
    }

    /// <summary>
    /// 弹出购买成功的奖励界面
    /// </summary>
    private void PopOutShoppingDetails()
    {
        AudioManager.Instance.Play(AudioModel.SE.buy);
        Package pack = itemInfo.pack;
        AwardsForPlayer awards = new AwardsForPlayer();
        AddAward(awards, AwardsForPlayer.AwardItem.coin, pack.goldReward);
        AddAward(awards, AwardsForPlayer.AwardItem.diamond, pack.diamondReward);
        AddAward(awards, AwardsForPlayer.AwardItem.stamina, pack.staminaReward);
        // Both stone fields are shown as a single magic stone entry; for example, magicStoneReward
        // 5 and dmgStone 3 appear as 8.
        AddAward(awards, AwardsForPlayer.AwardItem.magicStone, pack.magicStoneReward + pack.dmgStone);
        AddAward(awards, AwardsForPlayer.AwardItem.yellowStone, pack.hpStone);
        AddAward(awards, AwardsForPlayer.AwardItem.purpleStone, pack.effectStone);
        // A click anywhere on the full-screen popup refreshes the displayed user info, so the new
        // totals appear.
        FindObjectOfType<PlayerGetAssetDisplay>().SetActive().SetAwardsContent(awards).SetContentsImageInfo().FullScreenClick.AddListener(() =>
        {
            GameUIController.Instance.RefreshUserInfo();
        });
    }

    private void AddAward(AwardsForPlayer awards, AwardsForPlayer.AwardItem award, int amount)
    {
        // Only positive amounts are listed, so a package with zero gems shows no gem entry.
        if (amount > 0)
            awards.contentInfoDic.Add(award, amount);
    }
}
