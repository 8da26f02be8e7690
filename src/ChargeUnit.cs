/*
 * A unit that charges. Once its world y drops below -chargeRange it plays its attack clip, sounds,
 * draws on top and starts moving straight down every frame. From then on isCharge blocks the
 * normal turn moves. A TRA buff blocks the charge.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ChargeUnit : BaseUnit
{
    [Tooltip("开始冲锋的距离")]
    public float chargeRange;
    [Tooltip("速度")]
    public float chargeSpeed;
    public AudioClip chargeSound;

    private bool isCharge;

    public override void moveForward()
    {
        if (isCharge)
        {
            return;
        }
        base.moveForward();
    }

    public override void Attack()
    {
        if (buffMgr.IsBuffExist(BuffTemplate.BuffType.TRA))
        {
            return;
        }
        tryAttack();
        Charge();
    }

    public override bool CheckAttackCondition()
    {
        return transform.position.y < -chargeRange;
    }
    public override bool PreCheckAttackCondition()
    {
        return CheckAttackCondition();
    }
    private void Charge()
    {
        SoundManager.instance.PlayAt(this.transform.position, chargeSound);
        animationController.GetComponent<MeshRenderer>().sortingOrder = 2;
        StartCoroutine(_charge());
        isCharge = true;
    }

    /// <summary>
    /// Never ends on its own. It stops only when the object is destroyed or disabled. The step is
    /// per frame, so the speed scales with frame rate.
    /// </summary>
    IEnumerator _charge()
    {
        while (true)
        {
            transform.position = transform.position + new Vector3(0, -chargeSpeed, 0);
            yield return null;
        }
    }
}
