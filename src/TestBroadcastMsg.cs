/*
 * MessagePara carries one int and one string. Start sends one through BroadcastMessage to the
 * Message method on this object and its children.
 */
using UnityEngine;

public class MessagePara
{
    public int intPara;
    public string stringPara;
}

public class TestBroadcastMsg : MonoBehaviour {

	// Use this for initialization
	void Start () {
        Broadcast();
	}

    void Broadcast()
    {
        //BroadcastMessage:向自己和自己的子对象发送消息
        BroadcastMessage("Message",new MessagePara { intPara = 10, stringPara = "hello world" });
    }
	// Update is called once per frame
	void Update () {
		
	}
}
