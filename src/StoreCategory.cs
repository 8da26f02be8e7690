/*
 * Switches the store between its three tab pages (gold, diamond and backpack) and holds the store
 * data that every item reads. Awake registers the static Instance and wires each tab button. A tab
 * click logs an analytics event, plays sound 0 and calls ClickCategoryButton. Awake also shows
 * page 0 as the starting tab. storeLists must be filled through SetStoreLists or ReGetStoreList
 * before any StoreItemCtr.InitGoods runs, because items read it as storeLists[type][order].
 */
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
public class StoreCategory : MonoBehaviour
{
    public static StoreCategory Instance;
    /// <summary>
    /// The outer index follows the item type order (0 coin, 1 diamond, 2 package), which matches
    /// the tab order; the inner index is the item's position on its page.
    /// </summary>
    public List<List<StoreUIListItem>> storeLists;

    private void Awake() 
    {
        Instance = this;
        categoryBtns[0].onClick.AddListener(() => 
        {
            FenreVik.AreAnalyticsUnityClient.BrameroDesignEvent("ClickGoldBar");
            AudioManager.Instance.Play(SoundEffectDefine.UI_COMMON_CLICK);
            ClickCategoryButton(0);
        });
        categoryBtns[1].onClick.AddListener(() => 
        {
            FenreVik.AreAnalyticsUnityClient.BrameroDesignEvent("ClickDiamondBar");
            AudioManager.Instance.Play(SoundEffectDefine.UI_COMMON_CLICK);
            ClickCategoryButton(1);
        });
        categoryBtns[2].onClick.AddListener(() => 
        {
            FenreVik.AreAnalyticsUnityClient.BrameroDesignEvent("ClickBackpackBar");
            AudioManager.Instance.Play(SoundEffectDefine.UI_COMMON_CLICK);
            ClickCategoryButton(2);
        });
        // This starting state matches ClickCategoryButton(0) without the item animation, and it
        // needs at least three pages and three buttons.
        scrollviews[0].SetActive(true);
        scrollviews[1].SetActive(false);
        scrollviews[2].SetActive(false);
        // Each button's parent holds two children: child 0 is shown when the tab is not selected
        // and child 1 when it is.
        categoryBtns[0].transform.parent.GetChild(0).gameObject.SetActive(false);
        categoryBtns[0].transform.parent.GetChild(1).gameObject.SetActive(true);
        categoryBtns[1].transform.parent.GetChild(0).gameObject.SetActive(true);
        categoryBtns[1].transform.parent.GetChild(1).gameObject.SetActive(false);
        categoryBtns[2].transform.parent.GetChild(0).gameObject.SetActive(true);
        categoryBtns[2].transform.parent.GetChild(1).gameObject.SetActive(false);
    }
    public void ReGetStoreList()
    {
        storeLists = GameContext.Instance.storeConfig.GetStoreUIData();
    }
    // Use this for initialization
    void Start () {        
    }
    public void SetStoreLists()
    {
        storeLists = GameContext.Instance.storeConfig.GetStoreUIData();
    }
    // Update is called once per frame
    void Update () {        
    }
    //scrollview打开
    public GameObject[] scrollviews;
    public void Open(GameObject open)
    {
        open.SetActive(true);
    }
    //scrollview关闭
    public void Close(GameObject close)
    {
        close.SetActive(false);
    }
    public UnityEngine.UI.Button[] categoryBtns;
    /// <summary>
    /// Example: id 1 shows page 1 and hides pages 0 and 2; button 1's parent then shows child 1,
    /// while buttons 0 and 2 show child 0.
    /// </summary>
    public void ClickCategoryButton(int id)
    {
        for (int i = 0; i < scrollviews.Length; i++)
        {
            if (i == id)
            {
                scrollviews[i].SetActive(true);
                StoreItemCtr[] items;
                // The items are collected after the page is activated, because
                // GetComponentsInChildren skips inactive objects by default and would find none on
                // a hidden page.
                items = scrollviews[i].GetComponentsInChildren<StoreItemCtr>();
                for (int j = 0; j < items.Length; j++)
                {
                    items[j].FirstImageAnimation();
                }
            }
            else
            {
                scrollviews[i].SetActive(false);
            }
        }
        for (int i = 0; i < categoryBtns.Length; i++)
        {
            if (i == id)
            {
                categoryBtns[id].transform.parent.GetChild(0).gameObject.SetActive(false);
                categoryBtns[id].transform.parent.GetChild(1).gameObject.SetActive(true);
            }
            else
            {
                categoryBtns[i].transform.parent.GetChild(0).gameObject.SetActive(true);
                categoryBtns[i].transform.parent.GetChild(1).gameObject.SetActive(false);
            }
        }
    }
}
