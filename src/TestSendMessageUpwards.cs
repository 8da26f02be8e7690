/*
 * On Start, sends Message with a MessagePara to this object and to each of its ancestors.
 */
using UnityEngine;

public class TestSendMessageUpwards : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
        SendMessageUpwards("Message", new MessagePara { intPara = 10, stringPara = "hello world" });
    }

    // Update is called once per frame
    void Update()
    {

    }
}
