/*
 * A ScriptableObject that holds eight ordered achievement chains and turns each into list rows. It
 * reads the saved completed counts from the achievement profile, builds one AchieveListItem per
 * chain for the stage after the last completed one, and attaches a callback that advances the
 * count and grants that stage's reward. Rewards go to the user profile, feed the achievement gold
 * and magic-stone counters, and are then saved. The concrete achievement classes below each give a
 * demand value from their own data and a current value read live from the profiles.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(menuName="成就系统配置")]
public class AchievementMgr : ScriptableObject
{	

	#region 定义成就项

    [Tooltip("学会过载")]
	public GameEventLearnGZAchievement[] learnGZ;
    [Tooltip("学会技能")]
	public GameEventLearnSpellAchievement[] learnSpell;  

    [Tooltip("完成关卡")]
	public CompleteLevelAchievement[] completeLevel;
    [Tooltip("三星完成关卡")]
	public PerfectCompleteLevelAchievement[] perfectCompleteLevel; 
    [Tooltip("消灭怪物")]
	public KillMobAchievement[] killMob;
    [Tooltip("累计连击数")]
	public ComboAchievement[] combo;
    [Tooltip("累计升级次数")]
	public UpgradeAchievement[] upgrade;
    [Tooltip("累计获得金币")]
	public GainGOLDAchievement[] gainGold;
	#endregion

	/// <summary>
	/// Cached on first use and replaced in GetReward; the claim callbacks read this field when they
	/// run, not when they were created.
	/// </summary>
	private AchievementProfiles profile;

	//得到成就页面的标签内容
	public List<AchieveListItem> GetAchieveListContents()
	{
		if (profile == null)
			profile = GameContext.Instance.GetAchieveProfiles ();
		
		List<AchieveListItem> list = new List<AchieveListItem> ();
		// Same pattern for every chain: show the stage after the completed count, and on claim
		// raise the count and reward the stage now at that index. E.g. CompletedLevel 0 shows
		// completeLevel[1]; claiming makes it 1 and rewards completeLevel[1].
		AchieveListItem achieveItem = GetCurrentAchieveItemInfo(profile.CompletedLevel,completeLevel);
		achieveItem.OnCompleteCurrentAchieve = delegate() {
			profile.CompletedLevel++;
            CompleteAchieve(profile.CompletedLevel, completeLevel);
		};
		list.Add (achieveItem);

		achieveItem = GetCurrentAchieveItemInfo (profile.CompletedPerfectLevel, perfectCompleteLevel);
		achieveItem.OnCompleteCurrentAchieve = delegate() {
			profile.CompletedPerfectLevel++;
			CompleteAchieve (profile.CompletedPerfectLevel, perfectCompleteLevel);
		};
		list.Add (achieveItem);

		achieveItem = GetCurrentAchieveItemInfo (profile.CompletedkillMonsters, killMob);
		achieveItem.OnCompleteCurrentAchieve = delegate() {
			profile.CompletedkillMonsters++;
			CompleteAchieve (profile.CompletedkillMonsters,killMob);
		};
		list.Add (achieveItem);

		achieveItem = GetCurrentAchieveItemInfo (profile.CompletedComboTimes, combo);
		achieveItem.OnCompleteCurrentAchieve = delegate() {
			profile.CompletedComboTimes++;
			CompleteAchieve (profile.CompletedComboTimes, combo);
		};
		list.Add (achieveItem);

		achieveItem = GetCurrentAchieveItemInfo (profile.CompletedGainGold, gainGold);
		achieveItem.OnCompleteCurrentAchieve = delegate() {
			profile.CompletedGainGold++;
			CompleteAchieve (profile.CompletedGainGold, gainGold);
		};
		list.Add (achieveItem);

		achieveItem = GetCurrentAchieveItemInfo (profile.CompletedUpgradeTimes, upgrade);
		achieveItem.OnCompleteCurrentAchieve = delegate() {
			profile.CompletedUpgradeTimes++;
			CompleteAchieve (profile.CompletedUpgradeTimes,upgrade);
		};
		list.Add (achieveItem);

		achieveItem = GetCurrentAchieveItemInfo (profile.CompletedLearnGZ, learnGZ);
		achieveItem.OnCompleteCurrentAchieve = delegate() {
			profile.CompletedLearnGZ++;
			CompleteAchieve (profile.CompletedLearnGZ, learnGZ);
		};
		list.Add (achieveItem);

		achieveItem = GetCurrentAchieveItemInfo (profile.CompletedLearnSpell, learnSpell);
		achieveItem.OnCompleteCurrentAchieve = delegate() {
			profile.CompletedLearnSpell++;
			CompleteAchieve (profile.CompletedLearnSpell, learnSpell);
		};
		list.Add (achieveItem);

		return list;
	}

	//将成就的类同一放到列表中，将列表内各项列出名称便于进行比对操作
	public AchieveListItem GetCurrentAchieveItemInfo(int completedIndex, AbstractAchievement[] achieveItemArray)
	{
		// The row always describes the element after the completed index.
		int achieveItemIndex = completedIndex + 1;
		
		// Once the completed index reaches the last slot, e.g. 2 in a 3-element array, the chain
		// is all complete and a finished row is built from the last element, with no reward.
		if (completedIndex >= achieveItemArray.Length - 1)
        {
			
			AbstractAchievement lastAchieve = achieveItemArray [achieveItemArray.Length - 1];
			return new AchieveListItem () {
				achieveType = lastAchieve.GetAchieveType (),
				level = completedIndex,
				currentValue = lastAchieve.GetCurrentValue (),
				demandValue = lastAchieve.GetDemandValue (),
				desc = "ALL COMPLETED",
				reward = null,
				isComplete = false,
				isAllComplete = true
			};
		}

		// Here the index is at most Length-1, so the lookup stays in range.
		AbstractAchievement nextAchieve = achieveItemArray [achieveItemIndex];
		AchieveListItem nextItem = new AchieveListItem () {
			achieveType = nextAchieve.GetAchieveType (),
			currentValue = nextAchieve.GetCurrentValue (),
			demandValue = nextAchieve.GetDemandValue (),
			reward = nextAchieve.reward,
			level=achieveItemIndex
		};

		// A stage counts as claimable as soon as the live current value reaches its demand; the
		// count only advances when the player claims it.
		if (nextItem.currentValue >= nextItem.demandValue) {
			nextItem.isComplete = true;
		} else {
			nextItem.isComplete = false;
		}
		return nextItem;
	}

	//领取奖励
	public void CompleteAchieve(int completedIndex,AbstractAchievement[] achieveArray)
	{
		//完成成就会传入完成的编号：0
		if (completedIndex >= achieveArray.Length) {
			// Guards against claiming past the end of the chain; nothing is granted or saved.
			Debug.LogError ("成就完成等级" + completedIndex + "超出上限" + (achieveArray.Length - 1));
			return;
		}

		//完成成就编号之后对应的大奖会被完成：抽取成就中的一条
		AbstractAchievement achieve = achieveArray [completedIndex];
		//加入数据计费点
		FenreVik.AreAnalyticsUnityClient.AresDesignEvent ("Finish" +achieve.GetAchieveType().ToString()+achieve.GetDemandValue().ToString()
			+"AchievementBonus");

		// Grants the reward between the two analytics events, and only saves afterwards.
		GetReward (achieve.reward);

		//加入数据计费点
		FenreVik.AreAnalyticsUnityClient.AresDesignEvent ("Receive" + achieve.GetAchieveType ().ToString () + achieve.GetDemandValue ().ToString ()
			+ "AchievementBonus");
		GameContext.Instance.SaveAll ();
	}

	/// <summary>
	/// Adds every reward field to the user profile and also counts gold and magic stone towards the
	/// achievement totals, so claimed gold feeds the gold chain. It does not save; CompleteAchieve
	/// does.
	/// </summary>
	public void GetReward(AchievementReward reward)
	{
		var userProfile = GameContext.Instance.GetUserProfiles ();
		userProfile.Diamond += reward.diamondReward;
		userProfile.Gold += reward.goldReward;
		userProfile.MagicStone += reward.magicStoneReward;
		userProfile.Stamina += reward.staminaReward;
		userProfile.BookPage += reward.bookPageReward;
		userProfile.hpStone += reward.hpStone;
		userProfile.dmgStone += reward.dmgStone;
		userProfile.effectStone += reward.effectStone;
		
		Debug.Log ("get diamond:" + reward.diamondReward);
		Debug.Log ("get gold:" + reward.goldReward);
		Debug.Log ("get magic stone:" + reward.magicStoneReward);
		Debug.Log ("get stamina:" + reward.staminaReward);
		Debug.Log ("get bookPage:" + reward.bookPageReward);

		// Refreshes the cached profile before updating its totals.
		profile = GameContext.Instance.GetAchieveProfiles();
		profile.gainGold += reward.goldReward;
		profile.gainMagicStone += reward.magicStoneReward;
	}
}

/// <summary>
/// The rewards for one achievement stage, as amounts added to the user profile.
/// </summary>
[System.Serializable]
//成就阶段对应的奖励
public class AchievementReward
{
	public int goldReward;
	public int magicStoneReward;
	public int staminaReward;
	public int diamondReward; 
	public int bookPageReward;
	public int hpStone; //生命磨刀石
	public int dmgStone; //攻击磨刀石 
	public int effectStone; //技能磨刀石
	#region Public Method
	//与成就奖励发放相关的方法
	//获得奖励内容
	public static void GetReward(AchievementReward reward)
	{
		// Unlike AchievementMgr.GetReward, this one does not touch the achievement totals, and it
		// saves on its own.
		var userProfile = GameContext.Instance.GetUserProfiles ();
		userProfile.Diamond += reward.diamondReward;
		userProfile.Gold += reward.goldReward;
		userProfile.MagicStone += reward.magicStoneReward;
		userProfile.Stamina += reward.staminaReward;
		userProfile.BookPage += reward.bookPageReward;
		userProfile.hpStone += reward.hpStone;
		userProfile.dmgStone += reward.dmgStone;
		userProfile.effectStone += reward.effectStone;
		

		GameContext.Instance.SaveAll ();
	}
	#endregion
}

/// <summary>
/// A stage reached by finishing a given number of levels.
/// </summary>
[System.Serializable]
//完成时打开的面板，完成关卡后记录值，通关相关的成就
//c,累计成就:过关（关卡）/完成
public class CompleteLevelAchievement: AbstractAchievement
{
	public int completeLevel;

	#region implemented abstract members of AbstractAchievement

	//固定要过XX关卡才算是完成  
	public override int GetDemandValue ()
	{
		return this.completeLevel;
	}
	//当前已获得的通关关卡的数目，来源于UserProfile,不一定是解锁最新关卡但是通关的值一定
	public override int GetCurrentValue ()
	{
		// Reads the achievement profile's completeLevel total, not the CompletedLevel claim count
		// used for stage indexing.
		return GameContext.Instance.GetAchieveProfiles().completeLevel;
	}
	//获得当前成就的类型
	public override AchievementEnum GetAchieveType ()
	{
		return AchievementEnum.FinishLevel;
	}

	#endregion
}

[System.Serializable]
//完美通关
public class PerfectCompleteLevelAchievement: AbstractAchievement
{
	public int completeLevel;

	#region implemented abstract members of AbstractAchievement

	public override int GetDemandValue ()
	{
		return this.completeLevel;
	}

	public override int GetCurrentValue ()
	{
		return GameContext.Instance.GetAchieveProfiles().perfectCompleteLevel;
	}

	public override AchievementEnum GetAchieveType ()
	{
		return AchievementEnum.PerfectFinishLevel;
	}

	#endregion
}

[System.Serializable]
//消灭怪物
public class KillMobAchievement: AbstractAchievement
{
	
	public int demandKill;

	#region implemented abstract members of AbstractAchievement

	public override int GetDemandValue ()
	{
		return this.demandKill;
	}

	public override int GetCurrentValue ()
	{
		return GameContext.Instance.GetAchieveProfiles().killMonsters;
	}

	public override AchievementEnum GetAchieveType ()
	{
		return AchievementEnum.killEnemy;
	}

	#endregion
}

[System.Serializable]
//达到连击
public class ComboAchievement: AbstractAchievement
{
	public int comboTimes;

	#region implemented abstract members of AbstractAchievement

	public override int GetDemandValue ()
	{
		return this.comboTimes;
	}

	public override int GetCurrentValue ()
	{
		return GameContext.Instance.GetAchieveProfiles().comboTimes;
	}

	public override AchievementEnum GetAchieveType ()
	{
		return AchievementEnum.Combo;
	}

	#endregion
}

[System.Serializable]
//获取金币
public class GainGOLDAchievement: AbstractAchievement
{
	public int amount;

	#region implemented abstract members of AbstractAchievement

	public override int GetDemandValue ()
	{
		return this.amount;
	}

	public override int GetCurrentValue ()
	{
		return GameContext.Instance.GetAchieveProfiles().gainGold;
	}

	public override AchievementEnum GetAchieveType ()
	{
		return AchievementEnum.EarnGold;
	}

	#endregion
}

[System.Serializable]
//学会过载
public class GameEventLearnGZAchievement: AbstractAchievement
{
	/// <summary>
	/// The GZ stage's demand is fixed rather than serialized, so every element of the learnGZ array
	/// asks for the same value.
	/// </summary>
	public string description = "LEARN GZ";

	#region implemented abstract members of AbstractAchievement

	/// <summary>
	/// Returns a fixed demand of 3.
	/// </summary>
	public override int GetDemandValue ()
	{
        //过载技能满级为3
        return 3;
	}

	/// <summary>
	/// Derived from the current level index, e.g. curLevelIndex 4 gives 3, which meets the demand
	/// of 3.
	/// </summary>
	public override int GetCurrentValue ()
	{
        //从第二关开始获得过载技能并且编号是从0开始的
		return GameContext.Instance.GetUserProfiles().curLevelIndex-1;
	}

	public override AchievementEnum GetAchieveType ()
	{
		return AchievementEnum.UnlockGZ;
	}

	#endregion
}

[System.Serializable]
//学会技能
public class GameEventLearnSpellAchievement: AbstractAchievement
{

	public string description = "LEARN SKILL";

	#region implemented abstract members of AbstractAchievement

	/// <summary>
	/// Returns a fixed demand of 6, against the same curLevelIndex-1 measure used for GZ.
	/// </summary>
	public override int GetDemandValue ()
	{
        //魔咒满级是6个
		return 6;
	}

	public override int GetCurrentValue ()
	{
        //从第二关开始获取解锁魔咒
		return GameContext.Instance.GetUserProfiles().curLevelIndex-1;
	}

	public override AchievementEnum GetAchieveType ()
	{
		return AchievementEnum.UnlockSpell;
	}

	#endregion
}
