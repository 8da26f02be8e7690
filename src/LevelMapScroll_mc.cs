/*
 * Scrolls a level map so the current level's button sits in view whenever the object starts or is
 * enabled, reading that level from PlayerPrefs per chapter. Enabling and disabling also set the
 * global stage state to ChooseLevel and NULL.
 */
using UnityEngine;
using UnityEngine.UI;


public class LevelMapScroll_mc : MonoBehaviour
{
    public RectTransform Map;     
    public RectTransform ButtonsParent;
    [Header("正在玩的关卡")]
    public int PlayingLevel;

	public GameDataInventory dataInventory;
    ScrollRect scrollRect;
    LevelBtnCtr[] ButtonsList;


    int playingLevel;//正在玩的关卡

    // Use this for initialization
    void Start()
    {
        scrollRect = GetComponent<ScrollRect>();

        // Buttons are collected once; Start and OnEnable both check, so whichever runs first fills
        // the cache.
        if (ButtonsList == null)
        {
            ButtonsList = ButtonsParent.GetComponentsInChildren<LevelBtnCtr>();
        }
        Debug.LogFormat("<color=green>定位到当前的章节=={0}</color>",GameInfo.ChapterID);        
        CenteringCurrentLevel(GetCurrentLevel(PlayerPrefs.GetInt("CurrentPlayingChapter" + GameInfo.ChapterID)));
    }

    // Update is called once per frame
    void Update()
    {

    }

    void CenteringCurrentLevel(int currentLevel)
    {
        // Levels map onto 25 buttons: level 27 gives index 1; level 0, the value of a missing key,
        // gives -1 and is clamped to 0.
        int level =((currentLevel-1)%25);
        if(level<0)
        {
            level=0;
        }
        // Difference between map and button positions in the scroll view's local space; only its y
        // is applied, with x reset to 0.
        Vector2 offset = (Vector2)scrollRect.transform.InverseTransformPoint(Map.position) - (Vector2)scrollRect.transform.InverseTransformPoint(ButtonsList[level].gameObject.transform.position);
        Map.anchoredPosition = new Vector2(0, offset.y);
    }
    /// <summary>
    /// 获取当前正在玩的关卡
    /// </summary>
    /// <param name="index">索引值</param>
    /// <returns></returns>
    int GetCurrentLevel(int index)
    {
        return index;
    }

    void OnEnable()
    {
		StageState.stageName=StageState.StageName.ChooseLevel;

        scrollRect = GetComponent<ScrollRect>();
        if (ButtonsList == null)
        {
            ButtonsList = ButtonsParent.GetComponentsInChildren<LevelBtnCtr>();
        }

        CenteringCurrentLevel(GetCurrentLevel(PlayerPrefs.GetInt("CurrentPlayingChapter" + GameInfo.ChapterID)));
    }

    void OnDisable()
    {
		StageState.stageName=StageState.StageName.NULL;

    }
}
