// The menu's achievement page as the scene holds it: under the achievement panel, the sorted list (a
// title row, then one row per kind of achievement with its picture, progress, reward, buttons and
// background), the award pop-up the claim opens, and the pop-out tips.
// The rows hold no StaticTextLanguageSelector, so the refresh after a
// claim skips it. The rows are awake at load and set up when the menu hides the panel.
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public partial class MainMenu
{
    public AchievementsSort Achievements;
    public PlayerGetAssetDisplay AwardDisplay;

    /// <summary>The rows in the order the list holds them, in AchievementItemImageCtr's order.</summary>
    public static readonly AchievementEnum[] AchievementRows = {
        AchievementEnum.FinishLevel, AchievementEnum.PerfectFinishLevel, AchievementEnum.Combo, AchievementEnum.UnlockGZ,
        AchievementEnum.Upgrade, AchievementEnum.EarnGold, AchievementEnum.killEnemy
    };

    /// <summary>As Open, with the achievement page and the award pop-up in the scene.</summary>
    public static MainMenu OpenWithAchievements(Func<GameContext> boot)
    {
        return Open(boot, menu => menu.StandAchievements());
    }

    void StandAchievements()
    {
        if (Canvas.GetComponent<GraphicRaycaster>() == null)
        {
            Canvas.AddComponent<GraphicRaycaster>();
        }
        // The scene's one award pop-up: the store's (MenuStore.cs), else one like it.
        AwardDisplay = UnityEngine.Object.FindObjectOfType<PlayerGetAssetDisplay>() ?? Stage.Stand<PlayerGetAssetDisplay>("PlayerGetAsset", d =>
        {
            Transform panel = Stage.Make<RectTransform>("Panel", d.transform);
            panel.SetSiblingIndex(0);
            panel.gameObject.SetActive(false);
            Stage.Make<Button>("ScreenBtn", panel);
            Stage.Make<RectTransform>("Content", panel);
            Stage.Make<RectTransform>("ShopTitle", d.AllTitleParent);
            Stage.Make<RectTransform>("AchievementTitle", d.AllTitleParent);
            Stage.Fill(d.contentObj);
        }, Canvas.transform);

        GameObject[] pictures = Array.ConvertAll(AchievementRows, kind =>
        {
            GameObject picture = new GameObject(kind + "Picture", typeof(RectTransform));
            EngineHost.MakeAsset(picture);
            picture.AddComponent<FramePos>().shining = new GameObject("Shining", typeof(RectTransform));
            picture.GetComponent<FramePos>().shining.transform.SetParent(picture.transform, false);
            return picture;
        });
        Achievements = Stage.Stand<AchievementsSort>("AchievementList", null, Achievement.AchievementPanel.transform);
        Stage.Make<RectTransform>("Title", Achievements.transform);
        foreach (AchievementEnum kind in AchievementRows)
        {
            Stage.Stand<AchieveItem>(kind.ToString(), i =>
            {
                i.m_type = kind;
                Field<SpriteSources>(i, "spriteSources").contentSpritesPrefabs = pictures;
                i.GetRewardBtn = i.btGet.AddComponent<Button>();
                i.btNotGet.AddComponent<Button>();
                Stage.Make<DoShake>("Shake", i.btNotGet.transform);
                foreach (Text text in new[] { i.texCoin, i.texDiamond, i.texOther })
                {
                    text.transform.SetParent(Stage.Make<RectTransform>(text.name + "Icon", i.awards.transform), false);
                }
                AchievementItemImageCtr background = Stage.Make<Image>("Background", i.transform).gameObject.AddComponent<AchievementItemImageCtr>();
                background.sprites = Array.ConvertAll(AchievementRows, k => new Sprite());
                background.parent = i.transform;
                AchievementTextSelector title = Stage.Make<AchievementTextSelector>("UnlockTitle", i.transform);
                title.m_itemInfo = i;
                title.obj1 = Stage.Make<Text>("Overload", title.transform).gameObject;
                title.obj2 = Stage.Make<Text>("Spell", title.transform).gameObject;
            }, Achievements.transform);
        }
    }

    /// <summary>A row of the achievement list by its kind as the scene sets it.</summary>
    public AchieveItem Row(AchievementEnum kind)
    {
        return Achievements.transform.Find(kind.ToString()).GetComponent<AchieveItem>();
    }

    /// <summary>The player taps the award pop-up away.</summary>
    public void TapAwards()
    {
        AwardDisplay.transform.Find("Panel/ScreenBtn").GetComponent<Button>().onClick.Invoke();
    }
}
