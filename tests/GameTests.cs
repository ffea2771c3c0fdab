using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The jobs, played through the example's scenes on the engine stand-in. Engine state is static, so the
/// tests stay in this one class and run one after another.
/// </summary>
public class GameTests {

	/// <summary>
	/// Frames per second of play, matching Example.Play's 1/30 s step, so 30 * Second is 30 seconds
	/// of game time.
	/// </summary>
	const int Second = 30;

	/// <summary>
	/// Single throws on none or on more than one, so each use also checks that exactly one such
	/// component is active.
	/// </summary>
	static T One<T> () => Engine.All<T> ().Single ();
	static AgentBehaviour Agent => Engine.All<AgentBehaviour> ().Single (a => !a.npc);
	static Text Caption => One<CaptionManager> ().caption;

	/// <summary>
	/// Two frames are played because a load asked for during one frame is only built at the start
	/// of the next, when Engine.Frame finds loading set.
	/// </summary>
	static void Boot () {
		Example.Register ();
		SceneManager.LoadScene ("Boot");
		Example.Play (2);
	}

	// The level's first frame: its set-up, the user's click on the lift button under the camera, the ride.
	static void Office () {
		Boot ();
		SceneManager.LoadScene ("Office");
		// Example.Play sees Engine.loading equal to "Office" before this frame and passes mouse
		// button 0, so the click lands in the frame that builds the level.
		Example.Play (1);
	}

	[Fact]
	public void BootKeepsOneTransitionManagerAndOpensTheTitle () {
		Boot ();
		// The second Boot builds the Boot scene again on top of what the first left, so the Single
		// asserts check that no duplicate survives.
		Boot ();
		Assert.Single (Engine.All<TransitionManager> ());
		Assert.Single (Engine.All<SelectManOrWoman> ());
	}

	[Fact]
	public void TitlePicksTheAgentAndShowsTheMission () {
		Boot ();
		SelectManOrWoman s = One<SelectManOrWoman> ();
		Assert.Equal (PlayerPrefs.GetInt ("IsMan") == 1, s.man.activeSelf);
		Assert.NotEqual (s.man.activeSelf, s.woman.activeSelf);
		Assert.Equal (PlayerPrefs.GetString ("AgentName") + ". Employee of an organisation of high interest.", s.description.text);
		Assert.Equal ("Mission " + PlayerPrefs.GetInt ("MissionNo", 1), s.missionText.text);
		Assert.Equal (1, PlayerPrefs.GetInt ("CamMode"));
	}

	[Fact]
	public void TheLevelGivesEveryoneABodyAColourAndTasks () {
		Office ();
		Color[] colors = One<CharacterPrefabs> ().colors;
		foreach (AgentBehaviour a in Engine.All<AgentBehaviour> ()) {
			// Each body is copied with its own materials, so comparing the first material's colour
			// with col shows that each agent was dyed separately.
			Assert.Equal (a.col, a.GetComponentsInChildren<SkinnedMeshRenderer> ().Single ().materials [0].color);
			// Only plain workers wear another colour than the agent's.
			Assert.Equal (a.npc && !a.tricky, a.col != colors [0]);
			Assert.Equal (a.npc ? 5 : 6, a.tasksToDo.Length);
		}
		AgentBehaviour agent = Agent;
		Assert.Single (agent.tasksToDo, TaskTriggers.SECRETDOORINDEX);
		Assert.Same (agent.tasksToDo, LevelController.agentsTasks);
		Assert.Equal (PlayerPrefs.GetInt ("IsMan") == 1 ? "ManBody" : "WomanBody", agent.anim.gameObject.name);
		Assert.Equal (PlayerPrefs.GetString ("AgentName"), LevelController.agentName);
	}

