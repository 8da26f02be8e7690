/*
 * Sits on the loading scene's Logo object; its method deactivates that object.
 */
using UnityEngine;

public class LogoCtr : MonoBehaviour
{
    public void SetGameObjectFalse()
    {
        gameObject.SetActive(false);
    }
}
