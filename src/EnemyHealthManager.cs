/*
 * Enemy health is BaseHp times a per-ID rate, rounded; e.g. ID 2 gives 20 × 2.5 = 50.
 */
using UnityEngine;

public class EnemyHealthManager
{
    public static int BaseHp = 20;
    //根据敌人名称枚举对应血量倍率
    static float[] EnemiesHpRate = new float[15] { 1f, 2f, 2.5f, 3f, 2f, 3f, 1.5f, 2f, 2.5f, 3f, 1.5f, 4f, 3f, 3f, 10f };
    public static int GetEnemyHp(int ID)
    {
        return Mathf.RoundToInt(BaseHp * EnemiesHpRate[ID]);
    }
}
