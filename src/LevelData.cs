using System;
using System.Collections.Generic;

/// <summary>
/// One level: the stamina it costs, the kills it needs, the monsters' speed, the reward of each
/// star and the monsters of its rounds.
/// </summary>
[Serializable]
public class LevelData
{
    public int stamina;
    public int needKill;
    public int speed;

    public AchievementReward star1reward;
    public AchievementReward star2reward;
    public AchievementReward star3reward;

    // A row is one string of monster ids, one per grid column, separated by commas, e.g.
    // "0,3,0,0,16,-1": ids count from 1, 0 is an empty cell, -1 a cell covered by a boss.
    // mobDeploy holds the rows that enter one per round, preSpawnMobs the rows on the grid at the start.
    public string[] mobDeploy;
    public string[] preSpawnMobs;

    /// <summary>
    /// The rounds' rows as monster prefab indices (ids minus one, so an empty cell is -1).
    /// </summary>
    public List<List<int>> GetMobDeployFromOne()
    {
        return ParseRows(mobDeploy);
    }

    /// <summary>
    /// The rows on the grid at the start, as monster prefab indices (ids minus one).
    /// </summary>
    public List<List<int>> GetPreSpawnMobs()
    {
        return ParseRows(preSpawnMobs);
    }

    // New lists on each call: the grid marks boss cells in them while it plays.
    private static List<List<int>> ParseRows(string[] rows)
    {
        List<List<int>> result = new List<List<int>>();
        if (rows == null)
        {
            return result;
        }
        foreach (string row in rows)
        {
            List<int> mobs = new List<int>();
            foreach (string id in row.Split(','))
            {
                mobs.Add(int.Parse(id.Trim()) - 1);
            }
            result.Add(mobs);
        }
        return result;
    }
}
