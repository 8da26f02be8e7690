// The menu's parts the menu stages use, as the scene holds them: the place a taught button is lifted to
// (TutorialFirstButtonPos), the chapter button's image, the level map (LevelMapScroll_mc) with levels 1
// and 2 (tagged TutorialFirstButton, TutorialSecondButton), the pre-battle panel with its fightBtn
// (Fight), the rewards panel's fourth title (a new skill), and on the heroes' panel the upgrade cards
// (the ball card's button tagged HpUpgradeCardButton, its bar marked windowCutDefence).
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public static partial class TutorialStage
{
    /// <summary>
    /// The menu with the tutorial stored at stage; prepare runs after the boot, before the menu loads
    /// (e.g. GameContext.enterGame: back from a battle, the map opens).
    /// </summary>
    public static MainMenu OpenMenu(Func<GameContext> boot, int stage, Action<GameContext> prepare = null)
    {
        Start(stage);
        return MainMenu.Open(boot, menu => menu.StandTutorialParts(), prepare);
    }
}

public partial class MainMenu
{
    public SelectSkillPanel PreBattle;

    internal void StandTutorialParts()
    {
        new GameObject("TutorialFirstButtonPos", typeof(RectTransform)).transform.SetParent(Canvas.transform, false);
        new GameObject("FlyStaminaPosition", typeof(RectTransform));
        Chapter.ChapterEnterMapBtn.gameObject.AddComponent<Image>();
        Stage.Make<Text>("Title3", Rewards.AllTitleParent);
        PreBattle = Stage.Stand<SelectSkillPanel>("selectSkillPanel", p =>
        {
            Stage.Make<Button>("HpAddButton", p.hp);
            Stage.Make<Text>("staminaTextTop", p.hp);
            p.roleManager.gameObject.SetActive(false);
            Button fight = Stage.Make<Button>("fightBtn", p.transform);
            fight.onClick.AddListener(p.OnFightPressed);
            fight.transform.localPosition = new Vector3(0, -300, 0);
        }, Canvas.transform);
        Stage.Stand<GameDataCache>("GameDataCache");
        Stage.Stand<LevelMapScroll_mc>("LevelMapScroll", m =>
        {
            m.gameObject.AddComponent<ScrollRect>();
            for (int i = 0; i < 2; i++)
            {
                Stage.Stand<LevelBtnCtr>("LevelBtn" + (i + 1), b =>
                {
                    b.transform.localPosition = new Vector3(50, -100 * (i + 1), 0);
                    b.tag = i == 0 ? "TutorialFirstButton" : "TutorialSecondButton";
                    b.gameObject.AddComponent<Image>();
                    b.gameObject.AddComponent<Button>().onClick.AddListener(b.ClickButton);
                    Transform normal = Stage.Make<RectTransform>("Normal", b.transform), boss = Stage.Make<RectTransform>("Boss", b.transform);
                    foreach (string art in new[] { "NormalButton", "NormalButtonPassed", "PlayingNormal", "BossButton", "BossButtonPassed", "PlayingBoss" })
                    {
                        Field<GameObject>(b, art).AddComponent<Image>().transform.SetParent(art.Contains("Boss") ? boss : normal, false);
                    }
                    Stage.Stand<TreasureChestStateCtr>("Chest", null, b.transform);
                }, m.ButtonsParent);
            }
        }, Chapter.ChooseLevelMap.transform);
        StandUpgrades();
        Cards[0].levelUpButton.tag = "HpUpgradeCardButton";
        Stage.Make<RectTransform>("windowCutDefence", Cards[0].transform);
    }
}
