/*
 * Controls a side currency bar that shows the player's coin and diamond totals and plays the
 * reward sequence after a treasure chest. The first two child DOTweenAnimations slide the bar in
 * and out. SlideIn shows the totals, waits for the duration of animation 1, then flies five coin
 * and five diamond icons and adds the chest amounts to the saved profile. After 0.8 s it rolls the
 * text to the new totals, and after another 0.8 s it slides the bar out and calls RecoverGame.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using DG.Tweening;

public class SideAssetCtr : MonoBehaviour
{

    [SerializeField]
    private Text coin;
    [SerializeField]
    private Text diamond;

    [SerializeField]
    private Transform coinPos;
    [SerializeField]
    private Transform diamondPos;
    [SerializeField]
    private GameObject coinObj;
    [SerializeField]
    private GameObject diamondObj;

    [HideInInspector]
    public UnityAction RecoverGame;

    private DOTweenAnimation[] dOTweenAnimations;

    private void Awake()
    {
        // The order returned here fixes which animation is index 0 and which is index 1; SlideIn
        // and SlideOut use both.
        dOTweenAnimations = transform.GetComponentsInChildren<DOTweenAnimation>();
    }

    private void Start()
    {
        SetCoinNum();
        SetDiamondNum();
    }

    private void Update()
    {
        // "i" triggers only in the editor, while "o" slides the bar out in any build.
        if (Application.isEditor && Input.GetKeyDown("i"))
        {
            SlideIn();
        }
        if (Input.GetKeyDown("o"))
        {
            SlideOut();
        }
    }
    /// <summary>
    /// 滑动进来货币
    /// </summary>
    public void SlideIn()
    {
        dOTweenAnimations[0].DOPlayForward();
        dOTweenAnimations[1].DOPlayForward();
        // The text is set to the totals before the chest is added, so the later roll starts from
        // the old values.
        SetCoinNum();
        SetDiamondNum();
        Sequence sequence = DOTween.Sequence();
        sequence.AppendInterval(dOTweenAnimations[1].duration).
            AppendCallback(() => {
                MoreFlyingGameobject(coinObj, coinObj.transform.position, 5, coinPos.position, .8f, 21);
                MoreFlyingGameobject(diamondObj, diamondObj.transform.position, 5, diamondPos.position, .8f, 21);

                // Gold and diamonds are credited and saved when the icons launch, before they
                // arrive.
                GameContext.Instance.GetUserProfiles().gold += BattleSceneUI.Instance.treasureChest.coinAdd;
                GameContext.Instance.GetUserProfiles().diamond += BattleSceneUI.Instance.treasureChest.diamondAdd;
                GameContext.Instance.SaveUserProfiles();
            })
            .AppendInterval(.8f)
            .AppendCallback(()=> {
                GameUITool.RollingNumber(coin, GameContext.Instance.GetUserProfiles().gold);
                GameUITool.RollingNumber(diamond, GameContext.Instance.GetUserProfiles().diamond);
            })
            .AppendInterval(.8f)
            .AppendCallback(() => {
                SlideOut();
                // RecoverGame is optional; without a listener the sequence just ends after sliding
                // out.
                if (RecoverGame != null)
                {
                    RecoverGame();
                }
            });
    }
    /// <summary>
    /// 获取战斗胜利货币后，左侧资产条缩进去
    /// </summary>
    public void SlideOut()
    {
        dOTweenAnimations[0].DOPlayBackwards();
        dOTweenAnimations[1].DOPlayBackwards();
    }
    public void SetCoinNum(int num = 0)
    {
        // Always reads from the profile; the argument has no effect on the text.
        coin.text = GameContext.Instance.GetUserProfiles().gold.ToString();

    }
    public void SetDiamondNum(int num = 0)
    {
        diamond.text = GameContext.Instance.GetUserProfiles().diamond.ToString();
    }

    private void MoreFlyingGameobject(GameObject obj,Vector3 startPos, int num, Vector3 target, float time, int assetType = 21, bool isSingleImage = true)
    {
        Queue<GameObject> q = new Queue<GameObject>();
        // When isSingleImage is false, each clone hides the object at GetChild(0).GetChild(0). The
        // default true leaves the clones as they are.
        if (!isSingleImage)
        {
            for (int i = 0; i < num; i++)
            {
                GameObject tempObj = Instantiate(obj, GameObject.Find("Canvas").transform);
                // Placing the clone last among the Canvas children draws it on top of the other
                // UI.
                tempObj.transform.SetAsLastSibling();
                tempObj.transform.GetChild(0).GetChild(0).gameObject.SetActive(false);
                tempObj.transform.position = startPos;
                tempObj.gameObject.SetActive(true);
                q.Enqueue(tempObj);
            }
        }
        else
        {
            for (int i = 0; i < num; i++)
            {
                GameObject tempObj = Instantiate(obj, GameObject.Find("Canvas").transform);
                tempObj.transform.SetAsLastSibling();
                tempObj.transform.position = startPos;
                tempObj.gameObject.SetActive(true);
                q.Enqueue(tempObj);
            }
        }
        StartCoroutine(FlyOneByOne(q, .3f, target, time, assetType));
    }
    private IEnumerator FlyOneByOne(Queue<GameObject> flying, float intervalTime, Vector3 target, float time, int assetType)
    {
        while (flying.Count > 0)
        {
            GameObject tempObj = flying.Dequeue();
            Sequence Move_Scale = DOTween.Sequence();
            Move_Scale.Append(tempObj.transform.DOMove(target, time))
                      .OnComplete(() =>
                      {
                          AudioManager.Instance.Play(assetType);
                          Destroy(tempObj);
                      });
            // 0.3 / 5 gives 0.06 s between launches. The fifth icon leaves at 0.24 s and, at 0.8 s
            // per flight, lands at about 1.04 s. Each icon plays sound assetType (21) when it
            // arrives.
            yield return new WaitForSeconds(intervalTime / 5);
        }
    }
}
