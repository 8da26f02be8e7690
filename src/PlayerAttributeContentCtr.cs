/*
 * Drives one upgrade card for the current character, its kind set by m_CardType. Every shown value
 * comes from CardInfo, which is rebuilt from UpgradeWindowInfoPack on each read, so nothing is
 * cached between draws. Start draws the card once, wires the upgrade button and redraws on role
 * switches, and later enables redraw again. A tap on an unlocked card either runs the card's
 * onUpgrade callback with effect, stars, sound and achievement refresh, or shows coin and stone
 * warnings with a shake, and then fires any pending tutorial step.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
public class PlayerAttributeContentCtr : MonoBehaviour
{


    /// <summary>
    /// Indexed by role ID, or by the profile's curBullet at first draw, so it needs an entry for
    /// every value that reaches SetTemplatePanelSprite.
    /// </summary>
    public Sprite[] SpritesSource;

    public Image templateImage;

    [Space]
    public Sprite levelUp;
    public Sprite NotlevelUp;
    public Button levelUpButton;

    [Space]
    public Sprite upLevelFlag_Green;
    public Sprite upLevelFlag_Gray;
    public Image upLevelImage;

    [Space]
    public Text neededCoin;
    [Space]
    public GameObject progressGameObj;
    public Image fillAmount;
    public Text currentProgress;

    [Space]
    public GameObject MaxText;

    [Space]
    public Text ItemName;

    [Space]
    public Text skillLevel;


    public UpgradeSkillEffectCtr m_upgradeSkillEffectCtr;


    [Serializable]
    public struct StarsAndUpgradeCost
    {
        public GameObject gameObject1;
        /// <summary>
        /// Hidden by ReachMaxLevel when the card is at its highest level and shown otherwise.
        /// </summary>
        public GameObject gameObject2;
    }
    public StarsAndUpgradeCost starsAndUpgradeCost;

    private UpgradeStarCtr skillStarCtr;

    private RolesManager rolesManager;

    public UpgradeCardInfo CardInfo
    {
        get
        {

            // Role IDs from the last index upward get a freshly constructed UpgradeCardInfo
            // instead of pack data; with four roles, IDs 3 and above take this branch.
            if (CurrentRoleID >= rolesManager.getRoleLength() - 1)
            {
                return new UpgradeCardInfo();
            }
            UpgradeWindowInfoPack pack = new UpgradeWindowInfoPack();
            List<UpgradeCardInfo> list = pack.GetUpgradeCard((CharID)CurrentRoleID);
            // The pack list must be ordered like PlayerCardType, since the enum value is the
            // index.
            return list[(int)m_CardType];
        }
    }


    // 升级卡片的类型
    public PlayerCardType m_CardType;


    private void Awake()
    {

        // Cached here for SetScore; the click handler looks the star control up again for the
        // animation.
        skillStarCtr = GetComponentInChildren<UpgradeStarCtr>();
        rolesManager = FindObjectOfType<RolesManager>();

    }

    private void Start()
    {
        InitUpgradePanel();

        // The analytics event is sent before the lock check, so taps on a locked character are
        // still counted.
        levelUpButton.onClick.AddListener(() =>
        {
            switch (m_CardType)
            {
                case PlayerCardType.Ball:
                    FenreVik.AreAnalyticsUnityClient.BrameroDesignEvent("ClickBallupgrade");
                    break;
                case PlayerCardType.Defence:
                    FenreVik.AreAnalyticsUnityClient.BrameroDesignEvent("ClickBarrierupgrade");
                    break;
                case PlayerCardType.PassiveSkill:
                    FenreVik.AreAnalyticsUnityClient.BrameroDesignEvent("ClickMagicupgrade");
                    break;
                default:
                    break;
            }

            // A locked character returns here, which also skips the tutorial step at the end.
            if (IsLock)
            {
                Debug.Log("<color=purple>先解锁该角色</color>");
                return;
            }

            if (CanUpdate)
            {
                if (CardInfo.onUpgrade != null)
                {
                    // Runs the upgrade itself; Score is read afterwards below, so the stars
                    // animate to the level CardInfo reports once this has run.
                    CardInfo.onUpgrade?.Invoke();
                }

                //  播放特效
                m_upgradeSkillEffectCtr.PlayEffect();
                //  播放星级动画
                GetComponentInChildren<UpgradeStarCtr>().PlayStarAnima(Score);
                RefreshUpgradePanel();

                RedPointPoolManager.Instance.RemoveRedPointFromList("RedPointCharacter");
                AudioManager.Instance.Play(1);
                // Passing true includes inactive achievement items, so hidden ones are refreshed
                // too.
                AchieveItem[] achieveItems = CanvasRoot.Instance.GetComponentsInChildren<AchieveItem>(true);

                foreach (AchieveItem item in achieveItems)
                {
                    item.RefreshAchieveItem();
                }
            }
            else
            {

                // The two checks are independent: a shortage of both shows both tips, and a
                // failure with neither shortage shows no tip but still shakes.
                if (!IsEnoughCoin)
                {
                    Debug.Log("<color=purple>金币不足</color>");
                    GamePopOutTips.Instance.CreateTip(1);
                }

                if (!IsEnoughStone)
                {
                    Debug.Log("<color=purple>升级石不足</color>");
                    GamePopOutTips.Instance.CreateTip(10);
                }

                DoShake shake = GetComponentInChildren<DoShake>(true);
                if (shake != null)
                {
                    shake.ShakeSelf();
                }

                AudioManager.Instance.Play(SoundEffectDefine.UI_COMMON_CLICK_INVALID);
                RefreshUpgradePanel();
            }

            // A pending tutorial step runs once on any tap of an unlocked card, success or not,
            // and is then cleared.
            if (TutorialManager.Instance.lastStepTutorial != null)
            {
                TutorialManager.Instance.lastStepTutorial?.Invoke();
                TutorialManager.Instance.lastStepTutorial = null;
            }



        });
        // Switching roles redraws the card, since every value depends on the current role ID.
        rolesManager.SwitchRoles.AddListener(delegate
        {
            RefreshUpgradePanel();
        });

        // OnEnable fires before Start on first activation; this flag keeps that call from
        // redrawing, leaving the first draw to InitUpgradePanel.
        afterInitialize = true;
    }

    private void SetLevelButtonActive(bool active)
    {
        // Toggles the button's parent, so everything under that parent shows or hides with it.
        levelUpButton.transform.parent.gameObject.SetActive(active);
    }


    void OnEnable()
    {

        if (afterInitialize)
        {
            RefreshUpgradePanel();
        }

    }

    void Update()
    {


    }

    #region  获取升级所需条件
    // 升级金币
    public bool IsEnoughCoin
    {

        get
        {
            // True when gold is at least the cost: a cost of 100 with exactly 100 gold passes.
            return CoinNeed > GameContext.Instance.GetUserProfiles().gold ? false : true;
        }
    }

    // 升级石
    private bool IsEnoughStone
    {
        get
        {
            // Compares against this card type's stone pool in the profile, while the shown
            // progress comes from CardInfo.stonePossessed.
            return StoneNeed > CurrentCardStone() ? false : true;
        }
    }

    // 当前升级类型所需升级石
    private int CurrentCardStone()
    {
        // Each card type spends its own stone kind; any other type reports 0 stones.
        switch (m_CardType)
        {
            case PlayerCardType.Ball:
                return GameContext.Instance.GetUserProfiles().dmgStone;
            case PlayerCardType.Defence:
                return GameContext.Instance.GetUserProfiles().hpStone;
            case PlayerCardType.PassiveSkill:
                return GameContext.Instance.GetUserProfiles().effectStone;
            default:
                return 0;
        }
    }

    // 可以升级  
    public bool CanUpdate
    {
        get
        {
            // Taken straight from CardInfo.isEnable; coin and stone sufficiency are checked
            // separately, only to choose the warnings.
            return CardInfo.isEnable;
        }
    }
    #endregion



    #region 根据角色id获取资源
    // 获取当前角色 -> id
    public int CurrentRoleID
    {
        get
        {
            return RolesManager.CurrentRoleID;
        }
    }

    public int CoinNeed
    {
        get
        {

            return CardInfo.goldCost;
        }
    }

    private int StoneNeed
    {
        get
        {

            return CardInfo.stoneCost;
        }
    }

    public int CurrentProgressValue
    {
        get
        {
            return CardInfo.stonePossessed;
        }
    }

    public int NeededProgressValue
    {
        get
        {
            return CardInfo.stoneCost;
        }
    }
    //  当前等级
    public int Score
    {
        get
        {
            return CardInfo.level;
        }
    }

    //  是否上锁
    public bool IsLock
    {
        get
        {

            // Indexes Roles by the static current ID, so Roles must cover every ID that can become
            // current.
            return rolesManager.Roles[RolesManager.CurrentRoleID].IsLocked;

        }
    }

    //  是否达到最高等级
    public bool IsMaxLevel
    {
        get
        {
            return CardInfo.isMax;
        }
    }

    public string ItemNameString
    {
        get
        {

            return CardInfo.name;
        }
    }

    public string SkillLevel
    {
        get
        {
            return CardInfo.value.ToString();
        }
    }

    public bool IsCharacterStage
    {
        get
        {
            // True whenever an active CharacterStage is found; HasNewUpgradeItem uses it to hold
            // back the hint.
            return FindObjectOfType<CharacterStage>() == null ? false : true;
        }
    }

    #endregion

    /// <summary>
    /// Same steps as RefreshUpgradePanel without redrawing the user info.
    /// </summary>
    public void ReInit()
    {
        SetUpSkillButtonAppearanceLocked(IsLock);  //  是否上锁

        if (!IsLock)
        {
            SetUpSkillButtonAppearanceUnlock(CanUpdate);  // 是否可升级
        }

        SetTemplatePanelSprite(CurrentRoleID);

        SetNeededCoin(CoinNeed);

        SetProgress(CurrentProgressValue, NeededProgressValue);

        SetScore(Score);

        setTextName(ItemNameString);

        SetSkillLevel(SkillLevel);

        ReachMaxLevel(IsMaxLevel);
    }

    // 初始化升级面板
    private bool afterInitialize;
    /// <summary>
    /// Differs from ReInit only in choosing the template sprite by the profile's curBullet instead
    /// of the current role ID.
    /// </summary>
    private void InitUpgradePanel()
    {

        SetUpSkillButtonAppearanceLocked(IsLock);  //  是否上锁

        if (!IsLock)
        {
            SetUpSkillButtonAppearanceUnlock(CanUpdate);  // 是否可升级
        }

        SetTemplatePanelSprite(GameContext.Instance.GetUserProfiles().curBullet);

        SetNeededCoin(CoinNeed);

        SetProgress(CurrentProgressValue, NeededProgressValue);

        SetScore(Score);

        setTextName(ItemNameString);

        SetSkillLevel(SkillLevel);

        ReachMaxLevel(IsMaxLevel);
    }

    // 刷新升级面板
    public void RefreshUpgradePanel()
    {

        // Order matters: the locked step always hides the button and the unlock step shows it
        // again, and ReachMaxLevel runs last so its raycast setting is the one that stays.
        SetUpSkillButtonAppearanceLocked(IsLock);  //  是否上锁

        if (!IsLock)
        {
            SetUpSkillButtonAppearanceUnlock(CanUpdate);  // 是否可升级
        }

        SetTemplatePanelSprite(CurrentRoleID);

        SetNeededCoin(CoinNeed);

        SetProgress(CurrentProgressValue, NeededProgressValue);

        SetScore(Score);

        setTextName(ItemNameString);

        SetSkillLevel(SkillLevel);
        // Redraws the shared user info after the card, since an upgrade may have changed the
        // profile.
        GameUIController.Instance.RefreshUserInfo();
        ReachMaxLevel(IsMaxLevel);
    }

    ///<description> 设置模板贴图 </description>
    private void SetTemplatePanelSprite(int currentRoleID)
    {
        // SetNativeSize resizes the image to the new sprite, so templates of different sizes keep
        // their own proportions.
        templateImage.sprite = SpritesSource[currentRoleID];
        templateImage.SetNativeSize();
    }

    //  设置升级按钮的外观
    private void SetUpSkillButtonAppearanceLocked(bool isLock)
    {

        // Unlocked cards get the active sprite here first; SetUpSkillButtonAppearanceUnlock then
        // replaces it according to CanUpdate.
        levelUpButton.image.sprite = (!isLock) ? levelUp : NotlevelUp;

        //  可升级状态与是否上锁状态匹配
        SetLevelButtonInteractive(!isLock);

        //  是否上锁
        upLevelImage.sprite = (!isLock) ? upLevelFlag_Green : upLevelFlag_Gray;
        if (!isLock)
        {
            upLevelImage.GetComponent<DOTweenAnimation>().DOPlay();
        }
        else
        {
            // Pausing and rewinding returns the arrow animation to its first frame, so a locked
            // card shows a still arrow.
            upLevelImage.GetComponent<DOTweenAnimation>().DOPause();
            upLevelImage.GetComponent<DOTweenAnimation>().DORewind();
        }


        ///<description> 引擎规定，修改图片时，必须调用SetNativeSize()，才会以原始尺寸显示 </description>
        levelUpButton.image.SetNativeSize();
        // Below, the cost text turns a muted blue-grey, RGB 128, 134, 163 scaled into the 0 to 1
        // range, for a locked card and white otherwise.
        upLevelImage.SetNativeSize();
        ///<description> 所需金币 </description>
        neededCoin.color = !isLock ? Color.white : new Color(128.0f / 255, 134.0f / 255, 163.0f / 255);

        //  升级按钮是否隐藏
        SetLevelButtonActive(false);
    }

    //  设置升级按钮的外观
    private void SetUpSkillButtonAppearanceUnlock(bool canUpdate)
    {


        SetLevelButtonActive(true);

        // 按钮可升级外形与不可升级外形的切换

        // 按钮图像
        levelUpButton.image.sprite = (canUpdate) ? levelUp : NotlevelUp;

        // 指引向上的箭头图像
        upLevelImage.sprite = (canUpdate) ? upLevelFlag_Green : upLevelFlag_Gray;

        if (canUpdate)
        {
            upLevelImage.GetComponent<DOTweenAnimation>().DOPlay();
            LevelUpButtonSetAnima(ButtonAnimation.MouseDown);
        }
        else
        {
            upLevelImage.GetComponent<DOTweenAnimation>().DOPause();
            upLevelImage.GetComponent<DOTweenAnimation>().DORewind();
            LevelUpButtonSetAnima(ButtonAnimation.Vibration);

        }

        ///<description> 引擎规定，修改图片时，必须调用SetNativeSize()，才会以原始尺寸显示 </description>
        levelUpButton.image.SetNativeSize();
        upLevelImage.SetNativeSize();
        ///<description> 所需金币 </description>
        neededCoin.color = (canUpdate) ? Color.white : new Color(128.0f / 255, 134.0f / 255, 163.0f / 255);

    }


    /// <summary>
    /// 外形变换状态
    /// </summary>
    /// <param name="anima"> 动画类型 </param>
    private void LevelUpButtonSetAnima(ButtonAnimation anima)
    {
        // Vibration sets no transition and MouseDown the Animation transition; other values leave
        // the button unchanged.
        switch (anima)
        {
            case ButtonAnimation.Vibration:
                levelUpButton.transition = Selectable.Transition.None;
                break;
            case ButtonAnimation.MouseDown:
                levelUpButton.transition = Selectable.Transition.Animation;
                break;
            default:
                break;

        }
    }

    /// <description> 设置升级所需金币的数量 </description>
    private void SetNeededCoin(int need)
    {
        neededCoin.text = need.ToString();
    }

    /// <summary> 当前进度，与所需升级的进度 </summary>
    private void SetProgress(int currentValue, int needValue)
    {
        currentProgress.text = currentValue + "/" + needValue;
        // The cast makes this float division: 3 stones of 10 fills 0.3 of the bar rather than 0.
        fillAmount.fillAmount = (float)currentValue / needValue;
    }



    /// <description> 设置星标 </description>
    private void SetScore(int score)
    {
        skillStarCtr.SetScore(score);
    }

    private void setTextName(string name)
    {
    }
    private void SetSkillLevel(string lv)
    {
        if (m_CardType == PlayerCardType.PassiveSkill)
        {
            // Passive skill values read as percentages: a value of 15 shows as 15%, while other
            // card types show the bare number.
            skillLevel.text = lv + "%";
        }
        else
        {
            skillLevel.text = lv;
        }
    }


    // 设置技能已经达到最大

    private void ReachMaxLevel(bool active)
    {
        // At max level the Max text takes the place of the stars-and-cost object and the button
        // stops taking raycasts; below max the button takes raycasts again.
        MaxText.SetActive(active);
        GameUITool.SetActive(!active, starsAndUpgradeCost.gameObject2);
        SetLevelButtonInteractive(!active);
    }

    private void SetLevelButtonInteractive(bool active)
    {
        // Switches raycastTarget rather than Button.interactable, so the button keeps its look but
        // taps no longer reach it.
        levelUpButton.image.raycastTarget = active;
    }

    // 是否拥有新可升级的技能
    /// <description> 提示技能树的升级指引 </description>
    public bool HasNewUpgradeItem()
    {
        bool hasUpgradeItem = false;

        // Needs an unlocked, enabled card with enough gold and no CharacterStage present; the
        // stone count is not checked here.
        if (!IsLock && CanUpdate && IsEnoughCoin && !IsCharacterStage)
        {
            hasUpgradeItem = true;
        }
        return hasUpgradeItem;

    }



}
