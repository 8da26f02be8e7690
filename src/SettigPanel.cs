/*
 * Runs the settings panel: eight language buttons, music and sound toggles, rate and contact
 * entries, a language picker and a redeem-code window. Start calls Init to wire the listeners and
 * apply the saved language and volumes, then hides the panel. A language pick only writes
 * lanValue. Update sees it differ from lastLanValue and raises lanValueChanged, which records the
 * language ID and reloads tutorial text. Popups opened from here push a close action onto
 * EscapeKeyCtr, and their close buttons call PopOut.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
public partial class SettigPanel : MonoBehaviour
{
	[System.Serializable]
	public struct ControlReference
	{
		public GameObject zh_on;
		public GameObject zh_off;

		[Space]

		public GameObject en_on;
		public GameObject en_off;

		[Space]

		public Button buttonZh;
		public Button buttonEn;
		public Button buttonFan;
		public Button buttonFa;
		public Button buttonDe;

		public Button buttonXiBanYa;
		public Button buttonPutaoYa;
		public Button buttonTuerQi;

	}
	public GameObjectMusic_Sound music_soundObjs;
	public ControlReference otherObjs;
	[Header("OnLanguageChanged")]
	public OnValueChanged lanValueChanged;

	private int lanValue;

	/// <summary>
	/// Setting through LanValue also updates lastLanValue, so Update sees no change and
	/// lanValueChanged is not raised. SetLangueValue writes the field alone and does raise it.
	/// </summary>
	public int LanValue
	{
		get
		{
			return lanValue;
		}

		set
		{
			lanValue = value;
			lastLanValue = lanValue;
		}
	}

	private int lastLanValue;
	//记录按按钮的计数
	private int musicSwitch;
	private int soundSwitch;
	void  Awake()
	{
		lastLanValue = lanValue;
		// Stored values are 1 for on and -1 for off. A missing key counts as on.
		musicSwitch = PlayerPrefs.GetInt("Music", 1);
		soundSwitch = PlayerPrefs.GetInt("Sound", 1);
	}

	//music静音控制

	#region UI_Images

	//背景音乐的开关，开是1，关是-1
	public MusicVolumeCtr musicBtn;


	//游戏音效的开关，开是1，关是-1
	public MusicVolumeCtr soundBtn;


	public Button languageDisplay; //语言选择界面 打开按钮
	public GameObject languageDisplayPanel;   // 语言选择界面
	public Button contactUs;    //联系我们
	public Button rateUs;    //去评论
	[Header("国内版：关于我们")]
	[SerializeField] private GameObject aboutUs;        //关于我们


	#endregion
	#region Monetary
	[Header("国内版：兑换码界面")]
	[SerializeField] private CDKinterface cDKinterface;
	[SerializeField] private InputField inputField;

	[System.Serializable]
	private struct CDKinterface
	{
		public GameObject blackMask;
		public GameObject objects;
	}

	#endregion
	private void Init()
	{
		#region conactUsCallBak
		contactUs.onClick.AddListener(() =>
		{
			AudioManager.Instance.Play(SoundEffectDefine.UI_COMMON_CLICK);
			aboutUs.SetActive(true);
			// The Escape action shrinks aboutUs to zero with the shared close duration and curve,
			// deactivates it when the tween ends, and plays the click sound.
			EscapeKeyCtr.Instance.AddDirections(() => { aboutUs.transform.DOScale(0.0f, GameUIController.Instance.closeDuration).SetEase(GameUIController.Instance.animationCloseCurve).OnComplete(()=> { aboutUs.SetActive(false); }); AudioManager.Instance.Play(SoundEffectDefine.UI_COMMON_CLICK); });
		});
		#endregion
		#region rateUsCallBack
		rateUs.onClick.AddListener(() =>
		{
			AudioManager.Instance.Play(SoundEffectDefine.UI_COMMON_CLICK);
			// On platforms other than Android the button only plays the click sound.
			if (Application.platform == RuntimePlatform.Android)
			{
				if (AndroidCall.Call<bool>("GetAppStoreState"))
				{
					//有应用市场 前往市场评论
					AndroidCall.Call("GoMarket");
				}
				else
				{
					Debug.Log("商店没有准备好");
				}
			}
		});
		#endregion
		//OtherObjsButtonClickListener
		#region otherbuttons
		otherObjs.buttonEn.onClick.AddListener(() =>
		{
			AudioManager.Instance.Play(SoundEffectDefine.UI_COMMON_CLICK);
			// Each button sets a fixed language index from 0 to 7. These are the values passed on
			// to LanguageIDRecord.Change and MutiLanButtonCtr.SetButton.
			SetLangueValue(0);
		});
		otherObjs.buttonZh.onClick.AddListener(() =>
		{
			AudioManager.Instance.Play(SoundEffectDefine.UI_COMMON_CLICK);
			SetLangueValue(1);
		});
		otherObjs.buttonFan.onClick.AddListener(() =>
		{
			AudioManager.Instance.Play(SoundEffectDefine.UI_COMMON_CLICK);
			SetLangueValue(2);
		});
		otherObjs.buttonFa.onClick.AddListener(() =>
		{
			AudioManager.Instance.Play(SoundEffectDefine.UI_COMMON_CLICK);
			SetLangueValue(3);
		});
		otherObjs.buttonDe.onClick.AddListener(() =>
		{
			AudioManager.Instance.Play(SoundEffectDefine.UI_COMMON_CLICK);


			SetLangueValue(4);
		});
		otherObjs.buttonXiBanYa.onClick.AddListener(() =>
		{
			AudioManager.Instance.Play(SoundEffectDefine.UI_COMMON_CLICK);
			SetLangueValue(5);
		});
		otherObjs.buttonPutaoYa.onClick.AddListener(() =>
		{
			AudioManager.Instance.Play(SoundEffectDefine.UI_COMMON_CLICK);
			SetLangueValue(6);
		});
		otherObjs.buttonTuerQi.onClick.AddListener(() =>
		{
			AudioManager.Instance.Play(SoundEffectDefine.UI_COMMON_CLICK);
			SetLangueValue(7);
		});
		#endregion
		#region MusicButtonCallBack
		musicBtn.button.onClick.AddListener(() =>
		 {
			 AudioManager.Instance.Play(19);
			 musicBtn.OnButtonClick();

			 // Only a stored 1 counts as on. Any other value, including one read from PlayerPrefs,
			 // is treated as off and becomes 1 on the next click.
			 if (musicSwitch == 1)
			 {
				 //关掉声音
				 musicSwitch = -1;
				 SetMusicVolume(musicSwitch);
				 PlayerPrefs.SetInt("Music", musicSwitch);
				 Debug.Log("buttonMusicOff");

			 }
			 else
			 {
				 //打开声音
				 musicSwitch = 1;
				 SetMusicVolume(musicSwitch);

				 PlayerPrefs.SetInt("Music", musicSwitch);
				 Debug.Log("buttonMusicOn");

			 }

		 });

		#endregion
		#region SoundButtonCallBack
		soundBtn.button.onClick.AddListener(() =>
		 {
			 soundBtn.GetComponent<AudioSource>().PlayOneShot(AudioManager.Instance.audioClips[19]);
			 soundBtn.OnButtonClick();
			 if (soundSwitch == 1)
			 {
				 //关掉声音
				 soundSwitch = -1;
				 SetSoundVolume(soundSwitch);

				 PlayerPrefs.SetInt("Sound", soundSwitch);
				 Debug.Log("buttonSoundOff");

			 }
			 else
			 {
				 //打开声音
				 soundSwitch = 1;
				 SetSoundVolume(soundSwitch);

				 PlayerPrefs.SetInt("Sound", soundSwitch);
				 Debug.Log("buttonSoundOn");
			 }

		 });

		#endregion
		//打开语言选择界面
		#region LanguageDisplay
		languageDisplay.onClick.AddListener(() =>
		{
			AudioManager.Instance.Play(SoundEffectDefine.UI_COMMON_CLICK);
			languageDisplayPanel.SetActive(true);
			// The Escape action only deactivates the panel, without the click sound
			// CloseLanguagePanel plays.
			EscapeKeyCtr.Instance.AddDirections(() => { languageDisplayPanel.SetActive(false); });
		});

		#endregion

		//选了别的语言：成为当前语言并存下，带语言组件的文字随之更换
		lanValueChanged.AddListener(() => LanguageIDRecord.Change(lanValue));
		//新手引导的对话也换成新语言
		lanValueChanged.AddListener(() => TutorialManager.Instance.ReloadTutorialLanguage());

		// lastLanValue still holds what lanValue was in Awake. A saved language different from
		// that therefore raises lanValueChanged on the first Update while the panel is active.
		SetLangueValue(LanguageIDRecord.LanguageID);

		SetMusicVolume(PlayerPrefs.GetInt("Music", 1));
		SetSoundVolume(PlayerPrefs.GetInt("Sound", 1));

	}
	void  Start()
	{
		Init();
		// Because the panel is hidden right after Init, Update, and with it lanValueChanged, runs
		// only while the panel is shown.
		gameObject.SetActive(false);
	}

	//set语言ID

	public void SetLangueValue(int v)
	{
		lanValue = v;

		// FindObjectsOfTypeAll also returns inactive objects, so buttons on hidden panels are
		// updated too.
		var multiLanButtons = Resources.FindObjectsOfTypeAll<MutiLanButtonCtr>();
		foreach (var item in multiLanButtons)
		{
			item.SetButton(lanValue);
		}
	}

	/// <summary>  设置 背景音乐 value  </summary>
	private void SetMusicVolume(int v)
	{

		// Maps the stored switch to a 0/1 volume with integer division: 1 gives (1+1)/2 = 1, and
		// -1 gives 0/2 = 0.
		v = (v + 1) / 2;
		GameContext.Instance.SetMusicVolume(v);

	}
	/// <summary>  设置 背景音效 value  </summary>
	private void SetSoundVolume(int v)
	{
		v = (v + 1) / 2;
		GameContext.Instance.SetSoundVolume(v);
		AudioManager.Instance.SetSoundEffect(v);
	}

	#region Set Active  Close 
	void  Update()
	{
		// Comparing with lastLanValue raises the event once per change, even if lanValue was
		// written several times during the frame.
		if (lastLanValue != lanValue)
		{
			lanValueChanged.Invoke();
			lastLanValue = lanValue;
		}
	}
	public void CloseLanguagePanel()
	{
		AudioManager.Instance.Play(SoundEffectDefine.UI_COMMON_CLICK);
		languageDisplayPanel.SetActive(false);
		// PopOut pairs with the AddDirections call made when languageDisplay opened the panel.
		EscapeKeyCtr.Instance.PopOut();
	}

	public void CloseAboutUs_click()
	{
		aboutUs.transform.DOScale(0.0f, GameUIController.Instance.closeDuration).SetEase(GameUIController.Instance.animationCloseCurve).OnComplete(() => { aboutUs.SetActive(false); });
		AudioManager.Instance.Play(SoundEffectDefine.UI_COMMON_CLICK);
		EscapeKeyCtr.Instance.PopOut();
	}

	public void OpenCDK()
	{
		cDKinterface.blackMask.SetActive(true);
		cDKinterface.objects.SetActive(true);
		EscapeKeyCtr.Instance.AddDirections(CloseCDK);
	}

	/// <summary>
	/// CloseCDK does not call PopOut, so it can serve as the Escape action registered in OpenCDK.
	/// CloseCDK_Click adds the PopOut for the button path.
	/// </summary>
	private void CloseCDK()
	{
		cDKinterface.objects.transform.DOScale(0.0f, GameUIController.Instance.closeDuration).SetEase(GameUIController.Instance.animationCloseCurve).OnComplete(() => { cDKinterface.objects.SetActive(false); });
		cDKinterface.blackMask.SetActive(false);
		AudioManager.Instance.Play(SoundEffectDefine.UI_COMMON_CLICK);
	}

	public void CloseCDK_Click()
	{
		CloseCDK();
		EscapeKeyCtr.Instance.PopOut();
	}

	public void CloseCDKWindow()
	{
		// Hides the window at once, without the shrink tween or click sound.
		cDKinterface.objects.SetActive(false);
		cDKinterface.blackMask.SetActive(false);
		EscapeKeyCtr.Instance.PopOut();
	}

	public void GetRedeemCodeReward()
	{
		if (Application.platform == RuntimePlatform.Android)
		{
			// On Android the input text goes to the native side and the window stays open.
			// Elsewhere the input is not read: the window closes and a fixed 500 gold and 50
			// diamonds are granted.
			AndroidCall.Call("useRedeemCode", inputField.text.ToString());
		}
		else
		{
			CloseCDKWindow();
			PlayerGetAssetDisplay asset = GameUITool.FindObjectInScene<PlayerGetAssetDisplay>();
			asset.SetTextDisplay(0);
			AwardsForPlayer awards = new AwardsForPlayer();
			awards.contentInfoDic.Add(AwardsForPlayer.AwardItem.coin, 500);
			awards.contentInfoDic.Add(AwardsForPlayer.AwardItem.diamond, 50);
			GameContext.Instance.GetUserProfiles().Gold += 500;
			GameContext.Instance.GetUserProfiles().Diamond += 50;
			// RefreshUserInfo waits for the reward display's full-screen click, while the profile
			// is saved immediately.
			asset.SetActive().SetAwardsContent(awards).SetContentsImageInfo().FullScreenClick.AddListener(() => { GameUIController.Instance.RefreshUserInfo(); });
			GameContext.Instance.SaveAll();
		}

	}

	#endregion


	#region Class

	[System.Serializable]
	public class OnValueChanged : UnityEvent { };

	#endregion

}
