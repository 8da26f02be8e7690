/*
 * Drives the in-battle spell purchase popup: an add button opens the tip panel, and a buy button
 * spends diamonds through the shared combat purchase service. InitObjects recomputes the
 * visibility of each button and the shown price from GameContext. It runs on Start, after each
 * purchase attempt and on each observer notification. Update keeps the add button in step every
 * frame and closes the open panel when a click misses the relevant button, found by raycasting
 * through m_Raycaster.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using DG;
using DG.Tweening;

public class BuySpellTips : MonoBehaviour,IObserver
{
    public GameObject BuyEnergyTips;

    public Button AddMagicEnergyBtn;

    public Button UseDiamondBuyBtn;
 
    public Button ClickotherSpaceClose;

    public Button grayButton;

    public GameObject CannotBuy;

    public int costDiamond = 10;
    public Text diamond;
    public Text diamondCannotBuy;

    public bool ShowAddButton
    {
        get
        {
            return GameContext.Instance.combatPurchase.IsSpellPurchaseAvailable();
        }
    }

    public bool EnoughDiamondBuyMagicEnergy
    {
        get
        {
            // Compares balance minus price against zero, so a balance exactly equal to the price
            // still counts as enough; e.g. 10 diamonds at price 10 gives 0 >= 0, true.
            return GameContext.Instance.GetUserProfiles().Diamond - GameContext.Instance.combatPurchase.spellPrice >= 0 ? true : false;
        }
    }
	void InitObjects()
    {
        BuyEnergyTips.SetActive(false);
        // Hidden here, then set again at once by SetMoreEnergyBtn from the availability check.
        AddMagicEnergyBtn.gameObject.SetActive(false);
        // Exactly one of the buy button and the cannot-buy panel is shown, both chosen by the same
        // diamond check.
        UseDiamondBuyBtn.gameObject.SetActive(EnoughDiamondBuyMagicEnergy);
        CannotBuy.SetActive(!EnoughDiamondBuyMagicEnergy);
        SetMoreEnergyBtn();
        string price = GameContext.Instance.combatPurchase.spellPrice.ToString();
        diamond.text = price;
        diamondCannotBuy.text = price;
    }

    void SetMoreEnergyBtn()
    {
        AddMagicEnergyBtn.gameObject.SetActive(ShowAddButton);
    }
	private void Awake()
    {
	}
	
	private void Start () {
        InitObjects();
        // Kept in a field so the buy button's listener is this one stored delegate.
        buyEnergy = BuyEnergy;
        AddMagicEnergyBtn.onClick.AddListener(delegate{
            AudioManager.Instance.Play(SoundEffectDefine.UI_COMMON_CLICK);
            FenreVik.AreAnalyticsUnityClient.AresDesignEvent("ClickInGameBuySkill");
            BuyEnergyTips.SetActive(true);
        });
        UseDiamondBuyBtn.onClick.AddListener(buyEnergy);
        ClickotherSpaceClose.onClick.AddListener(delegate {
        });
        grayButton.onClick.AddListener(delegate {
            GamePopOutTips.Instance.CreateTip(0);
            AudioManager.Instance.Play(SoundEffectDefine.UI_COMMON_CLICK_INVALID);
            //偷个懒，不想创建变量存储了
            GetComponentInChildren<DoShake>().ShakeSelf();
        });
    }

    UnityAction buyEnergy;

    /// <summary>
    /// 关闭购买界面，做动画用
    /// </summary>
    void CloseBuySkill()
    {
        BuyEnergyTips.SetActive(false);
    }

    void BuyEnergy()
    {
        // With too few diamonds nothing is bought, but InitObjects below still runs and refreshes
        // the popup.
        if (EnoughDiamondBuyMagicEnergy) {
            Debug.Log("扣除钻石");
            GameContext.Instance.combatPurchase.OnPurchaseSpellComplete();
            Debug.Log("增加能量");

            // FindObjectsOfTypeAll also returns inactive objects, so every WinLosePaneCallBack
            // refreshes its assets after the purchase, shown or not.
            WinLosePaneCallBack[] winLosePaneCallBacks = Resources.FindObjectsOfTypeAll<WinLosePaneCallBack>();
            foreach (var item in winLosePaneCallBacks)
            {
                item.BackRoundRefreshAsset();
            }
            
        }
        // Re-evaluates affordability against the new balance and, since InitObjects deactivates
        // BuyEnergyTips, closes the tip panel.
        InitObjects();
    }

    // Update is called once per frame
    void Update ()
    {
        // Polled every frame so the add button follows purchase availability as soon as it
        // changes.
        SetMoreEnergyBtn();

        //点击区域以外关闭区域
        if (BuyEnergyTips.activeInHierarchy) {
            if (Input.GetMouseButtonDown(0))
            {
                m_PointerEventData = new PointerEventData(GetComponent<EventSystem>());//Set up the new Pointer Event

                //Set the Pointer Event Position to that of the game object
                m_PointerEventData.position = Input.mousePosition;

                List<RaycastResult> results = new List<RaycastResult>();
                //Raycast using the Graphics Raycaster and mouse click position
                m_Raycaster.Raycast(m_PointerEventData, results);

                bool clickedBuyButton = false;
                bool clickedCannotBuy = false;
                // Hits are matched by object name: a hit named buyBtn ends the scan, while a hit
                // named CannotBuy is only flagged.
                foreach (var item in results)
                {
                    Debug.Log(item);
                    if (item.gameObject.name == "buyBtn")
                    {
                        clickedBuyButton = true;
                        break;
                    }
                    else
                    {
                        if (item.gameObject.name == "CannotBuy")
                        {
                            clickedCannotBuy = true;
                        }
                    }
                }

                // While the buy button is showing, any click not on buyBtn closes the panel; the
                // CannotBuy check below applies only while the gray button is active.
                if (!clickedBuyButton && UseDiamondBuyBtn.gameObject.activeInHierarchy)
                {
                    CloseBuySkill();
                    
                }

                if (!clickedCannotBuy && grayButton.gameObject.activeInHierarchy)
                {
                    CloseBuySkill();

                }
            }
        }
	}

    public void OnNotify()
    {
        // Re-runs InitObjects on each notification, which also closes the tip panel.
        InitObjects();
    }

    /// <summary>
    /// Must be assigned; Update raycasts clicks through it while the tip panel is open.
    /// </summary>
    public GraphicRaycaster m_Raycaster;
    PointerEventData m_PointerEventData;
}
