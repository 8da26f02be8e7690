using UnityEngine;

public class EnterGameTipsCtr : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
        foreach (var child in transform)
        {
            (child as Transform).gameObject.SetActive(false);
        }
        int index = UnityEngine.Random.Range(0, 8);
        transform.GetChild(index).gameObject.SetActive(true);
    }

    // Update is called once per frame
    void Update()
    {

    }
}
