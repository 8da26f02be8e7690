// The main menu: the top bar, the bottom tabs, the stamina/coin/diamond buttons, the way back from a
// battle, the store tab a battle's shop button asks for, the red dots and the stamina countdown.
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class MainMenuTests : GameTest
{
    /// <summary>
    /// Set by OpenMenu from GameContext.Instance after the boot, so the tests can change the
    /// profile the menu shows.
    /// </summary>
    GameContext context;

    MainMenu OpenMenu()
    {
        MainMenu menu = MainMenu.Open(Boot);
        context = GameContext.Instance;
        return menu;
    }

    static string Shown(MainMenu menu)
    {
        // Lists the open panels in a fixed order, each followed by a space, so "store coins "
        // means the store on its coin page. The pages use activeInHierarchy, so they only count
        // while the store itself is shown.
        return (menu.Chapter.ChapterOverview.activeSelf ? "chapters " : "") + (menu.Chapter.ChooseLevelMap.activeSelf ? "map " : "")
            + (menu.Characters.CharacterPanel.activeSelf ? "character " : "")
            + (menu.Achievement.AchievementPanel.activeSelf ? "achievement " : "")
            + (menu.StorePanel.storePanel.activeSelf ? "store " : "")
            + (menu.Store.scrollviews[0].activeInHierarchy ? "coins " : "") + (menu.Store.scrollviews[1].activeInHierarchy ? "diamonds " : "");
    }

    [Fact]
    public void TopBarShowsTheProfileAndTheTabsAndButtonsOpenTheirPanels()
    {
        MainMenu menu = OpenMenu();
        // A fresh profile shows 10 stamina in both places and no coins or diamonds.
        Assert.Equal(new[] { "10", "10", "0", "0" }, new[] { menu.Top.hp.HpNum.text, menu.Top.readyPanleStamina.text, menu.Top.coin.CoinNum.text, menu.Top.diamond.DiamondNum.text });
        Assert.Equal("chapters ", Shown(menu));

        context.GetUserProfiles().Gold = 500;
        menu.Ui.RefreshUserInfo();
        // The coin count climbs to the new gold instead of jumping: it is between 1 and 499 after
        // 0.25 s and at 500 by 0.55 s.
        EngineHost.Run(0.25f);
        Assert.InRange(int.Parse(menu.Top.coin.CoinNum.text), 1, 499);
        EngineHost.Run(0.3f);
        Assert.Equal("500", menu.Top.coin.CoinNum.text);

        menu.Bottom.character.button.onClick.Invoke();
        Assert.Equal("character ", Shown(menu));
        Assert.True(menu.Bottom.character.active.activeSelf);
        Assert.False(menu.Bottom.chooseLevel.active.activeSelf);
        menu.Bottom.achievement.button.onClick.Invoke();
        Assert.Equal("achievement ", Shown(menu));
        menu.Bottom.store.button.onClick.Invoke();
        Assert.Equal("store coins ", Shown(menu));
        menu.Bottom.chooseLevel.button.onClick.Invoke();
        Assert.Equal("chapters ", Shown(menu));

        // The top diamond and coin buttons open the store on pages 1 and 0 through the listeners
        // that MainMenu.Stand adds.
        menu.Top.diamond.button.onClick.Invoke();
        Assert.Equal("store diamonds ", Shown(menu));
        menu.Top.coin.button.onClick.Invoke();
        Assert.Equal("store coins ", Shown(menu));
        // The stamina button pops up the buy panel over the background panel.
        menu.Top.hp.button.onClick.Invoke();
        Assert.True(menu.BuyHp.gameObject.activeSelf);
        Assert.True(menu.Ui.popOutPanel.BgPanel.activeSelf);

        // The second chapter's entry sets ChapterID to 1, since chapters count from 0. It opens
        // the map and hides the top bar, and the back button undoes both.
        menu.Chapter.ChapterEnterMapBtn2.onClick.Invoke();
        Assert.Equal(1, GameInfo.ChapterID);
        Assert.Equal("map ", Shown(menu));
        Assert.False(menu.Top.TopPanelGameobject.activeSelf);
        menu.Chapter.backToMainUI_btn.onClick.Invoke();
        Assert.Equal("chapters ", Shown(menu));
        Assert.True(menu.Top.TopPanelGameobject.activeSelf);
        Assert.Empty(Exceptions);
    }

    [Fact]
    public void ComingBackFromABattleOpensTheLevelMapAndTheBackKeyLeavesIt()
    {
        OpenMenu();
        // After scene 5's loader brings the menu back, the map is open with the level tab marked
        // and the bottom bar hidden. Escape returns to the chapter list and shows the bar again.
        MainMenu.BackFromBattle();
        EngineHost.Run(0.5f);

        MainMenu menu = MainMenu.Last;
        Assert.Equal("map ", Shown(menu));
        Assert.True(menu.Bottom.chooseLevel.active.activeSelf);
        Assert.False(menu.Bottom.BottomPanelGameobject.activeSelf);
        EngineHost.PressKey(KeyCode.Escape);
        EngineHost.Step();
        Assert.Equal("chapters ", Shown(menu));
        Assert.True(menu.Bottom.BottomPanelGameobject.activeSelf);
        Assert.Empty(Exceptions);
    }

    /// <summary>The battle's "not enough diamonds" panel with its buy button.</summary>
    static Button StandDiamondNotEnough()
    {
        // The object stays inactive until the panel and its buttons are under it, because Unity
        // delays Awake on a component added to an inactive object until the object is switched on.
        GameObject back = new GameObject("Back2MainMenu");
        back.SetActive(false);
        Button buy = Stage.Make<Button>("BUY", Stage.Make<RectTransform>("DiamondNotEnough", back.transform));
        Stage.Make<Button>("Close", buy.transform.parent);
        back.AddComponent<Back2MainMenu>();
        back.SetActive(true);
        return buy;
    }

    [Fact]
    public void ABattlesShopButtonsOpenTheStoreOnTheirTab()
    {
        OpenMenu();
        // Buying from the battle's panel goes through scene 1 back to scene 2 and opens the store
        // on diamonds.
        StandDiamondNotEnough().onClick.Invoke();
        Assert.True(RunUntilScene(1, 1f));
        Assert.True(RunUntilScene(2, 5f));
        EngineHost.Step();
        Assert.Equal("store diamonds ", Shown(MainMenu.Last));

        StandDiamondNotEnough();
        // With gotoCoinShop set, the same trip ends on the coin page.
        Back2Shop.gotoCoinShop = true;
        SceneManager.LoadScene(1);
        Assert.True(RunUntilScene(1, 1f));
        Assert.True(RunUntilScene(2, 5f));
        EngineHost.Step();
        Assert.Equal("store coins ", Shown(MainMenu.Last));
        Assert.Empty(Exceptions);
    }

    [Fact]
    public void RedDotsShowOnceAndTheirTabTakesThemAway()
    {
        MainMenu menu = OpenMenu();
        Transform character = GameUITool.Find(GameObjectIdentifier.IDName.characterBottom);
        Transform achievement = GameUITool.Find(GameObjectIdentifier.IDName.achievment);
        // The character dot is asked for twice, yet only one shows. Opening a tab removes its own
        // dot and leaves the other one.
        RedPointPoolManager.Instance.AddRedPointInList("RedPointCharacter", character);
        RedPointPoolManager.Instance.AddRedPointInList("RedPointCharacter", character);
        RedPointPoolManager.Instance.AddRedPointInList("RedPointAchievement", achievement);
        Assert.Single(character.GetComponentsInChildren<RedPointCtr>());
        Assert.Single(achievement.GetComponentsInChildren<RedPointCtr>());

        menu.Bottom.achievement.button.onClick.Invoke();
        EngineHost.Step();
        Assert.Empty(achievement.GetComponentsInChildren<RedPointCtr>());
        Assert.Single(character.GetComponentsInChildren<RedPointCtr>());
        menu.Bottom.character.button.onClick.Invoke();
        EngineHost.Step();
        Assert.Empty(character.GetComponentsInChildren<RedPointCtr>());
        Assert.Empty(Exceptions);
    }

    [Fact]
    public void BoughtStaminaPackShowsItsCountdownUntilTheDayIsOver()
    {
        MainMenu menu = OpenMenu();
        Text countdown = Stage.Make<Text>("InfiniteTime", menu.Canvas.transform);
        countdown.gameObject.AddComponent<DisplayInifiniteRemainTime>();
        // Buying the stamina pack starts a 24-hour countdown, which reads 23:59 and some seconds
        // 1.5 s later.
        context.storeConfig.OnBuySuccess(context.storeConfig.StaminaPack.productID);
        EngineHost.Run(1.5f);
        Assert.Matches("^23:59:[0-5][0-9]$", countdown.text);

        // Moving the start 24 hours back ends the countdown: the text empties and
        // isIn24hourCountDown drops to 0.
        context.GetUserProfiles().startDatetime = DateTime.Now.AddHours(-24).ToString();
        EngineHost.Run(1f);
        Assert.Equal("", countdown.text);
        Assert.Equal(0, context.GetUserProfiles().isIn24hourCountDown);
        Assert.Empty(Exceptions);
    }
}
