/*
 * Marks a red-dot object with a category and lets callers destroy its whole GameObject.
 */
using UnityEngine;

public class RedPointCtr : MonoBehaviour
{
    public enum RedPointType
    {
        Character = 0
        , Skill = 1
        , Achievement = 2
    }
    public RedPointType m_RedPointType;

    public void Destroy()
    {
        Destroy(this.gameObject);
    }
    // Update is called once per frame
    void Update()
    {

    }
}
