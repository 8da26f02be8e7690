/*
 * An empty MonoBehaviour named Singleton; its Start and Update do nothing.
 */
using UnityEngine;

public class Singleton : MonoBehaviour
{
	// Use this for initialization
	void Start ()
	{

	}

	// Update is called once per frame
	void Update ()
	{

	}
}
