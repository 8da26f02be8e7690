using System;

/// <summary>
/// 标记在战斗场景里进行的新手引导
/// </summary>
[AttributeUsage(AttributeTargets.Class)]
public class BattleTimeAttributeAttribute : Attribute
{
}
