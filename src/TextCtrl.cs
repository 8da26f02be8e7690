using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A floating text (e.g. a damage number) whose color is set by its spawner.
/// </summary>
public class TextCtrl : MonoBehaviour
{
    public void SetColor(Color color)
    {
        GetComponent<Text>().color = color;
    }
}
