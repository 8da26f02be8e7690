/*
 * Runs when the level-select page opens. It shows at most one new-hero panel per call, for
 * CharID.HUO_YAN first and otherwise for CharID.LEI_DIAN, each only once ever through its own
 * PlayerPrefs flag. It then asks for a rating once the current level index reaches 3. The panel's
 * GetNewRole event runs the role's unlock and refreshes every upgrade panel in the scene.
 */
using UnityEngine;

public class UnlockNewRoleCtr : MonoBehaviour
{
    internal GetNewRolePanel newRolePanel;
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    //当从解锁角色关卡返回后，显示解锁面板。
    internal void DisplayUnlockNewRole(int id)
    {
        // Loads the panel prefab from Resources and parents it to the object named Canvas.
        GameObject newRolePrefab = Instantiate(Resources.Load("Prefabs/GetNewRole2"), GameObject.Find("Canvas").transform) as GameObject;
        newRolePanel = newRolePrefab.GetComponent<GetNewRolePanel>();
        newRolePanel.DisplayNewRole(id);
        // The id indexes RolesManager.Roles, so it must match the ids 1 and 2 passed below.
        newRolePanel.GetNewRole.AddListener(delegate ()
        {
            MCSingleton.Singleton<RolesManager>.Instance.Roles[id].M_Unlockchar.Unlock.Invoke();
            MCSingleton.Singleton<RolesManager>.Instance.Roles[id].RefereshRole();
            foreach (PlayerAttributeContentCtr playerAttributeContentCtr in GameUITool.FindObjectsInScene<PlayerAttributeContentCtr>())
            {
                playerAttributeContentCtr.RefreshUpgradePanel();
            }
        });

    }

    public void OnChooseLevelPage()
    {
        Debug.Log("开始选关");
        bool isUnlockHuoyan = GameContext.Instance.CheckUnlockCondition(CharID.HUO_YAN);
        bool isUnlockLeidian = GameContext.Instance.CheckUnlockCondition(CharID.LEI_DIAN);

        // The flag is written before the panel is shown, so each panel appears only once. Because
        // of the else-if, when both heroes qualify the second one shows on a later visit.
        if (isUnlockHuoyan && PlayerPrefs.GetInt("ShowedHuoyan") == 0)
        {
            PlayerPrefs.SetInt("ShowedHuoyan", 1);
            // Uses the first UnlockNewRoleCtr found in the scene, not necessarily this instance.
            UnlockNewRoleCtr unlocknewrole= FindObjectOfType<UnlockNewRoleCtr>();
            unlocknewrole.DisplayUnlockNewRole(1);
            GameContext.Instance.UnlockChar(CharID.HUO_YAN);
        }
        else if (isUnlockLeidian && PlayerPrefs.GetInt("ShowedLeiDian") == 0)
        {
            PlayerPrefs.SetInt("ShowedLeiDian", 1);
            UnlockNewRoleCtr unlocknewrole = FindObjectOfType<UnlockNewRoleCtr>();
            unlocknewrole.DisplayUnlockNewRole(2);
            GameContext.Instance.UnlockChar(CharID.LEI_DIAN);
        }


        // Fires once, when curLevelIndex is 3 or more: index 2 shows nothing, while index 3 opens
        // the prompt and sets the flag.
        if (GameContext.Instance.GetUserProfiles().curLevelIndex >= 3 && PlayerPrefs.GetInt(PlayerPrefabString.hasShowedRateUsTipsAfterLevel2) == 0)
        {
            MCSingleton.Singleton<RateUsCtr>.Instance.Open(string.Empty);
            PlayerPrefs.SetInt(PlayerPrefabString.hasShowedRateUsTipsAfterLevel2, 1);
        }
    }
}

public static class PlayerPrefabString
{
    /// <summary>
    /// PlayerPrefs key name for the rating-prompt flag.
    /// </summary>
    public static string hasShowedRateUsTipsAfterLevel2 = "ShowedOnChooseLevelStage";
}
