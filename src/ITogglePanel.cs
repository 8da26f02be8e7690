/*
 * Base class for panels whose subclasses implement Show and Hide.
 */
using UnityEngine;

//toggleable panel
public abstract class ITogglePanel : MonoBehaviour
{
    public abstract void Hide();

    public abstract void Show();
}
