/*
 * Copies this object's hierarchy activity onto blackMask whenever the object is enabled or
 * disabled.
 */
using UnityEngine;

/*
    随主界面显隐，如果display,不display，当scene退出的时候，显示
*/
public class AssociateBlackMask : MonoBehaviour
{

    [SerializeField] GameObject blackMask;

    private void OnEnable()
    {
        blackMask.SetActive(gameObject.activeInHierarchy);
    }

    private void OnDisable()
    {
        blackMask.SetActive(gameObject.activeInHierarchy);
    }
}
