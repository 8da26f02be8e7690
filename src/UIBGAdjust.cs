using UnityEngine;

public class UIBGAdjust : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    internal void FullBgSize()
    {
        RectTransform bgRect = GetComponent<RectTransform>();
        bgRect.offsetMax = new Vector2(bgRect.offsetMax.x, bgRect.offsetMax.y + 40);
        bgRect.offsetMin = new Vector2(bgRect.offsetMin.x, bgRect.offsetMin.y - 40);
    }
}
