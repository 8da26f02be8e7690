// Unlocking heroes: the level map gives the fire hero past level c2unlockLevel and the lightning hero
// past c3unlockLevel, each announced once by the new-hero panel; a locked hero is bought on its button
// for its price in gold, never with too little.
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class UnlockTests : GameTest
{
    static GetNewRolePanel[] Panels()
    {
        return GameObject.Find("Canvas").GetComponentsInChildren<GetNewRolePanel>();
    }

    [Fact]
    public void BackOnTheMapPastLevelTenTheFireHeroIsGivenAndAnnounced()
    {
        MainMenu.Open(Boot);
        PlayerPrefs.SetInt(PlayerPrefabString.hasShowedRateUsTipsAfterLevel2, 1);
        GameContext.Instance.GetUserProfiles().curLevelIndex = GameContext.c2unlockLevel + 1;
        SceneManager.sceneLoaded += (scene, mode) =>
        {
            if (scene.buildIndex == 2)
            {
                MainMenu.Last.StandHeroes();
            }
        };
        MainMenu.BackFromBattle();
        EngineHost.Step();
        MainMenu menu = MainMenu.Last;

        Assert.Equal(1, PlayerPrefsExtend.GetValue<UserProfiles>(GameContext.USER_PROFILE).huoyanUnlock);
        GetNewRolePanel panel = Assert.Single(Panels());
        Assert.True(panel.FireRole.activeSelf && !panel.LightingRole.activeSelf);
        MainMenu.Field<Button>(panel, "go2Use").onClick.Invoke();
        Assert.False(panel.transform.GetChild(0).gameObject.activeSelf || panel.FireRole.activeSelf);
        Assert.True(menu.Page.activeSelf);
        Assert.Equal(1, RolesManager.CurrentRoleID);
        Assert.False(menu.Roles.Roles[1].UnlockConditions.activeSelf);
        Assert.True(menu.Select.gameObject.activeSelf);
        Assert.True(menu.Roles.Left.gameObject.activeSelf && menu.Roles.Right.gameObject.activeSelf);
        EngineHost.Step();
        Assert.True(menu.Passives.transform.GetChild(1).gameObject.activeSelf);
        Assert.Equal(0, GameContext.Instance.GetUserProfiles().leidianUnlock);
        Assert.Empty(Exceptions);
    }

    [Fact]
    public void EachHeroComesOnlyPastItsLevelAndIsAnnouncedOnce()
    {
        MainMenu.Open(Boot).StandHeroes();
        PlayerPrefs.SetInt(PlayerPrefabString.hasShowedRateUsTipsAfterLevel2, 1);
        UserProfiles user = GameContext.Instance.GetUserProfiles();
        UnlockNewRoleCtr unlock = Object.FindObjectOfType<UnlockNewRoleCtr>();
        int[] levels = { 10, 11, 11, 25, 26, 26 };
        string[] shown = new string[levels.Length];
        for (int i = 0; i < levels.Length; i++)
        {
            user.curLevelIndex = levels[i];
            unlock.OnChooseLevelPage();
            EngineHost.Step();
            shown[i] = user.huoyanUnlock + "" + user.leidianUnlock + " " + Panels().Length;
        }
        Assert.Equal(new[] { "00 0", "10 1", "10 1", "10 1", "11 2", "11 2" }, shown);
        Assert.True(Panels()[1].LightingRole.activeSelf);
        Assert.Empty(Exceptions);
    }

    [Fact]
    public void ALockedHeroIsBoughtForItsPriceInGoldAndNeverWithLess()
    {
        MainMenu menu = MainMenu.Open(Boot).StandHeroes();
        UserProfiles user = GameContext.Instance.GetUserProfiles();
        menu.Bottom.character.button.onClick.Invoke();
        EngineHost.Step();
        int[] prices = { GameContext.c2buyPrice, GameContext.c3buyPrice };
        for (int hero = 1; hero <= 2; hero++)
        {
            menu.Roles.Right.onClick.Invoke();
            Assert.True(menu.Buy.gameObject.activeSelf);
            Assert.False(menu.Select.gameObject.activeSelf);
            user.gold = prices[hero - 1] - 1;
            menu.Buy.onClick.Invoke();
            Assert.Equal("[en] tip 1", menu.Tip());
            Assert.Equal(prices[hero - 1] - 1, user.gold);
            Assert.Empty(Panels());

            user.gold = prices[hero - 1];
            menu.Buy.onClick.Invoke();
            EngineHost.Step();
            GetNewRolePanel panel = Assert.Single(Panels());
            Assert.True(hero == 1 ? panel.FireRole.activeSelf : panel.LightingRole.activeSelf);
            panel.transform.Find("Panel/Ok").GetComponent<Button>().onClick.Invoke();
            Object.DestroyImmediate(panel.gameObject);
            UserProfiles saved = PlayerPrefsExtend.GetValue<UserProfiles>(GameContext.USER_PROFILE);
            Assert.Equal(new[] { 0, 1, hero == 2 ? 1 : 0 }, new[] { saved.gold, saved.huoyanUnlock, saved.leidianUnlock });
            Assert.True(menu.Select.gameObject.activeSelf);
            Assert.False(menu.Buy.gameObject.activeSelf);
        }
        Assert.Empty(Exceptions);
    }
}
