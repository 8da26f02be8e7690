/*
 * Drives one energy bar with two sliders. GrayGrow eases toward a target that GrowGrayValue
 * accumulates. Once the target passes 1, the bar is marked full and handed to the parent
 * GridAnimationCtr, its gray slider is hidden and zeroed, and EnergyGrow is tweened up.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
/// <summary>
/// 只负责钢条本身的逻辑，区分了动画质感和真实质感，真实质感是动画质感不断靠近的结果。值得学习。
/// </summary>
public class GridAnimation : MonoBehaviour
{
    private GridAnimationCtr gridAnimationCtr;

    float growTime = 0.5f;

    public Slider GrayGrow;

    public Slider EnergyGrow;


    private float nextGrayGrowV;
    private float nextEnergyGrowV;
    private bool isFull;

    public bool IsFull
    {
        get
        {
            return isFull;
        }
    }
    private void Awake()
    {
        gridAnimationCtr = GetComponentInParent<GridAnimationCtr>();
    }

    void Start()
    {

    }

    private void Update()
    {
        // Lerp with Time.deltaTime closes that fraction of the gap each frame, about 1.7 percent
        // at 60 frames per second.
        GrayGrow.value = Mathf.Lerp(GrayGrow.value, nextGrayGrowV, Time.deltaTime);
    }

    /// <summary>
    /// 隐藏
    /// </summary>
    public void InitAtStart()
    {
        GameUITool.SetActive(false, GrayGrow.gameObject, EnergyGrow.gameObject);
    }

    /// <summary>
    /// 显示出来
    /// </summary>
    public void ReadyForAnimation()
    {
        GameUITool.SetActive(true, GrayGrow.gameObject, EnergyGrow.gameObject);
    }


    /// <summary>
    /// 动画效果的生长
    /// </summary>
    public void GrowGrayValue(float givenV)
    {
        nextGrayGrowV += givenV;
        // The target must exceed 1, not just reach it: adding 0.5 twice gives 1.0 and does
        // nothing, and a third add triggers.
        if (nextGrayGrowV > 1f && !isFull)
        {
            isFull = true;
            gridAnimationCtr.AddReadyEnergyToGroove(this);
            GameUITool.SetActive(false, GrayGrow.gameObject);
            //条满时
            ResetValue(GrayGrow, ref nextGrayGrowV);
            Debug.Log("能量蓄满，准备使用");
            GrowEnergyValue();
        }
    }

    /// <summary>
    /// 真实效果的生长
    /// </summary>
    public void GrowEnergyValue()
    {

        // Goes to 0.85 over about 0.17 seconds, and OutBack overshoots briefly before settling.
        DOTween.To(() => EnergyGrow.value, x => EnergyGrow.value = x, 0.85f, growTime / 3).SetEase(Ease.OutBack).OnComplete(() =>
        {

        }); ;

    }

    /// <summary>
    /// 值 和 下一个值都归零
    /// </summary>
    public void ResetValue(Slider slider, ref float nextValue)
    {
        slider.value = nextValue = 0;
    }

    public void Use()
    {
        InitAtStart();
    }

}
