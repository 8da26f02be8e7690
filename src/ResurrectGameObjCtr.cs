/*
 * Runs the revive popup, which offers three choices: pay a fixed diamond price to revive, watch an
 * ad, or close and fall through to the lose panel. Awake finds the lose panel. Start wires the
 * buttons and registers the first BuySpellTips and the first BuySkillTips as observers; a paid
 * revive notifies them once the diamonds are saved. The revive, close and escape paths end in
 * Close, which drops the observers and destroys the popup.
 */
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

//弹出复活界面的控制类
public class ResurrectGameObjCtr : MonoBehaviour,IObservable
{

    public Button ResurrectBtn;
    public Button CloseBtn;
    public Button ADBtn;
    public Button GrayButton;
    public Text diamond;
    public Text diamondGray;
    public Text times;

    WinLosePaneCallBack lose;

    

    List<IObserver> observers = new List<IObserver>();

    public DOTweenAnimation tweenAnimation;

    //是否能够购买
    public bool CanBuy => TestGameManager.instance.IsDaimondEnoughToRevive();


    void Awake()
    {
        // FindObjectsOfTypeAll also returns inactive objects, so a hidden lose panel is found;
        // when several have PanelID 0, the last one wins.
        var panels = Resources.FindObjectsOfTypeAll<WinLosePaneCallBack>();
        for(int i=0;i<panels.Length;i++)
        {
            if(panels[i].PanelID == 0)
            {
                lose = panels[i];
            }
        }
    }




    void Start()
    {
        // CanBuy is re-evaluated on each read, and exactly one of the two buttons is shown.
        ResurrectBtn.gameObject.SetActive(CanBuy);
        GrayButton.gameObject.SetActive(!CanBuy);

        diamondGray.text = diamond.text = "10";
        ResurrectBtn.onClick.AddListener(() =>
        {
            //消耗钻石
            Debug.LogFormat("<color=green>有钻石=={0}</color>", GameContext.Instance.GetUserProfiles().Diamond);
            //数据打点
            FenreVik.AreAnalyticsUnityClient.AresDesignEvent("ClickDiamondRevive");
            // The 10 deducted here matches the price written into both text fields, so keep them
            // in step; SaveAll right after persists the new balance.
            GameContext.Instance.GetUserProfiles().Diamond -= 10;
            GameContext.Instance.SaveAll();
            Debug.LogFormat("<color=green>剩余钻石=={0}</color>", GameContext.Instance.GetUserProfiles().Diamond);
            NotifyObservers();
            diamondGray.text = diamond.text = "10";
            TestGameManager.instance.ConfirmRevive();
            MCSingleton.Singleton<BattlePauseButton>.Instance.SetActive(true);
            lose.RefreshTopAssetBar();
            //数据打点
            FenreVik.AreAnalyticsUnityClient.AresDesignEvent("FinishDiamondRevive");
            Close();
        });

        GrayButton.onClick.AddListener(()=>
        {
            AudioManager.Instance.Play(AudioModel.SE.invalidOperate);
            GamePopOutTips.Instance.CreateTip(0);
            var shake = GetComponentInChildren<DoShake>();
            shake.ShakeSelf();
            
        });

        CloseBtn.onClick.AddListener(() =>
        {
            GameContext ctx = GameContext.Instance;
            if (ctx.admgr.IsInterstitialAdAvailable())
            {
                Debug.Log("失败广告可用_ctx.admgr.IsInterstitialAdAvailable()");
                ctx.admgr.PlayInterstitialAd("failed");
            }
            lose.OpenLose().PopOutObjects();
            Close();
        });

        InitADButton();
        // The ad button does not close the popup; it asks the game manager to re-check whether all
        // enemies are dead and re-enables the pause button.
        ADBtn.onClick.AddListener(() =>
        {
            Debug.Log("播放广告");
            TestGameManager.instance.CheckWinAllEnemiesDied();
            MCSingleton.Singleton<BattlePauseButton>.Instance.SetActive(true);
        });

        var buySpellTips = Resources.FindObjectsOfTypeAll<BuySpellTips>();
        // The break registers only the first object found of each type.
        foreach(var i in buySpellTips)
        {
            AddObserver(i);
            break;
        }

        var buySkillTips = Resources.FindObjectsOfTypeAll<BuySkillTips>();
        foreach(var i in buySkillTips)
        {
            AddObserver(i);
            break;
        }

        AndroidAdMobMgr m = GameContext.Instance.admgr as AndroidAdMobMgr;
        // Expects admgr to be an AndroidAdMobMgr, since the as cast gives null otherwise; it shows
        // uses over maximum, so 1 and 3 give 1/3.
        times.text = m.ReviveAdPlayTimes.ToString() + "/" + AndroidAdMobMgr.MaxRevive.ToString();
    }


    [SerializeField] private ADButton resurrectBt;

    private void InitADButton()
    {
        resurrectBt.InitADBtn();
    }
    public void  EscapeKeyClose()
    {
        lose.OpenLose().PopOutObjects();
        Close();
    }

    public void Close()
    {
        // Destroy takes effect at the end of the frame, but the observer list is emptied at once.
        RemoveObserver();
        Destroy(gameObject);
    }

    void Update()
    {
        
    }

    public void PlayScaleUp()
    {
        tweenAnimation.DOPlay();
    }

    public void AddObserver(IObserver observer)
    {
        if (observers == null)
        {
            observers = new List<IObserver>();
        }
        observers.Add(observer);
    }

    public void RemoveObserver()
    {
        observers.Clear();
    }

    public void NotifyObservers()
    {
        for(int i = 0; i < observers.Count; i++)
        {
            observers[i].OnNotify();
        }
    }
}
