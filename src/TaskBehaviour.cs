/*
 * A task spot. While an agent whose targetGoal equals this trigger's taskNum stays inside, its
 * task is completed with this object's name, which CompleteTask checks for FinalPos.
 */
using UnityEngine;

public class TaskBehaviour : MonoBehaviour {

	public int taskNum;
	public ButtonPadBehaviour bpb;

	void OnTriggerStay(Collider col) {
		AgentBehaviour ab = col.gameObject.GetComponent<AgentBehaviour> ();
		if (ab != null) {
			// completes task
			if (ab.targetGoal == taskNum) {
				ab.CompleteTask (gameObject.name);
			}
		}
	}

	/// <summary>
	/// Any collider that enters, agent or not, shows the combination when a button pad is linked.
	/// </summary>
	void OnTriggerEnter(Collider col) {
		if (bpb != null) {
			bpb.ShowButtonCombination ();
		}
	}
}
