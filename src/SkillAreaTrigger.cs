/*
 * A 2D trigger that keeps a list of the "Brick"-tagged units it overlaps. It highlights each unit
 * when it is added and resets its color when it is removed. startScanning and stopScanning only
 * toggle the renderer and the IsScanning flag; the trigger callbacks collect units whatever the
 * flag is. SimpleSkill reads targets when it casts.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
public class SkillAreaTrigger : MonoBehaviour {
    public SpriteRenderer render;
    public List<BaseUnit> targets;
    private bool isScanning;
    public bool IsScanning { get { return isScanning; } }
    private SimpleSkill owner;
    // reference scale
    public float range2x2Scale = 0.9f;
    public float range3x3Scale = 1.9f;
    public float range4x4Scale = 2.9f;

    // Use this for initialization
    void Start () {
        isScanning = false;
        targets = new List<BaseUnit>();
        owner = GetComponentInParent<SimpleSkill>();
    }
    /// <summary>
    /// Maps grid size to scale. Any size other than 3 or 4 uses the 2x2 scale, so 5 gives 0.9.
    /// </summary>
    public void SetRange(int range)
    {
        switch (range)
        {
            case 2:
                this.gameObject.transform.localScale = Vector3.one * range2x2Scale;
                break;
            case 3:
                this.gameObject.transform.localScale = Vector3.one * range3x3Scale;
                break;
            case 4:
                this.gameObject.transform.localScale = Vector3.one * range4x4Scale;
                break;
            default:
                this.gameObject.transform.localScale = Vector3.one * range2x2Scale;
                break;
        }
    }
    public void startScanning()
    {
        render.enabled = true;
        isScanning = true;
    }
    public void stopScanning()
    {
        render.enabled = false;
        isScanning = false;
    }
    /// <summary>
    /// Hides the area and empties the list, but leaves any unit highlighting in place.
    /// </summary>
    public void reset()
    {
        stopScanning();
        targets.Clear();
    }
    
    // Update is called once per frame
    void Update () {
		
	}
    /// <summary>
    /// Objects without a BaseUnit are ignored. The Contains check keeps duplicates out, so each
    /// unit is highlighted once when it is added.
    /// </summary>
    void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.tag != "Brick") return;
        BaseUnit unit = collision.gameObject.GetComponent<BaseUnit>();
        if(unit != null && targets.Contains(unit) == false)
        {
            targets.Add(unit);
            var animCtrl = collision.gameObject.GetComponentInChildren<SpineAnimationController>();
            if (null != animCtrl) {
                animCtrl.highlightWhenSelect();
            }
        }
    }
    /// <summary>
    /// Re-adds overlapping units that are missing from the list, for example after reset cleared it
    /// while they were still inside.
    /// </summary>
    void OnTriggerStay2D(Collider2D collision)
    {
        if (collision.tag != "Brick") return;
        BaseUnit unit = collision.gameObject.GetComponent<BaseUnit>();
        if (unit != null && targets.Contains(unit) == false)
        {
            targets.Add(unit);
            var animCtrl = collision.gameObject.GetComponentInChildren<SpineAnimationController>();
            if (null != animCtrl) {
                animCtrl.highlightWhenSelect();
            }
        }
    }
    /// <summary>
    /// Only units in the list are removed and have their color reset.
    /// </summary>
    void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.tag != "Brick") return;
        BaseUnit unit = collision.gameObject.GetComponent<BaseUnit>();
        if (unit != null && targets.Contains(unit))
        {
            targets.Remove(unit);
            var animCtrl = collision.gameObject.GetComponentInChildren<SpineAnimationController>();
            if (null != animCtrl) {
                animCtrl.resetColor();
            }
        }
    }
}
