using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class MapScroll : MonoBehaviour,IBeginDragHandler,IEndDragHandler {
    ScrollRect scrollRect;
    bool isDraging = false;
    public float smooth = 4.0f;
    float targetPosition =1f;
    float[] pageArray = { 0f, 0.33333f, 0.66666f, 1f };

    // Use this for initialization
    void Start () {
        scrollRect = GetComponent<ScrollRect>();
    }
	
	// Update is called once per frame
	void Update () {
        if(!isDraging)
        {
            scrollRect.verticalNormalizedPosition = Mathf.Lerp(scrollRect.verticalNormalizedPosition, targetPosition, Time.deltaTime * smooth);
        }
	}

    public void OnBeginDrag(PointerEventData eventData)
    {
        isDraging = true;
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        isDraging = false;
        float value = scrollRect.verticalNormalizedPosition;
        int index = 0;
        float offset = 1.0f;

        for (int i = 0; i < pageArray.Length; i++)
        {
            float dis = Mathf.Abs(pageArray[i] - value);
            if (dis<offset)
            {
                index = i;
                offset = dis;
            }
        }

        targetPosition = pageArray[index];
    }

    //暴露给插值
    public void MoveToPage(int index)
    {
        targetPosition = pageArray[index];
    }
}
