/*
 * Each time the panel is enabled on Android, child 1 is shown only when a store is available and
 * "hasRateUs" is 0. Child 0 is shown only when getSwitchEntryState returns true. Other platforms
 * leave both unchanged, and the children are picked by index.
 */
using UnityEngine;

/// <summary> 设置面板的按钮控制 </summary>

public class SettingPanelButtonsCtr : MonoBehaviour
{
	private GameObject contactUs;
	private GameObject rateUs;

	private void Awake()
	{
		contactUs = transform.GetChild(0).gameObject;
		rateUs = transform.GetChild(1).gameObject;
	}

	private void OnEnable()
	{
		initializer();
	}
	private void initializer()
	{
		if (Application.platform == RuntimePlatform.Android)
		{
			//可评论
			if (AndroidCall.Call<bool>("GetAppStoreState") && PlayerPrefs.GetInt("hasRateUs") == 0)
			{
				rateUs.SetActive(true);
			}
			//不可评论
			else
			{
				rateUs.SetActive(false);
			}

			if(AndroidCall.CallStatic_ADMob<bool>("getSwitchEntryState", "kefu" ))
			{
				contactUs.SetActive(true);
			}
			else
			{
				contactUs.SetActive(false);
			}
		}
	}
}
