/*
 * Main-menu UI controller and its sound helper. Awake publishes a static Instance and creates the
 * audio object. Start then pushes an exit action onto the EscapeKeyCtr stack, picks the first
 * visible page from PlayerPrefs and GameContext flags, wires every button, fills the chapter star
 * labels, starts three once-per-second timers and waits for the store package list before
 * initialising the store goods. The bottom tabs swap which content panel is shown and which of
 * each tab's active/disable images is lit. Pop-ups go through OpenPanel, which records a single
 * currentOpenPanel that the close methods shrink away with a DOTween scale. AudioManager plays
 * clips loaded from Resources through a growing pool of AudioSources, reusing any source that is
 * idle.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using System;
using MCSingleton;
using DG.Tweening;
using UDebug = UnityEngine.Debug;
using System.Collections.Generic;
using System.Collections;

/// <summary>
/// Static Instance is overwritten in Awake, so when several copies exist, the last one awakened is
/// the one other code reaches.
/// </summary>
public class GameUIController : MonoBehaviour
{
    /// <summary>
    /// Holds the stamina, diamond and coin bar buttons and texts, plus readyPanleStamina, which
    /// always mirrors the stamina text.
    /// </summary>
    [SerializeField, Header("体力，钻石，金币")]
    private TopPanel topPanel;
    [SerializeField]
    internal BottomPanel bottomPanel;
    [SerializeField]
    private SidePanel sidePanel;
    [SerializeField, Header("弹出的Panel")]
    public PopOutPanel popOutPanel;

    [Header("章节面板")]
    [SerializeField]
    internal Chapter chapter;

    [Header("人物角色面板")]
    [SerializeField]
    private Characters charactersPanel;

    [Header("成就面板")]
    [SerializeField]
    private Achievement achievementPanel;

    [Header("商店面板")]
    [SerializeField]
    private Store store;

    private bool aNewDay;

    /// <summary>
    /// The one pop-up treated as open. OpenPanel overwrites it, so only the most recent panel is
    /// tracked. The close methods clear it only when their tween completes, and only if no newer
    /// panel has replaced it by then.
    /// </summary>
    private GameObject currentOpenPanel;

    #region instance
    [Header("Hierarchy Instance")]
    public BuyHpPanelCtr buyHpInstance;
    #endregion

    #region test
    [SerializeField]
    private GameObject UIbg;
    #endregion

    event Action ANewDayComingEvent;


    /// <summary>
    /// 给成就按钮添加事件
    /// </summary>
    [SerializeField, Header("给点击成就按钮添加事件")]
    public OnClickContent onClickAchievementContent;

    /// <summary>
    /// 点击成就按钮的时候，其他页面需要重置
    /// </summary>
    [SerializeField]
    public OnClickContent onClickOtherContentExceptAchievement;
    /// <summary>
    /// 给店铺按钮添加事件
    /// </summary>
    [SerializeField, Header("给点击商店添加事件")]
    public OnClickContent onClickStore;
    /// <summary>
    /// 点击商店按钮的时候，其他页面需要重置
    /// </summary>
    [SerializeField]
    public OnClickContent onClickOtherExceptStore;

    /// <summary>
    /// 给钻石按钮跳转商店的时候添加事件
    /// </summary>
    [SerializeField, Header("点击UI上部钻石按钮")]
    public OnClickTopButton clickTopDiamondButton;
    /// <summary>
    /// 给金币按钮跳转商店的时候添加事件
    /// </summary>
    [SerializeField, Header("点击UI上部金币按钮")]
    public OnClickTopButton clickTopCoinButton;

    /// <summary>
    /// static Instance
    /// </summary>
    [HideInInspector]
    public static GameUIController Instance;

    public UnityAction openHelpNationTips;
    /// <summary>
    /// Empty UnityEvent subclasses marked Serializable so the event fields above can be wired in
    /// the Inspector.
    /// </summary>
    [Serializable]
    public class OnClickContent : UnityEvent { }
    [Serializable]
    public class OnClickTopButton : UnityEvent { }
    /// <summary>
    /// Seconds for the DOScale-to-zero tween used by both ClosePanel and ClosePanelForEscapeKey.
    /// </summary>
    [Header("关闭窗口动画时长")]
    public float closeDuration = 0.3f;
    [Header("关闭窗口动画曲线")]
    public AnimationCurve animationCloseCurve;
    /// <summary>
    /// Passed by ref to GameTime every second, so GameTime rewrites these; internal so other code
    /// in the assembly can read them.
    /// </summary>
    internal TimeSpan m_24hourCountDown;
    internal TimeSpan m_10minCountDown;
    private bool allowAddDiamondNumber = true;
    private bool allowAddHpNumber = true;
    private bool allowAddCoinNumber = true;

    /// <summary>
    /// Runs before any Start. The new AudioManager's own Awake stores its static instance and loads
    /// the clips, so later AudioManager.Instance calls find this object instead of creating
    /// another.
    /// </summary>
    private void Awake()
    {
        Instance = this;
        GameObject audioManager = new GameObject("audioManager");
        audioManager.AddComponent<AudioManager>();
        GameContext.playerHasPlayedGame = true;
    }

    /// <summary>
    /// 为按钮添加监听
    /// </summary>
    private void AddListenerForButtons()
    {
        // The stamina bar opens the buy-stamina pop-up rather than switching tabs.
        topPanel.hp.button.onClick.AddListener(() => {
            AudioManager.Instance.Play((int)AudioManager.AudioEffect.upSucceed);
            FenreVik.AreAnalyticsUnityClient.AresDesignEvent("ClicktSrengthStatusBar");
            OpenBuyHpPanel();
        });

        // Resets to the main page first (hiding any active SelectSkillPanel and showing the
        // top/bottom bars), then switches to the store tab and fires clickTopCoinButton for
        // whatever is wired in the Inspector.
        topPanel.coin.button.onClick.AddListener(() => {
            AudioManager.Instance.Play((int)AudioManager.AudioEffect.upSucceed);
            FenreVik.AreAnalyticsUnityClient.AresDesignEvent("ClickGoldBar");
            BackToMainMenu();
            ClickStoreButton();
            clickTopCoinButton.Invoke();
        });

        topPanel.diamond.button.onClick.AddListener(() => {
            AudioManager.Instance.Play((int)AudioManager.AudioEffect.upSucceed);
            FenreVik.AreAnalyticsUnityClient.AresDesignEvent("ClickDiamondBar");
            BackToMainMenu();
            GotoDiamondStore();
        });

        // Each tab handler sets the panels and tab images through its Click method and then fires
        // the reset events for the pages it leaves. The character tab is the only one that hides
        // UIbg.
        bottomPanel.chooseLevel.button.onClick.AddListener(() => {
            SetUIBGActive(true);
            ClickBattleButton();
            AudioManager.Instance.Play((int)AudioManager.AudioEffect.upSucceed);
            onClickOtherContentExceptAchievement.Invoke();
            onClickOtherExceptStore.Invoke();
        });
        bottomPanel.character.button.onClick.AddListener(() => {
            SetUIBGActive(false);
            ClickCharacterBtn();
            AudioManager.Instance.Play((int)AudioManager.AudioEffect.upSucceed);
            onClickOtherContentExceptAchievement.Invoke();
            onClickOtherExceptStore.Invoke();
            // Removes the red point that SetCharacterRedPoint registers under the same key.
            RedPointPoolManager.Instance.RemoveRedPointFromList("RedPointCharacter");
        });
        // Achievement fires its own content event in place of the "except achievement" reset that
        // the other tabs fire.
        bottomPanel.achievement.button.onClick.AddListener(() => {
            SetUIBGActive(true);
            AudioManager.Instance.Play((int)AudioManager.AudioEffect.upSucceed);
            ClickAchieveBtn();
            onClickAchievementContent.Invoke();
            onClickOtherExceptStore.Invoke();
            RedPointPoolManager.Instance.RemoveRedPointFromList("RedPointAchievement");
        });
        // ClickStoreButton fires both reset events itself, so none are invoked here.
        bottomPanel.store.button.onClick.AddListener(() => {
            SetUIBGActive(true);
            AudioManager.Instance.Play((int)AudioManager.AudioEffect.upSucceed);
            ClickStoreButton();
        });

        // The escape action closes whatever currentOpenPanel is when Escape is pressed, not
        // necessarily the settings panel.
        sidePanel.Setting.onClick.AddListener(() => {
            OpenPanel(popOutPanel.settingPanel.SetPanel);
            Singleton<EscapeKeyCtr>.Instance.AddDirections(() => {
                ClosePanelForEscapeKey();
            });
            AudioManager.Instance.Play((int)AudioManager.AudioEffect.upSucceed);
        });

        // ChapterID is zero-based (0..3) here, while Start asks GetChapterStars for chapters 1..4.
        // Only this first chapter skips pushing the back-to-menu escape action when the level has
        // a tutorial.
        chapter.ChapterEnterMapBtn.onClick.AddListener(() => {
            GameInfo.ChapterID = 0;
            PlayerPrefs.SetInt("LastPlayingChapter", GameInfo.ChapterID);
            ClickChapterBtn();
            if (!TutorialManager.Instance.HasTutorialThisLevel)
            {
                Singleton<EscapeKeyCtr>.Instance.AddDirections(delegate { BackToMainMenu(); });
            }

            AudioManager.Instance.Play((int)AudioManager.AudioEffect.upSucceed);
            // GetInt returns 0 when the "Tutorial" key is absent, so a first run takes this branch
            // and hides the tutorial tip once the level-1 button's animation action fires.
            if (PlayerPrefs.GetInt("Tutorial") == 0)
            {
                TutorialManager tutorialCtrl = FindObjectOfType<TutorialManager>();
                tutorialCtrl.Chapter1Level1Button().GetComponent<UIPanelAnimationCtr>().action.AddListener(() => {
                    tutorialCtrl.TutorialTipsInMainMenu().SetActive(false);
                });
            }
        });

        // Chapters 2 to 4 push the back-to-menu escape action unconditionally.
        chapter.ChapterEnterMapBtn2.onClick.AddListener(() => {
            GameInfo.ChapterID = 1;
            PlayerPrefs.SetInt("LastPlayingChapter", GameInfo.ChapterID);
            ClickChapterBtn();
            Singleton<EscapeKeyCtr>.Instance.AddDirections(BackToMainMenu);
            AudioManager.Instance.Play((int)AudioManager.AudioEffect.upSucceed);
        });

        chapter.ChapterEnterMapBtn3.onClick.AddListener(() => {
            GameInfo.ChapterID = 2;
            PlayerPrefs.SetInt("LastPlayingChapter", GameInfo.ChapterID);
            ClickChapterBtn();
            Singleton<EscapeKeyCtr>.Instance.AddDirections(BackToMainMenu);
            AudioManager.Instance.Play((int)AudioManager.AudioEffect.upSucceed);
        });

        chapter.ChapterEnterMapBtn4.onClick.AddListener(() => {
            GameInfo.ChapterID = 3;
            PlayerPrefs.SetInt("LastPlayingChapter", GameInfo.ChapterID);
            ClickChapterBtn();
            Singleton<EscapeKeyCtr>.Instance.AddDirections(BackToMainMenu);
            AudioManager.Instance.Play((int)AudioManager.AudioEffect.upSucceed);
        });

        // Pops the escape entry that was pushed when the chapter map was entered, so Escape does
        // not later try to go back a second time.
        chapter.backToMainUI_btn.onClick.AddListener(() => {
            BackToMainMenu();
            AudioManager.Instance.Play((int)AudioManager.AudioEffect.upSucceed);
            Singleton<EscapeKeyCtr>.Instance.PopOut();
        });
    }

    /// <summary>
    /// 展示钱不够的窗口
    /// </summary>
    internal void ShowWindow(string dialog)
    {
        switch (dialog)
        {

            case "dialogNotEnough":
                var notEnough = GameUITool.FindObjectInScene<DiamondNotEnough>();
                notEnough.gameObject.SetActive(true);
                Singleton<EscapeKeyCtr>.Instance.AddDirections(() => { notEnough.gameObject.SetActive(false); });
                break;

            default:
                Debug.LogErrorFormat("没有定义{0}窗口", dialog);
                break;
        }


    }

    /// <summary>
    /// FindObjectOfType only returns active objects, so an already hidden SelectSkillPanel is left
    /// alone. Nothing is popped from the escape stack here; callers do that when needed.
    /// </summary>
    public void BackToMainMenu()
    {
        if (FindObjectOfType<SelectSkillPanel>())
        {
            FindObjectOfType<SelectSkillPanel>().gameObject.SetActive(false);
        }
        ClickBattleButton();
        HideTopBottomUI(false);
        UIbg.SetActive(true);
    }

    /// <summary>
    /// Initialises the ADButton in both the pop-up's buy-stamina object and buyHpInstance,
    /// searching inactive children too. The escape entry is pushed after the panel is open so that
    /// Escape closes it.
    /// </summary>
    public void OpenBuyHpPanel()
    {

        OpenPanel(popOutPanel.buyHpPanel.BuyHpPanelObj);
        Singleton<EscapeKeyCtr>.Instance.AddDirections(() => { ClosePanelForEscapeKey(); });
        popOutPanel.buyHpPanel.BuyHpPanelObj.GetComponentInChildren<ADButton>(true).InitADBtn();
        InitADButton();
    }
    private void InitADButton()
    {
        var ad = buyHpInstance.GetComponentInChildren<ADButton>(true);
        ad.InitADBtn();
    }
    /// <summary>
    /// Unlike GotoCoinStore, this also turns UIbg on.
    /// </summary>
    public void GotoDiamondStore()
    {
        SetUIBGActive(true);
        ClickStoreButton();
        clickTopDiamondButton.Invoke();
    }
    public void GotoCoinStore()
    {
        ClickStoreButton();
        clickTopCoinButton.Invoke();
    }

    public void GotoCharacterStage()
    {
        BackToMainMenu();
        ClickCharacterBtn();
        SetUIBGActive(false);
    }

    /// <summary>
    /// Sets the tab images for the store, lets ClickStoreBtn swap the content panels, then fires
    /// the reset event for the achievement page and the store's own event.
    /// </summary>
    private void ClickStoreButton()
    {
        bottomPanel.chooseLevel.active.gameObject.SetActive(false);
        bottomPanel.character.active.gameObject.SetActive(false);
        bottomPanel.achievement.active.gameObject.SetActive(false);
        bottomPanel.store.active.gameObject.SetActive(true);

        bottomPanel.chooseLevel.disable.gameObject.SetActive(true);
        bottomPanel.character.disable.gameObject.SetActive(true);
        bottomPanel.achievement.disable.gameObject.SetActive(true);
        bottomPanel.store.disable.gameObject.SetActive(false);
        ClickStoreBtn();
        onClickOtherContentExceptAchievement.Invoke();
        onClickStore.Invoke();
    }



    /// <summary>
    /// The exit-game action is pushed before anything else, so it sits at the bottom of the escape
    /// stack and runs only once every other entry has been popped.
    /// </summary>
    void Start()
    {
        Singleton<EscapeKeyCtr>.Instance.AddDirections(() =>
        {
            Singleton<ExcitGameCtr>.Instance.PopOut(null);
        });
        // Initialize runs before the listeners are added, so the initial page switches fire no
        // click events.
        Initialize();
        AddListenerForButtons();
        // Each label shows the chapter's earned stars over a fixed 75.
        chapter.ChapterText.text = GameContext.Instance.GetChapterStars(1) + "/75";
        chapter.ChapterText2.text = GameContext.Instance.GetChapterStars(2) + "/75";
        chapter.ChapterText3.text = GameContext.Instance.GetChapterStars(3) + "/75";
        chapter.ChapterText4.text = GameContext.Instance.GetChapterStars(4) + "/75";

        // Each timer first runs after one second and then repeats every second for as long as this
        // component is enabled.
        InvokeRepeating(nameof(CountRecoverTime), 1, 1);
        InvokeRepeating(nameof(CheckPassed24Hours), 1, 1);
        InvokeRepeating(nameof(CheckPast10Min), 1, 1);
        // Set after Initialize, so the first InitUserTreasureInfo uses whatever value this static
        // held before. Later RefreshUserInfo calls take the animated branch unless other code
        // clears it.
        PlayerPurchase.AddProperty = true;
        SetCharacterRedPoint();
        StoreCategory.Instance.SetStoreLists();
        StartCoroutine(InitPackageList());

    }
    /// <summary>
    /// Waits until StoreLists reports true and generates the packages. It then waits for the end of
    /// the frame before looking up StoreItem objects, so the generated items can be found.
    /// </summary>
    private IEnumerator InitPackageList()
    {
        yield return new WaitUntil(PackageGenerater.Instance.StoreLists);
        PackageGenerater.Instance.GeneratePackageList();
        yield return new WaitForEndOfFrame();
        InitAllGoods();
        yield return null;
    }
    private void InitAllGoods()
    {
        var goods = GameUITool.FindObjectsInScene<StoreItem>();
        foreach (var item in goods)
        {
            item.InitGoods();
        }
    }
    void Update()
    {


    }
    #region Initializes

    /// <summary>
    /// Panel state is set before the currency texts are filled.
    /// </summary>
    private void Initialize()
    {
        InitializePanelDisplay();
        InitUserTreasureInfo();
    }
    /// <summary>
    /// 角色升级红点
    /// </summary>
    private void SetCharacterRedPoint()
    {
        var allRoles = CanvasRoot.Instance.GetComponentsInChildren<PlayerAttributeContentCtr>(true);
        bool needAddRedPoint = false;
        foreach (var role in allRoles)
        {
            if (role.HasNewUpgradeItem())
            {
                needAddRedPoint = true;
                break;
            }
        }
        if (needAddRedPoint)
        {
            var bottom = GameUITool.Find(GameObjectIdentifier.IDName.characterBottom);
            RedPointPoolManager.Instance.AddRedPointInList("RedPointCharacter", bottom);
        }
    }
    /// <summary>
    /// Tutorial values 0 and 1 always open the battle tab and move the first chapter button to its
    /// parent's origin. Any other value shows the chapter map when GameContext.enterGame is set.
    /// Back2Shop flags are checked afterwards, so a store request overrides the chosen page; when
    /// both are set, the coin store opens last.
    /// </summary>
    private void InitializePanelDisplay()
    {
        if (PlayerPrefs.GetInt("Tutorial") == 0 || PlayerPrefs.GetInt("Tutorial") == 1)
        {
            ClickBattleButton();
            chapter.ChapterEnterMapBtn.transform.localPosition = Vector3.zero;
        }
        else
        {
            if (GameContext.enterGame == true)
            {
                BackFromGameBottomButtonsState();
                ClickChapterBtn();
                // The escape push is delayed by 0.3 seconds rather than done at once.
                Invoke("AddDirectionToEscapeKey", 0.3f);
                UnlockNewRoleCtr roleCtr = FindObjectOfType<UnlockNewRoleCtr>();
                roleCtr.OnChooseLevelPage();
            }
            else
            {
                ClickBattleButton();
            }

            if (Back2Shop.gotoDiamondShop)
            {
                GotoDiamondStore();
            }
            if (Back2Shop.gotoCoinShop)
            {
                GotoCoinStore();
            }
        }
    }

    /// <summary>
    /// Skipped while the level has a tutorial, so Escape then cannot leave the map.
    /// Back2MainPageDirInStack is set to 100 only after the push.
    /// </summary>
    private void AddDirectionToEscapeKey()
    {
        if (!TutorialManager.Instance.HasTutorialThisLevel)
        {
            Singleton<EscapeKeyCtr>.Instance.AddDirections(() =>
            {
                BackToMainMenu();
            });
            Singleton<EscapeKeyCtr>.Instance.Back2MainPageDirInStack = 100;
        }
    }

    /// <summary>
    /// Same tab images as ClickBattleButton but leaves the content panels alone, so ClickChapterBtn
    /// can show the map afterwards.
    /// </summary>
    private void BackFromGameBottomButtonsState()
    {
        bottomPanel.chooseLevel.active.gameObject.SetActive(true);
        bottomPanel.character.active.gameObject.SetActive(false);
        bottomPanel.achievement.active.gameObject.SetActive(false);
        bottomPanel.store.active.gameObject.SetActive(false);

        bottomPanel.chooseLevel.disable.gameObject.SetActive(false);
        bottomPanel.character.disable.gameObject.SetActive(true);
        bottomPanel.achievement.disable.gameObject.SetActive(true);
        bottomPanel.store.disable.gameObject.SetActive(true);
    }

    /// <summary>
    /// Without AddProperty, values are written at once, clamped to 0..999999; for example 1234567
    /// diamonds shows "999999". With it, each text counts up through AccelerateNumber, and stamina
    /// is animated into both of its texts.
    /// </summary>
    private void InitUserTreasureInfo()
    {
        if (!PlayerPurchase.AddProperty)
        {
            topPanel.hp.HpNum.text = Mathf.Clamp(GameContext.Instance.GetUserProfiles().stamina, 0, 999999).ToString();
            topPanel.readyPanleStamina.text = topPanel.hp.HpNum.text;
            topPanel.diamond.DiamondNum.text = Mathf.Clamp(GameContext.Instance.GetUserProfiles().diamond, 0, 999999).ToString();
            topPanel.coin.CoinNum.text = Mathf.Clamp(GameContext.Instance.GetUserProfiles().gold, 0, 999999).ToString();
        }
        else
        {
            AccelerateNumber(GameContext.Instance.GetUserProfiles().diamond, topPanel.diamond.DiamondNum);
            AccelerateNumber(GameContext.Instance.GetUserProfiles().stamina, topPanel.hp.HpNum);
            AccelerateNumber(GameContext.Instance.GetUserProfiles().stamina, topPanel.readyPanleStamina);
            AccelerateNumber(GameContext.Instance.GetUserProfiles().gold, topPanel.coin.CoinNum);
        }
    }

    #endregion
    #region [PublicArea]
    /// <summary>
    /// Writes the raw stamina with no clamp and no animation.
    /// </summary>
    public void RefreshStamina()
    {
        topPanel.hp.HpNum.text = GameContext.Instance.GetUserProfiles().stamina.ToString();
        topPanel.readyPanleStamina.text = topPanel.hp.HpNum.text;
    }
    /// <summary>
    /// Also rebuilds every role attribute view, inactive ones included, after the currency and red
    /// point refresh.
    /// </summary>
    public void RefreshUserInfo()
    {
        InitUserTreasureInfo();
        SetCharacterRedPoint();
        GameUITool.Log("刷新资源");
        PlayerAttributeContentCtr[] attributeContents = CanvasRoot.Instance.GetComponentsInChildren<PlayerAttributeContentCtr>(true);
        foreach (var item in attributeContents)
        {
            item.ReInit();
        }
    }
    /// <summary>
    /// 数字上升的效果
    /// </summary>
    public void AccelerateNumber(int num, Text text)
    {
        if (text.text.Contains("/") || text.text == null)
        {
            text.text = "0";
        }
        int textV = int.Parse(text.text);
        DOTween.To(() => textV, (x) => textV = x, Mathf.Clamp(num, 0, 999999), 0.5f)
            .OnUpdate(delegate
            {
                text.text = textV.ToString();
            });
    }

    //核心的弹出方式
    public void OpenPanel(GameObject gameObject)
    {
        gameObject.transform.localScale = Vector3.one;
        gameObject.SetActive(true);
        popOutPanel.BgPanel.SetActive(true);
        currentOpenPanel = gameObject;
    }
    /// <summary>
    /// Hides the background and plays the sound at once; the panel itself deactivates only when the
    /// tween ends. Unlike ClosePanel, it does not pop the escape stack, because it runs as that
    /// stack's own action.
    /// </summary>
    void ClosePanelForEscapeKey()
    {
        if (currentOpenPanel != null)
        {
            GameObject closing = currentOpenPanel; // a panel opened meanwhile stays open
            currentOpenPanel.transform.DOScale(0, closeDuration).SetEase(animationCloseCurve).OnComplete(() =>
            {
                closing.SetActive(false);
                if (currentOpenPanel == closing)
                {
                    currentOpenPanel = null;
                }
            });
            popOutPanel.BgPanel.SetActive(false);
            AudioManager.Instance.Play((int)AudioManager.AudioEffect.upSucceed);
        }

    }
    /// <summary>
    /// Also pops the escape entry pushed when the panel opened. With no open panel it does nothing,
    /// so no entry is popped.
    /// </summary>
    public void ClosePanel()
    {
        if (currentOpenPanel != null)
        {
            GameObject closing = currentOpenPanel; // a panel opened meanwhile stays open
            currentOpenPanel.transform.DOScale(0, closeDuration).SetEase(animationCloseCurve).OnComplete(() =>
            {
                closing.SetActive(false);
                if (currentOpenPanel == closing)
                {
                    currentOpenPanel = null;
                }
            });
            popOutPanel.BgPanel.SetActive(false);
            AudioManager.Instance.Play((int)AudioManager.AudioEffect.upSucceed);
            Singleton<EscapeKeyCtr>.Instance.PopOut();
        }
    }
    public void RefreshBuyStaminaTimes()
    {
        buyHpInstance.RefreshBuyStaminaTimes();
    }
    #endregion

    private void ClickFightBtn()
    {
    }

    /// <summary>
    /// Each tab method below hides every other content panel and, except ClickStoreBtn, sets the
    /// four tabs' active and disable images so that exactly one tab is lit.
    /// </summary>
    private void ClickCharacterBtn()
    {
        chapter.ChapterPanel.SetActive(false);
        chapter.ChapterOverview.SetActive(false);
        chapter.ChooseLevelMap.SetActive(false);
        charactersPanel.CharacterPanel.SetActive(true);
        achievementPanel.AchievementPanel.SetActive(false);
        store.storePanel.SetActive(false);
        bottomPanel.chooseLevel.active.gameObject.SetActive(false);
        bottomPanel.character.active.gameObject.SetActive(true);
        bottomPanel.achievement.active.gameObject.SetActive(false);
        bottomPanel.store.active.gameObject.SetActive(false);

        bottomPanel.chooseLevel.disable.gameObject.SetActive(true);
        bottomPanel.character.disable.gameObject.SetActive(false);
        bottomPanel.achievement.disable.gameObject.SetActive(true);
        bottomPanel.store.disable.gameObject.SetActive(true);

    }

    private void ClickAchieveBtn()
    {
        chapter.ChapterPanel.SetActive(false);
        chapter.ChapterOverview.SetActive(false);
        chapter.ChooseLevelMap.SetActive(false);
        charactersPanel.CharacterPanel.SetActive(false);
        store.storePanel.SetActive(false);
        achievementPanel.AchievementPanel.SetActive(true);
        bottomPanel.chooseLevel.active.gameObject.SetActive(false);
        bottomPanel.character.active.gameObject.SetActive(false);
        bottomPanel.achievement.active.gameObject.SetActive(true);
        bottomPanel.store.active.gameObject.SetActive(false);

        bottomPanel.chooseLevel.disable.gameObject.SetActive(true);
        bottomPanel.character.disable.gameObject.SetActive(true);
        bottomPanel.achievement.disable.gameObject.SetActive(false);
        bottomPanel.store.disable.gameObject.SetActive(true);
    }

    /// <summary>
    /// Only swaps the content panels; ClickStoreButton sets the tab images.
    /// </summary>
    private void ClickStoreBtn()
    {
        chapter.ChapterPanel.SetActive(false);
        chapter.ChapterOverview.SetActive(false);
        chapter.ChooseLevelMap.SetActive(false);
        charactersPanel.CharacterPanel.SetActive(false);
        achievementPanel.AchievementPanel.SetActive(false);
        store.storePanel.SetActive(true);

    }

    /// <summary>
    /// Shows the level map inside the chapter panel and hides both the top and bottom bars; the tab
    /// images are left unchanged.
    /// </summary>
    private void ClickChapterBtn()
    {
        chapter.ChapterOverview.SetActive(false);
        chapter.ChooseLevelMap.SetActive(true);
        chapter.ChapterPanel.SetActive(true);
        charactersPanel.CharacterPanel.SetActive(false);
        achievementPanel.AchievementPanel.SetActive(false);
        store.storePanel.SetActive(false);

        HideTopBottomUI(true);

    }

    /// <summary>
    /// Shows the chapter overview rather than the map; this is the default main page.
    /// </summary>
    private void ClickBattleButton()
    {
        chapter.ChapterPanel.SetActive(true);
        chapter.ChapterOverview.SetActive(true);
        chapter.ChooseLevelMap.SetActive(false);
        charactersPanel.CharacterPanel.SetActive(false);
        achievementPanel.AchievementPanel.SetActive(false);
        store.storePanel.SetActive(false);
        bottomPanel.chooseLevel.active.gameObject.SetActive(true);
        bottomPanel.character.active.gameObject.SetActive(false);
        bottomPanel.achievement.active.gameObject.SetActive(false);
        bottomPanel.store.active.gameObject.SetActive(false);

        bottomPanel.chooseLevel.disable.gameObject.SetActive(false);
        bottomPanel.character.disable.gameObject.SetActive(true);
        bottomPanel.achievement.disable.gameObject.SetActive(true);
        bottomPanel.store.disable.gameObject.SetActive(true);
    }



    #region public operation


    /// <summary>
    /// Passing true hides both bars; passing false shows them.
    /// </summary>
    private void HideTopBottomUI(bool hide)
    {
        topPanel.TopPanelGameobject.SetActive(!hide);
        bottomPanel.BottomPanelGameobject.SetActive(!hide);
    }

    /// <summary>
    /// Runs every second through InvokeRepeating, which discards the returned string.
    /// </summary>
    public string CountRecoverTime()
    {
        return GameContext.Instance.UpdateStaminaRecover();
    }

    /// <summary>
    /// GameTime reads and may update the stored timestamp and the countdown by ref. Once ten
    /// minutes have passed, infinite stamina ends, the timestamp is cleared and the profile is
    /// saved.
    /// </summary>
    public void CheckPast10Min()
    {
        if (GameTime.IsPassedMin(DateTime.Now, ref GameContext.Instance.GetUserProfiles().m_10minutesTimeStamp, 10, ref m_10minCountDown))
        {
            GameContext.Instance.GetUserProfiles().isInfinitePower = 0;
            GameContext.Instance.GetUserProfiles().m_10minutesTimeStamp = string.Empty;
            GameContext.Instance.SaveAll();
        }
    }

    /// <summary>
    /// Logs every second. When 24 hours have passed, the flag is cleared and a new window starts
    /// from the current local time, stored as a culture-formatted string, before saving.
    /// </summary>
    public void CheckPassed24Hours()
    {
        UDebug.Log("CheckPassed24Hours" + m_24hourCountDown);
        if (GameTime.IsPassedHours(DateTime.Now, ref GameContext.Instance.GetUserProfiles().startDatetime, 24, ref m_24hourCountDown))
        {
            GameContext.Instance.GetUserProfiles().isIn24hourCountDown = 0;
            GameContext.Instance.GetUserProfiles().startDatetime = DateTime.Now.ToString();
            GameContext.Instance.SaveAll();
        }
    }

    #endregion


    private void SetUIBGActive(bool active)
    {
        UIbg.SetActive(active);
    }
    /// <summary>
    /// Shows the character page first so that RolesManager can jump to the role.
    /// </summary>
    internal void Jump2FireRole()
    {
        GotoCharacterStage();
        Singleton<RolesManager>.Instance.Jump2Role((int)Character.Fire);
    }

    internal void Jump2LightningRole()
    {
        GotoCharacterStage();
        Singleton<RolesManager>.Instance.Jump2Role((int)Character.Lightning);
    }
}

/// <summary>
/// Enum values are used directly as indexes into audioClips, so each value must match its clip's
/// position in the loaded array.
/// </summary>
class AudioManager : MonoBehaviour
{
    public enum AudioEffect
    {
        upSucceed = 0,//升级成功
        upFailed = 1,//升级失败
        achieveFinished = 2,//成就系统
        buttonDisable = 3,
    }
    private static AudioManager instance;
    /// <summary>
    /// Creates the object on first use if none exists. AddComponent runs Awake at once, which
    /// already sets instance, and GetComponent returns that same component.
    /// </summary>
    public static AudioManager Instance
    {
        get
        {
            if (instance != null)
            {
                return instance;
            }
            GameObject go = new GameObject("AudioManager");
            go.AddComponent<AudioManager>();
            instance = go.GetComponent<AudioManager>();
            return instance;
        }
    }
    /// <summary>
    /// Stored by SetSoundEffect, but new pooled sources take their volume from the PlayerPrefs
    /// "Sound" key (default 1) instead of this field.
    /// </summary>
    private float volume = 0;
    /// <summary>
    /// Applies the volume to every source already in the pool.
    /// </summary>
    public void SetSoundEffect(float v)
    {
        volume = v;
        if (audioSourcesPool == null)
        {
            audioSourcesPool = new List<AudioSource>();
        }
        foreach (var item in audioSourcesPool)
        {
            item.volume = v;
        }
    }
    /// <summary>
    /// 音效声音
    /// </summary>
    public AudioClip[] audioClips;
    /// <summary>
    /// 音效播放池
    /// </summary>
    private List<AudioSource> audioSourcesPool;

    private void Awake()
    {
        instance = this;
        audioClips = Resources.LoadAll<AudioClip>("Sound/");
    }

    /// <summary>
    /// Logs each call. An index outside the loaded clip array throws before anything plays.
    /// </summary>
    public AudioClip Play(int index)
    {
        UDebug.LogFormat("<color=red>传进的index=={0}</color>", index);
        UDebug.LogFormat("<color=red>audioClips的长度=={0}</color>", audioClips.Length);
        GetAudioSource().PlayOneShot(audioClips[index]);
        UDebug.LogFormat("<color=red>audioclip=={0}</color>", audioClips[index].name);
        return audioClips[index];
    }

    /// <summary>
    /// Returns the first idle pooled source, or adds a new one when all sources are busy, so the
    /// pool grows with the number of sounds playing at the same time.
    /// </summary>
    private AudioSource GetAudioSource()
    {
        if (audioSourcesPool == null)
        {
            audioSourcesPool = new List<AudioSource>();
        }
        if (FindAudio() == null)
        {
            return AddAudioObj();
        }
        return FindAudio();
    }


    /// <summary>
    /// Returns null when the pool is empty or every source is playing.
    /// </summary>
    private AudioSource FindAudio()
    {
        AudioSource source = null;
        foreach (var item in audioSourcesPool)
        {
            if (item.isPlaying)
            {
                continue;
            }
            else
            {
                source = item;
                break;
            }
        }
        return source;
    }


    /// <summary>
    /// Parented under the manager so the source lives and dies with it.
    /// </summary>
    private AudioSource AddAudioObj()
    {
        GameObject go = new GameObject("audioSource", typeof(AudioSource));
        go.transform.SetParent(transform);
        AudioSource source = go.GetComponent<AudioSource>();
        source.volume = PlayerPrefs.GetInt("Sound", 1);
        audioSourcesPool.Add(source);

        return source;

    }
}
/// <summary>
/// Singleton holder for the current GameState value.
/// </summary>
public class GameStateViewer : Singleton<GameStateViewer>
{
    public GameState gameState;
}
