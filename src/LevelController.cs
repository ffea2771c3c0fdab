using UnityEngine;

/// <summary>
/// The level's shared state: the agent that the title screen chose, the agent's tasks, and the end of
/// the level.
/// </summary>
public class LevelController : MonoBehaviour {

	public static int numTasksToDo = 5;
	public static int[] agentsTasks;
	public static bool AgentIsMale;
	public static string agentName;

	static bool levelEnded;

	void Awake () {
		AgentIsMale = PlayerPrefs.GetInt ("IsMan") == 1;
		agentName = PlayerPrefs.GetString ("AgentName");
		levelEnded = false;
	}

	public static string GetRandomName(bool isMale) {
		if (isMale) {
			return SelectManOrWoman.GetManName ();
		}
		return SelectManOrWoman.GetLadyName ();
	}

	// Reached every frame while the agent stands in FinalPos, so it acts once per level.
	public static void LoadEndOfLevel() {
		if (levelEnded) {
			return;
		}
		levelEnded = true;
		PlayerPrefs.SetInt ("MissionNo", PlayerPrefs.GetInt ("MissionNo", 1) + 1);
		TransitionManager.TransitionToScene ("TitleScreen");
	}
}
