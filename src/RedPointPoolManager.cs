/*
 * Keeps one manager object that instantiates red-point prefabs from Resources under a given parent
 * and tracks each one by its prefab name in a dictionary. A name can therefore be shown at most
 * once, and it is later destroyed by that same name. If no manager is in the scene, the first read
 * of Instance creates one from a Resources prefab.
 */
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class RedPointPoolManager : MonoBehaviour
{
    #region Instance
    private static RedPointPoolManager _instance;
    public static RedPointPoolManager Instance
    {
        get
        {
            if (_instance == null)
            {
                var temp = Instantiate(Resources.Load("RedPoint/RedPointPoolManager")) as GameObject;
                _instance = temp.GetComponent<RedPointPoolManager>();
                // Backup for when Awake has not run yet, such as with an inactive prefab.
                if(_instance .redPointCtrs == null)
                {
                    _instance.redPointCtrs = new Dictionary<string, RedPointCtr>();
                }
                return _instance;
            }
            else
            {
                return _instance;
            }
        }
    }
    #endregion

    private Dictionary<string, RedPointCtr> redPointCtrs;
    public Dictionary<string, RedPointCtr> RedPointPool  =>  redPointCtrs;

    public void Awake()
    {
        _instance = this;
        if(redPointCtrs == null)
        {
            redPointCtrs = new Dictionary<string, RedPointCtr>();
        }

    }

    public void AddRedPointInList(string name,Transform  parent)
    {
        if (redPointCtrs.ContainsKey(name))
        {
            Debug.Log("场景中已存在这个红点");
            return;
        }

        var temp = Instantiate(Resources.Load("RedPoint/" + name),parent) as GameObject;

        redPointCtrs.Add(name,temp.GetComponent<RedPointCtr>());



    }

    public void RemoveRedPointFromList(string name)
    {
        if(redPointCtrs.ContainsKey(name))
        {
            // Calls the RedPointCtr's own Destroy method before dropping the key, so the same name
            // can be added again afterwards.
            redPointCtrs[name].Destroy();
            redPointCtrs.Remove(name);
        }
        else
        {
            Debug.Log("场景中没有这个红点");
            return;
        }
    }
      
}
