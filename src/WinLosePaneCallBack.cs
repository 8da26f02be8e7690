/*
 * Runs the end-of-level result panel: PanelID 1 gives the win panel and any other value gives the
 * lose path, which either opens the lose view or, from Open, a resurrection prefab after two
 * seconds. Awake caches the top-bar stamina, diamond and coin texts and wires their buttons, and
 * Start hides the panel and reads the level's stamina cost. Open or OpenLose is then called from
 * outside; on a win, Open waits through a spine animation before OpenWinUI shows the panel,
 * refunds stamina and grants the reward. Exit and OnRestartClick share the hasClickExit guard; on
 * the win panel they defer leaving until RefreshTopAssetBar's diamond count-up finishes, through
 * the one-shot AllFlyingAssetFinished callback.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using Spine.Unity;

public class WinLosePaneCallBack : MonoBehaviour
{
    /// <summary>
    /// Assigned only in Awake when PanelID is 1, so it points at the most recently awakened win
    /// panel.
    /// </summary>
    public static WinLosePaneCallBack Instance;

    /// <summary>
    /// 1 selects win-panel behavior throughout: Instance, tutorial overlay, button pop-out, win
    /// animation and the deferred exit or restart; any other value takes the lose branches.
    /// </summary>
    public int PanelID;
    /// <summary>
    /// Holds the reward Text fields that SetAwardDetail writes and RollingCoinText reads back as a
    /// number.
    /// </summary>
    [SerializeField]
    private AwardDetail detail;

    [Space(30)]
    public AudioClip openSound;
    public Transform objStars;

    #region 页面静态UI元素

    #region 页面按钮
    private Button addHpBtn;
    private Button addDiamondBtn;
    private Button addCoinBtn;
    #endregion

    #region 资源UI
    private Transform Hp;
    private Text staminaTextTop;
    private Transform top_Diamond;
    private Text top_DiamondText;
    private Transform top_Coin;
    private Text top_CoinText;
    #endregion

    /// <summary>
    /// FlyingADCoin uses index 1 as the flight target, so this array needs at least two entries.
    /// </summary>
    public Transform[] TopAssetBar;

    public GameObject buyHpPanel;
    public GameObject bgPanel;

    public GameObject staminaPrefab;
    public Transform staminaPrefabMoveToNext;
    public Transform staminaPrefabMoveToReplay;


    public Text ReplayNeed;
    public Text NextNeed;

    #endregion

    private int staminaNeed;
    private bool hasClickedPlayGameButton = false;
    [Header("体力到位特效")]
    public SkeletonGraphic effectNext;
    public SkeletonGraphic effectReplay;

    /// <summary>
    /// Redraws the three top-bar counts at once from the user profile, clamped to 0..999999, so a
    /// negative balance shows 0 and 1234567 shows 999999.
    /// </summary>
    public void BackRoundRefreshAsset()
    {
        staminaTextTop.text = Mathf.Clamp(GameContext.Instance.GetUserProfiles().stamina, 0, 999999).ToString();
        top_DiamondText.text = Mathf.Clamp(GameContext.Instance.GetUserProfiles().diamond, 0, 999999).ToString();
        top_CoinText.text = Mathf.Clamp(GameContext.Instance.GetUserProfiles().gold, 0, 999999).ToString();
    }

    private void SetTopBarAssetValue()
    {
        staminaTextTop.text = Mathf.Clamp(GameContext.Instance.GetUserProfiles().stamina, 0, 999999).ToString();
        top_DiamondText.text = Mathf.Clamp(GameContext.Instance.GetUserProfiles().diamond, 0, 999999).ToString();
        top_CoinText.text = Mathf.Clamp(GameContext.Instance.GetUserProfiles().gold, 0, 999999).ToString();
    }

    /// <summary>
    /// Every lookup below uses exact child names; renaming "Hp", "diamond", "coin" or their
    /// children makes these lines throw. The texts are written here with the same clamp as
    /// SetTopBarAssetValue.
    /// </summary>
    private void Awake()
    {
        if (PanelID == 1) Instance = this;

        Hp = transform.Find("Hp");
        top_Diamond = transform.Find("diamond");
        top_Coin = transform.Find("coin");

        staminaTextTop = Hp.Find("staminaText").GetComponent<Text>();
        staminaTextTop.text = Mathf.Clamp(GameContext.Instance.GetUserProfiles().stamina, 0, 999999).ToString();
        top_DiamondText = top_Diamond.Find("diamondText").GetComponent<Text>();
        top_DiamondText.text = Mathf.Clamp(GameContext.Instance.GetUserProfiles().diamond, 0, 999999).ToString();
        top_CoinText = top_Coin.Find("coinText").GetComponent<Text>();
        top_CoinText.text = Mathf.Clamp(GameContext.Instance.GetUserProfiles().gold, 0, 999999).ToString();

        addHpBtn = Hp.Find("Button").GetComponent<Button>();

        // Opens the buy-stamina panel in this scene rather than leaving the level.
        addHpBtn.onClick.AddListener(delegate ()
        {
            AudioManager.Instance.Play(SoundEffectDefine.UI_COMMON_CLICK);
            FenreVik.AreAnalyticsUnityClient.AresDesignEvent("ClicktSrengthStatusBar");

            OpenBuyHpPanel();
        });

        addCoinBtn = top_Coin.Find("addcoinButton").GetComponent<Button>();
        // Leaves for scene build index 1 and sets static flags for the next scene; LoadScene
        // finishes on a later frame, so flags set after the call are still in place when that
        // scene starts.
        addCoinBtn.onClick.AddListener(delegate ()
        {
            AudioManager.Instance.Play(SoundEffectDefine.UI_COMMON_CLICK);

            FenreVik.AreAnalyticsUnityClient.AresDesignEvent("ClickGoldBar");
            SceneManager.LoadScene(1);

            Back2Shop.gotoCoinShop = true;
            GameContext.enterGame = false;
        });

        addDiamondBtn = top_Diamond.Find("adddiamondButton").GetComponent<Button>();
        addDiamondBtn.onClick.AddListener(delegate ()
        {
            AudioManager.Instance.Play(SoundEffectDefine.UI_COMMON_CLICK);

            FenreVik.AreAnalyticsUnityClient.AresDesignEvent("ClickDiamondBar");
            SceneManager.LoadScene(1);

            Back2Shop.gotoDiamondShop = true;
            GameContext.enterGame = false;
        });
    }

    /// <summary>
    /// Sends five copies of ADCoin from its own position to TopAssetBar[1], 0.5 seconds each, with
    /// sound id 21; single-image mode keeps every child of the copies visible.
    /// </summary>
    internal void FlyingADCoin()
    {
        MoreFlyingGameobject(ADCoin, ADCoin.transform.position, 5, TopAssetBar[1].position, 0.5f, 21, true);
    }

    /// <summary>
    /// In the prime tutorial on the win panel, restores the overlay color that Start stored before
    /// making it clear, then shows the thumb hint.
    /// </summary>
    internal void WinPanelOutSomeObjects()
    {

        if (TutorialManager.Instance.IsPrimeTutorial && PanelID == 1)
        {

            TutorialBlack.GetComponent<Image>().color = blackPanelColor;
            ActiveThumb();

            MCSingleton.Singleton<EscapeKeyCtr>.Instance.AddDirections(() =>

            {
                Exit();
            });
        }

        if (PanelID == 1)
        {
            PopOutButtons();
        }
        // Set for both panel kinds, after the buttons are shown.
        MCSingleton.Singleton<GameStateViewer>.Instance.gameState = GameState.WaitingBack2MainMenu;
    }

    private void ActiveThumb()
    {
        thumb.SetActive(true);
    }

    #region 购买体力

    /// <summary>
    /// Shows the panel with its background and initializes any ad buttons inside it, including
    /// inactive ones.
    /// </summary>
    private void OpenBuyHpPanel()
    {
        buyHpPanel.SetActive(true);
        bgPanel.SetActive(true);
        InitADButton(buyHpPanel);
    }

    #endregion

    /// <summary>
    /// Start runs after Awake, so the top-bar lookups already exist when the panel hides itself
    /// here; it stays hidden until OpenWinUI or OpenLose activates it.
    /// </summary>
    private void Start()
    {
        this.gameObject.SetActive(false);

        if (PanelID == 1)
        {
            // Kept hidden until PopOutButtons shows them.
            replayBtn.SetActive(false);
            confirmBtn.SetActive(false);

            // The overlay stays active but transparent during the tutorial, so it is in place once
            // WinPanelOutSomeObjects puts the stored color back.
            if (TutorialManager.Instance.IsPrimeTutorial)
            {

                TutorialBlack.SetActive(true);
                blackPanelColor = TutorialBlack.GetComponent<Image>().color;

                TutorialBlack.GetComponent<Image>().color = Color.clear;
            }
            else
            {
                TutorialBlack.SetActive(false);
            }
        }

        LevelData selectedLevelData = GameContext.Instance.GetSelectedLevelData();

        // Either cost label may be absent on a given panel; both show the same level stamina cost.
        if (ReplayNeed != null)
        {
            ReplayNeed.text = selectedLevelData.stamina.ToString();
        }

        if (NextNeed != null)
        {
            NextNeed.text = selectedLevelData.stamina.ToString();
        }

        staminaNeed = selectedLevelData.stamina;
    }

    public GameObject TutorialBlack;
    public GameObject thumb;
    private Color blackPanelColor;

    /// <summary>
    /// One-shot continuation set by Exit or OnRestartClick; RefreshTopAssetBar invokes it when the
    /// diamond tween completes, then clears it.
    /// </summary>
    private UnityEngine.Events.UnityAction AllFlyingAssetFinished = null;
    public GameObject ADCoin;
    /// <summary>
    /// Blocks game input and hides the pause button image; BeforeFightingUI is not null-checked, so
    /// one must exist in the scene.
    /// </summary>
    public void Open(LevelResult result)
    {
        TestGameManager.instance.SetInteractable(false);
        BattlePauseButton battlePauseBtn = FindObjectOfType<BattlePauseButton>();
        if (battlePauseBtn != null)
        {
            battlePauseBtn.GetComponent<Image>().enabled = false;
        }

        var beforeFightingUI = FindObjectOfType<BeforeFightingUI>();

        beforeFightingUI.ShowGameEnd(null);

        // GetInt returns 0 for a missing key, so the first ever finish takes this branch, sets the
        // key to 1 and advances the tutorial. It plays the win animation whatever PanelID is.
        if (PlayerPrefs.GetInt("Tutorial1") == 0)
        {
            PlayerPrefs.SetInt("Tutorial1", 1);
            TutorialManager.Instance.TutorialClass.EnterNextTutorial(new TutorialClass2_MainScene(TutorialManager.Instance), 1);
            PlayWinAnimation(result);
            return;
        }
        // A value of 1 is consumed once by switching it to -1, so this tutorial step cannot
        // repeat.
        if (PlayerPrefs.GetInt("TutorialClass3") == 1)
        {
            PlayerPrefs.SetInt("TutorialClass3", -1);
            TutorialManager.Instance.TutorialClass.EnterNextTutorial(new TutorialClass4_MainScene(TutorialManager.Instance), 3);
            PlayWinAnimation(result);
            return;
        }                                                                              

        if (PanelID == 1)
        {
            PlayWinAnimation(result);
        }
        else
        {
            // Lose path: the sequence waits two seconds, then spawns the resurrection prefab.
            Sequence s1 = DOTween.Sequence();
            s1.AppendInterval(2).AppendCallback(() =>
            {
                OpenResurrection();
                return;
            });
        }
    }

    /// <summary>
    /// Loads the "Resurrection" prefab from Resources under the object named ResurrectLocation and
    /// lets the escape key close it.
    /// </summary>
    public void OpenResurrection()
    {
        var resurrect = Instantiate(Resources.Load("Resurrection"), GameObject.Find("ResurrectLocation").transform) as GameObject;

        MCSingleton.Singleton<EscapeKeyCtr>.Instance.AddDirections(() =>
        {
            resurrect.GetComponent<ResurrectGameObjCtr>().EscapeKeyClose();
        });
    }

    private WinSpineAnimation winSpineAnimation;
    /// <summary>
    /// Marks the last game as won, then runs a timeline: wait 2 s, activate the WinSpineAnimation
    /// found in the scene, wait 2 s, hide it and open the win UI, so the panel appears about four
    /// seconds after Open.
    /// </summary>
    private void PlayWinAnimation(LevelResult result)
    {
        GameContext.WinGameOnTheLastOne = true;
        bool flagspell1 = GameContext.Instance.CheckUnlockCondition(CharID.HUO_YAN);
        bool flagspell2 = GameContext.Instance.CheckUnlockCondition(CharID.LEI_DIAN);

            Sequence s = DOTween.Sequence();
            s.AppendInterval(2)
            .AppendCallback(() =>
            {
                winSpineAnimation = GameObject.FindObjectOfType<WinSpineAnimation>();
                winSpineAnimation.SetActive(true);
            })
            .AppendInterval(2)
            .AppendCallback(() =>
            {
                winSpineAnimation.SetActive(false);
                OpenWinUI(result);
            });
    }

    /// <summary>
    /// Activates the panel, refreshes the top bar and reports the finished level index before any
    /// reward is applied.
    /// </summary>
    private void OpenWinUI(LevelResult result)
    {
        this.gameObject.SetActive(true);

        SetTopBarAssetValue();

        FenreVik.AreAnalyticsUnityClient.FinishLevel(GameContext.Instance.GetUserProfiles().curGameLevelIndex.ToString());

        InitADButton(this.gameObject);

        // Refunds the level's stamina cost after a win unless stamina is infinite; for example a
        // cost of 5 with 10 left gives 15, then saves.
        if (!IsInfiniteStamina)
        {
            BackStaminaToPlayer(GetCurrentLevelNeededStamina);
        }

        // All stars start hidden; SetScore or the star animation turns the earned ones back on.
        for (int i = 0; i < objStars.transform.childCount; i++)
        {
            objStars.GetChild(i).gameObject.SetActive(false);
        }


        // Requires a DOTweenAnimation on this same object.
        GetComponent<DOTweenAnimation>().DOPlay();


        int starCount;
        bool[] starScore = result.GetStar(out starCount);

        if (result.IsWin)
        {
            SetAwardDetail(result.GetFinalReward().diamondReward, result.GetFinalReward().goldReward, result.GetFinalReward().bookPageReward, result.GetFinalReward().dmgStone, result.GetFinalReward().hpStone, result.GetFinalReward().effectStone)
                .SetScore(starCount, result);

            AchievementReward tempAward = result.GetFinalReward();
            // Kept so ADRewardFullStar can grant only the difference up to the three-star reward.
            lastAward = tempAward;
            UpdateUserProfiles(tempAward);
        }

        // Starts on wins and losses alike, using the star flags from GetStar.
        StartCoroutine(PlayAnimation(starScore));

        // Saves the "Level10" flag only when the current level index exactly equals the spell
        // unlock level.
        if (GameContext.Instance.GetUserProfiles().curGameLevelIndex == GameContext.Instance.UnlockSpellLevel)
        {
            PlayerPrefs.SetString("Level10", "Passed");
        }
    }

    private void InitADButton(GameObject gameObject)
    {
        // The true argument includes inactive children, so hidden ad buttons are also initialized.
        ADButton[] ADbtn = gameObject.transform.GetComponentsInChildren<ADButton>(true);
        foreach (var item in ADbtn)
        {
            item.InitADBtn();
        }
    }

    /// <summary>
    /// Returns this so callers can chain. Registers escape to Exit, then plays the opening sound.
    /// </summary>
    internal WinLosePaneCallBack OpenLose()
    {
        GameContext.WinGameOnTheLastOne = false;
        FenreVik.AreAnalyticsUnityClient.FailLevel(GameContext.Instance.GetUserProfiles().curGameLevelIndex.ToString());

        this.gameObject.SetActive(true);

        MCSingleton.Singleton<EscapeKeyCtr>.Instance.AddDirections(() =>
        {
            Exit();
        });

        SetTopBarAssetValue();

        SoundManager.instance.PlayAt(Vector3.zero, openSound, true);
        // Mutes the camera music for three seconds while openSound plays; the tween on the local
        // int t serves only as a timer, and its completion restores the volume captured here.
        var music = (Camera.main).GetComponent<AudioSource>();
        var musicVolume = music.volume;
        music.volume = 0;
        int t = 0;
        DOTween.To(() => t, x => t = x, 1, 3f).OnComplete(() =>
        {
            music.volume = musicVolume;
        });
        MCSingleton.Singleton<GameStateViewer>.Instance.gameState = GameState.WaitingBack2MainMenu;
        return this;
    }

    /// <summary>
    /// Same mute-and-restore pattern as OpenLose, but the music stays silent for 7.4 seconds.
    /// </summary>
    internal void PlaySongOfWin()
    {
        var music = (Camera.main).GetComponent<AudioSource>();
        var musicVolume = music.volume;
        music.volume = 0;
        int t = 0;
        DOTween.To(() => t, x => t = x, 1, 7.4f).OnComplete(() =>
        {
            music.volume = musicVolume;
        });
        SoundManager.instance.PlayAt(Vector3.zero, openSound, true);
    }

    IEnumerator PlayAnimation(bool[] starScore)
    {
        // Delays the star spine by 1.1 seconds after the panel opens.
        yield return new WaitForSeconds(1.1f);
        GetComponentInChildren<GameWinStarSpineCtr>().PlayStarAnimation(starScore);

    }

    public GameObject[] contentElements;
    public GameObject replayBtn;
    public GameObject confirmBtn;

    #region 回合结束选择切换页面
    /// <summary>
    /// The click sound plays before the guard, so repeated clicks still make a sound but do nothing
    /// else.
    /// </summary>
    public void Exit()
    {
        AudioManager.Instance.Play(SoundEffectDefine.UI_COMMON_CLICK);

        if (hasClickExit) return;

        if (PanelID == 1)
        {
            for (int i = 0; i < contentElements.Length; i++)
            {
                if (contentElements[i].gameObject == null)
                {
                    continue;
                }
                GameObject obj = contentElements[i];
                Vector3 originPos = contentElements[i].transform.position;

                if (i <= 1)
                {
                    if (obj.activeInHierarchy)
                    {
                    }
                }

                if (i > 1)
                {
                    if (obj.activeInHierarchy)
                    {
                    }
                }
            }
            // On the win panel the exit waits for the top-bar count-up: ExitGame runs when the
            // 0.8-second diamond tween completes, about 0.8 s after this call.
            RefreshTopAssetBar();


            AllFlyingAssetFinished = () =>
            {
                ExitGame();
            };
        }
        else
        {
            // Other panels leave at once.
            ExitGame();
        }

        // Set at the end on both paths, blocking further Exit and restart clicks.
        HasExitCurrentGame(true);
    }

    bool hasClickExit = false;
    private bool hasCalledBuyHp;
    private AchievementReward lastAward;
    [ContextMenuItem("看广告得金币", "FlyingADCoin")]
    public string watchADGetCoin;

    /// <summary>
    /// RestartGame clears this guard when stamina runs short, so the player can try again after
    /// buying.
    /// </summary>
    private void HasExitCurrentGame(bool exit)
    {
        hasClickExit = exit;
    }

    private void ExitGame()
    {
        FenreVik.AreAnalyticsUnityClient.AresDesignEvent("ClickNextgamelevel");
        if (GameContext.Instance.admgr.IsInterstitialAdAvailable()&&TestGameManager.instance.isLose)
        {
        }
        // Loads the scene by name, so it must be listed in the build settings.
        SceneManager.LoadScene("xh5_BackFromGameLoading");
    }

    /// <summary>
    /// Mirrors Exit with RestartGame as the continuation; the same hasClickExit guard covers both
    /// buttons.
    /// </summary>
    public void OnRestartClick()
    {
        AudioManager.Instance.Play(SoundEffectDefine.UI_COMMON_CLICK);

        if (hasClickExit) return;

        if (PanelID == 1)
        {
            FenreVik.AreAnalyticsUnityClient.AresDesignEvent("ClickWinRestart");
            for (int i = 0; i < contentElements.Length; i++)
            {
                if (contentElements[i].gameObject == null)
                {
                    continue;
                }
                GameObject obj = contentElements[i];
                Vector3 originPos = contentElements[i].transform.position;

                if (i <= 1)
                {
                    if (obj.activeInHierarchy)
                    {
                    }
                }

                if (i > 1)
                {
                    if (obj.activeInHierarchy)
                    {
                    }
                }
            }
            // RestartGame runs only after the diamond count-up completes.
            RefreshTopAssetBar();

            AllFlyingAssetFinished = () =>
            {
                RestartGame();
            };
        }
        else
        {
            FenreVik.AreAnalyticsUnityClient.AresDesignEvent("ClickLoseRetart");

            // The guard is set before RestartGame so RestartGame can reset it on failure. If
            // stamina runs short it becomes false and the check below returns, leaving the button
            // usable; on success it stays true.
            HasExitCurrentGame(true);

            RestartGame();
            if (!hasClickExit) return;
        }

        HasExitCurrentGame(true);
    }
    #endregion

    #region 重试游戏
    /// <summary>
    /// Both branches fly a stamina icon from StaminaPosition to the replay target in 0.6 s, play
    /// effectReplay once, wait 0.467 s, restore Time.timeScale to 1, stop TestGameManager's
    /// coroutines and load scene index 3. With infinite stamina nothing is deducted.
    /// </summary>
    private void RestartGame()
    {
        if (IsInfiniteStamina)
        {
            GameObject _effect = Instantiate(staminaPrefab, GameObject.Find("restartFlyHpPos").transform);
            _effect.transform.position = GameObject.Find("StaminaPosition").transform.position;
            _effect.transform.DOMove(staminaPrefabMoveToReplay.position, 0.6f, false)
                .OnComplete(() =>
                {
                    effectReplay.freeze = false;
                    effectReplay.AnimationState.SetAnimation(0, "animation", false);

                    //重开关卡

                    float time = 0;
                    DOTween.To(() => time, x => time = x, 1f, 0.467f).OnComplete(() =>
                    {
                        Time.timeScale = 1f;
                        TestGameManager.instance.StopAllCoroutines();
                        SceneManager.LoadScene(3);
                    });
                });
        }
        else
        {
            // Deducts 2 stamina; on failure it opens the buy panel and releases the guard instead
            // of restarting.
            if (!GameContext.Instance.DeductStamina(2))
            {
                Debug.Log("Not Stamina To Play Game...");
                OpenBuyHpPanel();
                HasExitCurrentGame(false);
                return;
            }

            // Written unclamped, unlike the other top-bar writes.
            staminaTextTop.text = GameContext.Instance.GetUserProfiles().Stamina.ToString();

            GameObject _effect = Instantiate(staminaPrefab, GameObject.Find("restartFlyHpPos").transform);
            _effect.transform.position = GameObject.Find("StaminaPosition").transform.position;
            _effect.transform.DOMove(staminaPrefabMoveToReplay.position, 0.6f, false)
                .OnComplete(() =>
                {
                    effectReplay.freeze = false;
                    effectReplay.AnimationState.SetAnimation(0, "animation", false);

                    float time = 0;
                    DOTween.To(() => time, x => time = x, 1f, 0.467f).OnComplete(() =>
                    {
                        Time.timeScale = 1f;
                        TestGameManager.instance.StopAllCoroutines();
                        SceneManager.LoadScene(3);
                    });
                });
        }

    }
    #endregion

    void SetStoneSprite(int id)
    {
    }



    #region 结算面板文字UI显示
    /// <summary>
    /// Rolls the diamond, coin and stone counts and prefixes the book count with "+".
    /// contentElements slots map as 0 diamond, 1 coin, 2 book, 3 green, 4 yellow, 5 purple, so at
    /// least six are needed. Returns this for chaining SetScore.
    /// </summary>
    WinLosePaneCallBack SetAwardDetail(int diamond, int coin, int book, int greenStone, int yellowStone, int purpleStone)
    {
        GameUITool.RollingNumber(detail.diamond, diamond);
        GameUITool.RollingNumber(detail.coin, coin);
        detail.book.text = "+" + book.ToString();
        GameUITool.RollingNumber(detail.greenStone, greenStone);
        GameUITool.RollingNumber(detail.yellowStone, yellowStone);
        GameUITool.RollingNumber(detail.purpleStone, purpleStone);

        ControlContentElements(diamond, 0);
        ControlContentElements(coin, 1);
        ControlContentElements(book, 2);
        ControlContentElements(greenStone, 3);
        ControlContentElements(yellowStone, 4);
        ControlContentElements(purpleStone, 5);
        return this;
    }

    /// <summary>
    /// Only an exact zero hides a slot; a negative amount such as -3 still shows it.
    /// </summary>
    void ControlContentElements(int v, int index)
    {
        if (v == 0)
        {
            contentElements[index].gameObject.SetActive(false);
        }
        else
        {
            contentElements[index].gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Passes the star flags to every EnterGameTip, then activates the first star children of
    /// objStars; star must not exceed their count.
    /// </summary>
    void SetScore(int star, LevelResult result)
    {
        EnterGameTip[] tips = GetComponentsInChildren<EnterGameTip>();

        int temp;
        bool[] starScore = result.GetStar(out temp);

        foreach (var item in tips)
        {
            item.SetBg_Spot_Star( item.orderID, starScore);
        }

        for (int i = 0; i < star; i++)
        {
            objStars.transform.GetChild(i).gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Gives 3 for a win with enough kills and no damage, 2 for a win with enough kills, 1 for any
    /// other win and 0 for a loss; a damaged win with enough kills scores 2.
    /// </summary>
    int GetScore(LevelResult result)
    {
        int score = 0;
        if (result.IsWin && result.IsKillEnough(out int info1) && result.IsNoDamaged())
        {
            score = 3;
        }
        else
            if (result.IsWin && result.IsKillEnough(out int info))
        {
            score = 2;
        }
        else
            if (result.IsWin)
        {
            score = 1;
        }
        return score;
    }

    #endregion

    #region 购买体力界面显示隐藏
    /// <summary>
    /// Hides only the background; buyHpPanel itself stays active.
    /// </summary>
    public void CloseBgPanel()
    {
        bgPanel.SetActive(false);
    }
    #endregion


    /// <summary>
    /// Stamina is set at once; diamonds and coins count up over 0.8 s from the numbers on display.
    /// int.Parse works because these texts only ever hold numbers written by this class.
    /// </summary>
    internal void RefreshTopAssetBar()
    {
        staminaTextTop.text = GameContext.Instance.GetUserProfiles().stamina.ToString();

        var curDiamond = int.Parse(top_DiamondText.text);
        DOTween.To(() => curDiamond, x => curDiamond = x, GameContext.Instance.GetUserProfiles().diamond, 0.8f).OnUpdate(() =>
        {
            top_DiamondText.text = Mathf.Clamp(curDiamond, 0, 999999).ToString();
        }).OnComplete(() =>
        {
            top_DiamondText.text = Mathf.Clamp(GameContext.Instance.GetUserProfiles().diamond, 0, 999999).ToString();

            // Fires the pending exit or restart once and clears it, so a later refresh does not
            // run it again.
            if (AllFlyingAssetFinished != null)
            {
                AllFlyingAssetFinished();
                AllFlyingAssetFinished = null;
            }
        });

        var curCoin = int.Parse(top_CoinText.text);
        DOTween.To(() => curCoin, x => curCoin = x, GameContext.Instance.GetUserProfiles().gold, 0.8f).OnUpdate(() =>
        {
            top_CoinText.text = Mathf.Clamp(curCoin, 0, 999999).ToString();
        }).OnComplete(() =>
        {
            top_CoinText.text = Mathf.Clamp(GameContext.Instance.GetUserProfiles().gold, 0, 999999).ToString();
        });
    }

    /// <summary>
    /// Adds to the profile's Stamina and saves at once, so the refund persists even if the scene
    /// changes.
    /// </summary>
    void BackStaminaToPlayer(int stamina)
    {
        GameContext.Instance.GetUserProfiles().Stamina += stamina;
        GameContext.Instance.SaveAll();

        staminaTextTop.text = GameContext.Instance.GetUserProfiles().Stamina.ToString();
    }

    /// <summary>
    /// Read fresh on each access from the selected level.
    /// </summary>
    int GetCurrentLevelNeededStamina
    {
        get
        {
            return GameContext.Instance.GetSelectedLevelData().stamina;
        }
    }

    /// <summary>
    /// Only an exact value of 1 counts as infinite.
    /// </summary>
    public bool IsInfiniteStamina
    {
        get
        {
            return GameContext.Instance.GetUserProfiles().isInfinitePower == 1 ? true : false;
        }
    }           

    /// <summary>
    /// Shows the replay and confirm buttons hidden in Start and makes escape act like Exit.
    /// </summary>
    public void PopOutButtons()
    {
        MCSingleton.Singleton<EscapeKeyCtr>.Instance.AddDirections(() =>
        {
            Exit();
        });
        replayBtn.SetActive(true);
        confirmBtn.SetActive(true);
    }

    public void PopOutObjects()
    {
        // GetComponentInChildren checks this object first, so a DOTweenAnimation here is the one
        // played.
        DOTweenAnimation anima = GetComponentInChildren<DOTweenAnimation>();
        if (anima)
        {
            anima.DOPlay();
        }
    }
    /// <summary>
    /// Win panel only: replays the three-star animation, saves three stars and shows the three-star
    /// reward, but grants only the difference from lastAward. For example, 50 gold earned and 80
    /// for three stars grants 30 more, 80 in total.
    /// </summary>
    public void ADRewardFullStar()
    {
        if (PanelID == 1)
        {
            Replay3StarAnima();

            RefreshTo3Star();

            AchievementReward reward = TestGameManager.instance.currentLevelResult.GetReward(3);
            SetAwardDetail(reward.diamondReward, reward.goldReward, reward.bookPageReward, reward.dmgStone, reward.hpStone, reward.effectStone);

            AchievementReward extraReward = new AchievementReward();
            extraReward.diamondReward = reward.diamondReward - lastAward.diamondReward;
            extraReward.goldReward = reward.goldReward - lastAward.goldReward;
            extraReward.bookPageReward = reward.bookPageReward - lastAward.bookPageReward;
            extraReward.dmgStone = reward.dmgStone - lastAward.dmgStone;
            extraReward.hpStone = reward.hpStone - lastAward.hpStone;
            extraReward.effectStone = reward.effectStone - lastAward.effectStone;
            UpdateUserProfiles(extraReward);
        }
    }

    /// <summary>
    /// Saves three stars for the level, then sets all three flags on every tip and activates every
    /// star child.
    /// </summary>
    void RefreshTo3Star()
    {
        GameContext.Instance.SetLevelResult3Stars();

        GameUITool.Log("刷新过关明细");

        EnterGameTip[] tips = GetComponentsInChildren<EnterGameTip>();

        bool[] flag = new bool[3];
        flag[0] = true;
        flag[1] = true;
        flag[2] = true;

        foreach (var item in tips)
        {
                item.SetBg_Spot_Star(item.orderID, flag);
        }

        for (int i = 0; i < objStars.transform.childCount; i++)
        {
            objStars.transform.GetChild(i).gameObject.SetActive(true);
        }

    }

    private void Replay3StarAnima()
    {
        GameWinStarSpineCtr starAnima = GetComponentInChildren<GameWinStarSpineCtr>();
        starAnima.Play3Star();
    }

    private void Update()
    {
        // Each R key press sends another batch of five coins.
        if (Input.GetKeyDown(KeyCode.R))
        {
            FlyingADCoin();
        }
    }

    /// <summary>
    /// Clones num copies under the object named "Canvas" and sets each as last sibling so it draws
    /// on top. Without isSingleImage it hides the first child of the first child, which needs that
    /// hierarchy.
    /// </summary>
    void MoreFlyingGameobject(GameObject obj, Vector3 startPos, int num, Vector3 target, float time, int assetType = 21, bool isSingleImage = false)
    {

        Queue<GameObject> flying = new Queue<GameObject>();
        if (isSingleImage == false)
        {
            for (int i = 0; i < num; i++)
            {
                GameObject _flyObject = Instantiate(obj, GameObject.Find("Canvas").transform);
                _flyObject.transform.SetAsLastSibling();
                _flyObject.transform.GetChild(0).GetChild(0).gameObject.SetActive(false);

                _flyObject.transform.position = startPos;
                _flyObject.gameObject.SetActive(true);

                flying.Enqueue(_flyObject);
            }
        }
        else
        {
            for (int i = 0; i < num; i++)
            {
                GameObject _flyObject = Instantiate(obj, GameObject.Find("Canvas").transform);
                _flyObject.transform.SetAsLastSibling();

                _flyObject.transform.position = startPos;
                _flyObject.gameObject.SetActive(true);

                flying.Enqueue(_flyObject);
            }
        }

        // Launch spacing is 0.3 s, which FlyOneByOne divides by five.
        StartCoroutine(FlyOneByOne(flying, 0.3f, target, time, assetType));
    }

    //移动移除
    System.Collections.IEnumerator FlyOneByOne(Queue<GameObject> flying, float intervalTime, Vector3 target, float time, int assetType)
    {
        // Each clone moves to the target in time seconds, then plays sound assetType and destroys
        // itself. Launches are intervalTime/5 apart: with 0.3, five coins start at 0 to 0.24 s and
        // the last lands at 0.74 s with a 0.5 s flight.
        while (flying.Count > 0)
        {
            Sequence move_scale = DOTween.Sequence();

            GameObject flyObject = flying.Dequeue();
            move_scale.Append(flyObject.transform.DOMove(target, time)).OnComplete(() =>
            {
                AudioManager.Instance.Play(assetType);
                Destroy(flyObject);
            });
            yield return new WaitForSeconds(intervalTime / 5);
        }
    }

    /// <summary>
    /// Hands the reward to GameContext; ADRewardFullStar passes only a difference so it is not
    /// counted twice.
    /// </summary>
    public void UpdateUserProfiles(AchievementReward reward)
    {
        GameContext.Instance.WithdrawReward(reward);

    }

    /// <summary>
    /// Rolls the coin text from its displayed value; for example 120 shown plus 30 rolls to 150.
    /// </summary>
    public void RollingCoinText(int coin)
    {
        int shownCoin = int.Parse(detail.coin.text);
        int nextShowText = shownCoin + coin;
        GameUITool.RollingNumber(detail.coin, nextShowText);
    }

    private void OnDestroy()
    {
        // Stops the flights and the star delay, then kills tweens on every child component,
        // inactive ones included, completing them first.
        StopAllCoroutines();
        foreach (Component part in GetComponentsInChildren<Component>(true))
        {
            part.DOKill(true);
        }
    }
}
