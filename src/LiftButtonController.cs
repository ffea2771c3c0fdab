/*
 * A lift button that turns green while the camera's centre ray hits it. A left click in that state
 * squashes it to half height, keeps it marked pushed and passes buttonNumber to the parent
 * LiftBehaviour.
 */
using UnityEngine;

public class LiftButtonController : MonoBehaviour {

	Material buttonMat;
	public int buttonNumber;
	LiftBehaviour lb;

	Vector3 scale;
	Vector3 pushedScale;

	public bool pushed;

	void Start () {
		lb = transform.parent.GetComponentInParent<LiftBehaviour> ();
		// Only the third material slot is recoloured.
		buttonMat = GetComponent<MeshRenderer> ().materials [2];
		scale = transform.localScale;

		pushedScale = scale;
		pushedScale.y *= 0.5f;
	}

	void Update () {
		// Gray and full height are restored each frame only while not pushed, so a pushed button
		// keeps its last colour and its squashed scale.
		if (!pushed) {
			buttonMat.color = Color.gray;
			transform.localScale = scale;
		}

		RaycastHit rh;
		if (Physics.Raycast(Camera.main.transform.position, Camera.main.transform.forward, out rh)) {
			if (rh.transform == transform) {
				buttonMat.color = Color.green;

				if (Input.GetMouseButtonDown(0)) {
					pushed = true;
					print ("pushed!");
					transform.localScale = pushedScale;
					lb.PushButton (buttonNumber);
				}
			}
		}
	}
}
