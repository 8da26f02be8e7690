/*
 * Animates a vertical layout's spacing from a wide start value down to endSpacing, so the list
 * closes up into place; DoBack snaps the spacing back and scrolls to the top for the next run.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class ContentAnimation : MonoBehaviour {

    VerticalLayoutGroup verticalLayout;

    public ScrollRect scrollRect;
    public float endSpacing = 88.92f;

    public float startSpacing = 555f;
    // Use this for initialization
    void Awake ()
    {
        verticalLayout = GetComponent<VerticalLayoutGroup>();
        verticalLayout.spacing = startSpacing;
	}

    // Update is called once per frame
    void Update () {
		
	}

    public void DoAnimaion()
    {
        // InOutBack briefly overshoots past endSpacing within the 0.8 s tween.
        DOTween.To(() => verticalLayout.spacing, x => verticalLayout.spacing = x, endSpacing, 0.8f).SetEase(Ease.InOutBack);
    }

    public void DoBack()
    {

        // Lets DoBack work even when Awake has not run yet.
        if (verticalLayout == null)
        {
            verticalLayout = GetComponent<VerticalLayoutGroup>();
            verticalLayout.spacing = startSpacing;
        }

        verticalLayout.spacing = startSpacing;

        if (scrollRect != null)
        {
            scrollRect.verticalNormalizedPosition = 1;
        }

    }
}
