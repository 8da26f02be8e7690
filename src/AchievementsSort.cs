/*
 * Collects AchieveItem rows as they register and sorts them by CompareTo, which orders them by
 * m_State. It then mirrors that order in the scene hierarchy. It also reports whether any row is
 * CanGet, which decides whether the achievement red point stays.
 */
using MCSingleton;

public class AchievementsSort : Singleton<AchievementsSort>
{
	System.Collections.Generic.List<AchieveItem> itemsLists = new System.Collections.Generic.List<AchieveItem>();
	private bool sorted;
	// Use this for initialization
	void Start()
	{
        
	}

	// Update is called once per frame
    void Update()
    {
        // Sorts once, on the first frame where the registered rows number one fewer than this
        // object's children; after that, only OnEnable re-sorts.
        if (itemsLists.Count == transform.childCount - 1 && !sorted)
        {
            Sort();
            sorted = true;
        }
    }
    
	private void OnEnable()
	{
		if (sorted)
		{
			Sort();
		}
	}

	public void AddToList(AchieveItem achieveItem)
    {
		if (!itemsLists.Contains(achieveItem))
        {
			itemsLists.Add(achieveItem);
		}
		else
        {
			UnityEngine.Debug.Log("<color=red>成就列表内已添加该项目</color>");
		}
	}

	public void Sort()
	{
		itemsLists.Sort ((AchieveItem a, AchieveItem b) => {
			return a.CompareTo(b);
		});
		for (int i = 0; i < itemsLists.Count; i++)
        {
			UnityEngine.Debug.Log (itemsLists [i].gameObject.transform.GetSiblingIndex()+"-----"+itemsLists[i].m_State);
			// Moving each row to last sibling in sorted order leaves the hierarchy in list order
			// after any other children.
			itemsLists [i].transform.SetAsLastSibling ();
		}
	}

    public bool HasNewAchievement2Get()
    {
        bool hasNewAchievement2Get = false;
        foreach (var item in itemsLists)
        {
            if (item.m_State == AchieveState.CanGet)
            {
                hasNewAchievement2Get = true;
                break;
            }
        }
        return hasNewAchievement2Get;
    }
}
