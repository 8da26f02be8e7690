/*
 * Shows or hides the coin and finish-now buttons at Start. Both are shown only when
 * TutorialManager reports that the prime tutorial is not running, and Init can be called again to
 * refresh them.
 */
using UnityEngine;
using MCSingleton;

public class AdCtr : Singleton<AdCtr>
{
    public GameObject getCoin;
    public GameObject finishiNow;

    public bool IsShowGetCoin
    {
        get
        {
            return !TutorialManager.Instance.IsPrimeTutorial;
        }
    }

    public bool IsShowFinishiNow
    {
        get
        {
            return !TutorialManager.Instance.IsPrimeTutorial;
        }
    }

    // Use this for initialization
    void Start()
    {
        Init();
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void Init()
    {
        getCoin.SetActive(IsShowGetCoin);
        finishiNow.SetActive(IsShowFinishiNow);
    }
}
