/*
 * Holds one role slot in the carousel and reads that role's unlock data from GameContext by its
 * RoleID. For the two lockable kinds it shows the role art, a shadow, the unlock conditions and
 * the price. It also derives a ButtonState that RolesManager passes to the shared action button.
 * Only slots flagged IsFireOrLigting can be locked; all others report unlocked. After a purchase,
 * RefereshRole re-runs this slot's setup and then the manager's, so both views pick up the new
 * unlock.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// 每种角色的设置
/// </summary>
public class RoleCtr : MonoBehaviour
{
    public RoleID m_RoleID;

    private ButtonState buttonState;

    //如果角色是火，雷角色
    public bool IsFireOrLigting;

    /// <summary>
    /// 识别没激活角色是否有黑色阴影
    /// </summary>
    [Space()]
    [HideWhenFalse("IsFireOrLigting")]
    public GameObject blackShadow;

    public GameObject ActivedRole;
    [HideWhenFalse("IsFireOrLigting")]
    public Text unlockRoleDiamondCost;
    [HideWhenFalse("IsFireOrLigting")]
    public GameObject UnlockConditions;

    #region property territory
    RolesManager rolesManager => FindObjectOfType<RolesManager>();
    public ButtonState M_ButtonState { get => buttonState; set => buttonState = value; }
    /// <summary>
    /// Fetched anew from GameContext on every read, so it reflects the latest unlock data without
    /// caching.
    /// </summary>
    public UnlockChar M_Unlockchar => GameContext.Instance.SwitchUnlockChar((int)m_RoleID);

    //判断是否被解锁
    public bool IsLocked
    {
        get
        {
            if (IsFireOrLigting)
                return !M_Unlockchar.isUnlocked;
            else
                return false;
        }
    }
        
    //当前等级
    public int CurrentLevelV => M_Unlockchar.curLevel;

    //需要等级
    public int NeededLevelV => M_Unlockchar.level;

    //当前星级
    public int CurrentStarlV => M_Unlockchar.curStar;

    //需要星级
    public int NeededStarV => M_Unlockchar.star;

    //检查是否通过各项标准
    public bool Check1Passed
    {
        get
        {
            UnlockChar _unlockChar = GameContext.Instance.SwitchUnlockChar((int)m_RoleID);
            return _unlockChar.levelCheck;
        }
    }

    public bool Check2Passed
    {
        get
        {
            UnlockChar _unlockChar = GameContext.Instance.SwitchUnlockChar((int)m_RoleID);
            return _unlockChar.starCheck;
        }
    }
    /// <summary>
    /// 能不能买
    /// </summary>
    public bool IsEnableToBuy
    {
        // True exactly when the slot is lockable, so every locked slot counts as buyable.
        get
        {
            if (IsFireOrLigting == true)
            {
                return true;
            }
            else
                return false;
        }
    }
    #endregion

    #region UnityMessages
    private void Start()
    {
        Init();
    }

    // Update is called once per frame
    void Update()
    {
    }
    #endregion

    /// <summary>
    /// 当购买角色时调用
    /// </summary>
    public void RefereshRole()
    {
        Init();
        rolesManager.Referesh();
    }

    void Init()
    {
        if (IsFireOrLigting)
        {
            ActivedRole.SetActive(!IsLocked);
            blackShadow.SetActive(IsLocked);
            UnlockConditions.SetActive(IsLocked);
            if (IsEnableToBuy)
            {
                // Inserts a space after the first digit, so a price of 1500 shows as 1 500.
                unlockRoleDiamondCost.text = M_Unlockchar.price.ToString().Insert(1," ");
            }
        }
        // Runs after the visuals, so the state matches the freshly read unlock flag.
        SetButtonState();
    }

    /// <summary>
    /// 设置按钮状态 实时
    /// </summary>
    void SetButtonState()
    {
        RolesManager _rolesManager = FindObjectOfType<RolesManager>();
        {
            if(IsFireOrLigting)
            {
                // A locked slot always gets unlockNow; an unlocked one is selected only when its
                // RoleID matches the persisted CurrentSelectedID, and choose otherwise.
                if(IsLocked)
                {
                    if (IsEnableToBuy)
                        buttonState = ButtonState.unlockNow;
                    else
                        buttonState = ButtonState.unlockNow;
                }
                else
                {
                    if(_rolesManager.CurrentSelectedID == (int)m_RoleID)
                    {
                        buttonState = ButtonState.selected;
                    }
                    else
                    {
                        buttonState = ButtonState.choose;
                    }
                }
            }
            else
            {
                // Slots that cannot be locked compare against Arcane, ID 0, rather than against
                // their own RoleID.
                if (_rolesManager.CurrentSelectedID == (int)RoleID.Arcane)
                {
                    buttonState = ButtonState.selected;
                }
                else
                {
                    buttonState = ButtonState.choose;
                }
            }
        }
    }

    /// <summary>
    /// 设置角色状态
    /// </summary>
    void SetRoleState()
    {

    }

    void DoSelect()
    {
        RolesManager _rolesManager = FindObjectOfType<RolesManager>();
        // The setter also persists the ID to PlayerPrefs and GameContext.
        _rolesManager.CurrentSelectedID = (int)m_RoleID;
        M_ButtonState = ButtonState.selected;
    }

    internal void SetActive(bool active, RoleID id)
    {
        // Child 0 follows the active flag, so it is shown only for the carousel's current slot.
        transform.GetChild(0).gameObject.SetActive(active);
        GameUITool.SetActive(active, ActivedRole);//设置对应的角色形象,在角色被解锁时采取行动
        if (IsFireOrLigting)
        {
            if(id != m_RoleID)
            {
                blackShadow.SetActive(false);
            }
            else
            {
                blackShadow.SetActive(false);
                ActivedRole.SetActive(true);
            }
        }
    }

    public enum ButtonState
    {
        selected,//选中
        choose,//可以选择
        unlockNow,//立即解锁
        locked,//锁定中
        dontShow //不显示
    }
    /// <summary>
    /// These values double as indices into RolesManager.Roles and as the IDs passed to GameContext,
    /// so their order must match the Roles array.
    /// </summary>
    public enum RoleID
    {
        Arcane,
        Fire,
        Lighting,
        CommingSoon
    }
}
