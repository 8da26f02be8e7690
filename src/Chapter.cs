/*
 * Serializable group of the chapter screen's references: its panels and level map, a back button,
 * and for each of four chapters an enter button and a text.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 章节面板：四章的入口按钮与星数
/// </summary>
[Serializable]
public class Chapter
{
    public GameObject ChapterPanel;
    public GameObject ChapterOverview;
    public GameObject ChooseLevelMap;
    public Button backToMainUI_btn;

    public Button ChapterEnterMapBtn;
    public Button ChapterEnterMapBtn2;
    public Button ChapterEnterMapBtn3;
    public Button ChapterEnterMapBtn4;

    public Text ChapterText;
    public Text ChapterText2;
    public Text ChapterText3;
    public Text ChapterText4;
}
