/*
 * Drives one office character, player or NPC, on a NavMeshAgent. Start builds a random male or
 * female model, tints it, fetches a task list of trigger indices and sets the first goal. Each
 * frame, Update steers toward the goal transform, feeds the agent's speed to the animator and
 * holds the agent still while a task animation plays. Task triggers call CompleteTask, which
 * advances numGoalsCompleted through tasksToDo and re-resolves goal through UpdateGoal; lift
 * triggers set currentFloor and also call UpdateGoal. The player and tricky NPCs also show a
 * greeting caption from time to time, tinted with a nearby NPC's colour.
 */
using UnityEngine;
using System.Collections.Generic;

public class AgentBehaviour : MonoBehaviour {

	public NavMeshAgent nma;
	public Transform goal;
	public bool npc;
	public bool tricky;
	public bool performingAction;
	public bool isMale;

	public int targetFloor;
	public int targetGoal;
	public int[] tasksToDo;
	public int currentFloor;
	public int numGoalsCompleted;
	public float nmaSpeed;

	public LiftTriggers lt;
	public TaskTriggers tt;

	public Animator anim;
	public float timer;
	public float timeTilNextBroadCast;
	public float _broadCastTimer = 0;
	CharacterPrefabs cp;

	public Color col;

	void Start() {
		cp = GetComponentInParent<CharacterPrefabs> ();

		performingAction = false;

		GenerateCharacter ();

		timeTilNextBroadCast = Random.Range (3f, 10f);
		// Integer Random.Range excludes its maximum, so colNum is 1 to 4; index 0 goes only to the
		// player and tricky NPCs, and plain NPCs never draw it.
		int colNum = Random.Range (1, 5);
		if (npc && !tricky) {
			col = cp.colors [colNum];
		} else {
			col = cp.colors [0];
		}


		nma = GetComponent<NavMeshAgent> ();
		// Priority is drawn from 0 to 99, then the player is forced to 0, which Unity treats as
		// most important, so NPCs give way to it.
		nma.avoidancePriority = Random.Range (0, 100);
		if (!npc) {
			nma.avoidancePriority = 0;
		}

		numGoalsCompleted = 0;

		// This must run before InitTask at the end of Start, which reads tasksToDo[0].
		tasksToDo = TaskGenerator.GenerateTasks (LevelController.numTasksToDo);

		// The player has a bunch of different tasks
		if (!npc) {
			List<int> listTasks = new List<int> (tasksToDo);
			// Count + 1 lets the secret door land anywhere from the front to after the last task;
			// with three tasks the insert position is 0 to 3.
			listTasks.Insert( Random.Range (0, listTasks.Count + 1), TaskTriggers.SECRETDOORINDEX);
			tasksToDo = listTasks.ToArray ();

			for (int i = 0; i < tasksToDo.Length; i++) {
				print (tasksToDo [i]);
			}

			LevelController.agentsTasks = tasksToDo;
		}

		// Get all materials of all children an change their colours



		MeshRenderer[] mrs = GetComponentsInChildren<MeshRenderer> ();
		for (int i = 0; i < mrs.Length; i++) {

			// Renderer.materials returns per-renderer material instances, so the tint changes only
			// this agent; on skinned meshes only the parts named Tops, Bottoms and Shoes are
			// tinted.
			foreach (Material m in mrs[i].materials) {
				m.color = col;
			}
		}
		SkinnedMeshRenderer[] smrs = GetComponentsInChildren<SkinnedMeshRenderer> ();
		for (int i = 0; i < smrs.Length; i++) {

			if(smrs[i].gameObject.name == "Tops" || smrs[i].gameObject.name == "Bottoms" || smrs[i].gameObject.name == "Shoes") {
				foreach (Material m in smrs[i].materials) {
					m.color = col;
				}
			}

		}



		// The speaking interval starts now; Speak resets both this time and the 3 to 10 second
		// delay after each caption.
		_broadCastTimer = Time.realtimeSinceStartup;
		InitTask ();
	}

	void GenerateCharacter() {
		// 0 = man, 1 = woman
		int gender = Random.Range (0, 2);
		// The player's gender comes from LevelController instead of the coin flip.
		if (!npc) {
			if(LevelController.AgentIsMale) {
				gender = 0;
			} else {
				gender = 1;
			}
		}

		Vector3 pos = transform.position;
		// The model is spawned one unit below the agent's pivot and parented with zero local
		// rotation, so it faces along the agent's forward.
		pos.y -= 1f;

		if (gender == 0) {
			isMale = true;
		} else {
			isMale = false;
		}
		if (gender == 0) {
			GameObject go = Instantiate (cp.characters [0], pos, Quaternion.identity);
			anim = go.GetComponent<Animator> ();
			go.transform.parent = this.transform;
			go.transform.localEulerAngles = Vector3.zero;
		} else {
			GameObject go = Instantiate (cp.characters [1], pos, Quaternion.identity);
			anim = go.GetComponent<Animator> ();
			go.transform.parent = this.transform;
			go.transform.localEulerAngles = Vector3.zero;
		}

		// Each model starts its animation at a random point, so characters created together don't
		// move in step.
		anim.ForceStateNormalizedTime(Random.Range (0f, 1f));
	}

