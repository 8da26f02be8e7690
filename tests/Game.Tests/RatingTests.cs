// Rating and leaving off Android: the rating prompt is asked for once but its window stays shut (no
// app store), the settings' contact and rate entries stay as the scene holds them, and the praise
// reward that the device reports gives 500 coins and marks the game rated.
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class RatingTests : GameTest
{
    [Fact]
    public void OffAndroidTheRatingWindowStaysShutAndThePraiseRewardPays()
    {
        MainMenu.Open(Boot);
        GameContext.Instance.GetUserProfiles().curLevelIndex = 3;
        RateUsCtr rate = null;
        SceneManager.sceneLoaded += (scene, mode) =>
        {
            rate = Stage.Stand<RateUsCtr>("RateUs", r =>
            {
                Stage.Make<RectTransform>("BlackMask", r.transform).gameObject.SetActive(false);
                Stage.Make<RectTransform>("Contents", r.transform).gameObject.SetActive(false);
            }, MainMenu.Last.Canvas.transform);
        };
        MainMenu.BackFromBattle();
        EngineHost.Run(0.5f);
        MainMenu menu = MainMenu.Last;

        Assert.Equal(1, PlayerPrefs.GetInt(PlayerPrefabString.hasShowedRateUsTipsAfterLevel2));
        Assert.Same(rate, MCSingleton.Singleton<RateUsCtr>.Instance);
        Assert.False(rate.transform.GetChild(0).gameObject.activeSelf || rate.transform.GetChild(1).gameObject.activeSelf);

        SettingPanelButtonsCtr entries = Stage.Stand<SettingPanelButtonsCtr>("Buttons", s =>
        {
            Stage.Make<RectTransform>("ContactUs", s.transform);
            Stage.Make<RectTransform>("RateUs", s.transform);
        }, menu.Ui.popOutPanel.settingPanel.SetPanel.transform);
        menu.Side.Setting.onClick.Invoke();
        Assert.True(entries.transform.GetChild(0).gameObject.activeInHierarchy && entries.transform.GetChild(1).gameObject.activeInHierarchy);

        GameContext.Instance.gameObject.SendMessage("OnPraiseReward");
        PlayerGetAssetDisplay shown = GameUITool.FindObjectInScene<PlayerGetAssetDisplay>();
        Assert.True(shown.transform.GetChild(0).gameObject.activeSelf);
        Assert.Equal(500, GameContext.Instance.GetUserProfiles().gold);
        Assert.Equal(500, PlayerPrefsExtend.GetValue<UserProfiles>(GameContext.USER_PROFILE).gold);
        Assert.Equal(1, PlayerPrefs.GetInt("hasRateUs"));
        shown.transform.Find("Panel/ScreenBtn").GetComponent<UnityEngine.UI.Button>().onClick.Invoke();
        EngineHost.Run(1.5f);
        Assert.Equal("500", menu.Top.coin.CoinNum.text);
        Assert.Empty(Exceptions);
    }
}
