/*
 * Asset holding an array of rows plus hidden sheet names; OnEnable turns a null array into an
 * empty one.
 */
using UnityEngine;

[System.Serializable]
public class TutorialPuTaoYa:ScriptableObject{
	public TutorialPuTaoYaData[] dataArray;
	
	[HideInInspector]
	[SerializeField]
	public string SheetName = string.Empty;
	
	[HideInInspector]
	[SerializeField]
	public string WorksheetName = string.Empty;
	
		private void OnEnable()
	{
        if (dataArray == null)
        {
            dataArray = new TutorialPuTaoYaData[0];
        }
    }
}
