/*
 * Moves agents between floors. When a collider carrying AgentBehaviour enters the lift trigger,
 * its targetFloor picks an exit from the parent LiftTriggers, and its currentFloor and goal are
 * updated before it is teleported there.
 */
using UnityEngine;

public class LiftTriggerBehaviour : MonoBehaviour {

	LiftTriggers lt;
	OffMeshLink oml;

	void Start () {
		lt = GetComponentInParent<LiftTriggers> ();
		oml = GetComponent<OffMeshLink> ();
	}

	void OnTriggerEnter(Collider col) {
		AgentBehaviour ab = col.gameObject.GetComponent<AgentBehaviour> ();
		print ("Entering Lift");
		if (ab != null) {
			// A targetFloor other than 0, 1 or 2 leaves the agent where it is.
			switch (ab.targetFloor) {
			case 0:
				ab.currentFloor = 0;
				ab.UpdateGoal ();
				// The NavMeshAgent is disabled around the position change; while enabled, it would
				// keep the agent bound to its old navmesh position.
				col.gameObject.GetComponent<NavMeshAgent>().enabled = false;
				col.transform.position = lt.Level0Exit.position;
				col.gameObject.GetComponent<NavMeshAgent>().enabled = true;
				break;
			case 1:
				ab.currentFloor = 1;
				ab.UpdateGoal ();
				col.gameObject.GetComponent<NavMeshAgent>().enabled = false;
				col.transform.position = lt.Level1Exit.position;
				ab.nma.enabled = true;
				break;
			case 2:
				ab.currentFloor = 2;
				ab.UpdateGoal ();
				ab.nma.enabled = false;
				col.transform.position = lt.Level2Exit.position;
				ab.nma.enabled = true;
				break;
			}
		}
	}
		
}
