/*
 * Sets the chapter title text according to which half of the scroll view is showing.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class ChapterTitleSwitch : MonoBehaviour
{
    public ScrollRect rect;

    public Text chapter;
    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update ()
    {
     
		
	}

    void CheckRectPos()
    {
        // Above 0.5 means the upper half; only language ID 1 has title strings here, and any other
        // ID throws.
        if (rect.verticalNormalizedPosition > 0.5f)
        {
            if (LanguageIDRecord.LanguageID == 1)
            {
                chapter.text = "林中绿地";

            }
            else
            {
                throw new System.Exception();
            }
        }
        else
        {
            if (LanguageIDRecord.LanguageID == 1)
            {
                chapter.text = "威尔山脉";

            }
            else
            {
                throw new System.Exception();
            }
        }
    }
}
