using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The start: builds the game's scenes, laid out as in the editor with blank placeholders for the art,
/// on the engine stand-in, and plays them in frames of 1/30 s as the host would.
/// </summary>
public static class Example {

	public static int titles;

	static void Main () {
		Register ();
		SceneManager.LoadScene ("Boot");
		Play (2);
		// The title's start button.
		TransitionManager.TransitionToScene ("Office");
		Play (30 * 300, () => titles == 2);
	}

	/// <summary>
	/// Plays frames; in the level's first frame the user clicks, the camera aimed at a lift button.
	/// </summary>
	public static void Play (int frames, System.Func<bool> until = null) {
		for (int i = 0; i < frames && until?.Invoke () != true; i++) {
			Engine.Frame (1 / 30f, Engine.loading == "Office" ? 0 : -1);
		}
	}

	public static void Register () {
		Engine.scenes ["Boot"] = () => {
			GameObject go = new GameObject ("Boot");
			go.AddComponent<TransitionManager> ();
			go.AddComponent<ToTitle> ();
		};
		Engine.scenes ["TitleScreen"] = () => {
			titles++;
			SelectManOrWoman s = new GameObject ("Title").AddComponent<SelectManOrWoman> ();
			s.man = new GameObject ("Man");
			s.woman = new GameObject ("Woman");
			s.missionText = new GameObject ("MissionText").AddComponent<Text> ();
			s.description = new GameObject ("Description").AddComponent<Text> ();
		};
		Engine.scenes ["Office"] = Office;
	}

	static GameObject Make (string name, float x, float y, float z, Transform parent = null, float radius = 0, bool trigger = false) {
		GameObject go = new GameObject (name);
		go.transform.parent = parent;
		go.transform.position = new Vector3 (x, y, z);
		if (radius > 0) {
			Collider c = go.AddComponent<Collider> ();
			c.radius = radius;
			c.isTrigger = trigger;
		}
		return go;
	}

	static GameObject Body (string name) {
		GameObject body = Make (name, 0, -20, 0);
		body.AddComponent<Animator> ();
		Make ("Tops", 0, -20, 0, body.transform).AddComponent<SkinnedMeshRenderer> ().materials = new[] { new Material () };
		return body;
	}

	// Three floors, 4 units apart: task spots at x 0 to 9, the lift at x -8 with its exits at x -5.
	static void Office () {
		new GameObject ("LevelController").AddComponent<LevelController> ();
		new GameObject ("CaptionManager").AddComponent<CaptionManager> ().caption = new GameObject ("Caption").AddComponent<Text> ();
		new GameObject ("CCTV").AddComponent<CCTVManager> ().noise = new Material ();
		Make ("Main Camera", -6, 2, -3).AddComponent<Camera> ();

		TaskTriggers tt = new GameObject ("TaskTriggers").AddComponent<TaskTriggers> ();
		tt.taskTriggers = new Transform[11];
		for (int i = 0; i < 11; i++) {
			GameObject spot = Make (i == 9 ? "FinalPos" : "Task" + i, 3 * (i % 4), 4 * (i / 4), 4, tt.transform, 1, true);
			TaskBehaviour tb = spot.AddComponent<TaskBehaviour> ();
			if (i == TaskTriggers.SECRETDOORINDEX) {
				tb.bpb = spot.AddComponent<ButtonPadBehaviour> ();
			}
			tt.taskTriggers [i] = spot.transform;
		}

		LiftBehaviour lift = Make ("Lift", -8, 0, 0).AddComponent<LiftBehaviour> ();
		Transform panel = Make ("Panel", -6, 1, 0, lift.transform).transform;
		for (int i = 0; i < 3; i++) {
			GameObject button = Make ("Button" + i, -6, 1 + 0.5f * i, 0, panel, 0.2f);
			button.AddComponent<MeshRenderer> ().materials = new[] { new Material (), new Material (), new Material () };
			button.AddComponent<LiftButtonController> ().buttonNumber = i;
		}
		LiftTriggers lt = lift.gameObject.AddComponent<LiftTriggers> ();
		lt.Level0Exit = Make ("Exit0", -5, 0, 0, lift.transform).transform;
		lt.Level1Exit = Make ("Exit1", -5, 4, 0, lift.transform).transform;
		lt.Level2Exit = Make ("Exit2", -5, 8, 0, lift.transform).transform;
		GameObject entrance = Make ("Entrance", -8, 0, 0, lift.transform, 1, true);
		entrance.AddComponent<LiftTriggerBehaviour> ();
		entrance.AddComponent<OffMeshLink> ();

		CharacterPrefabs cp = new GameObject ("Characters").AddComponent<CharacterPrefabs> ();
		cp.characters = new[] { Body ("ManBody"), Body ("WomanBody") };
		cp.colors = new[] { new Color (1, 0, 0), new Color (0, 0, 1), new Color (0, 1, 0), new Color (1, 1, 0), new Color (0, 1, 1) };
		for (int i = 0; i < 4; i++) {
			// The agent starts in the lift; the workers, one of them tricky, between the first floor's spots.
			GameObject go = i == 0 ? Make ("Agent", -8, 0, 0, cp.transform, 0.5f) : Make ("Worker" + i, 3 * i - 1.5f, 0, 1, cp.transform, 0.5f);
			go.AddComponent<NavMeshAgent> ();
			AgentBehaviour ab = go.AddComponent<AgentBehaviour> ();
			ab.tt = tt;
			ab.lt = lt;
			ab.npc = i > 0;
			ab.tricky = i == 1;
			if (ab.npc) {
				go.layer = LayerMask.NameToLayer ("NPCLayer");
			} else {
				lift.agent = ab;
			}
		}
	}
}
