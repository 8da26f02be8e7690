/*
 * Handles the Android back key, and the C key the same way, through a stack of actions that
 * screens push. Each press pops the newest action and runs it, so screens close in reverse order
 * of opening. Presses are ignored while the game state is Clearing. In the battle scene, for
 * levels other than the first two, a press only works when the pause button shows its icon and the
 * level has no tutorial. On battle levels with index 0 or 1, Start pushes an action that opens the
 * exit dialog, and the pause check is skipped.
 */
using MCSingleton;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// 返回键逻辑控制
/// </summary>
public class EscapeKeyCtr : Singleton<EscapeKeyCtr>
{
    #region 输出栈
    /// <summary>
    /// 输出栈的逻辑
    /// </summary>
    private Stack<UnityAction> BackKeyDirections = new Stack<UnityAction>();

    public void AddDirections(UnityAction action)
    {
        BackKeyDirections.Push(action);
    }

    /// <summary>
    /// 取出下一条指令，没有时返回空
    /// </summary>
    /// <returns></returns>
    private UnityAction GetNextDirection()
    {
        if (BackKeyDirections.Count > 0)
        {
            Debug.Log("<color=green>有指令</color>");
            foreach (var item in BackKeyDirections)
            {
                Debug.LogFormat("<color=green>指令{0}</color>", item);
            }
            // The action is popped before it runs, so an action may safely push a new one, as the
            // exit dialog does.
            return BackKeyDirections.Pop();
        }

        // An empty stack gives null, which callers skip with ?.Invoke.
        return null;
    }

    /// <summary>
    /// Removes the top action without running it and does nothing when the stack is empty.
    /// </summary>
    public void PopOut()
    {
        if (BackKeyDirections.Count > 0)
            BackKeyDirections.Pop();
    }

    public void ClearAllDirections()
    {
        BackKeyDirections.Clear();
    }

    internal bool IsEmpty()
    {
        if (BackKeyDirections.Count > 0)
            return false;
        return true;
    }
    #endregion

    public EscapeKeyCtr.Directions directions;

    /// <summary>
    /// True only in the battle scene on level index 0 or 1, set once in Start.
    /// </summary>
    private bool level1Or0 = false;

    /// <summary>
    /// 返回键控制方向
    /// </summary>
    public enum Directions
    {
        Default,
        /// <summary>
        /// 悬浮框移动
        /// </summary>
        Food,
        /// <summary>
        /// 悬浮点击
        /// </summary>
        FoodClick,
    }


    private Dictionary<Directions, UnityAction> escapeActions;
    private Camera worldCam;

    private int back2MainPageDirInStack;

    private void Start()
    {
        if (gameObject.scene.name == "xh3_battleScene")
        {
            //level 1 && 2 (index 0 && 1)
            if (GameContext.Instance.GetUserProfiles().curGameLevelIndex == 0
                || GameContext.Instance.GetUserProfiles().curGameLevelIndex == 1)
            {
                level1Or0 = true;
                // Pushed at Start, so this exit action sits below anything screens push later.
                Instance.AddDirections(() => ExcitGameCtr.Instance.PopOut());
            }
        }
    }

    private void Update()
    {
        #region Esc

        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (GameStateViewer.Instance.gameState != GameState.Clearing)
            {
                if (!level1Or0)
                {
                    //获得暂停按钮上的icon变化
                    bool pauseButtonVisible = false;

                    // The pause button is looked up across the scene on every press.
                    var pauseButton = Object.FindObjectOfType<BattlePauseButton>();
                    // The button counts as visible only when it exists and ImageClear() returns
                    // false.
                    if (pauseButton == null || (pauseButton != null && pauseButton.ImageClear()))
                    {
                        pauseButtonVisible = false;
                    }
                    else if (pauseButton != null && !pauseButton.ImageClear())
                    {
                        pauseButtonVisible = true;
                    }

                    //是在游戏中
                    if (gameObject.scene.name == "xh3_battleScene")
                    {
                        // In battle, the key does nothing while the pause button is hidden or the
                        // level has a tutorial.
                        if (!pauseButtonVisible || TutorialManager.Instance.HasTutorialThisLevel)
                            return;

                        var action = GetNextDirection();
                        action?.Invoke();
                    }
                    else
                    {
                        var action = GetNextDirection();
                        action?.Invoke();
                    }
                }
                else
                {
                    // Both branches run the same way: on the first two levels the top action runs
                    // with no pause or tutorial check.
                    if (gameObject.scene.name == "xh3_battleScene")
                    {
                        var action = GetNextDirection();
                        action?.Invoke();
                    }
                    else
                    {
                        var action = GetNextDirection();
                        action?.Invoke();
                    }
                }
            }
        }
        #endregion

        #region c监听
        // Mirrors the Escape handling; if both keys go down in the same frame, two actions are
        // popped.
        if (Input.GetKeyDown(KeyCode.C))
        {
            if (GameStateViewer.Instance.gameState != GameState.Clearing)
            {
                if (!level1Or0)
                {
                    //获得暂停按钮上的icon变化
                    bool pauseButtonVisible = false;

                    var pauseButton = Object.FindObjectOfType<BattlePauseButton>();
                    if (pauseButton == null || (pauseButton != null && pauseButton.ImageClear()))
                    {
                        pauseButtonVisible = false;
                    }
                    else if (pauseButton != null && !pauseButton.ImageClear())
                    {
                        pauseButtonVisible = true;
                    }

                    if (gameObject.scene.name == "xh3_battleScene")
                    {
                        if (!pauseButtonVisible || TutorialManager.Instance.HasTutorialThisLevel)
                            return;

                        var action = GetNextDirection();
                        action?.Invoke();
                    }
                    else
                    {
                        var action = GetNextDirection();
                        action?.Invoke();
                    }
                }
                else
                {
                    if (gameObject.scene.name == "xh3_battleScene")
                    {
                        var action = GetNextDirection();
                        action?.Invoke();
                    }
                    else
                    {
                        var action = GetNextDirection();
                        action?.Invoke();
                    }
                }
            }
        }
        #endregion

    }

    internal int Back2MainPageHasInStack()
    {

        return Back2MainPageDirInStack;
    }

    /// <summary>
    /// Plain stored count; Back2MainPageHasInStack returns the same value.
    /// </summary>
    public int Back2MainPageDirInStack
    {
        get
        {
            return back2MainPageDirInStack;
        }

        set
        {
            back2MainPageDirInStack = value;
        }
    }
}
