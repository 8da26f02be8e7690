/*
 * Builds a level-keyed table of chest mobs from the config asset, then marks each as redeemed from
 * saved PlayerPrefs flags. InitChestDic must run before LoadChestRecord, as Start does.
 * RedeemChest writes the flag to PlayerPrefs and updates the entry.
 */
using System.Collections.Generic;
using UnityEngine;

public class ChestMobMgr : MonoBehaviour {

    const string SAVE_TAG = "chestRecord";
    //宝箱怪配置
    public ChestMobConfig chestMobConfig;

    //保存宝箱怪信息
    Dictionary<int, ChestMob> chestMobDict;

	// Use this for initialization
	void Start ()
    {
        InitChestDic();
        LoadChestRecord();
	}

    // 获取关卡宝箱状态，没有-》0  ，有没有领取-》1  ，有并且领取了-》2
    public int GetLevelChestState(int level)
    {
        if (!IsLevelHasChest(level))
        {
            return 0;
        }
        else
        {
            if (!IsChestRedeemed(level))
            {
                return 1;
            }
            else
            {
                return 2;
            }
        }
    }

    //这一关卡有没有宝箱
    public bool IsLevelHasChest( int level)
    {
        
        if(chestMobDict.ContainsKey(level))
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    // 宝箱是否被领取过
    public bool IsChestRedeemed(int level)
    {
        if (chestMobDict.ContainsKey(level))
        {
            return chestMobDict[level].IsRedeemed;
        }
        // Levels without a chest report true; GetLevelChestState checks presence first, so it
        // returns 0 for them instead.
        return true;
    }
 
    // 领取宝箱
    public void RedeemChest(int level)
    {
        SaveChestRecord(level);
    }

    // 获取某一关的宝箱怪
    public ChestMob GetChest(int level)
    {
        if (chestMobDict.ContainsKey(level))
        {
            return chestMobDict[level];
        }
        return null;
    }

    // 加载宝箱领取记录
    void LoadChestRecord()
    {
        foreach (var item in chestMobDict)
        {
            // The key is the tag plus the level, e.g. level 5 reads chestRecord5; a missing key
            // reads 0, so unsaved chests start unredeemed.
            if (PlayerPrefs.GetInt(SAVE_TAG + item.Key) == 0)
            {
                item.Value.IsRedeemed = false;
            }
            else
            {
                item.Value.IsRedeemed = true;
            }
        }
    }

    // 保存领取记录
    void SaveChestRecord(int level)
    {
        // Levels without a chest are ignored, so nothing is saved for them.
        if (chestMobDict.ContainsKey(level))
        {
            PlayerPrefs.SetInt(SAVE_TAG+level,1);
            chestMobDict[level].IsRedeemed = true;
        }
    }


    // 初始化宝箱字典
    void InitChestDic()
    {
        chestMobDict = new Dictionary<int, ChestMob>();

        foreach (var item in chestMobConfig.baoXiangGuaiPeiZhi)
        {
            // Duplicate levels are logged and skipped, keeping the first entry for each level.
            if (chestMobDict.ContainsKey(item.level))
            {
                Debug.LogError("宝箱怪配置有重复，关卡:" + item.level);
            }
            else
            {
                // Copies each config entry into a new object, so setting IsRedeemed never alters
                // the asset's own entries.
                ChestMob newMob = new ChestMob()
                {
                    level = item.level,
                    gold = item.gold,
                    diamond = item.diamond,
                    IsRedeemed = false
                };
                chestMobDict.Add(item.level, newMob);
            }
        }
    }
}
