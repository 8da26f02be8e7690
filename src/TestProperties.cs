/*
 * Logs the serialized intProp every frame; IntProp is a separate auto-property.
 */
using UnityEngine;

public class TestProperties : MonoBehaviour {

    public int intProp;

    public int IntProp
    {
        get;
        set;
    }

    public void Update()
    {
        Debug.Log("intProp" + intProp);
    }
}
