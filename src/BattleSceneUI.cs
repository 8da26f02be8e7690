/*
 * Singleton holding battle-mode UI pieces. Flicker shows tips and plays its DOTween animation,
 * StopFlicker undoes that, and Warning spawns a warning copy at a world position under a parent.
 */
using DG.Tweening;
using MCSingleton;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 电池模式下用到的ui,其余需求均已废弃
/// </summary>
public class BattleSceneUI : Singleton<BattleSceneUI>
{
    public GameObject tips;
    public GameObject warning;
    [SerializeField]
    public TreasureChestCtr treasureChest;
    [SerializeField]
    internal SideAssetCtr sideAsset;
    // Use this for initialization
    void Start()
    {
        tips.gameObject.SetActive(false);
    }

    [ContextMenu("Flicker")]
    public void Flicker()
    {
        tips.gameObject.SetActive(true);       
        tips.GetComponent<DG.Tweening.DOTweenAnimation>().DOPlay();
    }

    [ContextMenu("Stopflicker")]
    public void StopFlicker()
    {
        // Rewinding before hiding puts the tween back at its start, so the next Flicker plays from
        // the beginning.
        tips.GetComponent<DG.Tweening.DOTweenAnimation>().DORewind();
        tips.gameObject.SetActive(false);
    }

    public GameObject Warning(Vector3 pos, Transform parent)
    {
        return GameObject.Instantiate(warning , pos , Quaternion.identity, parent);

    }
}
