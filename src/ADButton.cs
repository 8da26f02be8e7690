/*
 * Drives one rewarded-ad button. InitADBtn asks the shared ad manager whether the ad matching
 * adTYPE is ready, shows or hides the button's first child to match, and for coin ads also fills
 * in the reward amount and the play count. Each PlayAD2... method starts its ad and leaves a
 * callback in UIActions that hides the button once the reward has been handled. A global flag in
 * GameContext can force the child visible even when no ad is ready. InitADBtn relies on the Button
 * cached in Awake.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using FenreVik;

[RequireComponent(typeof(Button))]
public class ADButton : MonoBehaviour {

    public enum ADTYPE
    {
        getStamina, getCoin, getRevive, getStar, embedAD
    }

    public ADTYPE adTYPE;  //治疗 金币 复活 三星

    private Button adButton;
    public Text awardNum;
    public ResurrectGameObjCtr resurrectWindow; //对应复活窗口
	private int InitInStart;
	public Text times;

    void Awake()
    {
        adButton = GetComponent<Button>();
    }

    // Use this for initialization
    void Start () {
	}

	public void InitADBtn(){
		switch (adTYPE)
        {
            case ADTYPE.getStamina:
                DisPlayButton(GameContext.Instance.admgr.IsStaminaAdReady());
                Debug.Log("体力广告" + GameContext.Instance.admgr.IsStaminaAdReady());
                break;
            case ADTYPE.getCoin:
                DisPlayButton(GameContext.Instance.admgr.IsGoldAdReady());
                if (awardNum) awardNum.text = AdMgr.GetADGoldAmount().ToString();
                Debug.Log("获得金币广告" + GameContext.Instance.admgr.IsGoldAdReady());
				if (times){
					// The play counter and its maximum exist only on AndroidAdMobMgr, so the
					// shared manager is cast down to read them.
					AndroidAdMobMgr mgr = GameContext.Instance.admgr as AndroidAdMobMgr;
					times.text = mgr.GoldAdPlayTimes.ToString ()+"/" + AndroidAdMobMgr.MaxGold;
				}
                break;
            case ADTYPE.getRevive:
                DisPlayButton(GameContext.Instance.admgr.IsReviveAdReady());
                Debug.Log("复活广告" + GameContext.Instance.admgr.IsReviveAdReady());
                Debug.Log("复活广告的大小"+ transform.GetChild(0).transform.localScale);
				Debug.Log("复活广告的位置"+ transform.GetChild(0).transform.position);
                break;
            case ADTYPE.getStar:
                DisPlayButton(GameContext.Instance.admgr.IsStarAdReady());
                Debug.Log("得星广告" + GameContext.Instance.admgr.IsStarAdReady());
                break;
            case ADTYPE.embedAD:
                DisPlayButton(GameContext.Instance.admgr.IsInterstitialAdAvailable());
                Debug.Log("嵌入广告" + GameContext.Instance.admgr.IsInterstitialAdAvailable());
                break;
            default:
                break;
        }

		// Opening the linked revive window runs whatever adTYPE is.
		if (this.resurrectWindow != null) resurrectWindow.PlayScaleUp(); //对应复活窗口
		//新手引导界面将广告播放按钮关闭
		if (TutorialManager.Instance.IsPrimeTutorial) {
			// Runs after the switch, so the tutorial hides the ad child even if DisPlayButton just
			// showed it.
			transform.GetChild(0).gameObject.SetActive(false);
		}
	}



    // Update is called once per frame
    void Update () {
      
    }

    /// <summary>
    /// Visibility and click-through follow the ready state together. When isShowADbutton is set,
    /// the child is shown anyway, but raycastTarget still follows active, so a not-ready button is
    /// visible yet does not take clicks.
    /// </summary>
    public void DisPlayButton(bool active)
    {
        transform.GetChild(0).gameObject.SetActive(active);
		//设置图片组件是否可以被点击
		adButton.image.raycastTarget = active;
		if(GameContext.Instance.isShowADbutton)
		{
           transform.GetChild(0).gameObject.SetActive(true);
		}
	}

    public void PlayAD2GetStamina()
    {
        GameContext.Instance.admgr.PlayGainStaminaAd();
        // The callback is stored after the ad starts and is expected to fire once the ad is
        // watched; it hides the button only after the stamina fly-in finishes.
        UIActions.WatchedGetStaminaAD = () =>
        {
            BuyHpPanelCtr.Instance.AdStaminaFly().AdFlyingOnComplete = () => { DisPlayButton(false); };
        };
    }

    public void PlayEmbedAD(){
		GameContext.Instance.admgr.PlayInterstitialAd ("");
		DisPlayButton (false);
	}

    public void PlayAD2GetCoin()
    {
        GameContext.Instance.admgr.PlayGainGoldAd();
        UIActions.CloseADButton = () => { DisPlayButton(false); };
    }

    public void PlayAD2GetStar()
    {
        GameContext.Instance.admgr.PlayGainStarAd();
        UIActions.CloseADButton = () => { DisPlayButton(false); };
    }

    /// <summary>
    /// Revive only subscribes to the ad and closes the first ResurrectGameObjCtr in the scene at
    /// once, without waiting for any callback.
    /// </summary>
    public void PlayAD2GetRevive()
    {
        GameContext.Instance.admgr.SubscribeReviveAd();
        DisPlayButton(false);
        ResurrectGameObjCtr resurrect = FindObjectOfType<ResurrectGameObjCtr>();
        resurrect.Close();
    }

    void OnEnable()
    {
    }

}
