/*
 * Base for store entries; InitGoods does nothing unless a subclass overrides it.
 */
using UnityEngine;

public abstract class StoreItem : MonoBehaviour {

    public virtual void InitGoods()
    {

    }
}
