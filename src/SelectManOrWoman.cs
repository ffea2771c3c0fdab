/*
 * Sets up the player's character when the scene loads. A coin flip shows either the man or the
 * woman object, and the gender and a random matching name are saved to PlayerPrefs as IsMan and
 * AgentName. It also reads MissionNo, with 1 as the default, sets CamMode to 1 and fills in the
 * mission title and description text.
 */
using UnityEngine;
using UnityEngine.UI;

public class SelectManOrWoman : MonoBehaviour {

	void Awake () {

		// Integer Random.Range excludes its maximum, so r is 0 or 1.
		int r = Random.Range (0, 2);
		if (r == 0) {
			// man
			woman.SetActive (false);
			man.SetActive (true);
			PlayerPrefs.SetInt ("IsMan", 1);
			name = GetManName ();
		} else {
			// woman
			man.SetActive (false);
			woman.SetActive (true);
			PlayerPrefs.SetInt ("IsMan", 0);
			name = GetLadyName ();
		}
		PlayerPrefs.SetString ("AgentName", name);

		int missionNo = 1;
		if (PlayerPrefs.HasKey ("MissionNo")) {
			missionNo = PlayerPrefs.GetInt ("MissionNo");
		}

		PlayerPrefs.SetInt ("CamMode", 1);

		missionText.text = "Mission " + missionNo;
		description.text = name + ". Employee of an organisation of high interest.";
	}

	public GameObject man;
	public GameObject woman;

	public Text description;
	public Text missionText;

	public string name;

	public static string GetManName() {
		// r runs from 0 to 9 and every value has a case, so the initial name is never returned.
		int r = Random.Range (0, 10);
		string name = "Mick";
		switch(r) {
		case 0:
			name = "Robert";
			break;
		case 1:
			name = "Craig";
			break;
		case 2:
			name = "Jamal";
			break;
		case 3:
			name = "Malcolm";
			break;
		case 4:
			name = "Alex";
			break;
		case 5:
			name = "Ben";
			break;
		case 6:
			name = "George";
			break;
		case 7:
			name = "Michael";
			break;
		case 8:
			name = "Steeeeve";
			break;
		case 9:
			name = "Carl";
			break;
		}
		return name;
	}

	public static string GetLadyName() {
		// The same scheme as GetManName: all ten values are covered, so the initial name is never
		// returned.
		int r = Random.Range (0, 10);
		string name = "Olivia";
		switch(r) {
		case 0:
			name = "Phyllis";
			break;
		case 1:
			name = "Denise";
			break;
		case 2:
			name = "Betty";
			break;
		case 3:
			name = "Sinead";
			break;
		case 4:
			name = "Susan";
			break;
		case 5:
			name = "Beverly";
			break;
		case 6:
			name = "Doris";
			break;
		case 7:
			name = "Beth";
			break;
		case 8:
			name = "Trish";
			break;
		case 9:
			name = "Janice";
			break;
		}
		return name;
	}

}
