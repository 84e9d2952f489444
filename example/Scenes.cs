// The scenes, built in code as Unity would load them: the objects, names, tags and inspector
// values that each scene's scripts use, and the prefabs that PhotonNetwork.Instantiate builds.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes {

	/// <summary>
	/// Order matters here: SelectTeam indexes its sprites by this array, and PerTeam sets one field
	/// per entry. Any script passed to PerTeam therefore needs a public field for every name in it.
	/// </summary>
	static readonly string[] Teams = { "France", "England", "Spain", "Brazil", "Argentina", "Italy", "EEUU", "Germany" };

	public static void Register() {
		Application.bundleIdentifier = "com.example.football";
		// Each builder runs inside Engine.Open, which holds back Awake until the whole scene
		// exists. So a script can rely on fields that are wired later in the same builder.
		Engine.scenes["Splash"] = () => Make("Splash").AddComponent<SplashScript>();
		Engine.scenes["NameScene"] = NameScene;
		Engine.scenes["MainMenu"] = MainMenu;
		Engine.scenes["Mode"] = Mode;
		Engine.scenes["SelectTeam"] = SelectTeam;
		Engine.scenes["Football_Match"] = Match;
		Engine.scenes["ShootTest"] = ShootTestScene;
		// These are prefab builders by name. Each run makes a new object carrying a PhotonView,
		// and the player is untagged and placed at the origin.
		PhotonNetwork.prefabs["Player_Online"] = () => {
			Player player = Footballer("Player_Online", "Untagged", Vector3.zero);
			player.gameObject.AddComponent<PhotonView>();
			return player.gameObject;
		};
		PhotonNetwork.prefabs["Ball_Online"] = () => {
			Ball ball = MakeBall("Ball_Online");
			ball.gameObject.AddComponent<PhotonView>();
			return ball.gameObject;
		};
	}

	/// <summary>
	/// Tag and parent are set before SetActive. So an object made inactive, or placed under an
	/// inactive parent, is hidden at once from GameObject.Find and from the frame loop.
	/// </summary>
	static GameObject Make(string name, GameObject parent = null, bool active = true, string tag = "Untagged", Vector3 at = default) {
		GameObject go = new GameObject(name) { tag = tag };
		go.transform.parent = parent?.transform;
		go.transform.position = at;
		go.SetActive(active);
		return go;
	}

	static Text Label(string name, GameObject parent = null) { return Make(name, parent).AddComponent<Text>(); }

	static GameObject ButtonObject(string name, bool interactable = true) {
		GameObject go = Make(name);
		go.AddComponent<Button>().interactable = interactable;
		return go;
	}

	static void ButtonSound() { Make("ButtonSound").AddComponent<AudioSource>(); }

	// Sets the eight fields named after the teams, as the inspector would.
	static void PerTeam(object script, string prefix, Func<string, object> value) {
		// For example, prefix I_ and team Spain set the field I_Spain to the value for Spain. A
		// field missing from the script makes GetField return null, and the call throws.
		foreach (string team in Teams)
			script.GetType().GetField(prefix + team).SetValue(script, value(team));
	}

	static SkinnedMeshRenderer Kit(string name, GameObject parent = null) {
		SkinnedMeshRenderer kit = Make(name, parent).AddComponent<SkinnedMeshRenderer>();
		kit.materials = new[] { new Material("Shirt"), new Material("Shorts") };
		return kit;
	}

	static void NameScene() {
		NameScript script = Make("Name").AddComponent<NameScript>();
		script.input = Make("InputField").AddComponent<InputField>();
		script.Player_Name = Label("Player_Name");
		script.Setter_Btn = ButtonObject("Setter_Btn");
	}

	static void MainMenu() {
		MainMenuScript menu = Make("Menu").AddComponent<MainMenuScript>();
		menu.Sound_On_Btn = ButtonObject("Sound_On_Btn");
		menu.Sound_Off_Btn = ButtonObject("Sound_Off_Btn");
		// The board starts inactive, and its three labels are its children, so none of them is
		// found or awakened until the board is switched on.
		menu.Score_Board = Make("Score_Board", active: false);
		menu.player_Name = Label("player_Name", menu.Score_Board);
		menu.player_High_Score = Label("player_High_Score", menu.Score_Board);
		menu.opponent_High_Score = Label("opponent_High_Score", menu.Score_Board);
	}

	static void Mode() {
		ButtonSound();
		ModeScript mode = Make("Mode").AddComponent<ModeScript>();
		mode.Mode_text = Label("Mode_text");
		mode.play_Btn = ButtonObject("play_Btn");
		mode.Cash_Text = Label("Cash_Text");
		// Both buttons start locked, and Commands.Click refuses Medium and Hard while they stay
		// uninteractable.
		mode.Medium_Mode_Btn = ButtonObject("Medium_Mode_Btn", false);
		mode.Hard_Mode_Btn = ButtonObject("Hard_Mode_Btn", false);
		mode.Med_Lock = Make("Med_Lock");
		mode.Hard_Lock = Make("Hard_Lock");
		Sprite padlock = new Sprite { name = "Lock" };
		mode.Med_Lock.AddComponent<Image>().sprite = padlock;
		mode.Hard_Lock.AddComponent<Image>().sprite = padlock;
		mode.Loading = Make("Loading", active: false);
		mode.Loading.AddComponent<Text>().text = "Loading...";
	}

	static void SelectTeam() {
		Sprite[] sprites = Teams.Select(team => new Sprite { name = team }).ToArray();
		// Maps a team name to its sprite by its position in Teams, so PerTeam can hand each script
		// the same eight sprites.
		Func<string, object> sprite = team => sprites[Array.IndexOf(Teams, team)];
		SelectTeamManager local = Shield("LocalShield", "Local", sprites, sprite);
		SelectTeamManager visit = Shield("VisitShield", "Visit", sprites, sprite);
		local.otherManager = visit;
		visit.otherManager = local;

		GameObject shirt = Make("Shirt");
		shirt.AddComponent<Renderer>().material = new Material("Shirt");
		ShirtColourSet colours = shirt.AddComponent<ShirtColourSet>();
		colours.Canvas_Button = local.gameObject;
		// ShirtColourSet gets an icon field I_ plus the team name and a material field named after
		// the team, one of each per team. Its Canvas_Button is the local shield.
		PerTeam(colours, "I_", sprite);
		PerTeam(colours, "", team => new Material(team));

		GameObject flag = Make("Flag");
		flag.AddComponent<SpriteRenderer>().sprite = (Sprite)sprite("Spain");
		NameSetter setter = flag.AddComponent<NameSetter>();
		PerTeam(setter, "", sprite);
		setter.Name_text = Label("Flag_Name");
	}

	/// <summary>
	/// Builds one side's shield. The side, Local or Visit, prefixes the names of the three kits and
	/// of the name label, giving names such as Local_Player1 and Local_Name.
	/// </summary>
	static SelectTeamManager Shield(string name, string side, Sprite[] sprites, Func<string, object> sprite) {
		GameObject go = Make(name);
		go.AddComponent<Image>();
		SelectTeamManager manager = go.AddComponent<SelectTeamManager>();
		manager.localOrVisiting_PlayerSetting = side;
		manager.ps = go.AddComponent<ParticleSystem>();
		manager.shields = sprites;
		manager.meshPlayer = Kit(side + "_Player1");
		manager.meshPlayer2 = Kit(side + "_Player2");
		manager.meshPlayer3 = Kit(side + "_Player3");
		NamePicker picker = go.AddComponent<NamePicker>();
		PerTeam(picker, "", sprite);
		picker.Name_text = Label(side + "_Name");
		return manager;
	}

	static Ball MakeBall(string name) {
		// Tagged Ball, because Commands.Hit finds the ball by that tag; both the match ball and
		// Ball_Online carry it.
		GameObject go = Make(name, tag: "Ball");
		go.AddComponent<Rigidbody>();
		go.AddComponent<Collider>();
		return go.AddComponent<Ball>();
	}

	static Player Footballer(string name, string tag, Vector3 at) {
		GameObject go = Make(name, tag: tag, at: at);
		// Player.SetState plays its celebration and sad clips through this Animation. The kit is a
		// child named after the player.
		go.AddComponent<Animation>();
		Kit(name + "_Kit", go);
		return go.AddComponent<Player>();
	}

	/// <summary>
	/// The object is named after its tag, and GoalKeeper checks its Animation to see when the throw
	/// clip has ended.
	/// </summary>
	static GameObject Keeper(string tag, float z) {
		GameObject go = Make(tag, tag: tag, at: new Vector3(0, 0, z));
		go.AddComponent<Animation>();
		go.AddComponent<GoalKeeper>();
		return go;
	}

	// A goal at z, turned so that its forward points out of the net towards the pitch.
	static void GoalMouth(string name, GameObject keeper, float z, float turn, CoreGame game) {
		GameObject go = Make(name, tag: name, at: new Vector3(0, 0, z));
		go.transform.rotation = Quaternion.AngleAxis(turn, Vector3.up);
		go.AddComponent<AudioSource>();
		// The collider is a trigger, so Commands.Hit delivers OnTriggerEnter rather than
		// OnCollisionEnter. The name also serves as the tag.
		go.AddComponent<BoxCollider>().isTrigger = true;
		Goal goal = go.AddComponent<Goal>();
		goal.goalKeeper = keeper;
		goal.ingame = game;
	}

	static void KeeperArea(string name, GameObject keeper, float z) {
		// Each area sits two units nearer the centre than its keeper: -46 against -48 for the
		// local side, and 46 against 48 for the visitors. The Area holds that keeper's GoalKeeper.
		Make(name, at: new Vector3(0, 0, z)).AddComponent<Area>().goalkeeper = keeper.GetComponent<GoalKeeper>();
	}

	// The local side plays in the half of negative z, the visitors in the other.
	static void Match() {
		// Built first, so that CoreGame's Start, which replaces the ball online, runs before Goal's.
		GameObject camera = Make("Main Camera", tag: "MainCamera", at: new Vector3(0, 30, -60));
		// Tagged MainCamera and given a Camera, so Camera.main finds it. Ball and ScorerTimeHUD
		// reach CoreGame through Camera.main, so CoreGame must sit on this object.
		camera.AddComponent<Camera>();
		camera.AddComponent<AudioSource>();
		CoreGame game = camera.AddComponent<CoreGame>();
		Make("Hard_View", camera, active: false);
		ButtonSound();
		Make("Goal_Sound").AddComponent<AudioSource>();

		game.Ball = MakeBall("Ball");
		game.center = Make("Center").transform;
		// These are the local starting spots; the visitors keep the same x with z mirrored, so
		// (-10,0,-30) becomes (-10,0,30). Names run from Local_1 to Local_4 and from Visit_1 to
		// Visit_4.
		Vector3[] places = { new Vector3(-10, 0, -30), new Vector3(10, 0, -30), new Vector3(0, 0, -18), new Vector3(0, 0, -6) };
		game.playersLocal = places.Select((at, i) => Footballer("Local_" + (i + 1), "PlayerTeam1", at)).ToArray();
		game.playersVisit = places.Select((at, i) => Footballer("Visit_" + (i + 1), "OponentTeam", new Vector3(at.x, 0, -at.z))).ToArray();

		// Each keeper stands two units in front of its goal, the goals being at -50 and 50.
		GameObject keeper = Keeper("GoalKeeper", -48);
		GameObject opponentKeeper = Keeper("GoalKeeper_Opponent", 48);
		GoalMouth("GoalLocal", keeper, -50, 0, game);
		GoalMouth("GoalVisit", opponentKeeper, 50, 180, game);
		KeeperArea("Area_Local", keeper, -46);
		KeeperArea("Area_Visit", opponentKeeper, 46);
		// A plain, non-trigger Collider beside the local goal, so a hit there sends
		// OnCollisionEnter to SpringCollider.
		GameObject post = Make("Post", at: new Vector3(4, 0, -50));
		post.AddComponent<Collider>();
		post.AddComponent<SpringCollider>();

		game.areaCorner = Make("AreaCorner", at: new Vector3(30, 0, 48));
		// A box of 4 by 1 by 4 at the visitors' end, whose bounds are centred on the object's
		// position.
		game.areaCorner.AddComponent<BoxCollider>().size = new Vector3(4, 1, 4);
		game.spriteShieldLocal = Make("ShieldLocal").AddComponent<Image>();
		game.spriteShieldVisit = Make("ShieldVisit").AddComponent<Image>();
		game.finalSound = new AudioClip { name = "FinalWhistle" };
		game.kindCompetition = CoreGame.eKindCompetition.FRIENDLY;
		GameObject clock = Make("ScorerTime");
		clock.AddComponent<Text>();
		// ScorerTimeHUD writes the score and the minute into the Text on its own object.
		game.scorerTime = clock.AddComponent<ScorerTimeHUD>();

		// Eight slots on the local half, one for each networked player of this client.
		game.onlinePostionPlayers = Enumerable.Range(0, 8).Select(i => new Vector3(-21 + 6 * i, 0, i % 2 == 0 ? -25 : -10)).ToArray();
		// Paired by index with the spots and the shirt numbers: three defenders, three middlers
		// and two attackers, numbered 2 to 9.
		game.onlineTypePlayers = new[] { Player.TypePlayer.DEFENDER, Player.TypePlayer.DEFENDER, Player.TypePlayer.DEFENDER, Player.TypePlayer.MIDDLER,
			Player.TypePlayer.MIDDLER, Player.TypePlayer.MIDDLER, Player.TypePlayer.ATTACKER, Player.TypePlayer.ATTACKER };
		game.onlineNumbers = new[] { "2", "3", "4", "5", "6", "7", "8", "9" };

		UIScript ui = Make("UI").AddComponent<UIScript>();
		ui.Cash_Text = Label("Cash_Text");
		string[] panels = { "PausePanel", "FailPanel", "SuccesspanelPanel", "DrawPanel" };
		// Each panel starts hidden and gets two labels numbered from 1. PausePanel holds
		// Player_Score1 and Opponent_Score1, and DrawPanel holds the pair ending in 4. Fields are
		// set by name, so UIScript needs every one of them.
		for (int i = 0; i < panels.Length; i++) {
			GameObject panel = Make(panels[i], active: false);
			typeof(UIScript).GetField(panels[i]).SetValue(ui, panel);
			foreach (string score in new[] { "Player_Score", "Opponent_Score" })
				typeof(UIScript).GetField(score + (i + 1)).SetValue(ui, Label(score + (i + 1), panel));
		}
	}

	static void ShootTestScene() {
		// The shooter is at z -35 and the target at (2,1,-51), beyond the keeper at -48. This
		// scene builds no Goal or CoreGame.
		ShootTest test = Make("Shooter", at: new Vector3(0, 0, -35)).AddComponent<ShootTest>();
		test.positionTarget = Make("Target", at: new Vector3(2, 1, -51)).transform;
		test.Ball = MakeBall("Ball");
		test.goalKeeper = Keeper("GoalKeeper", -48).GetComponent<GoalKeeper>();
		test.player = Make("Kicker", at: new Vector3(0, 0, -36));
		test.player.AddComponent<Animation>();
		test.player.AddComponent<AudioSource>();
	}
}
