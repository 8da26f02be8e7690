/*
 * One-time seasonal gift: acquiring it grants a fixed AchievementReward and sets a PlayerPrefs
 * flag, which IsChristmasGiftAcquired reads back. The activation check always returns true.
 */
using UnityEngine;

public class NewBehaviourScript : MonoBehaviour {

    const string CHRISTMAS_GIFT = "christmasGift";
    AchievementReward christmasGift = new AchievementReward()
    {
        diamondReward = 30,
        goldReward = 500,
        hpStone = 10,
        dmgStone = 10,
        effectStone = 10,
    };

    public bool IsChristmasGiftAcquired()
    {
        // A missing key reads as 0, so the gift counts as not acquired until
        // OnAcquireChristmasGift writes 1.
        return PlayerPrefs.GetInt(CHRISTMAS_GIFT) == 1;
    }

    public bool IsChristmasActivated()
    {
        return true;
    }

    public void OnAcquireChristmasGift()
    {
        AchievementReward.GetReward(christmasGift);
        PlayerPrefs.SetInt(CHRISTMAS_GIFT, 1);
    }
}
