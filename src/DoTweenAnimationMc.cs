/*
 * Pops a text label in and out. Awake records the text and outline colors, then hides the label by
 * clearing them and scaling it to zero. PlayAnimation tweens back to those recorded values.
 */
using UnityEngine;
using UnityEngine.UI;
using DG;
using DG.Tweening;

public class DoTweenAnimationMc : MonoBehaviour {
    Text text;
    [Header("ID 表示 游戏开始的文本顺序ID")]
    [Tooltip("比如：Mountain 的ID 、Level 1关卡的标题都是0,Game Start 的ID 是1")]
    public int ID;
    [Header("弹出的动画时长")]
    public float intervalT;
    [Header("停留的时间时长")]
    public float stay;
    [Header("消失的时间时长")]
    public float dispearT;
    public AnimationCurve animationCurve;
    Color m_textColor;
    Color m_outlineColor;

    Outline outLine;
    private void Awake()
    {
        text = GetComponent<Text>();
         m_textColor = text.color;
        transform.localScale = Vector3.zero;
        text.color = Color.clear;
        outLine = GetComponent<Outline>();
        if (outLine)
        {
            m_outlineColor = outLine.effectColor;
            outLine.effectColor = Color.clear;
        }
    }

    // Use this for initialization
    void Start ()
    {
		
	}

    internal void PlayAnimation()
    {
        Sequence textSequence = DOTween.Sequence();
        // The steps run in order: fade in, scale up, hold, fade out; e.g. intervalT 0.5, stay 1
        // and dispearT 0.5 take 2.5 s, and the scale stays at one afterwards.
        textSequence.Append(text.DOColor(m_textColor, intervalT))//从无色逐渐变成原来的颜色
            .Append(transform.DOScale(Vector3.one, intervalT).SetEase(animationCurve))
            .AppendInterval(stay)//停留stay时长
            .Append(text.DOColor(Color.clear, dispearT));//从原来的颜色逐渐变成无色

        Outline outLine =  GetComponent<Outline>();
        if(outLine)
        {
          // The outline has no scale step, so it starts fading out one intervalT before the text.
          Sequence outlineSequence =   DOTween.Sequence();
            outlineSequence.Append(outLine.DOColor(m_outlineColor, intervalT))//从无色逐渐变成原来的颜色
               .AppendInterval(stay)//停留stay时长
               .Append(outLine.DOColor(Color.clear, dispearT));
        }
    }
}
