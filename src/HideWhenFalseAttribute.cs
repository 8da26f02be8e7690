/*
 * Holds the name of a boolean member, given to the attribute.
 */
using UnityEngine;

public class HideWhenFalseAttribute : PropertyAttribute
{
    public readonly string hideBoolean;
    public HideWhenFalseAttribute(string booleanName)
    {
        this.hideBoolean = booleanName;
    }
}
