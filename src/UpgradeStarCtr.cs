/*
 * Shows a star rating. The children of this object's second child are the bright stars, in display
 * order. SetScore lights the first score of them, and PlayStarAnima spawns a short-lived effect
 * over one star.
 */
using UnityEngine;
using DG.Tweening;

public class UpgradeStarCtr : MonoBehaviour
{
    GameObject brightStar;
    public GameObject starAnimation;
    private void Awake()
    {
        // Requires at least two children, with child 1 holding the bright stars.
        brightStar = transform.GetChild(1).gameObject;
    }

    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    void Init()
    {

    }

    /// <summary>
    /// 播放星星动画
    /// </summary>
    /// <param name="pos">位置索引，从1开始</param>
    public void PlayStarAnima(int pos)
    {
        var anim = Instantiate(starAnimation, transform);
        // pos is 1-based, so pos 1 uses bright star 0. Valid values run from 1 to the number of
        // bright stars.
        anim.transform.localPosition = brightStar.transform.GetChild(pos - 1).transform.localPosition;
        // The spawned effect is destroyed after one second.
        Destroy(anim.gameObject, 1);
    }

    public void SetScore(int score)
    {
        SetStarState(score);
    }

    /// <summary>
    /// 根据分数显示变亮星星（状态栏切换时使用）
    /// </summary>
    /// <param name="score"></param>
    void SetStarState(int score)
    {
        for (int i = 0; i < brightStar.transform.childCount; i++)
        {
            if (score <= 0)
            {
                brightStar.transform.GetChild(i).gameObject.SetActive(false);
                continue;
            }

            // With three stars and score 2, stars 0 and 1 light and star 2 goes dark. A score
            // above the star count lights all of them.
            if (i < score)
            {
                brightStar.transform.GetChild(i).gameObject.SetActive(true);
            }
            else
            {
                brightStar.transform.GetChild(i).gameObject.SetActive(false);
            }
        }
    }
}
