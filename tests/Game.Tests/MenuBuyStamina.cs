// The buy-stamina panel's parts that a buy reads: the confirm (hidden), the stamina icon that the confirm flies to the top
// bar, and the pop-out tips (Resources "GameTipsPool") that tell why a buy is refused, tip i reading "tip i".
using UnityEngine;
using UnityEngine.UI;

public partial class MainMenu
{
    public MainMenu StandBuyStamina()
    {
        GameObject icon = new GameObject("datili", typeof(RectTransform));
        EngineHost.MakeAsset(icon);
        new GameObject("Glow", typeof(RectTransform)).transform.SetParent(icon.transform, false);
        BuyHp.getStamina.datili = icon;
        BuyHp.getStamina.panel.SetActive(false);

        GameObject pool = new GameObject("GameTipsPool");
        EngineHost.MakeAsset(pool);
        GamePopOutTips tips = pool.AddComponent<GamePopOutTips>();
        tips.enTipsPackage = ScriptableObject.CreateInstance<EnTips>();
        tips.enTipsPackage.dataArray = new EnTipsData[7];
        for (int i = 0; i < 7; i++)
        {
            tips.enTipsPackage.dataArray[i] = new EnTipsData { Tips = "tip " + i };
        }
        tips.tip = new GameObject("Tip");
        EngineHost.MakeAsset(tips.tip);
        GameObject content = new GameObject("Content", typeof(RectTransform));
        content.transform.SetParent(tips.tip.transform, false);
        tips.tip.AddComponent<TipInGame>().content = content.AddComponent<Text>();
        EngineHost.RegisterResource("GameTipsPool", pool);
        return this;
    }

    /// <summary>The text of the newest tip on the buy-stamina panel, or null.</summary>
    public string BuyHpTip()
    {
        TipInGame[] shown = BuyHp.GetComponentsInChildren<TipInGame>();
        return shown.Length == 0 ? null : shown[shown.Length - 1].content.text;
    }
}
