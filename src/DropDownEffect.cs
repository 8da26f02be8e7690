/*
 * Slides a panel open and closed by tweening its bottom offset. Start collapses it to 266, and
 * each DropMenu call alternates between dropping to 8.5 and shrinking back, over 0.5 s with an
 * OutCubic ease.
 */
using UnityEngine;
using DG;
using DG.Tweening;

public class DropDownEffect : MonoBehaviour {

    RectTransform m_rect;

    float startValue;
    float endValue;

    void Awake()
    {
        m_rect = GetComponent<RectTransform>();
    }

    void Start ()
    {
        endValue = 8.5f;
        startValue = 266;
        m_rect.offsetMin = new Vector2(0,startValue);

        Debug.Log(m_rect.offsetMax);
        Debug.Log(m_rect.offsetMin);
    }

    void ShrinkBack()
    {
        DOTween.To(()=>m_rect.offsetMin,
            (Vector2 x) => m_rect.offsetMin = x,
             new Vector2(0,startValue), 0.5f).SetEase(Ease.OutCubic);
    }
    void DropDown()
    {
        DOTween.To(() => m_rect.offsetMin,
        (Vector2 x) => m_rect.offsetMin = x,
         new Vector2(0, endValue), 0.5f).SetEase(Ease.OutCubic);
    }
    int dropDirection = -1;
    public void DropMenu()
    {
        // dropDirection starts at -1, so the first call flips it to 1 and drops the menu, the
        // second shrinks it, and so on.
        dropDirection *= -1;
        if (dropDirection == -1)
        {
            AudioManager.Instance.Play(SoundEffectDefine.UI_PAUSED_BTNS_PULL_UP_SHRINK);
            ShrinkBack();
        }
        else
        {
            AudioManager.Instance.Play(SoundEffectDefine.UI_PAUSED_BTNS_PULL_UP_SHRINK);
            DropDown();
        }
    }
}
