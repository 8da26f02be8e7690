/*
 * Singleton registry that maps each code string to the action delivering its goods; registering an
 * existing code is ignored, so the first action is kept, and looking up an unknown code returns
 * null.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

public class CDKExchangeMgr : MCSingleton.Singleton<CDKExchangeMgr>
{
    // 键为cdk，值为【发放道具】的委托
    Dictionary<string, UnityAction> cdk2goods = new Dictionary<string, UnityAction>();//这个相当于一个判断是否兑换的东西
    public void addExchange(string id, UnityAction deliverGoods)
    {
        Debug.Log("添加进" + id + "_");
        if (cdk2goods.ContainsKey(id))
        {
            return;
        }
        else
        {
            cdk2goods.Add(id, deliverGoods);
            return;
        }
    }
    public UnityAction getDeliverGoodsAction(string id)
    {
        Debug.Log(id);
        UnityAction deliverGoods;
        cdk2goods.TryGetValue(id, out deliverGoods);
        return deliverGoods;
    }
}
