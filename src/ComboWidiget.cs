/*
 * Shows a combo counter panel and, on finish, a rating image for the reached combo. ComboChange
 * records the count and updates the text; Show grows the background over about ten frames before
 * revealing the text, and is ignored while already showing. Finish picks the highest tier met and
 * fades its image in while sliding it right; Hide stops these coroutines and hides everything.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ComboWidiget : MonoBehaviour
{
    public Text text;
    public RectTransform bg;
    public Image good, wondful, excellent, perfect;
    private bool isShowing;
    private int currentCombo;
    private Image currentComment;
    public ParticleEffectPlayer ef1, ef2, ef3, ef4;
    /// <summary>
    /// Tier thresholds are checked from highest down: 80, 60, 40, 20; below 20 Finish shows
    /// nothing.
    /// </summary>
    private int perfectCount = 80;
    private int excellentCount = 60;
    private int wondfulCount = 40;
    private int goodCount = 20;
    void InitEffect()
    {
        ef1.transform.parent=null;
        ef2.transform.parent=null;
        ef3.transform.parent=null;
        ef4.transform.parent=null;
    }
        
    void Start()
    {
        text.gameObject.SetActive(false);
        bg.gameObject.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void Show()
    {
        if (isShowing) return;
        isShowing = true;
        bg.gameObject.SetActive(true);
        bg.localScale = Vector3.zero;
        StartCoroutine(ScaleUp());

    }

    IEnumerator ScaleUp()
    {
        float counter = 0;
        // Adds 0.1 per frame, so roughly eleven frames; the final assignment snaps to full size
        // since float steps may stop just short of 1.
        while (counter <= 1f)
        {
            bg.localScale = Vector3.one * counter;
            counter += 0.1f;
            yield return null;
        }
        bg.localScale = Vector3.one;
        text.gameObject.SetActive(true);
    }

    IEnumerator FadeIn()
    {
        // Eleven frames: alpha rises from 0 to 1 in tenths while x moves from 0 to 152 at fixed y
        // 394.
        for (int i = 0; i <= 10; i++)
        {
            currentComment.color = new Color(1f, 1f, 1f, i * 0.1f);
            currentComment.rectTransform.localPosition = new Vector3(15.2f * i, 394, 0f);
             yield return null;
        }
    }
    public void Hide()
    {
        isShowing = false;
        // Stopping coroutines first keeps a running ScaleUp or FadeIn from re-showing or moving
        // items after they are hidden.
        StopAllCoroutines();
        bg.gameObject.SetActive(false);
        text.gameObject.SetActive(false);
		if(currentComment!=null)
		{
			currentComment.enabled=false;
		}
    }

    public void Finish()
    {
        if (currentCombo >= perfectCount)
        {
            currentComment = perfect;
            currentComment.enabled = true;
            StartCoroutine(FadeIn());
        }
        else if (currentCombo >= excellentCount)
        {
            currentComment = excellent;
            currentComment.enabled = true;
            StartCoroutine(FadeIn());
        }
        else if (currentCombo >= wondfulCount)
        {
            currentComment = wondful;
            currentComment.enabled = true;
            StartCoroutine(FadeIn());
        }
        else if (currentCombo >= goodCount)
        {
            currentComment = good;
            currentComment.enabled = true;
            StartCoroutine(FadeIn());
        }
        else
        {

        }     
    }

    public void ComboChange(int combo)
    {
        text.text = combo.ToString();
        currentCombo = combo;
    }

}
