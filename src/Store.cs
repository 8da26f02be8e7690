/*
 * Groups the store's panel object into one serializable value.
 */
using System;
using UnityEngine;

[Serializable]
public class Store
{
    public GameObject storePanel;
}
