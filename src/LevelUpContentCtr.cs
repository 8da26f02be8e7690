/*
 * Builds the upgrade popup's list. On Start it clones the item prefab once for each upgrade effect
 * in the detail given to SetDetail, so SetDetail must be called before Start. Shortly afterwards
 * it enables the content size fitter, which then sizes the filled list.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class LevelUpContentCtr : MonoBehaviour
{
    public GameObject preLevelUpItem;//预制体;

    UpgradePanelDetail detail;

    List<GameObject> currentContent = new List<GameObject>();

    [Space]
    public ContentSizeFitter fitter;

    private void Start()
    {
        AddItem2Content(preLevelUpItem, detail.items);

        // The 0.02 s delay lets the fitter measure the list only after the new items exist.
        Invoke("EnableBgContentSizeFitter", 0.02f);
    }

    private void Update()
    {
    }

    private void AddItem2Content(GameObject preLevelUpItem, List<UpgradeEffectItem> effects)
    {
        for (int i = 0; i < effects.Count; i++)
        {
            GameObject g = Instantiate(preLevelUpItem, transform);
            g.GetComponent<LevelUpItem>().Init(effects[i]);

            currentContent.Add(g);
        }
    }

    public void RefreshContentInfo(List<UpgradeEffectItem> effects)
    {
        // Rows are reused by position: effects must hold at least as many entries as there are
        // rows, and extra entries are ignored.
        for (int i = 0; i < currentContent.Count; i++)
        {
            currentContent[i].GetComponent<LevelUpItem>().Init(effects[i]);
        }
    }

    private void ClearContentList()
    {
        foreach (GameObject g in currentContent)
        {
            DestroyImmediate(g.gameObject);
        }
        currentContent.Clear();
    }

    public void SetDetail(UpgradePanelDetail _detail)
    {
        detail = _detail;
    }

    void EnableBgContentSizeFitter()
    {
        fitter.enabled = true;
    }
}
