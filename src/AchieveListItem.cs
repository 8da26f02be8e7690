/*
 * Plain data for one achievement row: the stage being worked on, its progress, reward and flags,
 * plus the callback that claims it.
 */
using System;

public class AchieveListItem
{
	public AchievementEnum achieveType;
	public int level;
	public bool isComplete;
	public bool isAllComplete;
	public string desc;
	public int demandValue;
	public int currentValue;
	public AchievementReward reward;

	public Action OnCompleteCurrentAchieve;

	public override string ToString ()
	{
		return "desc: " + desc + "\nisComplete: " + isComplete;
	}
}
