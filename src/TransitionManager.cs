/*
 * Keeps one instance alive across scene loads. That instance runs a three-second transition that
 * raises CCTV interference before loading the requested scene.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

public class TransitionManager : MonoBehaviour {

	private static TransitionManager Instance;

	void Start () {
		// A later copy destroys itself, so the first instance survives.
		if (Instance != null) {
			Destroy (this.gameObject);
		} else {
			Instance = this;
			DontDestroyOnLoad (this);
		}
	}

	public static void TransitionToScene(string scene) {
		Instance.StartCoroutine(SceneTransition(scene));
	}

	static IEnumerator SceneTransition(string sceneName) {
		float time = Time.time;
		float elapsed = 0f;

		while(elapsed < 3f) {
			elapsed = Time.time - time;
			// Interference ramps with elapsed / 3; at 1.5 s it is 0.5.
			CCTVManager.SetInterference(elapsed / 3f);
			yield return null;
		}
		SceneManager.LoadScene (sceneName);
	}
}
