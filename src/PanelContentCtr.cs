/*
 * Runs a reward panel through chained calls: SetAwardsContent stores the award data,
 * SetContentsImageInfo builds one row per awarded coin, diamond or magic stone, and SetActive
 * shows the panel. Tapping the full-screen button hides and clears the rows, flies the coin and
 * diamond copies to their top-bar targets, and half a second later fires FullScreenClick once and
 * drops its listeners.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class PanelContentCtr : MonoBehaviour
{

    public ContentSprite contentSprite;
    public ContentObj contentObj;

    private Button screenBtn;
    private Transform content;
    private AwardsForPlayer m_awardPanel;

    private GameObject diamondFly;
    private GameObject coinFly;

    public Transform diamondPos;
    public Transform coinPos;

    /// <summary>
    /// One-shot callback: listeners added through FullScreenClick run after the fly animation and
    /// are then all removed.
    /// </summary>
    private FullScreenOnClick fullScreenClick = new FullScreenOnClick();

    public FullScreenOnClick FullScreenClick
    {
        get
        {
            return fullScreenClick;
        }
    }

    private void Awake()
    {
        Transform panel = transform.Find("Panel");
        screenBtn = panel.Find("ScreenBtn").GetComponent<Button>();
        content = panel.Find("Content");

        // Hides the panel and has every row under Content destroy itself before the icons fly, so
        // each child there needs a ContentObj.
        screenBtn.onClick.AddListener(() =>
        {
            transform.GetChild(0).gameObject.SetActive(false);

            for (int i = 0; i < content.childCount; i++)
            {
                content.GetChild(i).GetComponent<ContentObj>().Destroy();
            }

            AwardsFlyToTop();
            ExecuteFullScreenClick();
        });
    }

    // 奖励图标飞向顶部资源栏
    private void AwardsFlyToTop()
    {
        // Fly copies exist only for the award types SetContentsImageInfo found, so either branch
        // may be skipped.
        if (diamondFly != null)
        {
            FlyToTarget(diamondFly, diamondPos.position);
        }

        if (coinFly != null)
        {
            FlyToTarget(coinFly, coinPos.position);
        }
    }

    private void FlyToTarget(GameObject flyObj, Vector3 target)
    {
        flyObj.SetActive(true);

        Sequence sequence = DOTween.Sequence();
        // Move and shrink to half size run together over 0.5 seconds under one OutCubic ease; the
        // copy is destroyed at the end.
        sequence.Append(flyObj.transform.DOMove(target, 0.5f, false))
            .Join(flyObj.transform.DOScale(0.5f, 0.5f))
            .SetEase(Ease.OutCubic)
            .OnComplete(() => Destroy(flyObj));
    }

    // 等待动画结束后执行全屏点击回调
    private void ExecuteFullScreenClick()
    {
        float timer = 0f;
        // Tweens a throwaway float from 0 to 1 over 0.5 seconds only as a timer matching the fly
        // time, so listeners run after the icons arrive.
        DOTween.To(() => timer, x => timer = x, 1f, 0.5f).OnComplete(() =>
        {
            fullScreenClick.Invoke();
            fullScreenClick.RemoveAllListeners();
        });
    }

    public PanelContentCtr SetContentsImageInfo()
    {
        // SetAwardsContent must be called first, because this reads the stored panel's dictionary.
        Dictionary<AwardsForPlayer.AwardItem, int> infoDic = m_awardPanel.contentInfoDic;

        if (infoDic.ContainsKey(AwardsForPlayer.AwardItem.coin))
        {
            GameObject coinImage = CreateContentObj(contentSprite.coin, infoDic[AwardsForPlayer.AwardItem.coin]);
            // Clones the row's icon onto the object named Canvas and hides it until the tap, so it
            // can fly outside the content layout.
            coinFly = Instantiate(coinImage, GameObject.Find("Canvas").transform);
            coinFly.SetActive(false);
        }

        if (infoDic.ContainsKey(AwardsForPlayer.AwardItem.diamond))
        {
            GameObject diamondImage = CreateContentObj(contentSprite.diamond, infoDic[AwardsForPlayer.AwardItem.diamond]);
            diamondFly = Instantiate(diamondImage, GameObject.Find("Canvas").transform);
            diamondFly.SetActive(false);
        }

        if (infoDic.ContainsKey(AwardsForPlayer.AwardItem.magicStone))
        {
            CreateContentObj(contentSprite.magicStone, infoDic[AwardsForPlayer.AwardItem.magicStone]);
        }

        return this;
    }

    private GameObject CreateContentObj(Sprite sprite, int count)
    {
        ContentObj item = Instantiate(contentObj.gameObject, content).GetComponent<ContentObj>();
        item.SetImage(sprite, count.ToString());
        return item.image.gameObject;
    }

    public PanelContentCtr SetActive()
    {
        transform.GetChild(0).gameObject.SetActive(true);
        return this;
    }

    public PanelContentCtr SetAwardsContent(AwardsForPlayer awardPanelContent)
    {
        m_awardPanel = awardPanelContent;
        return this;
    }

    public class FullScreenOnClick : UnityEvent
    {
    }

    [Serializable]
    public struct ContentSprite
    {
        public Sprite stamina;
        public Sprite coin;
        public Sprite diamond;
        public Sprite magicStone;
    }
}
