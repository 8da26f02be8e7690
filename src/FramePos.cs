using UnityEngine;

public class FramePos : MonoBehaviour
{
    public GameObject shining;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
