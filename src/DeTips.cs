/*
 * Asset holding an array of tip rows. OnEnable swaps a null array for an empty one, so readers
 * never see null.
 */
using System;
using UnityEngine;

[System.Serializable]
public class DeTips : ScriptableObject
{
    public DeTipsData[] dataArray;
	[HideInInspector][SerializeField]
		public string SheetName = string.Empty;
	[HideInInspector][SerializeField]
		public string WorksheetName = string.Empty;
	void OnEnable(){
		if(dataArray == null) {
			dataArray = new DeTipsData[0];
		}
	}
}
