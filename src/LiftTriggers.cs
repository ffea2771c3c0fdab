/*
 * Holds the lift exit point for each floor, used by LiftTriggerBehaviour.
 */
using UnityEngine;

public class LiftTriggers : MonoBehaviour {

	public Transform Level0Exit;
	public Transform Level1Exit;
	public Transform Level2Exit;

	public Transform[] entranceTriggers;
}
