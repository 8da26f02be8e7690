/*
 * Logs the device's system language once, on Start.
 */
using UnityEngine;

public class LanguageEnv : MonoBehaviour {

	// Use this for initialization
	void Start ()
	{
		Debug.Log("lang:"+Application.systemLanguage);
	}
}
