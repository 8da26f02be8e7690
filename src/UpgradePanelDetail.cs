/*
 * Plain data holders for an upgrade panel: a detail record with display strings, an affordability
 * flag and an upgrade callback, plus rows that pair a current value with the next one.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class UpgradePanelDetail {
    public string title; //升级选择词条名字
    public string level; //当前选择升级词条的等级
    public string description; //升级选择词条的能力描述
    public List<UpgradeEffectItem> items; //升级后能力变化值
    public string stone; // 选中升级词条需要的粉碎钻花费
    public string gold; // 选中升级词条需要的金币花费
    public bool canUpgrade; //选中升级词条时是否满足升级条件
    public Action Upgrade; //升级委托
}
public class UpgradeEffectList {
    public static List<UpgradeEffectItem> GetEffectList(int curlv) {
        List<UpgradeEffectItem> list = new List<UpgradeEffectItem>();
        // Builds a single LEVEL row with the level and the next level as text; e.g. curlv 3 gives
        // "3" and "4".
        list.Add(new UpgradeEffectItem(UpgradeType.LEVEL, String.Empty + curlv, String.Empty + (curlv + 1)));
        return list;
    }

}
public class UpgradeEffectItem {
    public UpgradeType type;
    public string current;
    public string next;

    public UpgradeEffectItem(UpgradeType t, string c, string n) {
        type = t;
        current = c;
        next = n;
    }
}
