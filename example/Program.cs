// The engine's part of the game, as Unity would play it: registers the scenes, loads the first one
// and turns each typed command into what the player or the physics would do, one line at a time.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program {

	/// <summary>
	/// Opens the scene named by the first argument, or Splash. It then runs one command per input
	/// line until Engine.quit is set or input ends. A failing command prints its message, and the
	/// next line still runs.
	/// </summary>
	public static void Main(string[] args) {
		Scenes.Register();
		Engine.Open(args.Length > 0 ? args[0] : "Splash");
		string line;
		while (!Engine.quit && (line = Console.ReadLine()) != null) {
			try {
				Commands.Run(line);
			} catch (Exception e) {
				Console.WriteLine("error: " + e.Message);
			}
		}
	}
}

public static class Commands {

	/// <summary>
	/// One frame is a thirtieth of a second, so wait multiplies its seconds by 30: wait 1.5 steps
	/// 45 frames, and it stops early if quit is set.
	/// </summary>
	const float Frame = 1f / 30f;

	// The mode buttons' OnClick does nothing while the button is not interactable.
	static readonly Dictionary<string, string> guardedBy = new Dictionary<string, string> { ["Medium"] = "Medium_Mode_Btn", ["Hard"] = "Hard_Mode_Btn" };

	public static void Run(string line) {
		// Whitespace splits the words, but a double-quoted run stays one word without its quotes.
		// A blank line yields no words, so the switch gets null.
		string[] w = Regex.Matches(line, "\"[^\"]*\"|\\S+").Select(m => m.Value.Trim('"')).ToArray();
		switch (w.FirstOrDefault()) {
		case null:
			break;
		case "wait":
			for (int i = (int)Math.Round(Number(w[1]) * 30); i > 0 && !Engine.quit; i--)
				Engine.Step(Frame);
			break;
		case "click":
			// The target is looked up before any frame, so an inactive name fails without
			// stepping. An optional fourth word becomes the method's one argument.
			Click(Find(w[1]), w[2], w.Length > 3 ? w[3] : null);
			break;
		case "type":
			InputField field = (InputField)UnityEngine.Object.FindObjectOfType(typeof(InputField));
			// The first live InputField is used. It takes the raw rest of the line after the
			// command, with quotes and spacing kept, unless it is locked.
			if (field.interactable)
				field.text = line.Length > 5 ? line.Substring(5) : "";
			break;
		case "key":
			// The key counts as down for this frame only, because the frame clears pressed keys at
			// its end.
			Engine.Press(Enum.Parse<KeyCode>(w[1]));
			Engine.Step(Frame);
			break;
		case "hit":
			GameObject target = Find(w[1]);
			// The target is fixed now, and the hit runs inside the frame, after Start calls and
			// before Update.
			Engine.Step(Frame, () => Hit(target));
			break;
		case "move":
			Find(w[1]).transform.position = new Vector3(Number(w[2]), Number(w[3]), Number(w[4]));
			break;
		case "kind":
			PlayerPrefs.SetString("KindCompetition", w[1]);
			break;
		case "online":
			PhotonNetwork.offlineMode = true;
			break;
		case "show":
			Console.Write(Show());
			break;
		default:
			Console.WriteLine("unknown command " + w[0]);
			break;
		}
	}

	static float Number(string text) { return float.Parse(text, CultureInfo.InvariantCulture); }

	static GameObject Find(string name) {
		GameObject go = GameObject.Find(name);
		// GameObject.Find sees only active objects, so a hidden object fails here just as a
		// missing one does.
		if (!go)
			throw new ArgumentException("no active object " + name);
		return go;
	}

	static void Click(GameObject target, string method, string arg) {
		Engine.Step(Frame, () => {
			// Only Medium and Hard are guarded, and only while their button is found, so an
			// inactive button lets the send through. The method goes to every script on the
			// target.
			if (guardedBy.TryGetValue(method, out string button) && GameObject.Find(button) is GameObject go && !go.GetComponent<Button>().interactable)
				Console.WriteLine(button + " is not interactable");
			else
				Engine.Send(target, method, arg == null ? new object[0] : new object[] { arg });
		});
	}

	/// <summary>The physics' part: the ball reaches the object moving at 10 against its forward, through its trigger or its collider.</summary>
	static void Hit(GameObject target) {
		GameObject ball = GameObject.FindGameObjectWithTag("Ball");
		ball.transform.position = target.transform.position;
		// The ball moves against the target's forward: a goal turned 180 degrees faces -z, so the
		// ball gets +10 on z, into that net.
		ball.GetComponent<Rigidbody>().velocity = target.transform.forward * -10f;
		if (target.GetComponent<Collider>().isTrigger)
			target.SendMessage("OnTriggerEnter", ball.GetComponent<Collider>());
		else
			target.SendMessage("OnCollisionEnter", new Collision { gameObject = ball, rigidbody = ball.GetComponent<Rigidbody>() });
	}

	public static string Show() {
		StringBuilder screen = new StringBuilder("scene " + SceneManager.GetActiveScene().name + "\n");
		// Objects come in creation order, and an object with no described component is left out.
		foreach (GameObject go in Engine.Live) {
			string shown = string.Join(" ", go.GetComponents<Component>().Select(Describe).Where(d => d != null));
			if (shown != "")
				screen.AppendLine(go.name + ": " + shown);
		}
		screen.AppendLine(FormattableString.Invariant($"volume {AudioListener.volume} timeScale {Time.timeScale} Cash {PlayerPrefs.GetInt("Cash")}"));
		return screen.ToString();
	}

	static string Describe(Component c) {
		// The first matching case wins, so a SkinnedMeshRenderer shows its materials. Other
		// components give null, which Show drops.
		switch (c) {
		case Text text: return "text \"" + text.text + "\"";
		case InputField field: return "input \"" + field.text + "\"" + (field.interactable ? "" : " locked");
		case Image image: return "image " + (image.sprite ? image.sprite.name : "none");
		case SpriteRenderer sprite: return "sprite " + (sprite.sprite ? sprite.sprite.name : "none");
		case Button button: return button.interactable ? "button" : "button (not interactable)";
		case Renderer renderer: return "material " + string.Join(", ", renderer.materials.Select(m => m.name + " " + m.GetColor("_Color")));
		case CoreGame game: return "state " + game.GetState() + " score " + game.score_local + "-" + game.score_visiting;
		case ScorerTimeHUD clock: return "minute " + clock.minutes;
		case Player player: return player.state + " at " + player.transform.position;
		case GoalKeeper keeper: return keeper.state + " at " + keeper.transform.position;
		case Ball ball: return "ball at " + ball.transform.position + " velocity " + ball.GetComponent<Rigidbody>().velocity + " owner " + (ball.owner ? ball.owner.name : "none");
		default: return null;
		}
	}
}
