/*
 * Runs the role carousel: the left and right arrows step a static current index through Roles,
 * show that slot and push its ButtonState to the child RoleButtonCtr. The browsed index starts
 * from the profile's curBullet. The confirmed choice lives in PlayerPrefs under LastSelectRoleID
 * and is mirrored to GameContext. Listeners on SwitchRoles run after each arrow step, and Referesh
 * lets a slot redraw everything after an unlock.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// 角色管理员
/// </summary>
public class RolesManager : MCSingleton.Singleton<RolesManager>
{
    #region 事件区
    [Header("角色数组")]
    public RoleCtr[] Roles;
    public Button Left;
    public Button Right;
    public Button skillBook;
    public UnityEvent DisableRedPoint;
    //切换角色时发生的一些事情
    [HideInInspector]
    public UnityEvent SwitchRoles = new UnityEvent();
    #endregion

    #region 属性区
    public RoleButtonCtr ButtonCtr
    {
        get
        {
            // Searched on each read, so the button component must sit under this object.
            return GetComponentInChildren<RoleButtonCtr>();
        }
    }
    #endregion

    #region 静态储存区
    //当前角色
    private static int currentRoleID;
    public static int CurrentRoleID { get => currentRoleID; set => currentRoleID = value; }
    #endregion

    #region 实时储存区
    //当前选定的角色
    private int currentSelectedID;// 确认选定角色的唯一数据来源，一定会转向game context存储当前选角情况

    // 当前选定的角色
    public int CurrentSelectedID
    {
        // Every read reloads from PlayerPrefs with a default of 0, so the field only caches the
        // last read or write.
        get => currentSelectedID = PlayerPrefs.GetInt("LastSelectRoleID", 0);
        set
        {
            currentSelectedID = value;
            GameContext.RecentlyUsedRole = currentSelectedID;
            PlayerPrefs.SetInt("LastSelectRoleID", currentSelectedID);
        }
    }
    #endregion

    #region UntiyMessages
    void Awake()
    {
        // The index is static, so it outlives a single carousel, but each Awake resets it from the
        // profile.
        currentRoleID = GameContext.Instance.GetUserProfiles().curBullet;
    }

    // Use this for initialization
    void Start()
    {
        OnClick();

        Left.onClick.AddListener(() =>
        {
            AudioManager.Instance.Play(AudioModel.SE.clickButton);
            // Right is shown again before OnClick, which can only hide arrows; stepping from 1 to
            // 0 leaves Left hidden.
            currentRoleID--;
            Right.gameObject.SetActive(true);
            OnClick();
            // The clamp keeps the index at 0 if the button is pressed while already there.
            if (currentRoleID <= 0)
            {
                currentRoleID = 0;
                CurrentRoleID = currentRoleID;
                SetRoleActive(currentRoleID);

                SwitchRoles.Invoke();
                SetCurRoleButton(currentRoleID);
                AfterSwitchRole();
            }
            else
            {
                SetRoleActive(currentRoleID);
                CurrentRoleID = currentRoleID;

                SwitchRoles.Invoke();
                SetCurRoleButton(currentRoleID);
                AfterSwitchRole();
            }
        });

        Right.onClick.AddListener(() =>
        {
            AudioManager.Instance.Play(AudioModel.SE.clickButton);
            currentRoleID++;
            Left.gameObject.SetActive(true);
            OnClick();
            // With four roles, stepping from 3 to 4 clamps back to 3.
            if (currentRoleID >= Roles.Length)
            {
                currentRoleID = Roles.Length - 1;
                CurrentRoleID = currentRoleID;
                SetRoleActive(currentRoleID);
                SwitchRoles.Invoke();
                SetCurRoleButton(currentRoleID);
                AfterSwitchRole();
            }
            else
            {
                SetRoleActive(currentRoleID);
                CurrentRoleID = currentRoleID;
                SwitchRoles.Invoke();
                SetCurRoleButton(currentRoleID);
                AfterSwitchRole();
            }
        });

        skillBook.onClick.AddListener(() =>
        {
            FindObjectOfType<DropDownEffect>().DropMenu();
            DisableRedPoint.Invoke();
        });
        Init();
    }

    internal int getRoleLength()
    {
        return Roles.Length;
    }

    private void OnClick()
    {
        // Only hides arrows, and the first branch wins, so with a single role only Left is hidden.
        if (currentRoleID <= 0)
        {
            Left.gameObject.SetActive(false);
        }
        else if (currentRoleID >= Roles.Length - 1)
        {
            Right.gameObject.SetActive(false);
        }
    }
    #endregion

    #region method territory
    private void AfterSwitchRole()
    {
        // Expects a PassiveSkillTextCtr in the scene.
        FindObjectOfType<PassiveSkillTextCtr>().ShowText(currentRoleID);
    }

    // Update is called once per frame
    void Update()
    {
    }

    /// <summary>
    /// 重新刷新角色
    /// </summary>
    public void Referesh()
    {

        Init();
    }

    void Init()
    {
        SetRoleActive(CurrentRoleID);
        SetCurRoleButton(CurrentRoleID);
    }

    #endregion
    #region  转换角色时的动作
    public void Jump2Role(int  id)
    {
        currentRoleID = id;
        // Both arrows are shown first, so OnClick can hide whichever one the new index needs.
        Left.gameObject.SetActive(true);
        Right.gameObject.SetActive(true);
        OnClick();
        SetRoleActive(id);
        SetCurRoleButton(id);
    }


    /// <summary>
    /// 设置当前角色active
    /// </summary>
    private void SetRoleActive(int currentID)
    {
        for (int i = 0; i < Roles.Length; i++)
        {
            if (currentID == i)
            {
                Roles[i].SetActive(true, (RoleCtr.RoleID)currentID);
            }
            else
            {
                Roles[i].SetActive(false, (RoleCtr.RoleID)currentID);
            }
        }
    }

    /// <summary>
    /// 设置角色按钮状态
    /// </summary>
    /// <param name="id"></param>
    void SetCurRoleButton(int id)
    {
        // 当id上限大于当前已开发的角色时，显示货币角色按钮
        // otherwise：前台不显示
        ButtonCtr.SetButtonAppearance(Roles[id].M_ButtonState);

        // Overrides the slot's own state, applied just above, with dontShow for IDs from
        // CommingSoon, which is 3, upward.
        if(id >= (int)RoleCtr.RoleID.CommingSoon)
        {
            ButtonCtr.SetButtonAppearance(RoleCtr.ButtonState.dontShow);
        }
    }


    #endregion
}
