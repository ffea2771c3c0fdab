using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows a spoken line on the scene's caption text and clears it when its time is up.
/// </summary>
public class CaptionManager : MonoBehaviour {

	public Text caption;

	static CaptionManager Instance;
	float clearTime;

	void Awake () {
		Instance = this;
	}

	void Update () {
		if (caption.text != "" && Time.time > clearTime) {
			caption.text = "";
		}
	}

	public static void ShowCaption(string text, Color col, Vector3 pos, float duration) {
		Instance.caption.text = text;
		Instance.caption.color = col;
		Instance.caption.transform.position = pos;
		Instance.clearTime = Time.time + duration;
	}
}
