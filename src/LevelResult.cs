using UnityEngine;

public class LevelResult
{
    private AchievementReward[] rewards = null;
    private bool isWin = false;
    private bool isDamaged = false;		// 是否有收到伤害

    private int getDamageTime = 0;      // 收到伤害的次数

    private int totalGetDamage = 0;		// 累计收到的伤害
    private int killedEnemies = 0;		// 当前已杀死的敌人
    private int needKill = 0;		// 这一关需要杀死的数量

    private AchievementReward finalReward;

    public LevelResult(LevelData levelData)
    {
        killedEnemies = 0;
        isDamaged = false;

        NeedKill = levelData.needKill;

        rewards = new AchievementReward[3];
        rewards[0] = levelData.star1reward;
        rewards[1] = levelData.star2reward;
        rewards[2] = levelData.star3reward;
    }

    /// <summary>
    /// 是否赢了
    /// </summary>
    /// <value><c>true</c> if is win; otherwise, <c>false</c>.</value>
    public bool IsWin { get { return isWin; } set { isWin = value; } }
    /// <summary>
    /// The NeedKill
    /// </summary>
    public int NeedKill { get { return NeedKill1; } set { NeedKill1 = value; } }

    public int NeedKill1
    {
        get
        {
            return needKill;
        }

        set
        {
            needKill = value;
        }
    }
    public void AddKill(int n)
    {
        killedEnemies += n;
        GameContext.Instance.GetAchieveProfiles().killMonsters += n;
    }
    public void OnDamaged(int dmg)
    {
        isDamaged = true;
        getDamageTime++;
        totalGetDamage += dmg;
    }

    // 判定是否通关了此关卡（只要没有死亡便视为通关）
    /// <summary>
    /// 判定是否通关
    /// </summary>
    /// <returns><c>true</c>, if level win was ised, <c>false</c> otherwise.</returns>
    public bool IsWinLevel()
    {
        return true;
    }
    /// <summary>
    /// 是否需要杀死了足够多的敌人
    /// </summary>
    /// <returns><c>true</c>, if kill enough was ised, <c>false</c> otherwise.</returns>
    /// <param name="number">Number.</param>
    public bool IsKillEnough(out int number)
    {
        number = NeedKill;
        return killedEnemies >= number;
    }
    /// <returns><c>true</c>, if no damaged was ised, <c>false</c> otherwise.</returns>
    public bool IsNoDamaged()
    {
        // 血量须达到本关要求
        return HeroController.instance.hp >= GameContext.Instance.GetCurrentLevelHpRequirement();
    }
    /// <summary>
    /// 获取星级
    /// </summary>
    /// <returns>The star.</returns>
    /// <param name="star">Star.</param>
    public bool[] GetStar(out int star)
    {
        bool[] win = new bool[3];


        int _needKill = 0;
        star = 0;
        if (IsWinLevel())
        {
            win[0] = true;
            star++;
        }

        if (IsKillEnough(out _needKill))
        {
            win[1] = true;
            star++;
        }

        if (IsNoDamaged())
        {
            win[2] = true;
            star++;
        }
        return win;
    }
    /// <summary>
    /// 根据星级返回奖励
    /// </summary>
    /// <returns>The reward.</returns>
    /// <param name="star">Star.</param>
    public AchievementReward GetReward(int star)
    {
        return rewards[star - 1];
    }

    /// <summary>
    /// 记录最终奖励
    /// </summary>
    public void SetFinalReward()
    {
        finalReward = GetReward();
    }
    public AchievementReward GetFinalReward()
    {
        return finalReward;
    }
    /// <summary>
    /// 根据星级返回奖励 for bug 3037 fix,完善版本
    /// </summary>
    /// <returns>The reward.</returns>
    public AchievementReward GetReward()
    {
        int curStar;
        GetStar(out curStar);
        GameContext ctx = GameContext.Instance;
        int historyStar = ctx.GetHistoryStar(ctx.GetUserProfiles().curGameLevelIndex); //历史星级

        if (curStar <= historyStar)
        {
            return new AchievementReward() { goldReward = 30 };
        }

        return GetReward(curStar);

    }

}
