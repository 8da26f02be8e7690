/*
 * Base for the touch control modes: the battle calls enterMode, the touch handlers and exitMode on
 * whichever mode is active. initContext caches the battle singletons and the AimLine under the
 * object named "Hero". It must run before any handler, since they all use these fields. The shared
 * drag handler points the aim line at the finger and marks the direction legal or not.
 */
using UnityEngine;

/// <summary>
/// 控制模式的父类，三个子类代表不同的操作模式。每个类代表模式下的触摸屏幕操作。
/// </summary>
public class CombatMode
{
    public TestGameManager context;
    public BulletsManager bulletsMgr;
    public SkillMgr skillMgr;
    public HitEffectManager effectMgr;
    public GridManager gridMgr;
    public AimLine aimline;

    [Tooltip("radius 需要和子弹circle collider的半径相同")]
    public float radius = 0.2f;

    public void initContext()
    {
        context = TestGameManager.instance;
        bulletsMgr = BulletsManager.instance;
        skillMgr = SkillMgr.instance;
        gridMgr = GridManager.instance;
        effectMgr = HitEffectManager.instance;
        aimline = GameObject.Find("Hero").GetComponentInChildren<AimLine>();
    }

    public virtual void enterMode() { }

    public virtual void updateMode() { }

    public virtual void exitMode() { }

    public virtual void onTouchBegin() { }

    public virtual void onTouchContinue(Vector3 screenPos)
    {
        // Once the turn's action is taken, dragging no longer moves the line.
        if (TestGameManager.instance.IsUserInteractFinished)
            return;

        Vector3 mousePos = Camera.main.ScreenToWorldPoint(screenPos);
        mousePos.z = 0;

        Vector3 startPoint = aimline.transform.position;
        Vector3 mouseDir = (mousePos - startPoint).normalized;

        Vector3 lineDir = aimline.transform.up;
        // Signed angle around the z axis from the line's current up to the finger direction,
        // passed to setDirection.
        float angle = Vector3.SignedAngle(lineDir, mouseDir, Vector3.forward);

        radius = 0.2f;
        // Casts a 0.2-radius circle against layer mask 1 (the Default layer) to find the first hit
        // toward the finger. The line's length becomes the distance to that point.
        RaycastHit2D raycast = Physics2D.CircleCast(startPoint, radius, mouseDir, Mathf.Infinity, 1);
        Vector2 endPoint = raycast.centroid;

        // A hit point less than 0.2 above the aim origin, as when aiming sideways or downward,
        // marks the direction illegal through ExitLegalDir.
        if (endPoint.y < aimline.transform.position.y + 0.2f)
        {
            aimline.ExitLegalDir();
        }
        else
        {
            aimline.EnterLegalDir();
        }

        float dist = Vector3.Distance(startPoint, endPoint);
        aimline.setLength(dist);
        aimline.setDirection(angle);
    }

    public virtual void onTouchEnd(Vector3 screenPos) { }
}
