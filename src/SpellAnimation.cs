/*
 * Plays a looping hint animation with a thumb graphic. The thumb scales to 0.8 over step1Time, the
 * light circle appears, and after a pause the thumb moves linearly to enemyPos over step2Time. It
 * pauses again, hides the circle, and the sequence repeats forever. Start places the thumb on
 * spellPos first.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.Events;
using UnityEngine.EventSystems;
public class SpellAnimation : MonoBehaviour {

    public GameObject parent;
    public RectTransform thumb;
    public RectTransform lightCircle;

    public RectTransform spellPos;//spell rectTransform
    public RectTransform enemyPos;//enemy rectTransform

    public float step2Time;
    float step1Time=0.3f;
    float stayInterval=0.3f;

    public Transform EnemyPosParent {
        get {
            return enemyPos.parent;
        }
    }
	// Use this for initialization
	void Start () {
        thumb.localPosition = spellPos.localPosition;
	}

    public void SetActive(bool isActive)
    {
        // The light circle is hidden again whenever the animation is shown or hidden.
        parent.SetActive(isActive);
        InitGameObjects();
    }

    private void InitGameObjects() {
        GameUITool.SetActive(false, lightCircle.gameObject);
    }
    /// <summary>
    /// Returns this so PlayAnimation can be chained. It must come first, because the move target is
    /// read when the sequence is built.
    /// </summary>
    public SpellAnimation SetEnemyPos(Vector2 localPos)
    {
        enemyPos.localPosition = localPos;
        return this;
    }
    public void PlayAnimation(){
        Sequence sequence = DOTween.Sequence();
        // -1 loops forever, and each loop starts again from the tweens' start values.
        sequence.SetLoops(-1);
        sequence.Append(
            DOTween.To(() => thumb.localScale,
            x => thumb.localScale = x,
            0.8f * Vector3.one, step1Time).SetEase(Ease.OutCubic))
            .AppendCallback(() =>
            {
                GameUITool.SetActive(true, lightCircle.gameObject);
            })
            .AppendInterval(stayInterval).Append(
            DOTween.To(() => thumb.localPosition,
            x => thumb.localPosition = x,
            enemyPos.localPosition, step2Time).SetEase(Ease.Linear)
            )
            .AppendInterval(stayInterval)
            .AppendCallback(() =>
            {
                GameUITool.SetActive(false, lightCircle.gameObject);
            });
    }
}
