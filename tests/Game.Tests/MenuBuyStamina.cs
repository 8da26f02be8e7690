// The buy-stamina panel's parts that a buy reads: the confirm (hidden) and the stamina icon that the confirm flies to the top
// bar; the pop-out tips tell why a buy is refused.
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
        return this;
    }

    /// <summary>The text of the newest tip on the buy-stamina panel, or null.</summary>
    public string BuyHpTip()
    {
        return BuyHpTip(BuyHp);
    }

    public static string BuyHpTip(BuyHpPanelCtr panel)
    {
        TipInGame[] shown = panel.GetComponentsInChildren<TipInGame>();
        return shown.Length == 0 ? null : shown[shown.Length - 1].content.text;
    }

    /// <summary>The parts of the buy-stamina panel that its scripts read at once: the stamina bar and the confirm.</summary>
    public static void BuyHpParts(BuyHpPanelCtr p)
    {
        p.staminaFill = new BuyHpPanelCtr.Fill { text = Stage.Make<Text>("StaminaText", p.transform), image = Stage.Make<Image>("StaminaFill", p.transform) };
        p.getStamina = new BuyHpPanelCtr.GetStaminaPanel { panel = new GameObject("GetStamina"), button = Stage.Make<Button>("GetStaminaButton", p.transform) };
    }
}
