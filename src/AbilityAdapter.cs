/*
 * Implements ISkill explicitly with empty bodies, so every skill phase call does nothing.
 */
using UnityEngine;

public class AbilityAdapter : ISkill
{
    #region ISkill implementation

    void ISkill.cast()
    {
    }

    void ISkill.onCast()
    {
    }

    void ISkill.onFinished()
    {
    }

    void ISkill.preCast()
    {
    }

    #endregion
}
