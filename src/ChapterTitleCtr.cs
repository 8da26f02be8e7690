using UnityEngine;

public class ChapterTitleCtr : MonoBehaviour {

	// Use this for initialization
	void Start () {
        for (int i = 0; i < 4; i++)
        {
            if (i == GameInfo.ChapterID)
            {
                transform.GetChild(i).gameObject.SetActive(true);
            }
            else
            {
                transform.GetChild(i).gameObject.SetActive(false);
            }
        }
	}

    private void OnEnable()
    {
        Start();
    }

    // Update is called once per frame
    void Update ()
    {
		
	}
}
