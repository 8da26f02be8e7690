/*
 * Runs the stamina panel: it shows stamina as x/10, sells stamina for diamonds a limited number of
 * times, and flies reward icons to the top stamina counter. The remaining buy count lives in
 * PlayerPrefs and is loaded in Awake. Every purchase lowers it and writes it back. A buy click
 * goes through Check, which opens the confirm panel. Confirming calls Deducting and then animates
 * the gained stamina. A repeating check every second refreshes the display and, in the battle
 * scene, replaces the listener on the greyed buy button with one that names the reason a purchase
 * is blocked.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class BuyHpPanelCtr : ITextFormatter
{
    /// <summary>
    /// Confirm dialog: the panel, its confirm button and the prefab that flies to the counter.
    /// </summary>
    [System.Serializable]
    public struct GetStaminaPanel
    {
        public GameObject panel;
        public Button button;
        public GameObject datili;
    }

    public GameObject diamondNotEnough;
    public GetStaminaPanel getStamina;
    public static BuyHpPanelCtr Instance;
    public Button BuyBtn;
    public Button GrayBuyBtn;
    public GameObject ADGetStamina;

    [System.Serializable]
    public struct Fill
    {
        public Text text;
        public Image image;
    };
    public Fill staminaFill;
    public GameObject infinite;
    /// <summary>
    /// Purchases left. It starts from PlayerPrefs, or from GameContext.buyStaminaMaxTimes when
    /// nothing is saved.
    /// </summary>
    int currentLimitTimes;
    public Text buyTimes;

    [Space(25)]
    [Header("稍后恢复体力")]
    public GameObject RecoverStaminaTip;
    public GameObject StaminaFull;

    StaticTextLanguageSelector m_staticTextLanguageSelector;

    internal void SetLanguageSelector(StaticTextLanguageSelector staticTextLanguageSelector)
    {
        this.m_staticTextLanguageSelector = staticTextLanguageSelector;
    }

    /// <summary>
    /// True only when the profile's isInfinitePower equals 1.
    /// </summary>
    private bool IsInfinite
    {
        get { return GameContext.Instance.GetUserProfiles().isInfinitePower == 1 ? true : false; }
    }
    /// <summary>
    /// Full means 10 or more. The same 10 is the divisor of the fill bar and the "/10" label.
    /// </summary>
    private bool IsFullStamina
    {
        get { return GameContext.Instance.GetUserProfiles().Stamina >= 10 ? true : false; }
    }

    public Transform topStaminaPos;
    public GameObject AdStamina;
    private void Awake()
    {
        Instance = this;
        // This read happens before Start, so the first button layout already uses the saved count.
        currentLimitTimes = PlayerPrefs.GetInt(GameContext.MAX_BUY_STAMINA_TIMES, GameContext.Instance.buyStaminaMaxTimes);
        BuyBtn.onClick.AddListener(() =>
        {
            FenreVik.AreAnalyticsUnityClient.AresDesignEvent("ClicktPurchaseSrength");
            // Costs 20 diamonds for 10 stamina. Check only decides whether to open the confirm
            // panel. Deducting charges later, when the panel's button is pressed.
            Check(20,ref GameContext.Instance.GetUserProfiles().stamina, ref currentLimitTimes, ref GameContext.Instance.GetUserProfiles().diamond, 10);

        });
        // Picks tip 6 when no purchases remain and tip 5 otherwise. In the battle scene,
        // CheckDayChangeContinously can replace this listener.
        GrayBuyBtn.onClick.AddListener(() =>
        {
            bool useTimes = false;
            if (currentLimitTimes <= 0)
            {
                useTimes = true;
            }
            AudioManager.Instance.Play(SoundEffectDefine.UI_COMMON_CLICK_INVALID);
            int tipNumber = useTimes ? 6 : 5;
            var temp = GamePopOutTips.Instance.CreateTip(tipNumber);
            temp.gameObject.transform.SetParent(this.gameObject.transform);
        });

        // Confirms the purchase by closing the panel and spawning the fly icon under the object
        // named "Canvas". The icon's first child is destroyed so only its image moves.
        getStamina.button.onClick.AddListener(() =>
        {
            getStamina.panel.SetActive(false);
            Debug.Log("Get stamia success");
            FenreVik.AreAnalyticsUnityClient.AresDesignEvent("PurchaseStrengthFinish");
            var temp = Instantiate(getStamina.datili, GameObject.Find("Canvas").transform);
            Destroy(temp.transform.GetChild(0).gameObject);
            temp.transform.SetAsLastSibling();
            // The charge is applied before the flight, so the profile and PlayerPrefs are already
            // updated if the flight never completes.
            Deducting(20, ref GameContext.Instance.GetUserProfiles().stamina, ref currentLimitTimes, ref GameContext.Instance.GetUserProfiles().diamond, 10);
            RefreshBuyBtn();
            // When the icon arrives, it plays sound 10, destroys the icon and refreshes the
            // remaining-times text and the main UI user info.
            GameUITool.FlyToTarget(temp.transform, topStaminaPos, () =>
            {
                AudioManager.Instance.Play(10);
                Destroy(temp);
                RefreshRemaneTimes();
                if (GameUIController.Instance != null)
                {
                    GameUIController.Instance.RefreshUserInfo();
                }
            });

        });
        // Starts after 1 s and repeats every second.
        InvokeRepeating("CheckDayChangeContinously", 1, 1);

    }

    /// <summary>
    /// Example: stamina 7 gives a fill of 0.7 and "7/10", with the recover tip shown. At 10 or
    /// above, or with infinite stamina, the "full" marker replaces the tip.
    /// </summary>
    private void Start()
    {
        
        staminaFill.image.fillAmount = GameContext.Instance.GetUserProfiles().Stamina / 10f;
        staminaFill.text.text = GameContext.Instance.GetUserProfiles().Stamina.ToString() + "/10";

        if (staminaFill.image.fillAmount >= 1 || IsInfinite)
        {
            RecoverStaminaTip.SetActive(false);
            StaminaFull.SetActive(true);
        }
        else
        {
            RecoverStaminaTip.SetActive(true);
            StaminaFull.SetActive(false);
        }
        // The panel hides itself once laid out, so it stays closed until something opens it.
        this.gameObject.SetActive(false);

        infinite.SetActive(IsInfinite);
        staminaFill.text.gameObject.SetActive(!IsInfinite);
        ADGetStamina.SetActive(!IsInfinite);

        bool stamEnough = staminaFill.image.fillAmount >= 1 ? true : false;
        bool infinity = IsInfinite;
        bool limitTimes = currentLimitTimes <= 0 ? true : false;
        bool IsBuyBtnInitDisplay = false;
               
        // In effect, the live buy button appears only when stamina is under 10, stamina is not
        // infinite and purchases remain. Otherwise the grey button takes its place.
        if(stamEnough || infinity || limitTimes)
        {
            IsBuyBtnInitDisplay = false;
        }
        else if(!stamEnough || !infinity || !limitTimes)
        {
            IsBuyBtnInitDisplay = true;
        }
       
        BuyBtn.gameObject.SetActive(IsBuyBtnInitDisplay);     
        GrayBuyBtn.gameObject.SetActive(!IsBuyBtnInitDisplay);

        // This later call overrides the one above, so the ad option follows only stamina being
        // under 10.
        ADGetStamina.SetActive(!IsFullStamina);

    }

    /// <summary>
    /// The same layout as Start without hiding the panel. The repeating check uses it outside the
    /// battle scene.
    /// </summary>
    private void RefreshGameObjectDisplay()
    {
        staminaFill.image.fillAmount = GameContext.Instance.GetUserProfiles().Stamina / 10f;
        staminaFill.text.text = GameContext.Instance.GetUserProfiles().Stamina.ToString() + "/10";

        if (staminaFill.image.fillAmount >= 1 || IsInfinite)
        {
            RecoverStaminaTip.SetActive(false);
            StaminaFull.SetActive(true);
        }
        else
        {
            RecoverStaminaTip.SetActive(true);
            StaminaFull.SetActive(false);
        }

        infinite.SetActive(IsInfinite);
        staminaFill.text.gameObject.SetActive(!IsInfinite);
        ADGetStamina.SetActive(!IsInfinite);

        bool stamEnough = staminaFill.image.fillAmount >= 1 ? true : false;
        bool infinity = IsInfinite;
        bool limitTimes = currentLimitTimes <= 0 ? true : false;
        bool IsBuyBtnInitDisplay = false;
               

        
        if(stamEnough || infinity || limitTimes)
        {
            IsBuyBtnInitDisplay = false;
        }
        else if(!stamEnough || !infinity || !limitTimes)
        {
            IsBuyBtnInitDisplay = true;
        }
       
        
        BuyBtn.gameObject.SetActive(IsBuyBtnInitDisplay);     
        GrayBuyBtn.gameObject.SetActive(!IsBuyBtnInitDisplay);

        ADGetStamina.SetActive(!IsFullStamina);

    }

    /// <summary>
    /// Adds one more blocking condition to the layout rule: fewer than 5 diamonds also switches to
    /// the grey button. The fill and label are updated too.
    /// </summary>
    private void RefreshBuyBtn()
    {
        staminaFill.image.fillAmount = GameContext.Instance.GetUserProfiles().Stamina / 10f;
        staminaFill.text.text = GameContext.Instance.GetUserProfiles().Stamina.ToString() + "/10";

        bool cost = GameContext.Instance.GetUserProfiles().diamond < 5 ? true : false;  
        bool stamEnough = staminaFill.image.fillAmount >= 1 ? true : false;
        bool infinity = IsInfinite;
        bool limitTimes = currentLimitTimes <= 0 ? true : false;
               
        if(cost || stamEnough || infinity || limitTimes)
        {
            BuyBtn.gameObject.SetActive(false);
            GrayBuyBtn.gameObject.SetActive(true);
        }
        else if(!cost || !stamEnough || !infinity || !limitTimes)
        {
            BuyBtn.gameObject.SetActive(true);
            GrayBuyBtn.gameObject.SetActive(false);
        }

    }


    /// <summary>
    /// Each flag marks the grey-button listener currently installed. Every switch clears the other
    /// flag, so the listener is rebuilt only when the reason changes.
    /// </summary>
    bool hasRegistedDiamondNotEnough = false;
    bool hasRegistedEnoughStamina = false;
    void CheckDayChangeContinously()
    {
        GameContext.Instance.CheckDayChange();
        // Outside the scene named "xh3_battleScene", the whole display is refreshed and the grey
        // button keeps its current listener.
        if(this.gameObject.scene.name != "xh3_battleScene")
        {
            RefreshGameObjectDisplay();
            return;
        }

        RefreshBuyBtn();

        bool stamEnough = false;
        bool stamEnoughWithInf = staminaFill.image.fillAmount >= 1 ? true : false;
        bool infinity = IsInfinite;
        if (stamEnoughWithInf || infinity)
        {
            stamEnough = true;
        }
        else if (!stamEnoughWithInf && !infinity)
        {
            stamEnough = false;
        }

        //跳出消息， 钻石不够
        if (!hasRegistedDiamondNotEnough && GameContext.Instance.GetUserProfiles().diamond < 5)
        {
            // Lack of diamonds wins when both conditions hold: tip 0, with a shake of the first
            // DoShake child.
            GrayBuyBtn.onClick.RemoveAllListeners();
            GrayBuyBtn.onClick.AddListener(() =>
           {
               AudioManager.Instance.Play(SoundEffectDefine.UI_COMMON_CLICK_INVALID);
               transform.GetComponentInChildren<DoShake>().ShakeSelf();
               var temp = GamePopOutTips.Instance.CreateTip(0);
               temp.gameObject.transform.SetParent(this.gameObject.transform);
           });
            hasRegistedDiamondNotEnough = true;
            hasRegistedEnoughStamina = false;
        }
        //跳出消息， 价格高于体力
        else if (!hasRegistedEnoughStamina && stamEnough)
        {
            // With enough diamonds but full or infinite stamina, the grey button shows tip 5
            // instead.
            GrayBuyBtn.onClick.RemoveAllListeners();
            GrayBuyBtn.onClick.AddListener(() =>
            {
                AudioManager.Instance.Play(SoundEffectDefine.UI_COMMON_CLICK_INVALID);
                transform.GetComponentInChildren<DoShake>().ShakeSelf();
                var temp = GamePopOutTips.Instance.CreateTip(5);
                temp.gameObject.transform.SetParent(this.gameObject.transform);
            });
            hasRegistedEnoughStamina = true;
            hasRegistedDiamondNotEnough = false;
        }
    }

    /// <summary>
    /// Decides only from stone and limitTimes, using a literal threshold of 20. With fewer diamonds
    /// it shows the not-enough panel and registers an escape action to close it.
    /// </summary>
    public void Check(int cost, ref int stamina, ref int limitTimes, ref int stone, int extraStamina)
    {
        if (stone < 20)
        {
            Debug.Log("钻石不足");
            diamondNotEnough.SetActive(true);
            MCSingleton.Singleton<EscapeKeyCtr>.Instance.AddDirections(() =>
            {
                diamondNotEnough.SetActive(false);
            });
            return;
        }
        else if (stone >= 20)
        {
            if (limitTimes > 0)
            {
               
                getStamina.panel.SetActive(true);
            }
            else if (limitTimes <= 0)
            {
                // With no purchases left, the count is written back to PlayerPrefs, read again and
                // saved before tip 6 appears.
                PlayerPrefs.SetInt(GameContext.MAX_BUY_STAMINA_TIMES, limitTimes);
                limitTimes = PlayerPrefs.GetInt(GameContext.MAX_BUY_STAMINA_TIMES);
                Debug.Log("购买次数到达上限");
                var temp = GamePopOutTips.Instance.CreateTip(6);
                temp.gameObject.transform.SetParent(this.gameObject.transform);
                PlayerPrefs.Save();
                return;
            }
        }
    }

    /// <summary>
    /// Example: diamonds 30, purchases 3 and stamina 4, with cost 20 and extra 10, become 10, 2 and
    /// 14. The new purchase count is persisted and everything is saved.
    /// </summary>
    static void Deducting(int cost, ref int stamina, ref int limitTimes, ref int stone, int extraStamina)
    {
        stone = stone - cost;
        limitTimes = limitTimes - 1;
        PlayerPrefs.SetInt(GameContext.MAX_BUY_STAMINA_TIMES, limitTimes);
        limitTimes = PlayerPrefs.GetInt(GameContext.MAX_BUY_STAMINA_TIMES);
        stamina = stamina + extraStamina;
        GameContext.Instance.SaveAll();
        PlayerPrefs.Save();
    }

    internal void ChangeLanguage(string language)
    {
        
    }

    /// <summary>
    /// Restores the full purchase count and stores it in PlayerPrefs without calling Save.
    /// </summary>
    public void RefreshBuyStaminaTimes()
    {
        currentLimitTimes = GameContext.Instance.buyStaminaMaxTimes;
        PlayerPrefs.SetInt(GameContext.MAX_BUY_STAMINA_TIMES, currentLimitTimes);
    }
    /// <summary>
    /// Does nothing until SetLanguageSelector has supplied a selector.
    /// </summary>
    public void RefreshRemaneTimes()
    {
        if(m_staticTextLanguageSelector != null)
        {
            m_staticTextLanguageSelector.buyHpDeduct();
        }
    }
    /// <summary>
    /// Also closes the background of the first WinLosePaneCallBack found, if any exists.
    /// </summary>
    public void Close()
    {
        this.gameObject.SetActive(false);
        WinLosePaneCallBack winLosePaneCallBack = GameObject.FindObjectOfType<WinLosePaneCallBack>();
        if (winLosePaneCallBack != null)
            winLosePaneCallBack.CloseBgPanel();
    }

    /// <summary>
    /// Supplies the remaining purchase count as the text formatter's starting parameter.
    /// </summary>
    public override object GetParameterAtStart()
    {
        return currentLimitTimes;
    }

    /// <summary>
    /// Flies 3 copies of the ad-stamina icon to the top counter, 0.3 s each with sound 10. It
    /// returns this so a caller can set AdFlyingOnComplete next.
    /// </summary>
    public BuyHpPanelCtr AdStaminaFly()
    {
        MoreFlyingGameobject(AdStamina, AdStamina.transform.position, 3, topStaminaPos.position, 0.3f, 10);
        return this;
    }
    private UnityAction adFlyingOnComplete;
    public UnityAction AdFlyingOnComplete
    {
        get
        {
            return adFlyingOnComplete;
        }

        set
        {
            adFlyingOnComplete = value;
        }
    }

    #region 看广告剩余次数
    [Header("看广告获得体力剩余次数")]
    [SerializeField]
    private Text freeGetEnergy;
    /// <summary>
    /// Assumes admgr is an AndroidAdMobMgr and shows the played-ad count against MaxEnergy.
    /// </summary>
    void initFreeGetEnergyTimes()
    {
        var tempAdMobMgr = GameContext.Instance.admgr as AndroidAdMobMgr;
        freeGetEnergy.text = tempAdMobMgr.EnergyAdPlayTimes.ToString() +
            "/" + AndroidAdMobMgr.MaxEnergy;
    }
    #endregion

    #region 获得体力移动
    /// <summary>
    /// Makes all copies at once at startPos and shows them under "Canvas", then hands them to a
    /// coroutine that moves them in order.
    /// </summary>
    void MoreFlyingGameobject(GameObject obj, Vector3 startPos, int num, Vector3 target, float time, int assetType = 21)
    {
        var tempQueue = new Queue<GameObject>();
        for (int i = 0; i < num; i++)
        {
            var tempObj = Instantiate(obj, GameObject.Find("Canvas").transform);
            tempObj.transform.SetAsLastSibling();
            tempObj.transform.position = startPos;
            tempObj.gameObject.SetActive(true);
            tempQueue.Enqueue(tempObj);
        }
        StartCoroutine(FlyOneByOne(tempQueue, 0.3f, target, time, assetType));
    }

    /// <summary>
    /// The spacing between flights uses time, not intervalTime. With 3 copies at 0.3 s, the flights
    /// start at 0, 0.3 and 0.6 s, and the callback runs at 0.9 + 1.5 = 2.4 s.
    /// </summary>
    IEnumerator FlyOneByOne(Queue<GameObject> flying, float intervalTime, Vector3 target, float time, int assetType)
    {
        int index = 0;
        while (flying.Count > 0)
        {
            index++;
            var tempObj = flying.Dequeue();
            Sequence move_scale = DOTween.Sequence();
            move_scale.Append(tempObj.transform.DOMove(target, time))
                .OnComplete(() =>
                {
                    AudioManager.Instance.Play(assetType);
                    UnityEngine.Object.Destroy(tempObj);
                });
            yield return new WaitForSeconds(time);
        }
        yield return new WaitForSeconds(1.5f);
        if (adFlyingOnComplete != null)
        {
            adFlyingOnComplete();
        }
    }
    #endregion

    #region 当前场景刷新
    /// <summary>
    /// Refreshes the ad counter every time the panel is enabled.
    /// </summary>
    private void OnEnable()
    {
        initFreeGetEnergyTimes();
    }
    #endregion

    /// <summary>
    /// Kills, after completing them, the tweens on every child component, including inactive ones,
    /// so no tween touches destroyed objects.
    /// </summary>
    private void OnDestroy()
    {
        StopAllCoroutines();
        foreach (Component part in GetComponentsInChildren<Component>(true))
        {
            part.DOKill(true);
        }
    }
}