	[Fact]
	public void AgentsCompleteTasksAtTheirSpotsPauseAndGoOn () {
		Office ();
		AgentBehaviour agent = Agent;
		Vector3 spot = agent.goal.position;
		// Plays for up to 30 s, stopping as soon as the first goal is done.
		Example.Play (30 * Second, () => agent.numGoalsCompleted == 1);
		Vector3 at = agent.transform.position;
		// A task spot's trigger has radius 1 and an agent's collider radius 0.5, so touching means
		// being within 1 + 0.5 = 1.5 units.
		Assert.InRange ((at - spot).magnitude, 0, 1.5f);
		Assert.Equal (One<TaskTriggers> ().taskTriggers [agent.tasksToDo [1]], agent.goal);
		// Second / 3 is 10 frames, about a third of a second, during which the agent should not
		// move.
		Example.Play (Second / 3);
		Assert.Equal (at, agent.transform.position);
		Example.Play (Second);
		Assert.NotEqual (at, agent.transform.position);

		// The agent leaves, so that the level does not end while the workers go on.
		agent.gameObject.SetActive (false);
		AgentBehaviour worker = Engine.All<AgentBehaviour> ().First (a => a.npc);
		// Up to 120 s, until the worker holds six tasks.
		Example.Play (120 * Second, () => worker.tasksToDo.Length == 6);
		Assert.Equal (6, worker.tasksToDo.Length);
	}

	[Fact]
	public void FinalPosEndsTheLevelOnceThroughTheInterference () {
		Boot ();
		int mission = PlayerPrefs.GetInt ("MissionNo", 1);
		TransitionManager.TransitionToScene ("Office");
		// Stops when MissionNo changes, which LevelController.LoadEndOfLevel does by adding one.
		Example.Play (180 * Second, () => PlayerPrefs.GetInt ("MissionNo", 1) != mission);
		Assert.Equal ("FinalPos", Agent.goal.gameObject.name);
		// 3 * Second / 2 is 45 frames, 1.5 s into the transition, when the noise alpha is expected
		// to be about half.
		Example.Play (3 * Second / 2);
		Assert.InRange (One<CCTVManager> ().noise.color.a, 0.4f, 0.6f);
		Example.Play (2 * Second, () => Engine.All<SelectManOrWoman> ().Any ());
		Assert.Equal (mission + 1, PlayerPrefs.GetInt ("MissionNo"));
		Assert.Equal ("Mission " + (mission + 1), One<SelectManOrWoman> ().missionText.text);
	}

	[Fact]
	public void GreetingsTakeTheNearestWorkersColourAndClear () {
		Office ();
		AgentBehaviour[] agents = Engine.All<AgentBehaviour> ().ToArray ();
		// Everyone stands still: nobody reaches the keypad or the end of the level.
		foreach (AgentBehaviour a in agents) {
			// Engine.Frame sends Update only to enabled behaviours, so a disabled NavMeshAgent
			// never moves its object.
			a.nma.enabled = false;
		}
		Text caption = Caption;
		AgentBehaviour agent = Agent;
		// Keeps the agent's own greeting from firing, so the first caption must come from a
		// worker.
		agent.timeTilNextBroadCast = float.MaxValue;
		LevelController.agentName = "Sam";
		Example.Play (11 * Second, () => caption.text != "");
		// A tricky worker is greeted by a name of its own.
		Assert.NotEqual ("Oh hi Sam.", caption.text);
		Vector3 at = caption.transform.position;
		Assert.Contains (agents, a => a.tricky && a.transform.position == at);
		Assert.Equal (agents.Where (a => a.npc).OrderBy (a => (a.transform.position - at).magnitude).First ().col, caption.color);
		foreach (AgentBehaviour a in agents) {
			a.timeTilNextBroadCast = float.MaxValue;
		}
		float shown = Time.time;
		Example.Play (4 * Second, () => caption.text == "");
		Assert.Equal ("", caption.text);
		// The caption clears in the first frame after its 3 s are up; at 1/30 s per frame the
		// measured time stays within 0.1 s of 3.
		Assert.InRange (Time.time - shown, 2.9f, 3.1f);
		agent.timeTilNextBroadCast = 0;
		Example.Play (1);
		Assert.Equal ("Oh hi Sam.", caption.text);
	}

