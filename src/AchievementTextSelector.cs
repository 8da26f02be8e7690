/*
 * Shows obj1 when the linked AchieveItem's type is UnlockGZ and obj2 otherwise. Start applies this
 * first, and later OnEnable and RefreshText calls reapply it after the row changes type.
 */
using UnityEngine;

public class AchievementTextSelector : MonoBehaviour
{
	public GameObject obj1;
	public GameObject obj2;

	private bool hasInitialized = false;

	public bool IsShowFirst
    {
		get
        {
			return m_itemInfo.m_type == AchievementEnum.UnlockGZ ? true : false;
		}
	}

	public AchieveItem m_itemInfo;
	// Use this for initialization
	void Start()
	{
		obj1.SetActive (IsShowFirst);
		obj2.SetActive (!IsShowFirst);
		hasInitialized = true;
	}

	public void OnEnable()
	{
        if (hasInitialized)
        {
			obj1.SetActive (IsShowFirst);
			obj2.SetActive (!IsShowFirst);
		}
	}

	public void RefreshText()
    {
		obj1.SetActive (IsShowFirst);
		obj2.SetActive (!IsShowFirst);
	}
}
