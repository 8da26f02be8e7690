/*
 * Super ball mode. It works like normal mode but uses aim style 1 and super bullets, and shows the
 * hero's ready pose while the aim is legal. Each launch spends one guoZaiAmount, logs a
 * "UseMagicball" event and updates the count text and the button.
 */
using UnityEngine;

public class SuperMode : CombatMode
{
    public override void enterMode()
    {
        aimline.changeSpriteStyle(1);
        bulletsMgr.switchBulletType(BulletsManager.BulletType.super);
        // The line stays hidden until the first drag runs the base handler.
        aimline.hide();
    }

    public override void onTouchContinue(Vector3 screenPos)
    {
        base.onTouchContinue(screenPos);
        // Checked again so the hero's pose stops changing once the turn's action is taken.
        if (TestGameManager.instance.IsUserInteractFinished)
            return;
        if (aimline.IsDirLegal)
        {
            HeroController.instance.TryPreGZ();
        }
        else
        {
            HeroController.instance.tryIdle();
        }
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
            launchDir = launchDir.normalized * context.BallSpeed;
  
            bulletsMgr.launchBullets(launchDir);

            FenreVik.AreAnalyticsUnityClient.AresDesignEvent("UseMagicball");

            // The count is decremented directly on the profile, and the label and button are then
            // refreshed from the new value.
            GameContext.Instance.GetUserProfiles().guoZaiAmount--;
            HeroController.instance.SetGZUseLeftText(GameContext.Instance.GetUserProfiles().guoZaiAmount);
            NewGuoZaiBtn.Instance.CheckBlack();
            aimline.hide();
            // 设置操作终止
            TestGameManager.instance.IsUserInteractFinished = true;
            Debug.Log("终止操作");
        }
    }

    public override void exitMode()
    {
        
    }
}
