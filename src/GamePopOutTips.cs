/*
 * Spawns in-game tip popups whose text comes from a per-language tips asset. Instance lazily loads
 * the GameTipsPool prefab from Resources when it is first needed, and that object's Awake
 * registers itself. CreateTip either takes literal text or looks up a row index through GetTips.
 * GetTips reads every row's Tips value by reflection and caches the list until
 * LanguageIDRecord.LanguageID changes. The popup parent is found by name on first use and looked
 * up again once it has been destroyed.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class GamePopOutTips : MonoBehaviour
{
    #region 实例化

    /// <summary>
    /// One tips asset per language; GetTipsPackage picks among them by language ID 0 to 7, and the
    /// asset must expose a public dataArray field.
    /// </summary>
    public EnTips enTipsPackage;
    public ZhTips zhTipsPackage;
    public ZhFanTips zhFanTipsPackage;
    public FaTips faTipsPackage;
    public DeTips deTipsPackage;
    public XiBanYaTips xiBanYaTipsPackage;
    public PuTaoYaTips puTaoYaTipsPackage;
    public TuerQiTips tuerQiTipsPackage;

    public GameObject tip;

    /// <summary>Tips that are named rather than numbered: rows of the tips table after the numbered ones.</summary>
    public enum PopOutTipType { OverloadSkillLocked = 11, SpellsSkillLocked = 12 }
    /// <summary>
    /// Cached parent for spawned tips; a destroyed object compares equal to null in Unity, so after
    /// a scene change the parent is found again.
    /// </summary>
    private GameObject TipsLocation;

    /// <summary>
    /// Tip texts in row order, plus the language they were built for; a mismatch triggers a
    /// rebuild.
    /// </summary>
    private List<string> GameRunTimeTips;
    private int tipsLanguageID;

    //---------------------------------

    //c#的单例写法
    private static GamePopOutTips _instance;
    public static GamePopOutTips Instance
    {
        get
        {
            if (_instance == null)
            {
                GameObject go = Instantiate(Resources.Load("GameTipsPool")) as GameObject;
                _instance = go.GetComponent<GamePopOutTips>();
                return _instance;
            }
            else
                return _instance;
        }
    }



    private void Awake()
    {
        _instance = this;
    }

    #endregion

    /// <summary>
    /// 创建提示
    /// </summary>
    public GameObject CreateTip(int index)
    {
        // The index is a row position in the current language's table, e.g.
        // PopOutTipType.SpellsSkillLocked reads row 12; an index past the end throws.
        string explainContent = GetTips(index);
        if (TipsLocation == null)
            GetTipsLocation();
        // The tip prefab is expected to carry a TipInGame component that displays the text.
        GameObject tips = Instantiate(tip, TipsLocation.transform);
        tips.GetComponent<TipInGame>().SetText(explainContent);
        return tips;
    }


    public GameObject CreateTip(string content)
    {
        if (TipsLocation == null)
            GetTipsLocation();
        GameObject tips = Instantiate(tip, TipsLocation.transform);
        tips.GetComponent<TipInGame>().SetText(content);
        return tips;
    }

    /// <summary>
    /// 获取提示位置
    /// </summary>
    private void GetTipsLocation()
    {
        GameObject tipLocation = GameObject.Find("GameUITipsLocation");

        if (tipLocation == null)
            tipLocation = GameObject.Find("Canvas");//如果没有新提示位置就固定在canvas上

        TipsLocation = tipLocation;
    }

    /// <summary>
    /// 获取TIp的内容
    /// </summary>
    private string GetTips(int index)
    {
        if (GameRunTimeTips == null || tipsLanguageID != LanguageIDRecord.LanguageID)
        {
            GameRunTimeTips = new List<string>();
            tipsLanguageID = LanguageIDRecord.LanguageID;

            //获取正确的数据"SO"类
            UnityEngine.Object tipsPackage = GetTipsPackage();

            //使用反射机制获取包中tips数组
            Type t = tipsPackage.GetType();
            Array tipsArray = (Array)t.GetField("dataArray").GetValue(tipsPackage);

            // The row type is taken from the first row, so an empty dataArray throws before the
            // loop starts.
            Type rowType = tipsArray.GetValue(0).GetType();
            for (int i = 0; i < tipsArray.Length; i++)
            {
                object row = tipsArray.GetValue(i);
                string content = rowType.GetProperty("Tips").GetValue(row, null).ToString();
                GameRunTimeTips.Add(content);
            }
            return GameRunTimeTips[index];
        }
        else
            return GameRunTimeTips[index];
    }

    /// <summary>
    /// 获取对应语言的数据包
    /// </summary>
    private UnityEngine.Object GetTipsPackage()
    {
        switch (LanguageIDRecord.LanguageID)
        {
            case 0:
                return enTipsPackage;
            case 1:
                return zhTipsPackage;
            case 2:
                return zhFanTipsPackage;
            case 3:
                return faTipsPackage;
            case 4:
                return deTipsPackage;
            case 5:
                return xiBanYaTipsPackage;
            case 6:
                return puTaoYaTipsPackage;
            case 7:
                return tuerQiTipsPackage;
        }
        // Any language ID outside 0 to 7 gives null, and GetTips then fails when it calls GetType
        // on it.
        return null;
    }
}
