using UnityEngine;

/// <summary>
/// Base component whose start parameter is null unless a subclass overrides it.
/// </summary>
public abstract class ITextFormatter : MonoBehaviour
{
    public virtual object GetParameterAtStart()
    {
        return null;

    }

}
