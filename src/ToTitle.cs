/*
 * Loads the TitleScreen scene as soon as this component starts.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class ToTitle : MonoBehaviour {

	void Start () {
		SceneManager.LoadScene ("TitleScreen");
	}

	void Update () 
	{
	
	}
}
