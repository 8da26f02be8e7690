/*
 * Sets the scroll view's vertical position from the last played chapter saved in PlayerPrefs, on
 * Start and again on each enable.
 */
using UnityEngine;
using UnityEngine.UI;

public class CenteringUITool : MonoBehaviour {
    public RectTransform[] elements;
    [Space(25)]
    public RectTransform Content;

    ScrollRect scrollRect;

	// Use this for initialization
	void Awake ()
    {
        scrollRect = transform.GetComponent<ScrollRect>();
	}

    private void Start()
    {
        scrollRect.verticalNormalizedPosition = CenterTheElement();
    }

    // Update is called once per frame
    void Update () {
		
	}

    void CenterTheElement(int id)
    {
        Vector2 pos = (Vector2)scrollRect.transform.InverseTransformPoint(Content.position)
         - (Vector2)scrollRect.transform.InverseTransformPoint(elements[id].gameObject.transform.position);
        Content.anchoredPosition = new Vector2(0f, pos.y);
    }

    float CenterTheElement()
    {
        //返回数据
        float lastChapter = PlayerPrefs.GetInt("LastPlayingChapter", 0);
        // Maps chapters 0 to 3 onto positions 1 down to 0; lastChapter is a float, so chapter 1
        // gives (3 - 1) / 3 ≈ 0.67 rather than integer 0.
        return (3 - lastChapter) / 3;
    }

    private void OnEnable()
    {
        scrollRect.verticalNormalizedPosition = CenterTheElement();
    }
}
