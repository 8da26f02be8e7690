/*
 * Fills one upgrade card's panel: the role's template sprite, the upgrade button and flag sprites,
 * the coin cost, a progress bar and a star score. InitUpgradePanel on Start and
 * RefreshUpgradePanel on each level-up click or RolesManager.SwitchRoles event run the same steps.
 * The cost, progress and score properties return fixed numbers, so every refresh shows 10 coins,
 * 8/19 progress and 3 stars.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class PlayerSkillContentCtr : MonoBehaviour
{
    #region 显示皇冠分数
    private UpgradeStarCtr skillStarCtr;
    #endregion 显示皇冠分数


    #region 通用技能升级
    //通用技能图标
    public Sprite[] SpritesSource;

    public UpgradeCardInfo CardInfo
    {
        get
        {
            // Builds a new UpgradeWindowInfoPack on each read and indexes the current role's cards
            // by the integer value of m_CardType.
            return new UpgradeWindowInfoPack().GetUpgradeCard((CharID)CurrentRoleID)[(int)m_CardType];
        }
    }

    private RolesManager rolesManager;

    #region 内部技能组件
    //卡面通用技能模板组件——图片
    public Image templateImage;
    [Space]
    //升级按钮
    public Sprite levelUp;          //高亮状态的升级按钮
    public Sprite NotlevelUp;       //灰色状态下的升级按钮
    public Button levelUpButton;    //按钮
    [Space]
    //可升级图标
    public Sprite upLevelFlag_Green;    //高亮状态的可升级图标
    public Sprite upLevelFlag_Gray;     //灰色状态下的可升级图标
    public Image upLevelImage;          //图标
    [Space]
    //升级需要的银币数量
    public Text neededCoin;
    [Space]
    //升级进度的学习
    public GameObject progressGameObj;
    public Image fillAmount;
    public Text currentProgress;

    #endregion

    public bool CanUpdate
    {
        get
        {
            return true;
        }
    }

    public int CurrentRoleID { get { return RolesManager.CurrentRoleID; } }

    /// <summary>
    /// 升级时起点花费的银币数目
    /// </summary>
    public int CoinNeed
    {
        get
        {
            return 10;
        }
    }

    /// <summary>
    /// 当前的进度值
    /// </summary>
    public int CurrentProgressValue
    {
        get
        {
            return 8;
        }
    }

    /// <summary>
    /// 升级时需要的进度值
    /// </summary>
    public int NeededProgressValue
    {
        get
        {
            return 19;
        }
    }

    /// <summary>
    /// 类似关卡星级显示，当前选项技能获得了几个星星
    /// </summary>
    public int Score
    {
        get
        {
            return 3;
        }
    }

    public bool IsLock
    {
        get;
        set;
    }

    public PlayerCardType m_CardType;
    #endregion

    void Awake()
    {
        skillStarCtr = GetComponentInChildren<UpgradeStarCtr>();
        // Start subscribes to this object's SwitchRoles, so a scene without a RolesManager makes
        // Start throw.
        rolesManager = FindObjectOfType<RolesManager>();
    }

    void Start()
    {
        InitUpgradePanel();

        levelUpButton.onClick.AddListener(() =>
        {
            RefreshUpgradePanel();
        });
        rolesManager.SwitchRoles.AddListener(() =>
        {
            RefreshUpgradePanel();
        });
    }

    void Update()
    {
    }

    void InitUpgradePanel()
    {
        SetUpSkillButtonState(IsLock);
        SetTemplatePanelSprite(CurrentRoleID);
        // Runs after SetUpSkillButtonState and overwrites the same two sprites. With CanUpdate
        // true, the button and flag always end up highlighted, and only the coin text colour still
        // follows IsLock.
        SetUpSkillButtonAppearance(CanUpdate);

        SetNeededCoin(CoinNeed);
        SetProgress(CurrentProgressValue, NeededProgressValue);
        SetScore(Score);
    }

    public void RefreshUpgradePanel()
    {
        SetUpSkillButtonState(IsLock);
        SetTemplatePanelSprite(CurrentRoleID);
        SetUpSkillButtonAppearance(CanUpdate);

        SetNeededCoin(CoinNeed);
        SetProgress(CurrentProgressValue, NeededProgressValue);
        SetScore(Score);
    }

    void SetTemplatePanelSprite(int currentRoleID)
    {
        // currentRoleID indexes SpritesSource directly, so the array needs an entry for every role
        // id.
        templateImage.sprite = SpritesSource[currentRoleID];
        templateImage.SetNativeSize();
    }

    void SetUpSkillButtonState(bool isLock)
    {
        if (!isLock)
        {
            levelUpButton.image.sprite = levelUp;
            upLevelImage.sprite = upLevelFlag_Green;
        }
        else
        {
            levelUpButton.image.sprite = NotlevelUp;
            upLevelImage.sprite = upLevelFlag_Gray;
        }
        levelUpButton.image.SetNativeSize();
        upLevelImage.SetNativeSize();

        // Unlocked shows white text; locked uses RGB (128, 134, 163).
        neededCoin.color = !isLock ? Color.white : new Color(128f / 255, 134f / 255, 163f / 255);
    }
    void SetUpSkillButtonAppearance(bool canUpdate)
    {
        //按钮升级
        levelUpButton.image.sprite = canUpdate ? levelUp : NotlevelUp;
        levelUpButton.image.SetNativeSize();

        //感叹号升级
        upLevelImage.sprite = canUpdate ? upLevelFlag_Green : upLevelFlag_Gray;
        upLevelImage.SetNativeSize();
    }
    void SetNeededCoin(int need)
    {
        neededCoin.text = need.ToString();
    }
    void SetProgress(int currentValue, int needValue)
    {
        currentProgress.text = currentValue + "/" + needValue;
        // The cast to float comes before the division: 8/19 gives about 0.42, whereas integer
        // division would give 0.
        fillAmount.fillAmount = (float)currentValue / needValue;
    }
    void SetScore(int score)
    {
        skillStarCtr.SetScore(score);
    }
}
