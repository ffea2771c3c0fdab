using UnityEngine;

/// <summary>
/// CCTV interference over the camera: the noise material's alpha follows the amount set, in whichever
/// scene is loaded; a new scene starts clear.
/// </summary>
public class CCTVManager : MonoBehaviour {

	public Material noise;

	static float interference;

	void Awake () {
		interference = 0f;
	}

	void Update () {
		Color c = noise.color;
		c.a = interference;
		noise.color = c;
	}

	public static void SetInterference(float amount) {
		interference = amount;
	}
}
