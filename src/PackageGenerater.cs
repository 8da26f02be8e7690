/*
 * Builds the shop's package list by cloning one matching template per enabled store entry under
 * this transform, and tracks the clones so each rebuild destroys the previous set first.
 * storeLists must be filled by StoreLists() returning true, or by RegetStoreList(), before
 * GeneratePackageList runs, otherwise indexing a null list throws.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.Events;


public class PackageGenerater : MonoBehaviour
{
    public List<StoreBagsItemCtr> storeBagsItems;
    List<List<StoreUIListItem>> storeLists;
    List<StoreUIListItem> BagAwardList;
    public UnityAction BuyPackageSucceed;
    #region Singleton

    public static PackageGenerater Instance;

    private List<GameObject> ItemGameObjectPool = new List<GameObject>();
    void Awake()
    {
        Instance = this;
    }

    #endregion

    // Start is called before the first frame update
    void Start()
    {
    }

    public bool StoreLists()
    {
        storeLists = StoreCategory.Instance.storeLists;
        if (storeLists == null)
        {
            return false;
        }
        return true;
    }


    public void GeneratePackageList()
    {
        BagAwardList = storeLists[(int)StoreItemCtr.ItemType.package];
        GenerateItem(BagAwardList);
    }

    // Update is called once per frame
    void Update()
    {
        // A callback assigned here runs once on the next Update and is then cleared, so it fires
        // once per assignment.
        if (BuyPackageSucceed != null)
        {
            BuyPackageSucceed();
            BuyPackageSucceed = null;
        }
    }


    private void GenerateItem(List<StoreUIListItem> storeUILists)
    {
        ClearItemPool();
        // Each enabled entry is cloned from the first template whose goodsID matches, e.g. goodsID
        // 5 against templates with ids 3 and 5 clones the second; disabled or unmatched entries
        // create nothing.
        for (int i = 0; i < storeUILists.Count; i++)
        {
            for (int j = 0; j < storeBagsItems.Count; j++)
            {
                if (storeBagsItems[j].goodsID == storeUILists[i].pack.goodsID)
                {
                    if (!storeUILists[i].isDisable)
                    {
                        var item = Instantiate(storeBagsItems[j].gameObject, this.transform);
                        StoreBagsItemCtr bagsItem = item.GetComponent<StoreBagsItemCtr>();
                        bagsItem.SetItemPack(storeUILists[i]);
                        ItemGameObjectPool.Add(item.gameObject);
                        break;
                    }
                }
            }
        }
    }

    internal PackageGenerater RegetStoreList()
    {
        StoreCategory.Instance.ReGetStoreList();
        storeLists = StoreCategory.Instance.storeLists;
        UpdateTheWholePackList();
        // Returns this so a caller can chain further calls after the refresh.
        return this;
    }

    private void UpdateTheWholePackList()
    {
        //生成购买的礼包
        ClearItemPool();
        GeneratePackageList();
    }

    private void ClearItemPool()
    {
        foreach (GameObject g in ItemGameObjectPool)
        {
            Destroy(g);
        }
        ItemGameObjectPool.Clear();
    }

}
