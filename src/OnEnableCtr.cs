/*
 * Mirrors this component's enabled state onto one serialized object, showing it on enable and
 * hiding it on disable; subclasses can override either hook.
 */
using UnityEngine;

public class OnEnableCtr : MonoBehaviour
{

    [SerializeField]
    private GameObject m_gameObject;

    void Start()
    {

    }


    void Update()
    {

    }

    void OnEnable()
    {
        _OnEnable();
    }

    void OnDisable()
    {
        _OnDisable();
    }

    public virtual void _OnEnable()
    {
        m_gameObject.SetActive(true);
    }

    public virtual void _OnDisable()
    {
        m_gameObject.SetActive(false);
    }
}
