/*
 * Moves a pooled energy particle from a start point to a target along a quadratic Bezier curve,
 * one fixed step per frame. Init must run before it is shown: it places the object, picks a random
 * control point near the start and takes a snapshot of the target's position. Once all segments
 * have been drawn, Update returns the particle to the "sfxPool" pool, adds its energy to the hero
 * and plays the arrival effect at the target.
 */
using PathologicalGames;
using UnityEngine;

public class EnergyParticle : MonoBehaviour
{
    //起始点坐标
    private Vector3 startPoint;

    //贝塞尔曲线控制点
    private Vector3 controlPoint;

    //终点
    private Transform endTran;

    //终点坐标
    private Vector3 endPoint;

    //当前点坐标
    private Vector3 curPoint;

    //增加的能量值
    public int energy = 5;

    //线段数
    public int segment = 160;

    //控制点的偏移
    public float random = 3.5f;

    //贝塞尔曲线的起始值
    private int segmentCount = 1;

    /// <summary>
    /// 初始化参数
    /// </summary>
    /// <param name="start">起始点坐标</param>
    /// <param name="end">终点</param>
    public void Init(Vector3 start, Transform end)
    {
        //设置到起始坐标
        transform.position = start;

        // Reset is needed because pooled instances are reused and would otherwise keep the
        // previous flight's count.
        segmentCount = 1;

        startPoint = start;
        //控制点在起始点附近
        Vector3 offset = Random.insideUnitCircle * random;
        // insideUnitCircle gives a Vector2 with z = 0, so the control point lies within radius
        // random (3.5 by default) of the start.
        controlPoint = start + offset;
        endTran = end;
        // Only the target's position at this moment is used, so a target that moves later is not
        // followed.
        endPoint = end.position;

        startPoint.z = 0;
        controlPoint.z = 0;

        gameObject.SetActive(true);
    }

    private void Update()
    {
        //终点保持在同一平面
        endPoint.z = 0;
        //设置位置
        curPoint = CalcCurrentPoint();
        // Progress is counted in frames, so the flight takes longer at a lower frame rate.
        transform.position = curPoint;
        //添加线段计数
        if (++segmentCount > segment)
        {
            // The rest of this Update still runs after Despawn, so energy is granted in the same
            // frame.
            PoolManager.Pools["sfxPool"].Despawn(transform);

            HeroController.instance.GatherEnergy(energy);
            HitEffectManager.instance.PlayEnergyParticle(endTran);
        }
    }

    /// <summary>
    /// 计算当前坐标点在贝塞尔曲线上的位置
    /// 公式为 (1-t)^2*P0+2*t*(1-t)*P1+t^2*P2
    /// </summary>
    /// <returns></returns>
    private Vector3 CalcCurrentPoint()
    {
        // t = segmentCount / segment. With 160 segments the first frame is at t = 1/160 and the
        // 160th frame is at t = 1, the end point; the next increment makes 161, which triggers the
        // despawn.
        return AlneLinUtils.CalculateQuadraticBezierPoint(
            (segmentCount * 1.0f) / segment,
           startPoint, controlPoint, endPoint);
    }
}
