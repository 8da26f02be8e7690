using UnityEngine;
using UnityEngine.SceneManagement;

public class DontClearColor : MonoBehaviour {
    // Use this for initialization
    void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
