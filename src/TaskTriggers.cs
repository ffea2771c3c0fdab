/*
 * Numbers each task trigger by its array position, so an agent's targetGoal i is completed at
 * taskTriggers[i].
 */
using UnityEngine;

public class TaskTriggers : MonoBehaviour {

	/// <summary>
	/// This is inserted into the player's task list, so it is also used as an index into
	/// taskTriggers.
	/// </summary>
	public const int SECRETDOORINDEX = 10;

	public Transform[] taskTriggers;

	#region Setting Up Triggers
	public void Awake() {
		for (int i = 0; i < taskTriggers.Length; i++) {
			taskTriggers [i].GetComponent<TaskBehaviour>().taskNum = i;
		}
	}
	#endregion
}
