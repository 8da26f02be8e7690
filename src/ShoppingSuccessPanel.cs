/*
 * Shows a purchase-reward popup and animates the rewards to the top currency counters when it is
 * dismissed. Callers chain SetAwardsContent, then SetContentsImageInfo, then SetActive; each
 * returns this, and SetContentsImageInfo needs m_awardPanel to have been set first. For each
 * reward, SetContentsImageInfo builds a ContentObj row under Content and clones that row's image
 * onto the Canvas as a hidden flying copy. Clicking ScreenBtn hides the panel, clears the rows and
 * flies the copies. Half a second later it invokes the FullScreenClick listeners once and clears
 * them.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class ShoppingSuccessPanel : MonoBehaviour
{
    public FullScreenOnClick FullScreenClick
    {
        get
        {
            return fullScreenClick;
        }
    }
    public ContentSprite contentSprite;
    public ContentObj contentObj;
    private Button screenBtn;
    private Transform content;
    private AwardsForPlayer m_awardPanel;
    private AwardsForPlayer awardPanelContent;
    private GameObject diamondFly;
    private GameObject coinFly;
    private GameObject staminaFly;
    /// <summary>
    /// Listeners that callers add through FullScreenClick run once after dismissal and are then
    /// removed, so each display needs its listeners added again.
    /// </summary>
    private FullScreenOnClick fullScreenClick = new FullScreenOnClick();
    public Transform diamondPos;
    public Transform coinPos;
    public Transform staminaPos;

    private void Awake()
    {
        screenBtn = transform.Find("Panel").Find("ScreenBtn").GetComponent<Button>();
        content = transform.Find("Panel").Find("Content");
        screenBtn.onClick.AddListener(() =>
        {
            // Child 0 is the visible panel root; SetActive turns the same child back on.
            transform.GetChild(0).gameObject.SetActive(false);

            for (int i = 0; i < content.childCount; i++)
            {
                // Asks each row built by CreateContentObj to tear itself down, so the next display
                // starts from an empty Content.
                content.GetChild(i).GetComponent<ContentObj>().Destroy();
            }
            AwardsFlyToTop();
            ExecuteFullScreenClick();
        });
    }
    /// <summary>
    /// 3种奖励飞到顶部
    /// </summary>
    private void AwardsFlyToTop()
    {
        if (diamondFly != null)
        {
            // Diamonds fly as five clones of diamondFly under the same parent, each taking 0.5 s.
            // The original can be destroyed at once because the clones exist on their own.
            MoreFlyingGameobject(diamondFly, diamondFly.transform.parent, 5, diamondPos.position, .5f);//钻石
            Destroy(diamondFly);
        }
        if (coinFly != null)
        {
            // The copy was created inactive in SetContentsImageInfo, so it only becomes visible
            // here.
            coinFly.SetActive(true);
            Sequence Move_Scale = DOTween.Sequence();
            Move_Scale.Append(coinFly.transform.DOMove(coinPos.position, 0.5f))
                         .Join(coinFly.transform.DOScale(0.5f, 0.5f))
                  .SetEase(Ease.OutCubic).OnComplete(() => {
                      // Destroyed once it has moved to the counter and shrunk to half scale.
                      Destroy(coinFly);
                  });//金币
        }
        if (staminaFly != null)
        {
            staminaFly.SetActive(true);
            Sequence Move_Scale = DOTween.Sequence();
            Move_Scale.Append(staminaFly.transform.DOMove(staminaPos.position, 0.5f))
                         .Join(staminaFly.transform.DOScale(0.5f, 0.5f))
                  .SetEase(Ease.OutCubic).OnComplete(() => {
                      Destroy(staminaFly);
                  });//体力
        }
    }
    /// <param name="obj">飞的物体</param>
    /// <param name="parent">父物体</param>
    /// <param name="num">数目</param>
    /// <param name="target">目标</param>
    /// <param name="time">时间</param>
    private void MoreFlyingGameobject(GameObject obj, Transform parent, int num, Vector3 target, float time)
    {
        Queue<GameObject> q = new Queue<GameObject>();
        for (int i = 0; i < num; i++)
        {
            // All clones are activated at once at the start point; the coroutine then launches
            // them one at a time.
            GameObject tempObj = Instantiate(obj, parent);
            tempObj.gameObject.SetActive(true);
            q.Enqueue(tempObj);
        }
        StartCoroutine(FlyOneByOne(q, .3f, target, time));
    }

    private IEnumerator FlyOneByOne(Queue<GameObject> flying, float intervalTime, Vector3 target, float time)
    {
        float intervalTime2 = 1; // 一个循环时间
        // Tweens the gap from 1 to 0 over 2 s with InExpo, which stays near its start early on.
        // The first launches are therefore about a second apart, and the gaps shrink toward zero
        // near the two-second mark.
        DOTween.To(() => intervalTime2, x => intervalTime2 = x, 0, 2f)
            .SetEase(Ease.InExpo);
        while (flying.Count > 0)
        {
            GameObject tempObj = flying.Dequeue();
            Sequence Move_Scale = DOTween.Sequence();
            Move_Scale.Append(tempObj.transform.DOMove(target, time))
                      .Join(tempObj.transform.DOScale(0.5f, time))
                      .SetEase(Ease.OutCubic).OnComplete(() => {
                          Destroy(tempObj);
                      });
            // Reads intervalTime2 at each yield, so every wait uses the tween's current value.
            yield return new WaitForSeconds(intervalTime2);
        }
    }
    /// <summary>
    /// 执行购买货币函数
    /// </summary>
    private void ExecuteFullScreenClick()
    {
        float time = 0;
        // A dummy tween used as a 0.5 s timer, so listeners fire after the coin and stamina tweens
        // (also 0.5 s) have run.
        DOTween.To(() => time, x => time = x, 1, .5f).OnComplete(() =>
        {   
            fullScreenClick.Invoke();
            fullScreenClick.RemoveAllListeners();
        });
    }

    /// <summary>
    /// 设置图片
    /// </summary>
    /// <returns></returns>
    public ShoppingSuccessPanel SetContentsImageInfo()
    {
        // Each reward type is included only if its key is present. A missing key means no row and
        // no flying copy, and AwardsFlyToTop then skips that type.
        if (m_awardPanel.contentInfoDic.ContainsKey(AwardsForPlayer.AwardItem.coin))
        {
            GameObject goldObj = CreateContentObj(contentSprite.coin, m_awardPanel.contentInfoDic[AwardsForPlayer.AwardItem.coin]);
            // The image is cloned onto the Canvas so it can move outside the panel and is
            // unaffected when the panel is hidden; it stays hidden until the click.
            coinFly = Instantiate(goldObj, GameObject.Find("Canvas").transform);
            coinFly.SetActive(false);
        }
        if (m_awardPanel.contentInfoDic.ContainsKey(AwardsForPlayer.AwardItem.diamond))
        {
            GameObject diamondObj = CreateContentObj(contentSprite.diamond, m_awardPanel.contentInfoDic[AwardsForPlayer.AwardItem.diamond]);
            diamondFly = Instantiate(diamondObj, GameObject.Find("Canvas").transform);
            diamondFly.SetActive(false);
        }
        if (m_awardPanel.contentInfoDic.ContainsKey(AwardsForPlayer.AwardItem.stamina))
        {
            GameObject staminaObj = CreateContentObj(contentSprite.stamina, m_awardPanel.contentInfoDic[AwardsForPlayer.AwardItem.stamina]);
            staminaFly = Instantiate(staminaObj, GameObject.Find("Canvas").transform);
            staminaFly.SetActive(false);
        }

        return this;
    }
    /// <summary>
    /// 创建物体
    /// </summary>
    /// <param name="sprite"></param>
    /// <param name="text"></param>
    /// <returns></returns>
    private GameObject CreateContentObj(Sprite sprite, int text)
    {
        GameObject instance = Instantiate(contentObj.gameObject, content);
        instance.GetComponent<ContentObj>().SetImage(sprite, text.ToString());
        // Returns the row's image object, not the row, so only the icon is cloned for flying.
        return instance.GetComponent<ContentObj>().image.gameObject;
    }
    /// <summary>
    /// 激活
    /// </summary>
    /// <returns></returns>
    public ShoppingSuccessPanel SetActive()
    {
        transform.GetChild(0).gameObject.SetActive(true);
        return this;
    }
    /// <summary>
    /// 设置内容
    /// </summary>
    /// <param name="awardPanelContent"></param>
    /// <returns></returns>
    public ShoppingSuccessPanel SetAwardsContent(AwardsForPlayer awardPanelContent)
    {
        this.m_awardPanel = awardPanelContent;
        return this;
    }
    /// <summary>
    /// 进入游戏
    /// 
    /// </summary>
    public void GotoEnterGame()
    {
        CanvasRoot.Instance
            .RestoreTotalUIState()
            .ClearStates();
    }
    /// <summary>
    /// Serializable so the sprites can be assigned in the Inspector.
    /// </summary>
    [System.Serializable]
    public struct ContentSprite
    {
        public Sprite stamina;
        public Sprite coin;
        public Sprite diamond;
        public Sprite magicStone;
    }
    public class FullScreenOnClick : UnityEvent { }
}
