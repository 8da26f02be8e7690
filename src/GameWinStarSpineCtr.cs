/*
 * Plays the win-screen star animation on a Spine SkeletonGraphic. Awake caches the animation
 * state, and Start hooks a sound to the animation's ding events. PlayStarAnimation counts the
 * earned stars, plays the matching pop-out clip once and then loops the matching idle clip. When a
 * track entry ends, the first WinLosePaneCallBack found is told to bring out its win panel
 * objects.
 */
using Spine.Unity;
using UnityEngine;


/// <summary>
/// 赢取的时候星星组件
/// </summary>
public class GameWinStarSpineCtr : MonoBehaviour
{
    /// <summary>
    /// The attribute lets the Inspector offer animation names read from the _spineAnimation
    /// skeleton.
    /// </summary>
    [SpineAnimation(dataField: "_spineAnimation")]
    public string oneStarPopOut;

    [SpineAnimation(dataField: "_spineAnimation")]
    public string twoStarPopOut;

    [SpineAnimation(dataField: "_spineAnimation")]
    public string threeStarPopOut;

    [SpineAnimation(dataField: "_spineAnimation")]
    public string oneStar;

    [SpineAnimation(dataField: "_spineAnimation")]
    public string twoStar;

    [SpineAnimation(dataField: "_spineAnimation")]
    public string threeStar;

    private SkeletonGraphic _spineAnimation;
    private Spine.AnimationState spineAnimationState;




    private void Awake()
    {
        _spineAnimation = GetComponent<SkeletonGraphic>();
        spineAnimationState = _spineAnimation.AnimationState;
    }



    void Start()
    {
        _spineAnimation.AnimationState.Event += (trackEntry, e) =>
        {
            // Any event whose name contains ding plays sound 26, so several events can share it.
            if (e.data.name.Contains("ding"))
            {
                Debug.Log("星星落下");
                AudioManager.Instance.Play(26);
            }
        };
    }


    private void Update()
    {

    }

    /// <summary>
    /// 播放星星动画
    /// </summary>
    public void PlayStarAnimation(bool[] boolScore)
    {
        int starCount = 0;
        if (boolScore == null)
            starCount = 0;
        else
        {
            for (int i = 0; i < boolScore.Length; i++)
            {
                if (boolScore[i])
                    starCount++;
            }
        }
        if (spineAnimationState == null)
            spineAnimationState = _spineAnimation.AnimationState;
        // Zero stars plays nothing, and counts above three fall to default and play nothing
        // either.
        switch (starCount)
        {
            case 0:
                break;
            case 1:
                spineAnimationState.SetAnimation(0, oneStarPopOut, false);
                // Queued with zero delay, the looping idle starts right after the one-shot pop-out
                // finishes.
                spineAnimationState.AddAnimation(0, oneStar, true, 0.0f);

                break;
            case 2:

                //1抬头+长大 
                spineAnimationState.SetAnimation(0, twoStarPopOut, false);
                //2跳动
                spineAnimationState.AddAnimation(0, twoStar, true, 0.0f);

                break;
            case 3:
                //1抬头+长大 
                spineAnimationState.SetAnimation(0, threeStarPopOut, false);
                //2跳动
                spineAnimationState.AddAnimation(0, threeStar, true, 0.0f);

                break;
            default:
                break;
        }

        // Subscribed on the whole state rather than on one entry, so it runs whenever any entry on
        // this skeleton ends.
        spineAnimationState.End += (trackEntry) =>
        {
            FindObjectOfType<WinLosePaneCallBack>().WinPanelOutSomeObjects();
        };


    }

    private void PlayStar(Spine.TrackEntry trackEntry, Spine.Event _event)
    {

    }

    /// <summary>
    /// 播放动画
    /// </summary>
    public void Play3Star()
    {
        // Plays the three-star pair regardless of any score.
        spineAnimationState.SetAnimation(0, threeStarPopOut, false);
        spineAnimationState.AddAnimation(0, threeStar, true, 0.0f);
    }
}
