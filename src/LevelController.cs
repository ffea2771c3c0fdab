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

	void Awake () {
		AgentIsMale = PlayerPrefs.GetInt ("IsMan") == 1;
		agentName = PlayerPrefs.GetString ("AgentName");
	}

	public static string GetRandomName(bool isMale) {
		if (isMale) {
			return SelectManOrWoman.GetManName ();
		}
		return SelectManOrWoman.GetLadyName ();
	}

	public static void LoadEndOfLevel() {
		PlayerPrefs.SetInt ("MissionNo", PlayerPrefs.GetInt ("MissionNo", 1) + 1);
		TransitionManager.TransitionToScene ("TitleScreen");
	}
}
