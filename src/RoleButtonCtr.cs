/*
 * Drives the four-state action button under the role carousel: choosing an unlocked role, buying a
 * locked one, and the feedback for tapping a locked one. Selecting writes the chosen ID through
 * RolesManager.CurrentSelectedID and tells GameContext which character is active. Buying checks
 * and deducts the currency, then opens a reward panel whose confirm event performs the actual
 * unlock and refreshes the role views. RolesManager calls SetButtonAppearance to mirror the
 * current role's ButtonState onto the four child objects.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class RoleButtonCtr : MonoBehaviour
{
    internal Button select;
    internal GameObject selected;
    internal Button Buy;// 选当前角色，确定钱数
    internal Button locked;
    public RolesManager rolesManager;
    public GameObject diamondNotEnough;

    /// <summary>
    /// Reads the price of the role the carousel is currently showing, not of the role already
    /// selected.
    /// </summary>
    public int NeedDiamond => rolesManager.Roles[RolesManager.CurrentRoleID].M_Unlockchar.price;// 选中的角色需要的钱数

    public ChoosingAnimation choosingAnimation; //挑选角色的动画界面控制器

    void Awake()
    {
        // The child order is fixed: 0 is the select button, 1 the selected marker, 2 the buy
        // button and 3 the locked button; reordering the prefab's children breaks these lookups.
        select = transform.GetChild(0).transform.GetComponent<Button>();
        selected = transform.GetChild(1).gameObject;
        Buy = transform.GetChild(2).transform.GetComponent<Button>();
        locked = transform.GetChild(3).transform.GetComponent<Button>();
    }

    // Use this for initialization
    void Start()
    {
        select.onClick.AddListener(() =>
        {
            AudioManager.Instance.Play(AudioModel.SE.selectRole);
            choosingAnimation.Play();
            // Analytics only; IDs without a case send no event.
            switch (RolesManager.CurrentRoleID)
            {
                case (int)Character.Arcane:
                    FenreVik.AreAnalyticsUnityClient.AresDesignEvent("ClickArcane");
                    break;
                case (int)Character.Fire:
                    FenreVik.AreAnalyticsUnityClient.AresDesignEvent("ClickFire");
                    break;
                case (int)Character.Lightning:
                    FenreVik.AreAnalyticsUnityClient.AresDesignEvent("ClickThunder");
                    break;
                default:
                    break;
            }

            DoSelect();
            setChooseBtnState();
        });

        Buy.onClick.AddListener(() =>
        {
            {
                // Only IDs 1 and 2 send purchase analytics; other IDs still go through the
                // purchase.
                switch (RolesManager.CurrentRoleID)
                {
                    case 1:
                        FenreVik.AreAnalyticsUnityClient.AresDesignEvent("ClickBuyFireChar");
                        break;
                    case 2:
                        FenreVik.AreAnalyticsUnityClient.AresDesignEvent("ClickBuyLightningChar");
                        break;
                }

                AudioManager.Instance.Play(AudioModel.SE.buy);
                if (CheckDiamondIsEnough(NeedDiamond))
                {
                    // Subtracts in place from the profile's gold field through ref, so 2000 with a
                    // price of 1500 leaves 500; the unlock itself waits for the reward panel.
                    Deducting(NeedDiamond, ref GameContext.Instance.GetUserProfiles().gold);
                    GameUIController.Instance.RefreshUserInfo();
                    GetNewRole();
                    switch (RolesManager.CurrentRoleID)
                    {
                        case 1:
                            FenreVik.AreAnalyticsUnityClient.AresDesignEvent("FinishBuyFireChar");
                            break;
                        case 2:
                            FenreVik.AreAnalyticsUnityClient.AresDesignEvent("FinishBuyLightningChar");
                            break;
                    }
                }
            }
        });

        locked.onClick.AddListener(() =>
        {
            AudioManager.Instance.Play(AudioModel.SE.invalidOperate);
            GamePopOutTips.Instance.CreateTip(8);
            // Expects a DoShake somewhere under this object, since the lookup returns null when
            // none exists.
            var shake = GetComponentInChildren<DoShake>();
            shake.ShakeSelf();
        });
    }

    //
    //  判断钻石是否充足
    //
    public bool CheckDiamondIsEnough(int cost)
    {
        // Compares against the profile's gold field; on a shortfall it also shows tip 1, so
        // callers need not report the failure themselves.
        if (GameContext.Instance.GetUserProfiles().gold < cost)
        {
            Debug.Log("金币不足");
            GamePopOutTips.Instance.CreateTip(1);
            return false;
        }
        return true;
    }

    private static void Deducting(int cost, ref int diamond)
    {
        diamond -= cost;
    }

    /// <summary>
    /// Instantiates the reward panel under the object named Canvas, found by name at call time, and
    /// shows the current role on it.
    /// </summary>
    private void GetNewRole()
    {
        //添加获得新角色窗口
        var newRoleObject =Instantiate(Resources.Load("Prefabs/GetNewRole"), GameObject.Find("Canvas").transform) as GameObject;
        GetNewRolePanel newRolePanel = newRoleObject.GetComponent<GetNewRolePanel>();
        newRolePanel.DisplayNewRole(RolesManager.CurrentRoleID);
        // Unlocking, the role refresh and the attribute-panel refresh run only when the panel
        // raises GetNewRole, not at purchase time.
        newRolePanel.GetNewRole.AddListener(() =>
        {
            //解锁指定角色
            rolesManager.Roles[RolesManager.CurrentRoleID].M_Unlockchar.Unlock.Invoke();
            //刷新
            rolesManager.Roles[RolesManager.CurrentRoleID].RefereshRole();
            //刷新玩家角色面板（玩家属性面板和玩家升级面板）
            var attributePanels = GameUITool.FindObjectsInScene<PlayerAttributeContentCtr>();

            foreach (var item in attributePanels)
            {
                item.RefreshUpgradePanel();
            }
        });
    }


    private void setChooseBtnState()
    {
        //当点击选角色按钮时，设置三种角色的buttonState
        //  如果点击的是当前的角色，设为selected,
        //  否则设置为choose

        for (int i = 0; i < 3; i++)
        {
            // Loops over IDs 0 to 2, so Roles needs at least three entries; locked roles keep
            // their state, the current unlocked role becomes selected and the other unlocked roles
            // become choose.
            if (i == RolesManager.CurrentRoleID)
            {
                if (!rolesManager.Roles[i].IsLocked)
                {
                    rolesManager.Roles[i].M_ButtonState = RoleCtr.ButtonState.selected;
                }
            }
            else
            {
                if (!rolesManager.Roles[i].IsLocked)
                {
                    rolesManager.Roles[i].M_ButtonState = RoleCtr.ButtonState.choose;
                }
            }
        }

        // The setter persists the ID to PlayerPrefs and to GameContext.RecentlyUsedRole before the
        // matching Select call.
        rolesManager.CurrentSelectedID = RolesManager.CurrentRoleID;
        switch (rolesManager.CurrentSelectedID)
        {
            case (int)Character.Arcane:
                GameContext.Instance.SelectArcane();
                break;
            case (int)Character.Fire:
                GameContext.Instance.SelectFire();
                break;
            case (int)Character.Lightning:
                GameContext.Instance.SelectLightning();
                break;
            default:
                break;
        }
    }

    void DoSelect()
    {
        // Shows only the selected marker immediately, ahead of the state loop that follows in the
        // click handler.
        GameUITool.SetActive(true, this.selected);
        GameUITool.SetActive(false, Buy.gameObject, select.gameObject);
    }

    public void SetButtonAppearance(RoleCtr.ButtonState buttonState)
    {
        // Each state shows exactly one of the four children and hides the rest; dontShow hides all
        // four, which RolesManager uses for IDs from CommingSoon upward.
        switch (buttonState)
        {
            case RoleCtr.ButtonState.selected:
                GameUITool.SetActive(true, this.selected.gameObject);
                GameUITool.SetActive(false, select.gameObject, Buy.gameObject, locked.gameObject);
                break;

            case RoleCtr.ButtonState.choose:
                GameUITool.SetActive(true, this.select.gameObject);
                GameUITool.SetActive(false, selected.gameObject, Buy.gameObject, locked.gameObject);
                break;

            case RoleCtr.ButtonState.unlockNow:
                GameUITool.SetActive(true, this.Buy.gameObject);
                GameUITool.SetActive(false, selected.gameObject, select.gameObject, locked.gameObject);
                break;
            case RoleCtr.ButtonState.locked:
                GameUITool.SetActive(true, this.locked.gameObject);
                GameUITool.SetActive(false, selected.gameObject, select.gameObject, Buy.gameObject);
                break;
            case RoleCtr.ButtonState.dontShow:
                GameUITool.SetActive(false, locked.gameObject);
                GameUITool.SetActive(false, selected.gameObject,select.gameObject,Buy.gameObject);
                break;
            default:
                break;
        }
    }
}
