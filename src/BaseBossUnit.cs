/*
 * Marks a boss enemy type; adds nothing beyond BaseUnit.
 */
using UnityEngine;

public class BaseBossUnit : BaseUnit
{

}
