/*
 * In-battle purchases of two consumables paid in diamonds. The availability checks look only at
 * the user's current stock. The completion methods add the fixed amount, deduct the price, log
 * analytics and save, then update the hero's button and refill its energy or mana. Prices and
 * amounts are public fields, and the completion methods do not check the diamond balance
 * themselves.
 */
using UnityEngine;

public class CombatPurchase {
    private GameContext ctx;

    public int gzPrice = 20;
    public int gzAmount = 3;
    public int spellPrice = 20;
    public int spellAmount = 3;

    public CombatPurchase(GameContext c)
    {
        ctx = c;
    }

    public bool IsGZPurchaseAvailable()
    {
        // Offered only when the stock is zero or below; any remaining charge hides the purchase.
        if (ctx.GetUserProfiles().guoZaiAmount <= 0) {
            return true;
        }
        return false;
    }

    public bool IsSpellPurchaseAvailable()
    {
        if (ctx.GetUserProfiles().skillAmount <= 0) {
            return true;
        }
        return false;
    }

    public void OnPurchaseGZComplete()
    {
        // With the defaults this adds 3 charges and removes 20 diamonds; HeroController.instance
        // must exist, because the UI update follows the save.
        ctx.GetUserProfiles().guoZaiAmount += gzAmount;
        ctx.GetUserProfiles().Diamond -= gzPrice;
        FenreVik.AreAnalyticsUnityClient.AresDesignEvent("FinishInGameBuySuperball");
        ctx.SaveAll();
        HeroController.instance.SetGZUseLeftText(ctx.GetUserProfiles().guoZaiAmount);
        HeroController.instance.guozaiBtn.UseState();
        HeroController.instance.SetFullEnergy();
    }

    public void OnPurchaseSpellComplete()
    {
        ctx.GetUserProfiles().skillAmount += spellAmount;
        ctx.GetUserProfiles().Diamond -= spellPrice;
        FenreVik.AreAnalyticsUnityClient.AresDesignEvent("FinishInGameBuySkill");
        ctx.SaveAll();
        HeroController.instance.SetSpellUseLeftText(ctx.GetUserProfiles().skillAmount);
        HeroController.instance.skillBtn.ReadyState();
        HeroController.instance.SetFullMp();
    }
}
