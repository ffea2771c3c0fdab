using UnityEngine;

/// <summary>
/// Keypad at a task spot: its four-digit combination is drawn once and shown when the spot is entered.
/// </summary>
public class ButtonPadBehaviour : MonoBehaviour {

	string combination;

	void Start () {
		combination = Random.Range (0, 10000).ToString ("0000");
	}

	public void ShowButtonCombination() {
		CaptionManager.ShowCaption (combination, Color.green, transform.position, 3f);
	}
}
