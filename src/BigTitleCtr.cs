/*
 * Hides every child at Start, then shows only the child whose index equals the current level's
 * chapter. The chapter must be a valid child index; for example, chapter 2 needs at least three
 * children.
 */
using UnityEngine;

public class BigTitleCtr : MonoBehaviour
{

    public int CurrentChapter
    {
        get
        {
            return GameContext.Instance.GetChapter(GameContext.Instance.GetUserProfiles().curGameLevelIndex);
        }
    }

    // Use this for initialization
    void Start()
    {
        for (int i = 0; i < transform.childCount; i++)
        {
            transform.GetChild(i).gameObject.SetActive(false);
        }
        transform.GetChild(CurrentChapter).gameObject.SetActive(true);
    }

    // Update is called once per frame
    void Update()
    {

    }
}