	void Update() {

		if (anim != null) {
			anim.SetFloat ("speed", nma.velocity.magnitude);
			nmaSpeed = nma.velocity.magnitude;
		}

		if (goal != null) {
			if(nma.enabled) {
					// The destination is refreshed every frame, so a goal changed by UpdateGoal is
					// picked up at once; this step is skipped while a lift has disabled the agent.
					nma.destination = goal.position;
			}
		}

		// Decides whether to perform the action or not
		if (anim.GetCurrentAnimatorStateInfo (0).IsName ("using_a_filing_cabinet") == false && Time.realtimeSinceStartup - timer > 0.5f) {
			// Movement resumes only when the filing-cabinet animation is not playing and more than
			// 0.5 s have passed since CompleteTask set timer; the half second keeps the agent
			// stopped even before the animator has entered that state.
			performingAction = false;
			nma.Resume ();

		} else {
			performingAction = true;
			nma.Stop ();
		}

		if (!npc || tricky) {
			if (Time.realtimeSinceStartup - _broadCastTimer > timeTilNextBroadCast) {
				Speak ();
			}
		}
	}

	void Speak() {
		// Get the closest NPC Agent's colour.

		// generate a colour to use
		// get a random red, green or blue
		int rgb = Random.Range (1, 5);
		Color targetCol = cp.colors [rgb];
		// Searches a 25-unit sphere on NPCLayer only; if nothing is found, the random colour drawn
		// from indices 1 to 4 is used.
		Collider[] col = Physics.OverlapSphere (transform.position, 25f, LayerMask.GetMask(new string[]{"NPCLayer"}));
		if (col != null && col.Length > 0) {
			Collider target = col[0];

			// Find which Npc is closes
			float dist = float.MaxValue;
			for (int i = 0; i < col.Length; i++) {
				// Squared distance is enough for comparing and skips the square root.
				float tempDist = Vector3.SqrMagnitude (transform.position - col [i].transform.position);
				if(tempDist < dist) {
					dist = tempDist;
					target = col [i];
				}
			}
			// Each collider on NPCLayer is expected to carry an AgentBehaviour, whose colour tints
			// the caption.
			targetCol = target.gameObject.GetComponent<AgentBehaviour> ().col;
		}

		// Say something
		string name;
		if (!npc) {
			name = LevelController.agentName;
		} else {
			name = LevelController.GetRandomName (isMale);
		}
		CaptionManager.ShowCaption ("Oh hi " + name + ".", targetCol, transform.position, 3f);

		_broadCastTimer = Time.realtimeSinceStartup;
		timeTilNextBroadCast = Random.Range (3f, 10f);

	}

	public void UpdateGoal() {
		// targetGoal must be a valid index into tt.taskTriggers; TaskTriggers numbers each
		// TaskBehaviour by its position, so the trigger at this index is the one that completes
		// the goal.
		goal = tt.taskTriggers [targetGoal];
	}

	/// <summary>
	/// TaskBehaviour calls this on every physics step while the agent stays in a trigger whose
	/// taskNum matches targetGoal; advancing targetGoal below is what stops the same trigger from
	/// completing again on the next step.
	/// </summary>
	public void CompleteTask(string taskName) {

		// player reached the final position of the level
		if (!npc && taskName == "FinalPos") {
			LevelController.LoadEndOfLevel ();
		}


		numGoalsCompleted++;
		if (anim != null) {
			anim.SetTrigger("PerformTask");
			performingAction = true;
			nma.Stop ();
			timer = Time.realtimeSinceStartup;
		}

		// When the list is used up, NPCs start over with six new tasks, and the player gets a
		// one-entry list whose only goal is trigger index 9. Example: with four tasks, the fourth
		// completion makes the count 4, which resets it to 0 and targets the new list's first
		// entry.
		if (numGoalsCompleted >= tasksToDo.Length) {
			if (npc) {
				// NPC
				numGoalsCompleted = 0;
				tasksToDo = TaskGenerator.GenerateTasks (6);
			} else {
				// Player


				print ("!");
				numGoalsCompleted = 0;
				tasksToDo = new int[1];
				tasksToDo [0] = 9;
			}
		}
		targetGoal = tasksToDo [numGoalsCompleted];
		UpdateGoal ();
		// No task follows FinalPos, so staying in it completes nothing more.
		if (!npc && taskName == "FinalPos") {
			targetGoal = -1;
		}
	}

	void InitTask() {
		targetGoal = tasksToDo [numGoalsCompleted];
		UpdateGoal ();
	}
}
