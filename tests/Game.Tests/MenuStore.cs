// The store's goods in the main menu scene: on the gold and diamond pages a heading, then four items
// (gold items have no billing point, "-1"; diamond items carry their product id); the packs' prefabs
// by goods id; the store's header (on the canvas, so it is found while the store is shut); the reward
// pop-up on the canvas (its panel, content and titles); the "not enough diamonds" dialog at rest.
using UnityEngine;
using UnityEngine.UI;

public partial class MainMenu
{
    public StoreItemCtr[][] Goods;
    public PackageGenerater Packs;
    public PlayerGetAssetDisplay Rewards;
    public DiamondNotEnough NotEnough;

    partial void StandStore()
    {
        Canvas.AddComponent<GraphicRaycaster>();
        Rewards = Stage.Stand<PlayerGetAssetDisplay>("PlayerGetAsset", d =>
        {
            Transform panel = Stage.Make<RectTransform>("Panel", d.transform);
            panel.SetSiblingIndex(0);
            panel.gameObject.SetActive(false);
            Stage.Make<Button>("ScreenBtn", panel);
            Stage.Make<RectTransform>("Content", panel);
            d.contentObj = Stage.Stand<ContentObj>("ContentObj");
            EngineHost.MakeAsset(d.contentObj.gameObject);
            for (int i = 0; i < 3; i++)
            {
                Stage.Make<Text>("Title" + i, d.AllTitleParent);
            }
        }, Canvas.transform);
        NotEnough = Stage.Make<DiamondNotEnough>("DiamondNotEnough", Canvas.transform);
        NotEnough.gameObject.SetActive(false);
        Stage.Stand<StorePanelCtr>("StoreHead", null, Canvas.transform);
        Goods = new StoreItemCtr[2][];
        for (int type = 0; type < 2; type++)
        {
            Transform page = Store.scrollviews[type].transform;
            Stage.Make<Text>("Heading", page);
            Goods[type] = new StoreItemCtr[4];
            for (int i = 0; i < 4; i++)
            {
                Goods[type][i] = Stage.Stand<StoreItemCtr>("Item" + i, item =>
                {
                    item.thisItemType = (StoreItemCtr.ItemType)type;
                    item.m_orderID = i;
                    item.productId = type == 0 ? "-1" : GameContext.Instance.storeConfig.DiamondPacks[i].productID;
                }, page);
            }
        }
        Packs = Store.GetComponentInChildren<PackageGenerater>();
        StoreConfig config = GameContext.Instance.storeConfig;
        foreach (GoodsId id in new[] { GoodsId.NovicePack199, GoodsId.NovicePack499, GoodsId.skillPack199, GoodsId.Stamina699, config.growUpPack.goodsID, config.luxuryPack.goodsID })
        {
            StoreBagsItemCtr pack = Stage.Stand<StoreBagsItemCtr>("Pack" + id, p => p.goodsID = id);
            EngineHost.MakeAsset(pack.gameObject);
            Packs.storeBagsItems.Add(pack);
        }
    }

    /// <summary>The text of the newest pop-out tip on the canvas, or null.</summary>
    public string Tip()
    {
        TipInGame[] shown = Canvas.GetComponentsInChildren<TipInGame>();
        return shown.Length == 0 ? null : shown[shown.Length - 1].content.text;
    }

    /// <summary>The amounts the reward pop-up shows.</summary>
    public string RewardsShown()
    {
        string shown = "";
        foreach (ContentObj content in Rewards.transform.Find("Panel/Content").GetComponentsInChildren<ContentObj>())
        {
            shown += content.m_text.text + " ";
        }
        return shown;
    }
}
