/*
 * Debug panel for editing saved progress. Scroll stays hidden until the debug button opens it, and
 * Close hides it again. Each action button parses its input field as an integer, adds it to fields
 * of the user or achievement profile and saves everything. Every action except the level unlock
 * then refreshes the UI. Negative input subtracts.
 */
using UnityEngine;
using UnityEngine.UI;

public class DebugTest : MonoBehaviour
{
    public GameObject Scroll;
    public Button debugButton;
    public Button coin;
    public InputField coinInput;
    public Button diamond;
    public InputField diamondInput;
    public Button unlockN;
    public InputField unlockNInput;
    public Button stone;
    public InputField stoneInput;
    public Button combo;
    public InputField comboInput;
    public Button kill;
    public InputField killInput;
    public Button upgrade;
    public InputField upgradeInput;

    void Start()
    {
        Scroll.SetActive(false);
        debugButton.onClick.AddListener(() =>
        {
            Scroll.SetActive(true);
        });

        #region debug操作
        // The profiles are fetched once here and captured by every listener below.
        GameContext ctx = GameContext.Instance;
        UserProfiles userInfo = ctx.GetUserProfiles();
        AchievementProfiles achieveInfo = ctx.GetAchieveProfiles();
        #region 临时获得石头
        stone.onClick.AddListener(() =>
        {
            // int.Parse throws on empty or non-numeric text, so the click stops before anything is
            // changed or saved.
            int num = int.Parse(stoneInput.text);
            // One number is added to all three stone counts.
            userInfo.hpStone += num;
            userInfo.dmgStone += num;
            userInfo.effectStone += num;
            // 更改后均需重新存储
            ctx.SaveAll();
            // 刷新本页数据
            GameUIController.Instance.RefreshUserInfo();
        });
        #endregion
        #region 增加连击
        combo.onClick.AddListener(() =>
        {
            int num = int.Parse(comboInput.text);
            achieveInfo.comboTimes += num;
            // 更改后均需重新存储
            ctx.SaveAll();
            // 刷新本页数据
            GameUIController.Instance.RefreshUserInfo();
        });
        #endregion
        #region 增加杀敌
        kill.onClick.AddListener(() =>
        {
            int num = int.Parse(killInput.text);
            achieveInfo.killMonsters += num;
            // 更改后均需重新存储
            ctx.SaveAll();
            // 刷新本页数据
            GameUIController.Instance.RefreshUserInfo();
        });
        #endregion
        #region 增加升级
        upgrade.onClick.AddListener(() =>
        {
            int num = int.Parse(upgradeInput.text);
            achieveInfo.upGradeTimes += num;
            // 更改后均需重新存储
            ctx.SaveAll();
            // 刷新本页数据
            GameUIController.Instance.RefreshUserInfo();
        });
        #endregion

        #region 增加金币
        coin.onClick.AddListener(() =>
        {
            int num = int.Parse(coinInput.text);
            // Coins raise both the achievement total and the spendable gold.
            achieveInfo.gainGold += num;
            GameContext.Instance.GetUserProfiles().gold += num;
            // 更改后均需重新存储
            GameContext.Instance.SaveAll();
            // 刷新本页数据
            GameUIController.Instance.RefreshUserInfo();
        });
        #endregion
        #region 增加钻石
        diamond.onClick.AddListener(() =>
        {
            int num = int.Parse(diamondInput.text);
            GameContext.Instance.GetUserProfiles().diamond += num;
            // 更改后均需重新存储
            GameContext.Instance.SaveAll();
            // 刷新本页数据
            GameUIController.Instance.RefreshUserInfo();
        });
        #endregion
        #region uN
        unlockN.onClick.AddListener(() =>
        {
            int num = Mathf.Min(int.Parse(unlockNInput.text), GameContext.Instance.GetLevelResultStringArray().Length - 1);
            achieveInfo.completeLevel += num;
            achieveInfo.perfectCompleteLevel += num;

            UserProfiles ups = GameContext.Instance.GetUserProfiles();
            // Sets the current level to num, after adding num to the completed and perfect
            // counters above.
            ups.curLevelIndex = num;

            string[] encodes = GameContext.Instance.GetLevelResultStringArray();
            // Three true results, written for every unlocked level.
            bool[] lvResult = { true, true, true };

            // Covers levels 0 to num. With num 2, entries 0, 1 and 2 are replaced; num is kept to
            // the last level, so num + 1 does not exceed the array length.
            for (int i = 0; i < num+1; i++)
            {
                encodes[i] = GameContext.Instance.EncodeLevelResult(lvResult) ;
            }

            // The per-level codes are joined with no separator into the saved string.
            ups.encodedLevelResult =  string.Join(string.Empty, encodes);
            GameContext.Instance.SaveAll();
        });
        #endregion
        #endregion
    }

    /// <summary>
    /// Hides the debug panel again.
    /// </summary>
    public void Close()
    {
        Scroll.SetActive(false);
    }
    void Update()
    {

    }
}
