/*
 * Regular ball mode. Dragging aims through the base handler, and releasing on a legal direction
 * launches normal balls toward the touch point and ends the player's turn.
 */
using UnityEngine;

/// <summary>
/// 通常模式
/// </summary>
public class NormalMode : CombatMode
{
    public override void enterMode()
    {
        aimline.changeSpriteStyle(0);
        bulletsMgr.switchBulletType(BulletsManager.BulletType.normal);
        // Starts illegal, so a release before any drag launches nothing.
        aimline.ExitLegalDir();
    }

    public override void onTouchEnd(Vector3 screenPos)
    {
        if (TestGameManager.instance.IsUserInteractFinished)
            return;

        if (aimline.IsDirLegal)
        {            
            Vector3 mousePoint = new Vector3(screenPos.x, screenPos.y, 10);
            mousePoint = Camera.main.ScreenToWorldPoint(mousePoint);
            Vector2 launchDir = mousePoint - HeroController.instance.transform.position;
            // Direction from the hero to the touch point, rescaled so its length equals BallSpeed.
            launchDir = launchDir.normalized * context.BallSpeed;

            // 设置操作终止
            TestGameManager.instance.IsUserInteractFinished = true;
            Debug.Log("终止操作");

            // Input is already locked by the flag set above, so this launch happens once per turn.
            bulletsMgr.launchBullets(launchDir);
            aimline.hide();
        }
    }

    public override void exitMode()
    {
       
    }
}
