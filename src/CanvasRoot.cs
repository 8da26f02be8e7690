/*
 * Snapshots the active flag of every RectTransform under this object, inactive ones included, so
 * the whole UI can be put back later. RestoreTotalUIState reapplies the flags by index and must
 * follow StoreTotalUIState. A stored snapshot also makes FromEnterGame return true until
 * ClearStates drops it.
 */
using UnityEngine;

public class CanvasRoot : MonoBehaviour
{
    RectTransform[] allChilds;

    bool[] allChildsStates;

    public static CanvasRoot Instance;
    private void Awake()
    {
        Instance = this;
    }
    public void StoreTotalUIState()
    {
        allChilds = transform.GetComponentsInChildren<RectTransform>(true);
        allChildsStates = new bool[allChilds.Length];
        for (int i = 0; i < allChilds.Length; i++)
        {
            allChildsStates[i] = allChilds[i].gameObject.activeSelf;
        }
    }

    public CanvasRoot RestoreTotalUIState()
    {
        for (int i = 0; i < allChilds.Length; i++)
        {
            allChilds[i].gameObject.SetActive(allChildsStates[i]);
        }
        return this;
    }

    public void ClearStates()
    {
        allChilds = null;
        allChildsStates = null;
    }

    public bool FromEnterGame()
    {
        if (allChilds != null)
        {
            return true;
        }
        return false;
    }
}
