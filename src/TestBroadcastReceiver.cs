/*
 * Receives messages by method name; only Message matches the name the shown senders use, so they
 * never reach Message1.
 */
using UnityEngine;

public class TestBroadcastReceiver : MonoBehaviour { 

    void Message(MessagePara obj)
    {
        Debug.Log("Message on " + gameObject.name + " received parama " + obj.intPara + obj.stringPara);
    }
    void Message1(MessagePara obj)
    {
        Debug.Log("Message on " + gameObject.name + " received parama " + obj.intPara + obj.stringPara);
    }
}
