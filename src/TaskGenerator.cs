/*
 * Builds random task lists of trigger indices 0 to 8 in which no index repeats the one before it;
 * for example, [3, 5, 3] can occur but [3, 3] cannot.
 */
using UnityEngine;

public class TaskGenerator : MonoBehaviour {

	static int numTasks = 9;

	void Update () {
	}

	public static int[] GenerateTasks(int numTasksToGenerate) {
		int[] tasksToDo = new int[numTasksToGenerate];

		for (int i = 0; i < numTasksToGenerate; i++) {
			if (i == 0) {
				tasksToDo [i] = Random.Range (0, numTasks);
			} else {
				int r;
				// Redraws until the value differs from the previous entry; with nine values this
				// ends quickly.
				do {
					r = Random.Range (0, numTasks);
				} while(r == tasksToDo [i - 1]);
				tasksToDo [i] = r;
			}
		}
		return tasksToDo;
	}

}
