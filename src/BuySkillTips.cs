/*
 * Runs the in-battle offer to buy super-ball energy with diamonds. InitObjects sets the layout
 * from GameContext.combatPurchase: the add button, either the buy button or the cannot-buy marker,
 * and the price text. Update keeps the add button in sync every frame. While the offer is open, it
 * closes the offer when a click misses the visible buy control. A completed purchase refreshes
 * every WinLosePaneCallBack. OnNotify relays observer updates into InitObjects.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class BuySkillTips : MonoBehaviour, IObserver
{

    public GameObject BuyEnergyTips;
    public Button AddMagicEnergyBtn;
    public Button UseDiamondBuyBtn;
    public Button ClickotherSpaceClose;
    public Button grayButton;
    public GameObject CannotBuy;
    public Text diamond;
    public Text diamondCannotBuy;
    private UnityEngine.Events.UnityAction buyEnergy;
    public GraphicRaycaster m_Raycaster;
    public int costDiamond = 10;
    PointerEventData m_PointerEventData;

    /// <summary>
    /// Read again every frame by SetMoreEnergyBtn.
    /// </summary>
    public bool ShowAddButton
    {
        get
        {
            return GameContext.Instance.combatPurchase.IsGZPurchaseAvailable();
        }
    }

    /// <summary>
    /// A balance equal to the price counts as enough. Example: 10 diamonds at price 10 gives 0, so
    /// the purchase is allowed.
    /// </summary>
    public bool EnoughDiamondBuyMagicEnergy
    {
        get
        {
            return GameContext.Instance.GetUserProfiles().Diamond - GameContext.Instance.combatPurchase.gzPrice >= 0 ? true : false;
        }
    }
    /// <summary>
    /// Always closes the offer popup as well, so a refresh after buying or a notification dismisses
    /// it.
    /// </summary>
    private void InitObjects()
    {
        BuyEnergyTips.SetActive(false);
        AddMagicEnergyBtn.gameObject.SetActive(false);
        UseDiamondBuyBtn.gameObject.SetActive(EnoughDiamondBuyMagicEnergy);
        CannotBuy.SetActive(!EnoughDiamondBuyMagicEnergy);
        SetMoreEnergyBtn();
        diamondCannotBuy.text = diamond.text = GameContext.Instance.combatPurchase.gzPrice.ToString();
    }

    private void SetMoreEnergyBtn()
    {
        AddMagicEnergyBtn.gameObject.SetActive(ShowAddButton);
    }

    private void Awake()
    {
    }

    void Start()
    {

        InitObjects();
        // The click handler is kept in a field before it is added as a listener.
        buyEnergy = new UnityEngine.Events.UnityAction(BuyEnergy);
        AddMagicEnergyBtn.onClick.AddListener(() =>
        {
            AudioManager.Instance.Play(SoundEffectDefine.UI_COMMON_CLICK);
            FenreVik.AreAnalyticsUnityClient.AresDesignEvent("ClickInGameBuySuperball");
            BuyEnergyTips.SetActive(true);
        });
        UseDiamondBuyBtn.onClick.AddListener(buyEnergy);
        grayButton.onClick.AddListener(() => {
            GamePopOutTips.Instance.CreateTip(0);
            AudioManager.Instance.Play(SoundEffectDefine.UI_COMMON_CLICK_INVALID);
            GetComponentInChildren<DoShake>().ShakeSelf();
        });
    }




    private void CloseBuySkill()
    {
        BuyEnergyTips.SetActive(false);
    }


    /// <summary>
    /// Without enough diamonds the purchase is skipped, but InitObjects still runs and closes the
    /// popup.
    /// </summary>
    private void BuyEnergy()
    {
        
        if (EnoughDiamondBuyMagicEnergy)
        {
            Debug.Log("扣除钻石");
            Debug.Log("增加能量");

            GameContext.Instance.combatPurchase.OnPurchaseGZComplete();

            // FindObjectsOfTypeAll also returns inactive objects, so hidden panels are refreshed
            // as well.
            WinLosePaneCallBack[] winLosePaneCallBacks = Resources.FindObjectsOfTypeAll<WinLosePaneCallBack>();
            foreach (WinLosePaneCallBack call in winLosePaneCallBacks)
            {
                call.BackRoundRefreshAsset();
            }
        }
        InitObjects();

    }

    private void Update()
    {
        SetMoreEnergyBtn();

        // Clicks are checked only while the popup is open and only on the frame the left button
        // goes down.
        if (BuyEnergyTips.activeInHierarchy)
        {
            //Set up the new Pointer Event
            if (Input.GetMouseButtonDown(0))
            {
                // Uses an EventSystem from this object and raycasts the click against
                // m_Raycaster's canvas.
                m_PointerEventData = new PointerEventData(GetComponent<EventSystem>());
                m_PointerEventData.position = Input.mousePosition;
                //Create a list of Raycast Results
                List<RaycastResult> results = new List<RaycastResult>();

                //Raycast using the Graphics Raycaster and mouse click position
                m_Raycaster.Raycast(m_PointerEventData, results);
                bool clickedBuyButton = false;
                bool clickedCannotBuy = false;
                //For every result returned, output the name of the GameObject on the Canvas hit by the Ray
                foreach (RaycastResult result in results)
                {
                    Debug.Log(result);
                    if (result.gameObject.name == "buyBtn")
                        clickedBuyButton = true;
                    if (result.gameObject.name == "CannotBuy")
                        clickedCannotBuy = true;
                }

                // Matching is by object name. A click that misses "buyBtn" while the buy button is
                // visible, or misses "CannotBuy" while the grey button is visible, closes the
                // popup.
                if (!clickedBuyButton)
                    if (UseDiamondBuyBtn.gameObject.activeInHierarchy)
                        CloseBuySkill();
                if (!clickedCannotBuy)
                    if (grayButton.gameObject.activeInHierarchy)
                        CloseBuySkill();
            }
            
        }



    }

    /// <summary>
    /// Observer callback that rebuilds the layout with the current price and diamond balance.
    /// </summary>
    public void OnNotify()
    {
        InitObjects();
    }
}
