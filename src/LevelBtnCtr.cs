/*
 * Drives one level button on the map. It works out the button's global level number from its place
 * among its siblings and the chapter, and reads that level's star results from the GameDataCache
 * score table, filling the table from GameContext on first use. It then shows the normal or boss
 * art in locked, passed or current form, with stars and chest state. Start does all the setup and
 * is run again one frame after each enable through the Check coroutine. Clicking a passed level
 * records it as the level to play and opens the shared skill selection panel.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using MCSingleton;
using Spine.Unity;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class LevelBtnCtr : MonoBehaviour
{
    [Header("普通关数字")]
    [SerializeField]
    private Text LevelNumText;
    [Header("未解锁关数字")]
    [SerializeField]
    private Text LevelNumTextLocked;
    [Header("正在玩儿关数字")]
    [SerializeField]
    private Text LevelNumTextPlaying;
    [Header("Boss关数字")]
    [SerializeField]
    private Text LevelNumTextBoss;

    [Header("普通关卡按钮")]
    [SerializeField]
    private GameObject NormalButton;

    [SerializeField]
    private GameObject NormalButtonPassed;

    [Header("Boss关卡按钮")]
    [SerializeField]
    private GameObject BossButton;

    [SerializeField]
    private GameObject BossButtonPassed;

    [Header("正在玩的普通关")]
    [SerializeField]
    private GameObject PlayingNormal;

    [Header("正在玩的Boss关")]
    [SerializeField]
    private GameObject PlayingBoss;

    /// <summary>
    /// 是 Boss 关卡吗?
    /// </summary>
    [Header("Boss关卡")]
    public bool IsBossLevel;

    /// <summary>
    /// 关卡通关了吗?
    /// </summary>
    private bool isPassed;

    private int levelID;

    /// <summary>
    /// One entry per star: the number of true values sets how many stars StarLevelCtr shows, and
    /// null counts as none.
    /// </summary>
    private bool[] score;//得分。
    private bool[] previousScore;
    private bool isChoosingLevel;//正在选择关卡的状态。

    private StarLevelCtr[] starLevelCtrs;

    //技能选择界面；
    private GameObject skillSelectPanel;

    /// <summary>
    /// Set at the end of Start and in OnDisable; Check reruns Start when it sees the flag set and
    /// then clears it.
    /// </summary>
    private bool levelBtnsInitFinish;

    private int buttonIndex;


    private Coroutine check;

    /// <summary>
    /// index 从1开始
    /// </summary>
    public int ButtonIndex
    {
        get
        {
            // Global 1-based level number with 25 buttons per chapter, so sibling 3 in chapter 1
            // gives 3 + 1*25 + 1 = 29.
            return transform.GetSiblingIndex() + (GameInfo.ChapterID + 1 - 1) * 25 + 1;
        }
    }

    /// <summary>
    /// 通关了吗?
    /// </summary>
    public bool IsPass
    {
        get
        {
            if (GameDataCache.LevelResult != null)
            {
                // A level counts as passed when its entry in the score table is not null, so the
                // score arrays double as the passed flag.
                return GameDataCache.LevelResult[ButtonIndex] != null;
            }
            else
            {

                return GameContext.Instance.GetLevelResult()[ButtonIndex] != null;
            }
        }
    }


    private void Start()
    {

        buttonIndex = ButtonIndex;

        // The skill panel is one shared object taken from GameDataCache, so every button opens the
        // same one.
        skillSelectPanel = GameDataCache.Instance.skillPanel;

        starLevelCtrs = GetComponentsInChildren<StarLevelCtr>(true);

        levelID = ButtonIndex;

        if (GameDataCache.LevelResult != null)
        {
            score = GameDataCache.LevelResult[levelID];
            previousScore = GameDataCache.LevelResult[levelID - 1];//似乎是测试代码；
        }
        else
        {
            score = GameContext.Instance.GetLevelResult()[levelID];
            // Caches the table so the following buttons read GameDataCache instead of asking
            // GameContext again.
            GameDataCache.LevelResult = GameContext.Instance.GetLevelResult();
        }

        isPassed = IsPass;

        InitButtonState(ButtonIndex, isPassed, score, IsChooseLevel());

        // Both art sets are always configured, and only the parent of the matching one stays
        // active, so the boss flag decides what the player sees.
        if (IsBossLevel)
        {
            BossButton.transform.parent.gameObject.SetActive(true);
            NormalButton.transform.parent.gameObject.SetActive(false);
        }
        else
        {
            BossButton.transform.parent.gameObject.SetActive(false);
            NormalButton.transform.parent.gameObject.SetActive(true);
        }

        // The chest state is looked up in the chest manager by the same global level number.
        int state = GameContext.Instance.chestMgr.GetLevelChestState(ButtonIndex);
        transform.GetComponentInChildren<TreasureChestStateCtr>(true).SetChestState(state);

        levelBtnsInitFinish = true;
    }

    private void OnEnable()
    {
        // On the first enable OnEnable runs before Start, so this loop is already waiting when
        // Start sets the flag, and Start runs once more on the next frame.
        check = StartCoroutine(Check());
    }

    IEnumerator Check()
    {
        while (true)
        {
            yield return null;

            if (levelBtnsInitFinish)
            {
                Start();
                levelBtnsInitFinish = false;
                // Stopping here ends the endless loop after one rerun; the next OnEnable starts a
                // new one.
                StopCoroutine(check);
            }
        }
    }

    private void OnDisable()
    {
        // Marks the button for a refresh, so the next enable repeats all of Start against the
        // current results.
        levelBtnsInitFinish = true;
    }

    private void Update()
    {
    }

    /// <summary>
    /// 设置按钮的状态(包括选没选中，通关没通关)已经通关的话就设置积分...
    /// </summary>
    private void InitButtonState(int index, bool isPassed, bool[] score, bool choosingLevel)
    {
        SetButtonLevelIndex(index, isPassed);
        SetButtonState(isPassed, choosingLevel);
        SetButtonScore(score);
    }

    private bool IsChooseLevel()
    {
        // The current button is the one whose global number equals the profile's curLevelIndex.
        if (ButtonIndex == GameContext.Instance.GetUserProfiles().curLevelIndex)
        {
            return true;
        }

        return false;
    }

    private void SetButtonScore(bool[] score)
    {
        foreach (StarLevelCtr t in starLevelCtrs)
        {
            t.SetScore(score);
        }
    }

    private void SetButtonLevelIndex(int index, bool isPassed)
    {
        // Labels show the position within the chapter, not the global number: global level 29
        // (sibling 3) displays 4.
        LevelNumText.text = (transform.GetSiblingIndex() + 1).ToString();
        LevelNumTextBoss.text = (transform.GetSiblingIndex() + 1).ToString();
        LevelNumTextLocked.text = (transform.GetSiblingIndex() + 1).ToString();
        LevelNumTextPlaying.text = (transform.GetSiblingIndex() + 1).ToString();
    }

    private void SetButtonState(bool isPassed, bool isChoosing)
    {

        // Passed and unpassed art for both types are toggled together, and the parent objects set
        // in Start decide which type is visible.
        NormalButton.SetActive(!isPassed);
        NormalButtonPassed.SetActive(isPassed);
        BossButton.SetActive(!isPassed);
        BossButtonPassed.SetActive(isPassed);



        //设置正常尺寸
        SetNativeSize(BossButtonPassed.GetComponent<Image>(), BossButton.GetComponent<Image>(), NormalButton.GetComponent<Image>(), NormalButtonPassed.GetComponent<Image>());

        ShowPlayingState(isChoosing);
    }

    private void SetNativeSize(params Image[] imgs)
    {
        foreach (Image i in imgs)
        {
            i.SetNativeSize();
        }
    }

    private void SetActive(bool active, params GameObject[] gameObjects)
    {
        foreach (GameObject g in gameObjects)
        {
            g.SetActive(active);
        }
    }

    /// <summary>
    /// 正在玩的按钮状态
    /// </summary>
    /// <param name="isChoosing"></param>
    private void ShowPlayingState(bool isChoosing)
    {
        // Playing markers are shown for both types, and the inactive parent hides the unused one.
        SetActive(isChoosing, PlayingBoss, PlayingNormal);
        SetNativeSize(PlayingBoss.GetComponent<Image>(), PlayingNormal.GetComponent<Image>());

        if (isChoosing)
        {
            // The current level hides its locked and passed art, so only the playing marker and
            // the unlock animation show.
            SetActive(false, NormalButton, NormalButtonPassed, BossButton, BossButtonPassed);
            UnlockNewLevelSpine[] unlockNewLevelSpines = GetComponentsInChildren<UnlockNewLevelSpine>(true);
            foreach (UnlockNewLevelSpine t in unlockNewLevelSpines)
            {
                t.ShowUnlock();
            }
        }
    }

    /// <summary>
    /// 点击按钮进入游戏。
    /// </summary>
    public void ClickButton()
    {
        // Levels that are not passed ignore the click entirely, with no sound and no panel.
        if (!isPassed)/*只有已经通关的关卡才可以被选中*/
            return;

        AudioManager.Instance.Play(SoundEffectDefine.UI_COMMON_CLICK);

        Debug.Log("这是第" + buttonIndex.ToString() + "关");

        // The global number stored here is what the game reads as the level to play.
        GameContext.Instance.GetUserProfiles().curGameLevelIndex = buttonIndex;

        skillSelectPanel.SetActive(true);

        // The Escape-key action that closes the panel is registered only when the level has no
        // tutorial.
        if (!TutorialManager.Instance.HasTutorialThisLevel)
        {
            EscapeKeyCtr.Instance.AddDirections(() =>
            {
                skillSelectPanel.SetActive(false);
            });
        }



        skillSelectPanel.GetComponent<SelectSkillPanel>().InitPanel(buttonIndex);

        // Remembers the last chosen level per chapter under a key made of "CurrentPlayingChapter"
        // followed by the chapter number.
        PlayerPrefs.SetInt("CurrentPlayingChapter" + GameContext.Instance.GetChapter(levelID), levelID);

        Debug.LogFormat("<color=green>当前的章节=={0},当前的关卡=={1}</color>", GameContext.Instance.GetChapter(levelID), levelID);
    }

    private static void ClearGameScoreCache()
    {
        // Dropping the cache makes the next Start reload the table from GameContext.
        GameDataCache.LevelResult = null;
    }

    void MoveLightTo()
    {
    }


}
