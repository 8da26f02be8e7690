/*
 * Snaps a vertical scroll view to one of four pages. While no drag is active, each frame eases the
 * normalized position toward the target page; releasing a drag picks the page nearest to where it
 * stopped.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class MapScroll : MonoBehaviour,IBeginDragHandler,IEndDragHandler {
    ScrollRect scrollRect;
    bool isDragging = false;
    public float smooth = 4.0f;
    float targetPosition =1f;
    /// <summary>
    /// Normalized positions of the pages; the target starts at 1, the top.
    /// </summary>
    float[] pageArray = { 0f, 0.33333f, 0.66666f, 1f };

    // Use this for initialization
    void Start () {
        scrollRect = GetComponent<ScrollRect>();
    }
	
	// Update is called once per frame
	void Update () {
        if(!isDragging)
        {
            scrollRect.verticalNormalizedPosition = Mathf.Lerp(scrollRect.verticalNormalizedPosition, targetPosition, Time.deltaTime * smooth);
        }
	}

    public void OnBeginDrag(PointerEventData eventData)
    {
        isDragging = true;
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        isDragging = false;
        float value = scrollRect.verticalNormalizedPosition;
        int index = 0;
        float nearestDistance = 1.0f;

        for (int i = 0; i < pageArray.Length; i++)
        {
            float distance = Mathf.Abs(pageArray[i] - value);
            // Only a strictly nearer page replaces the current pick, so a release at 0.4 picks
            // 0.33333, index 1.
            if (distance<nearestDistance)
            {
                index = i;
                nearestDistance = distance;
            }
        }

        targetPosition = pageArray[index];
    }

    //暴露给插值
    public void MoveToPage(int index)
    {
        // index must be 0 to 3.
        targetPosition = pageArray[index];
    }
}