	[Fact]
	public void SteppingOntoThePadsSpotShowsItsCombination () {
		Office ();
		Transform agent = Agent.transform, pad = One<TaskTriggers> ().taskTriggers [TaskTriggers.SECRETDOORINDEX];
		// On the next frame the pad's trigger touches the agent's collider and its behaviours get
		// OnTriggerEnter.
		agent.position = pad.position;
		Example.Play (1);
		string combination = Caption.text;
		Assert.Matches ("^[0-9]{4}$", combination);
		Assert.Equal (pad.position, Caption.transform.position);
		// Moving far away (y -20) drops the pair from the touching set, so the return is an Enter
		// again and not a Stay.
		agent.position = new Vector3 (0, -20, 0);
		Example.Play (1);
		agent.position = pad.position;
		Example.Play (1);
		// The combination is drawn once in Start, so showing it again gives the same digits.
		Assert.Equal (combination, Caption.text);
	}

	[Fact]
	public void AClickedLiftButtonIsPushedAndPopsTheOthersUp () {
		Office ();
		LiftButtonController[] buttons = Engine.All<LiftButtonController> ().ToArray ();
		Assert.Equal (new[] { false, false, true }, buttons.Select (b => b.pushed));
		Assert.Equal (2, Agent.targetFloor);
		Assert.Equal (0.5f, buttons [2].transform.localScale.y);
		Assert.Equal (Color.green, buttons [2].GetComponent<MeshRenderer> ().materials [2].color);

		// The camera's forward is (0, 0, 1) by default, so the ray runs along z through button 0;
		// button 1 is 0.5 higher and, with radius 0.2, is missed.
		Camera.main.transform.position = buttons [0].transform.position - new Vector3 (0, 0, 3);
		Engine.Frame (1f / Second, 0);
		Example.Play (1);
		Assert.Equal (new[] { true, false, false }, buttons.Select (b => b.pushed));
		Assert.Equal (0, Agent.targetFloor);
		Assert.Equal (1f, buttons [2].transform.localScale.y);

		// A click that aims at no button pushes nothing.
		Camera.main.transform.forward = new Vector3 (0, 0, -1);
		Engine.Frame (1f / Second, 0);
		Assert.Equal (new[] { true, false, false }, buttons.Select (b => b.pushed));
		Assert.Equal (0, Agent.targetFloor);
	}

	[Fact]
	public void TheLiftTakesOnlyAgentsAndOnlyToFloorsZeroToTwo () {
		Office ();
		AgentBehaviour agent = Agent;
		LiftTriggers lt = One<LiftTriggers> ();
		Transform[] exits = { lt.Level0Exit, lt.Level1Exit, lt.Level2Exit };
		// The opening click pushed button 2, so the ride ended at the top floor's exit.
		Assert.Equal (lt.Level2Exit.position, agent.transform.position);
		Vector3 entrance = One<LiftTriggerBehaviour> ().transform.position;
		// A bare collider at the entrance with no agent on it; the last assert checks that the
		// lift leaves it where it is.
		GameObject box = new GameObject ("Box");
		box.AddComponent<Collider> ();
		box.transform.position = entrance;
		for (int floor = 0; floor < 4; floor++) {
			agent.targetFloor = floor;
			agent.transform.position = entrance;
			Example.Play (1);
			// Floor 3 has no exit: the agent's floor stays at 2 and the agent is not moved to any
			// exit.
			Assert.Equal (floor < 3 ? floor : 2, agent.currentFloor);
			Assert.Equal (floor < 3, agent.transform.position == exits [floor % 3].position);
		}
		Assert.Equal (entrance, box.transform.position);
	}

	[Fact]
	public void GeneratedTasksStayWithinZeroToEightAndNeverRepeatInARow () {
		// 500 draws give the range and no-repeat rules many chances to fail.
		int[] tasks = TaskGenerator.GenerateTasks (500);
		Assert.All (tasks, t => Assert.InRange (t, 0, 8));
		Assert.All (tasks.Zip (tasks.Skip (1)), pair => Assert.NotEqual (pair.First, pair.Second));
	}
}
