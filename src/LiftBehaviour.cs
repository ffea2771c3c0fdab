using UnityEngine;

/// <summary>
/// The lift: a pushed button chooses the agent's floor, and the lift's other buttons pop back up.
/// </summary>
public class LiftBehaviour : MonoBehaviour {

	public AgentBehaviour agent;

	public void PushButton(int buttonNumber) {
		agent.targetFloor = buttonNumber;
		foreach (LiftButtonController lbc in GetComponentsInChildren<LiftButtonController> ()) {
			if (lbc.buttonNumber != buttonNumber) {
				lbc.pushed = false;
			}
		}
	}
}
