/*
 * One row of the achievement list. It looks up its AchieveListItem from the achievement manager by
 * m_type and rebuilds the artwork, progress bar, reward texts and buttons from it. It also derives
 * m_State, which AchievementsSort uses both to order rows and to decide the red-point badge.
 * Set-up runs once, from Start or, if the object is disabled before Start runs, from OnDisable;
 * both paths call init and register the row with the sorter. Clicking collect runs the item's
 * OnCompleteCurrentAchieve, then opens the award display, whose full-screen click refreshes this
 * row, the user info and the badge.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.Events;
using System;

public class AchieveItem : ITextFormatter, IComparable<AchieveItem>
{
	/// <summary>
	/// Supplies the frame prefabs indexed by GetIndex.
	/// </summary>
	[SerializeField] private SpriteSources spriteSources;

	[HeaderAttribute("--------点击领取，奖品飞向顶部--------")]
	public GameObject DiamondPrefab;

	public GameObject coinPrefab;

	public Transform diamondTransform;
	public Transform coinTransform;

	[Space]
	public Image tableCloth;
	public Image imaScaleFill;
	public GameObject tick;
	[SpaceAttribute(25)]
	public GameObject btNotGet;
	public GameObject btGet;
	public GameObject btFinish;
	public GameObject awards;
	[SpaceAttribute(25)]
	public Text Scale;
	[SpaceAttribute(25)]
	public Text texCoin;
	public Text texDiamond;
	public Text texOther;
	public Text titleDecription;

    public Text currentLevel;
	[Space]
    public Button GetRewardBtn;
	private AchieveListItem itlistItem;

	public Transform framePos;

	private PlayerGetAssetDisplay assetDisplay; //用于显示奖励（暂定成就内的显示方式不变）
	private AwardsForPlayer awardPanel;
	private AchievementsSort achievementsSort;

	public AchievementEnum m_type;
	//列表中项目的状态
	public AchieveState m_State = AchieveState.Null;

	private enum BtnState
	{
		notCollect,
		Collect,
		Finish
	}

	void Awake()
    {
		// Restores the GZ-to-spell switch on later runs; the flag is written in init only when a
		// row is already UnlockSpell and that chain is all complete.
		if (PlayerPrefs.GetInt("ConvertToUnlockSpell")==1 && m_type == AchievementEnum.UnlockGZ)
        {
			m_type = AchievementEnum.UnlockSpell;
		}
		achievementsSort = GetComponentInParent<AchievementsSort>();

		// itlistItem and awardPanel used here are the ones built by the last init, so the row must
		// have been initialized before it can be clicked.
		GetRewardBtn.onClick.AddListener (() => {
			itlistItem.OnCompleteCurrentAchieve ();

			AudioManager.Instance.Play (AudioEvent.UI_PLAYERGETASSET);

			assetDisplay.SetActive ().SetAwardsContent (awardPanel).SetContentsImageInfo().FullScreenClick.AddListener(()=>{
				RefreshInfo();
				GameUIController.Instance.RefreshUserInfo();
				//红点改变相关
				RefreshAchievementRedPoint();
			});


		});

		// The not-yet-claimable button only shakes the row and shows a tip; nothing is granted.
		btNotGet.GetComponent<Button>().onClick.AddListener(()=> {

            AudioManager.Instance.Play (SoundEffectDefine.UI_COMMON_CLICK_INVALID);
			DoShake ds = GetComponentInChildren<DoShake> ();
			ds.ShakeSelf ();
			GamePopOutTips.Instance.CreateTip(9);//点击图标(弹出提示)

		});
	}
		
	/// <summary>
	/// Removes the achievement red point only when no registered row is still in the CanGet state.
	/// </summary>
	static void RefreshAchievementRedPoint(){
        if(! MCSingleton.Singleton<AchievementsSort>.Instance.HasNewAchievement2Get()){
            RedPointPoolManager.Instance.RemoveRedPointFromList("RedPointAchievement");
		}
	}

	/// <summary>
	/// Guards the one-time set-up shared by Start and OnDisable, so the row is registered with the
	/// sorter once.
	/// </summary>
	bool hasInitialized;
    void Start()
	{
		if (!hasInitialized) {
			assetDisplay = FindObjectOfType<PlayerGetAssetDisplay> (); //获得可以用于显示文字的资源对象
			assetDisplay.SetTextDisplay (1);
			init (); //列表项配置文件的初始化

            AddThisToAchievementSort();

            SetThisItemAsInitialized();
		}
	}

    private void AddThisToAchievementSort(){
        achievementsSort.AddToList(this);
    }

    //刷新成就相关的项目但不允许虚构新的成就排序项目(只是界面展示刷新而已)
    public void RefreshAchieveItem(){
		RefreshInfo();
	}

	//成就界面打开无作用|关卡结束后自动更新成就状态展示
	void RefreshInfo()
    {
        init();

        //如果是魔咒的话，会将文字变成魔咒过载的文字显示
		Debug.Log("<color=green>更新成就！！！</color>");
		if (m_type==AchievementEnum.UnlockSpell)
        {
			GetComponentInChildren<AchievementTextSelector> ().RefreshText ();
		}

		//对所有的文字文本进行刷新
		StaticTextLanguageSelector[] languageSelector=transform.GetComponentsInChildren<StaticTextLanguageSelector>();
		foreach(StaticTextLanguageSelector item in languageSelector)
        {
			item.Init();
		}
    }
	void Update()
    {
        
    }

	/// <summary>
	/// Maps an achievement type to an index into contentSpritesPrefabs. UnlockGZ, UnlockSpell and
	/// none all share index 3; any other type gives -1.
	/// </summary>
	int GetIndex(AchievementEnum achieveType)
    {
		switch (achieveType) {
		case AchievementEnum.FinishLevel:
			return 0;
		case AchievementEnum.PerfectFinishLevel:
			return 1;
		case AchievementEnum.Combo:
			return 2;
		case AchievementEnum.UnlockGZ:
			return 3;
		case AchievementEnum.UnlockSpell:
			return 3;
		case AchievementEnum.Upgrade:
			return 4;
		case AchievementEnum.EarnGold:
			return 5;
		case AchievementEnum.killEnemy:
			return 6;

            case AchievementEnum.none:
                return 3;
		default:
			return -1;
		}
	}

	/// <summary>
	/// Fetches a freshly built list each call, so itlistItem is a new object every time and changes
	/// to it are not stored back.
	/// </summary>
	private void init()
	{
		//传入的参数(成就项)
		var list = GameContext.Instance.achievementMgr.GetAchieveListContents ();
		itlistItem = list.Find (x => x.achieveType.Equals(m_type));
		// When the GZ chain is all complete, the row becomes the spell row and looks up that
		// chain's item instead.
		if (itlistItem.isAllComplete && m_type == AchievementEnum.UnlockGZ)
        {
				m_type = AchievementEnum.UnlockSpell;
				var list2 = GameContext.Instance.achievementMgr.GetAchieveListContents ();
				itlistItem = list2.Find(x => x.achieveType.Equals (m_type));
		}
		else if (itlistItem.isAllComplete && m_type == AchievementEnum.UnlockSpell)
        {
            // Reaching this point means the spell chain is also all complete; the flag makes Awake
            // start as UnlockSpell next time.
            Debug.Log("<color=green>当前升级技能为魔咒，itlistItem==null</color>");
            PlayerPrefs.SetInt("ConvertToUnlockSpell",1); //记录转化成就
			var list2 = GameContext.Instance.achievementMgr.GetAchieveListContents ();
			itlistItem = list2.Find(x => x.achieveType.Equals (m_type));
		}

        //------------切换立绘------------
		tick.SetActive (false);
		// Clears the previous frame art so repeated refreshes do not stack copies.
		foreach (Transform old in framePos) {
			Destroy (old.gameObject);
		}
		var content = Instantiate (spriteSources.contentSpritesPrefabs [GetIndex (m_type)], framePos);
		content.GetComponent<FramePos> ().shining.SetActive (false);

        //成就全部完成
		if (Finished (itlistItem)) {
			// An all-complete item carries a null reward, so this branch skips every reward field
			// and only shows the finished look.
			btNotGet.SetActive (false);
			btGet.SetActive (false);
			btFinish.SetActive (true);
			texCoin.transform.parent.gameObject.SetActive(false);
			Scale.gameObject.SetActive (false);
			imaScaleFill.fillAmount = 1;
            if(LanguageIDRecord.LanguageID==1)
            {
                titleDecription.text = "已完成";
            }
            else
            {
                titleDecription.text = "Finished";
            }
			tick.SetActive (true);
			content.GetComponent<FramePos>().shining.SetActive (true);
			awards.SetActive (false);

			//判断是否为技能解锁
			if (m_type==AchievementEnum.UnlockSpell)
            {
				currentLevel.text = "2";
			}
        }
		else
        {
            //当进入到这里的时候表示成就没有满级，根据状态就能够对底下的按钮状态进行更改和触发
			SetAwardBtnState (itlistItem.isComplete); //根据状态修改按钮的样子
			// Caps progress at the demand, e.g. current 12 with demand 10 shows "10/10" and a full
			// bar.
			itlistItem.currentValue = Mathf.Clamp (itlistItem.currentValue, 0, itlistItem.demandValue);
			Scale.text = itlistItem.currentValue.ToString () + "/" + itlistItem.demandValue.ToString (); //等于你玩的关卡数目
			// Float division gives the bar fraction, e.g. 7 of 10 gives 0.7.
			imaScaleFill.fillAmount = (float)itlistItem.currentValue / itlistItem.demandValue;
			// level is the index of the stage being worked on, shown one-based.
			currentLevel.text = (itlistItem.level + 1).ToString ();
			//判断是否为技能解锁
			if (m_type == AchievementEnum.UnlockSpell)
            {
				currentLevel.text = "2";
			}

			//判断传入各项内容是否包含0
			texCoin.text = itlistItem.reward.goldReward.ToString ();
			ControlContentElements (texCoin);
			texDiamond.text = itlistItem.reward.diamondReward.ToString ();
			ControlContentElements (texDiamond);
			texOther.text = itlistItem.reward.magicStoneReward.ToString ();
			ControlContentElements (texOther);

			// Only non-zero rewards go into the dictionary handed to the award display.
			awardPanel = new AwardsForPlayer ();
			if (itlistItem.reward.goldReward != 0)
				awardPanel.contentInfoDic.Add (AwardsForPlayer.AwardItem.coin, itlistItem.reward.goldReward);
			if (itlistItem.reward.diamondReward != 0)
				awardPanel.contentInfoDic.Add (AwardsForPlayer.AwardItem.diamond, itlistItem.reward.diamondReward);
			if (itlistItem.reward.magicStoneReward != 0)
				awardPanel.contentInfoDic.Add (AwardsForPlayer.AwardItem.magicStone, itlistItem.reward.magicStoneReward);
		}

        //这里已经获取到了成就的状态
        SetItemState();
	}

	//设置成就的状态
	private void SetItemState(){

		//当成就处于可以领取状态的时候
		if (itlistItem.isComplete){

			if (m_State == AchieveState.OnGoing)
            {
				
			}
				
			// A claimable row sets CanGet and adds the achievement red point under the achievement
			// UI object.
			m_State = AchieveState.CanGet;
		//对应进行红点添加
			Transform achieveTrans = GameUITool.Find (GameObjectIdentifier.IDName.achievment);//已经获得父物体的transform
			RedPointPoolManager.Instance.AddRedPointInList ("RedPointAchievement", achieveTrans);

		} else if (!itlistItem.isAllComplete) {
			// Not complete and not finished: any progress above zero counts as OnGoing, exactly
			// zero as NotStart.
			if (itlistItem.currentValue != 0) {
				m_State = AchieveState.OnGoing;
			} else {
				m_State = AchieveState.NotStart;
			}
		} else {
			//当这一项已经是满级的时候
			m_State = AchieveState.Finish;
		}
	}

	//控制订金的父物体是否可以使用依靠数值是否等于0来进行
	void ControlContentElements(Text text)
    {
		// Compares the displayed text, so a reward of 0 hides its whole parent entry.
		if (text.text == "0") {
			text.transform.parent.gameObject.SetActive (false);
		} else {
			text.transform.parent.gameObject.SetActive (true);
		}
	}


	void SetAwardBtnState(BtnState btnState)
	{
		switch (btnState) {
		case BtnState.notCollect:
				btNotGet.SetActive (true);
				btGet.SetActive (false);
				btFinish.SetActive (false);
			break;
		case BtnState.Collect:
				btNotGet.SetActive (false);
				btGet.SetActive (true);
				btFinish.SetActive (false);
			break;
		case BtnState.Finish:
				btNotGet.SetActive (false);
				btGet.SetActive (false);
				btFinish.SetActive (true);
			break;
		default:
			break;
		}
	}

	//传入布尔值设置领取按钮的状态
	void SetAwardBtnState(bool isComplete)
	{
		// Claimable shows only the collect button; otherwise only the not-yet button shows.
		if (isComplete)
        {
			btNotGet.SetActive(false);
			btGet.SetActive(true);
			btFinish.SetActive(false);
		} else {
			btNotGet.SetActive(true);
			btGet.SetActive(false);
			btFinish.SetActive(false);
		}
	}

	bool Finished(AchieveListItem itlistItem)
	{
		if (itlistItem.isAllComplete) {
			return true;
		} else {
			return false;
		}
	}
	#region IComparable implementation

	/// <summary>
	/// Orders rows by the underlying value of m_State, ascending; equal states compare as 0.
	/// </summary>
	public int CompareTo (AchieveItem other)
	{
		if (m_State > other.m_State)
			return 1;
		else if (m_State < other.m_State)
			return -1;
		
		return 0;
	}

	/// <summary>
	/// Supplies the current stage's demand value as the formatter's parameter.
	/// </summary>
	public override object GetParameterAtStart ()
	{
		return this.itlistItem.demandValue;
	}

    private void SetThisItemAsInitialized(){
        hasInitialized = true;
    }

    private void OnDisable()
    {
        // Lets a row that was disabled before Start still initialize and register. This path does
        // not call SetTextDisplay, but OnEnable does.
        if (!hasInitialized){
			assetDisplay = FindObjectOfType<PlayerGetAssetDisplay> (); //获得可以用于显示文字的资源对象
			init (); //列表项配置文件的初始化
			AddThisToAchievementSort ();
			SetThisItemAsInitialized ();
		}
    }

    //每当界面打开的时候提示信息的文字确定一下
    private void OnEnable()
    {
        //预制体提示文字设置
        var pg = FindObjectOfType<PlayerGetAssetDisplay>();
        // Resets the award display's text mode each time the row is shown.
        pg.SetTextDisplay(1);
    }

    #endregion
}
