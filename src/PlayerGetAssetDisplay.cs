/*
 * Shows a popup listing the assets a player received and, once it is dismissed, animates copies of
 * each asset icon flying to its status-bar slot. The setters return this so calls can be chained;
 * SetContentsImageInfo reads m_awardPanel, so SetAwardsContent must come before it. SetActive
 * shows the panel and registers an escape-key handler. Closing by the screen button or the escape
 * key hides the panel, destroys the ContentObj rows and runs AwardsFlyToTop. After a 0.3 s delay
 * it fires the FullScreenClick listeners and then clears them. The six *Fly fields carry hidden
 * icon copies from setup to the fly step, and the fly and canClose flags gate that step.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class PlayerGetAssetDisplay : MonoBehaviour
{
    /// <summary>
    /// 关闭浮窗后回调，浮窗关掉的表现结束
    /// </summary>
    public static UnityAction ShoppingDetailsShow;
    /// <summary>
    /// Callers attach handlers here. ExecuteFullScreenClick invokes them and then removes them all,
    /// so handlers must be added again for each showing.
    /// </summary>
    public FullScreenOnClick FullScreenClick { get { return fullScreenClick; } }
    public class FullScreenOnClick : UnityEvent { }
    FullScreenOnClick fullScreenClick = new FullScreenOnClick();

    #region 接受其他脚本传入的属性和对象

    /// <summary>
    /// Icons set in the Inspector, one for each AwardItem kind. SetContentsImageInfo picks the
    /// sprite that matches each dictionary key.
    /// </summary>
    [System.Serializable]
    public struct ContentSprite
    {
        public Sprite stamina;
        public Sprite coin;
        public Sprite diamond;
        public Sprite magicStone;
        public Sprite purpleStone;
        public Sprite yellowStone;
    }
    public ContentSprite contentSprite;
    /// <summary>
    /// Row prefab that CreateContentObj clones under content, once for each reward entry.
    /// </summary>
    public ContentObj contentObj;

    #endregion 接受其他脚本传入的属性和对象

    #region 内部属性和对象
    Button screenBtn;
    Transform content;
    AwardsForPlayer m_awardPanel;

    #region 需要飞的物品
    /// <summary>
    /// Hidden copies of each reward icon, parented to the Canvas by SetContentsImageInfo; null
    /// means that reward kind is absent. AwardsFlyToTop clones each set copy and destroys it, or
    /// ClearFlyings destroys them and nulls the fields.
    /// </summary>
    GameObject diamondFly;
    GameObject coinFly;
    GameObject staminaFly;
    GameObject greenStoneFly;
    GameObject yellowStoneFly;
    GameObject purpleStoneFly;
    #endregion 需要飞的物品

    #region 需要漂浮飞上去的物品的目标位置
    /// <summary>
    /// All three stone kinds fly to this one position.
    /// </summary>
    public Transform stonesTargetPos;   //底部状态栏宝石图标坐标位置
    public Transform diamondPos;        //底部状态栏钻石图标坐标位置
    public Transform coinPos;           //底部状态栏金幣图标坐标位置
    public Transform staminaPos;        //底部状态栏体力图标坐标位置
    #endregion 需要漂浮飞上去的物品的目标位置

    //各个不同物体的说明文本集合的父级
    [Space]
    public Transform AllTitleParent;

    /// <summary>
    /// 优化-放置物件对象池
    /// </summary>
    GameObject objectPool;

    /// <summary>
    /// When fly is false, the next close destroys the icons instead of animating them and then
    /// resets fly to true. While canClose is false, both close paths return early until Wait's
    /// timer sets it back.
    /// </summary>
    bool fly = true;
    bool canClose = true;
    public void CleanObjectPool()
    {
        if (objectPool)
        {
            Destroy(objectPool);
        }
    }

    public void PutObjectToThePool(GameObject obj)
    {
        objectPool = obj;
    }

    #endregion 内部属性和对象

    /// <summary>
    /// Blocks closing for one second: a DOTween sequence with a single 1 s interval then sets
    /// canClose back to true. Calling it again while a timer runs starts a second timer, and
    /// whichever finishes first reopens closing.
    /// </summary>
    public PlayerGetAssetDisplay Wait()
    {
        canClose = false;
        Sequence time = DOTween.Sequence();
        time.AppendInterval(1).AppendCallback(() => { canClose = true; });
        return this;
    }

    #region 生命周期

    void Awake()
    {
        // Both lookups need a child named Panel holding ScreenBtn and Content; if one is missing,
        // Find returns null and the chained call throws.
        screenBtn = transform.Find("Panel").Find("ScreenBtn").GetComponent<Button>();
        content = transform.Find("Panel").Find("Content");
        screenBtn.onClick.AddListener(() =>
        {
            // While Wait's timer runs, clicks are ignored and the panel stays open.
            if (!canClose)
            {
                return;
            }
            // Same steps as EscapeClose: hide child 0, destroy every row, fly the icons, then
            // start the delayed full-screen callback.
            transform.GetChild(0).gameObject.SetActive(false);
            for (int i = 0; i < content.childCount; i++)
            {
                content.GetChild(i).GetComponent<ContentObj>().Destroy();
            }
            AwardsFlyToTop();
            ExecuteFullScreenClick();
        });
    }
    /// <summary>
    /// Escape-key counterpart to the button handler, registered with EscapeKeyCtr by
    /// EscapeKeyAddClosePanelDir; it repeats the same canClose check and steps.
    /// </summary>
    void EscapeClose()
    {
        if (!canClose)
        {
            return;
        }
        transform.GetChild(0).gameObject.SetActive(false);
        for (int i = 0; i < content.childCount; i++)
        {
            content.GetChild(i).GetComponent<ContentObj>().Destroy();
        }
        AwardsFlyToTop();
        ExecuteFullScreenClick();
    }

    /// <summary>
    /// Fly just appear when play in a battle, that the battle is over.
    /// Otherwise, it doesn't show.
    /// </summary>
    void AwardsFlyToTop()
    {
        // 如果不需要飞（针对通关过关卡再次关卡失败的情况）
        if (!fly)
        {
            // The flag is restored so that only one close is skipped, and ClearFlyings removes the
            // hidden icons that would otherwise stay under the Canvas.
            fly = true;
            ClearFlyings();
            return;
        }

        // Each kind that is present spawns 5 copies that reach their target in 0.5 s. The last
        // argument is a sound id passed on to AudioManager.Play when each copy lands.
        if (diamondFly != null)
        {
            MoreFlyingGameobject(diamondFly, diamondFly.transform.parent, 5, diamondPos.position, 0.5f, 22);
        }
        if (coinFly != null)
        {
            MoreFlyingGameobject(coinFly, coinFly.transform.parent, 5, coinPos.position, 0.5f, 21);
        }
        if (staminaFly != null)
        {
            MoreFlyingGameobject(staminaFly, staminaFly.transform.parent, 5, staminaPos.position, 0.5f, 10);
        }
        if (greenStoneFly != null)
        {
            MoreFlyingGameobject(greenStoneFly, greenStoneFly.transform.parent, 5, stonesTargetPos.position, 0.5f, 22);
        }
        if (purpleStoneFly != null)
        {
            MoreFlyingGameobject(purpleStoneFly, purpleStoneFly.transform.parent, 5, stonesTargetPos.position, 0.5f, 22);

        }
        if (yellowStoneFly != null)
        {
            MoreFlyingGameobject(yellowStoneFly, yellowStoneFly.transform.parent, 5, stonesTargetPos.position, 0.5f, 22);
        }
    }

    /// <summary>
    /// 当用户失败选择重试之后，先释放掉之前的飞行物体对象，再生成新的飞行物体对象
    /// </summary>
    void ClearFlyings()
    {
        // Destroys whichever icon copies are set, then nulls all six fields so that later null
        // checks see no pending icons.
        foreach (GameObject hidden in new[] { diamondFly, coinFly, staminaFly, greenStoneFly, purpleStoneFly, yellowStoneFly })
        {
            if (hidden != null)
            {
                Destroy(hidden);
            }
        }
        diamondFly = null;
        coinFly = null;
        staminaFly = null;
        greenStoneFly = null;
        purpleStoneFly = null;
        yellowStoneFly = null;
    }

    /// <summary>
    /// Clones obj num times under the same parent and activates each clone, so the copies start
    /// where the hidden template sits. It then destroys the template and hands the queue to
    /// FlyOneByOne. assetType is 21 when omitted.
    /// </summary>
    void MoreFlyingGameobject(GameObject obj, Transform parent, int num, Vector3 target, float time, int assetType = 21)
    {
        Queue<GameObject> flying = new Queue<GameObject>();
        for (int i = 0; i < num; i++)
        {
            GameObject go = Instantiate(obj, parent);
            go.gameObject.SetActive(true);
            flying.Enqueue(go);
        }
        Destroy(obj);

        StartCoroutine(FlyOneByOne(flying, 0.3f, target, time, assetType));
    }

    /// <summary>
    /// Starts one tween per copy, waiting intervalTime/5 between starts (0.3/5 = 0.06 s). Five
    /// copies therefore begin at 0, 0.06, 0.12, 0.18 and 0.24 s, and the last lands at about 0.74
    /// s. Each copy moves to target while shrinking to half scale over time seconds with OutCubic
    /// easing, then plays the sound and destroys itself.
    /// </summary>
    IEnumerator FlyOneByOne(Queue<GameObject> flying, float intervalTime, Vector3 target, float time, int assetType)
    {
        while (flying.Count > 0)
        {
            GameObject gameObject = flying.Dequeue();
            Sequence move_scale = DOTween.Sequence();
            move_scale.Append(gameObject.transform.DOMove(target, time))
                .Join(gameObject.transform.DOScale(0.5f, time)).SetEase(Ease.OutCubic)
                .OnComplete(() =>
                {
                    //播放收获金钱音效
                    AudioManager.Instance.Play(assetType);
                    Destroy(gameObject);
                });
            yield return new WaitForSeconds(intervalTime / 5);
        }
    }

    /// <summary>
    /// 全屏遮盖按钮点击之后再打开界面的遮掩层
    /// </summary>
    void ExecuteFullScreenClick()
    {
        // Turns off raycasts on the object named Canvas so no UI can be clicked during the delay.
        // A 0.3 s tween of a local float serves as the timer that turns them back on.
        GameObject.Find("Canvas").GetComponent<GraphicRaycaster>().enabled = false;
        float value = 0;
        DOTween.To(() => value, x => value = x, 1, 0.3f)
            .OnComplete(() =>
            {
                GameObject.Find("Canvas").GetComponent<GraphicRaycaster>().enabled = true;
                fullScreenClick.Invoke();
                // Listeners are removed right after they are invoked, so each registration fires
                // at most once.
                fullScreenClick.RemoveAllListeners();
            });
    }

    /// <summary>
    /// Every chilren gameobject waiting for image sprite source.
    /// </summary>
    public PlayerGetAssetDisplay SetContentsImageInfo()
    {
        if (m_awardPanel.contentInfoDic.ContainsKey(AwardsForPlayer.AwardItem.coin))
        {
            var obj = CreateContentObj(contentSprite.coin, m_awardPanel.contentInfoDic[AwardsForPlayer.AwardItem.coin]);
            // The copy is separate from the row, so it still exists after the rows are destroyed
            // on close.
            coinFly = Instantiate(obj, GameObject.Find("Canvas").transform);
            coinFly.SetActive(false);

        }
        if (m_awardPanel.contentInfoDic.ContainsKey(AwardsForPlayer.AwardItem.diamond))
        {
            var obj = CreateContentObj(contentSprite.diamond, m_awardPanel.contentInfoDic[AwardsForPlayer.AwardItem.diamond]);
            diamondFly = Instantiate(obj, GameObject.Find("Canvas").transform);
            diamondFly.SetActive(false);
        }
        if (m_awardPanel.contentInfoDic.ContainsKey(AwardsForPlayer.AwardItem.stamina))
        {
            var obj = CreateContentObj(contentSprite.stamina, m_awardPanel.contentInfoDic[AwardsForPlayer.AwardItem.stamina]);
            staminaFly = Instantiate(obj, GameObject.Find("Canvas").transform);
            staminaFly.SetActive(false);
        }
        if (m_awardPanel.contentInfoDic.ContainsKey(AwardsForPlayer.AwardItem.magicStone))
        {
            var obj = CreateContentObj(contentSprite.magicStone, m_awardPanel.contentInfoDic[AwardsForPlayer.AwardItem.magicStone]);
            greenStoneFly = Instantiate(obj, GameObject.Find("Canvas").transform);
            greenStoneFly.SetActive(false);
        }
        if (m_awardPanel.contentInfoDic.ContainsKey(AwardsForPlayer.AwardItem.purpleStone))
        {
            var obj = CreateContentObj(contentSprite.purpleStone, m_awardPanel.contentInfoDic[AwardsForPlayer.AwardItem.purpleStone]);
            purpleStoneFly = Instantiate(obj, GameObject.Find("Canvas").transform);
            purpleStoneFly.SetActive(false);
        }
        if (m_awardPanel.contentInfoDic.ContainsKey(AwardsForPlayer.AwardItem.yellowStone))
        {
            var obj = CreateContentObj(contentSprite.yellowStone, m_awardPanel.contentInfoDic[AwardsForPlayer.AwardItem.yellowStone]);
            yellowStoneFly = Instantiate(obj, GameObject.Find("Canvas").transform);
            yellowStoneFly.SetActive(false);
        }

        return this;
    }

    /// <summary>
    /// Clones the ContentObj prefab under content and sets its image and amount text (250 becomes
    /// "250"). It returns the image's GameObject rather than the row.
    /// </summary>
    GameObject CreateContentObj(Sprite sprite, int text)
    {
        var obj = Instantiate(contentObj.gameObject, content);
        obj.GetComponent<ContentObj>().SetImage(sprite, text.ToString());

        return obj.GetComponent<ContentObj>().image.gameObject;
    }

    /// <summary>
    /// 显示关卡成功分享窗口
    /// </summary>
    public PlayerGetAssetDisplay SetActive()
    {
        //设置摧毁对象池
        CleanObjectPool();
        // Child 0 is the same object that both close paths hide.
        transform.GetChild(0).gameObject.SetActive(true);
        StartCoroutine(EscapeKeyAddClosePanelDir());
        return this;
    }
    /// <summary>
    /// Checks every frame until Back2MainPageDirInStack equals 100, then pushes EscapeClose onto
    /// EscapeKeyCtr. If the value never reaches 100, the handler is never added and the coroutine
    /// stays suspended.
    /// </summary>
    IEnumerator EscapeKeyAddClosePanelDir()
    {
        Debug.Log("<color=green>Waiting for push the first direction in stack</color>");
        yield return new WaitUntil(() => MCSingleton.Singleton<EscapeKeyCtr>.Instance.Back2MainPageDirInStack == 100);
        Debug.Log("<color=green>stack is not empty</color>");
        MCSingleton.Singleton<EscapeKeyCtr>.Instance.AddDirections(
                    new UnityAction(() =>
                    {
                        EscapeClose();
                    }));
    }

    public PlayerGetAssetDisplay SetAwardsContent(AwardsForPlayer awardPanelContent)
    {
        // SetContentsImageInfo reads this, so it must be set before that call.
        m_awardPanel = awardPanelContent;

        return this;
    }
    /// <summary>
    /// About CleanStates
    /// 1.(Not until the level is win or lose.) =： And is equivalent to them behind not exsit;
    /// 2. has reset.
    /// </summary>
    public void GotoEnterGame()
    {
        // Restores the overall UI state through CanvasRoot, then clears its states on the returned
        // object.
        CanvasRoot.Instance.RestoreTotalUIState().ClearStates();
    }
    #endregion
    /// <summary>
    /// true shows child 0 and hides the rest; false passes -1, which matches no index and so hides
    /// every child.
    /// </summary>
    public PlayerGetAssetDisplay SetTextDisplay(bool show) { return SetTextDisplay(show ? 0 : -1); }

    /// <summary>
    /// Any index outside 0..childCount-1 hides all titles; for example, index 2 with four children
    /// shows only the third.
    /// </summary>
    public PlayerGetAssetDisplay SetTextDisplay(int index)
    {
        for (int i = 0; i < AllTitleParent.childCount; i++)
        {
            if (index == i)
            {
                AllTitleParent.GetChild(i).gameObject.SetActive(true);
            }
            else
            {
                AllTitleParent.GetChild(i).gameObject.SetActive(false);
            }
        }
        return this;
    }
    /// <summary>
    /// Passing false makes the next close destroy the icons without flying them; AwardsFlyToTop
    /// then resets the flag to true.
    /// </summary>
    internal PlayerGetAssetDisplay SetFly(bool v)
    {
        fly = v;
        return this;
    }
}
/// <summary>
/// Reward data for the display: contentInfoDic maps each kind to its amount, with at most one entry
/// per kind because keys are unique.
/// </summary>
public class AwardsForPlayer
{
    public enum AwardItem
    {
        coin = 0        //金币
        ,
        diamond = 1     //钻石
        ,
        magicStone = 2   //绿色魔法石
        ,
        stamina = 3      //体力

        //兼容商城增加的需求
        , yellowStone    //黄色魔法石
        , purpleStone    //紫色魔法石
    }
    /// <summary>
    /// 物品的名字，以及获得物品的数量。
    /// </summary>
    public Dictionary<AwardItem, int> contentInfoDic;
    public AwardItem awardItem;

    public AwardsForPlayer()
    {
        contentInfoDic = new Dictionary<AwardItem, int>();
    }
}
