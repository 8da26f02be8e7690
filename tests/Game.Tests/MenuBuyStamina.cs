// The buy-stamina panel's parts that a buy reads: the confirm (hidden) and the stamina icon that the confirm flies to the top
// bar; the pop-out tips tell why a buy is refused.
using UnityEngine;

public partial class MainMenu
{
    public MainMenu StandBuyStamina()
    {
        GameObject icon = new GameObject("datili", typeof(RectTransform));
        EngineHost.MakeAsset(icon);
        new GameObject("Glow", typeof(RectTransform)).transform.SetParent(icon.transform, false);
        BuyHp.getStamina.datili = icon;
        BuyHp.getStamina.panel.SetActive(false);
        return this;
    }

    /// <summary>The text of the newest tip on the buy-stamina panel, or null.</summary>
    public string BuyHpTip()
    {
        TipInGame[] shown = BuyHp.GetComponentsInChildren<TipInGame>();
        return shown.Length == 0 ? null : shown[shown.Length - 1].content.text;
    }
}
