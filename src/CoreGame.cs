/*
 * Runs a football match scene. Awake reads sound, difficulty and team settings from GameManager
 * and PlayerPrefs, and recolours the pre-placed squads from team XML files. Start keeps that
 * offline setup or, in an online match, replaces the ball and players with Photon-spawned ones.
 * Update drives a state machine that runs only while the timeToChangeState countdown is negative.
 * Goal zeroes that countdown and asks for PRE_GOAL when it counts a goal. From there Update moves
 * through GOAL, PREPARE_TO_KICK_OFF and KICK_OFF back to PLAYING, while the scoredbylocal and
 * scoredbyvisiting flags carry who scored.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using UnityEngine.UI;

public class CoreGame : Photon.MonoBehaviour {

	public enum LevelOfDifficulty {
		EASY,
		MEDIUM,
		HARD
	}

	public enum eKindCompetition {
		FRIENDLY,
		ONLINE
	}

	/// <summary>
	/// PRE_GOAL, GOAL, PREPARE_TO_KICK_OFF and KICK_OFF run in that order after a goal. TRAINING
	/// and TRAINING_FINISH do nothing in Update. CAMERA_SHOW has no case there, so the state
	/// machine idles while in it.
	/// </summary>
	public enum InGameState {
		CAMERA_SHOW,
		PLAYING,
		TRAINING,
		TRAINING_FINISH,
		PREPARE_TO_KICK_OFF,
		KICK_OFF,
		PRE_GOAL,
		GOAL
	}

	public Player[] playersLocal;
	public Player[] playersVisit;
	public Material localTeam;
	public Material visitTeam;

	/// <summary>
	/// Goal sets this flag when it counts a goal. PRE_GOAL reads it to choose celebration or
	/// sadness, and PREPARE_TO_KICK_OFF reads it to choose who restarts. PREPARE_TO_KICK_OFF then
	/// clears it together with scoredbyvisiting.
	/// </summary>
	[HideInInspector]
	public bool scoredbylocal = false;
	[HideInInspector]
	public bool scoredbyvisiting = false;

	public List<GameObject> players;
	public List<GameObject> oponents;

	private GameObject goalkeeper;
	private GameObject GoalKeeper_Opponent;

	public GameObject lastTouched;

	/// <summary>
	/// Countdown in seconds that gates the whole state switch in Update. Nothing in this class
	/// raises it, so once it is negative the switch runs every frame. Goal sets it to 0, so the
	/// switch resumes from the next frame.
	/// </summary>
	public float timeToChangeState;
	public Ball Ball;
	public Transform center;
	private string whoLastTouched;

	public GameObject areaCorner;

	public GameObject goalKeeper;

	public GameObject lastCandidate;

	public int score_local;
	public int score_visiting;

	public LevelOfDifficulty difficulty = LevelOfDifficulty.MEDIUM;

	private InGameState state = InGameState.PLAYING;
	/// <summary>
	/// Seconds spent in GOAL before PREPARE_TO_KICK_OFF. It is counted down there and reset to 4
	/// each time it runs out.
	/// </summary>
	private float timeToKickOff = 4f;

	public Transform target_oponent_goal;

	public ScorerTimeHUD scorerTime;
	public int bFirstHalf;

	public eKindCompetition kindCompetition;

	public Image spriteShieldLocal, spriteShieldVisit;

	public AudioClip finalSound;
	private bool playedFinalSound = false;

	/// <summary>
	/// LoadTeams fills these from each team file's colors node. Entry j is applied to the j-th
	/// material of every player on that side.
	/// </summary>
	private readonly Color[] colorsTeamLocal = new Color[8];
	private readonly Color[] colorsTeamVisit = new Color[8];

	/// <summary>
	/// The spawn loop in Start reads entry i of this array, onlineTypePlayers and onlineNumbers to
	/// configure the i-th networked player. Positions are given for the master's side and mirrored
	/// in z on the other client.
	/// </summary>
	public Vector3[] onlinePostionPlayers;
	public Player.TypePlayer[] onlineTypePlayers = new Player.TypePlayer[]{Player.TypePlayer.ATTACKER, Player.TypePlayer.DEFENDER, Player.TypePlayer.MIDDLER, Player.TypePlayer.MIDDLER};
	public string[] onlineNumbers = new string[]{"2", "3", "4", "9"};

	/// <summary>
	/// One-second countdown used online in PLAYING so that Ball.SetTime is called once per second.
	/// Awake starts it at 1.
	/// </summary>
	private float timeToChangeTimeMatch { get; set; }

	public InGameState GetState() {
		return state;
	}

	public void SetState(InGameState _state) {
		state = _state;
	}

	/// <summary>
	/// Runs before Start, so an online Start destroys and replaces the team lists and goalkeeper
	/// references found here.
	/// </summary>
	void Awake() {

		// Sounds 1 unmutes the global listener and 2 mutes it. Any other value leaves the volume
		// unchanged.
		if (GameManager.Instance.Sounds == 1) {

			AudioListener.volume = 1;
		} else if (GameManager.Instance.Sounds == 2) {
			AudioListener.volume = 0;

		}

		// Restores normal time so that Time.deltaTime and WaitForSeconds in this scene run at real
		// speed, whatever scale was set before loading.
		Time.timeScale = 1;

		// Difficulty is first set from GameManager.Instance.Mode. The PlayerPrefs block below
		// assigns it again whenever the stored string is Easy, Medium or Hard, and writes Medium
		// when the key is absent, so that stored value takes precedence.
		if (GameManager.Instance.Mode == 1) {
			difficulty = LevelOfDifficulty.EASY;
		}

		if (GameManager.Instance.Mode == 2) {
			difficulty = LevelOfDifficulty.MEDIUM;
		}

		if (GameManager.Instance.Mode == 3) {
			difficulty = LevelOfDifficulty.HARD;
			transform.GetChild(0).gameObject.SetActive(true);
		}


		PhotonNetwork.isMessageQueueRunning = true;

		// kindCompetition here is still the inspector value, because Start sets it from
		// PlayerPrefs later. Loading the menu does not stop the rest of Awake from running in this
		// frame.
		if (!PhotonNetwork.connected && kindCompetition == eKindCompetition.ONLINE) {
			Application.LoadLevel("MainMenu");
		}

		// Load level of difficulty
		if (!PlayerPrefs.HasKey("LevelOfDifficulty"))
			PlayerPrefs.SetString("LevelOfDifficulty", "Medium");

		string kind_difficulty = PlayerPrefs.GetString("LevelOfDifficulty");

		if (kind_difficulty == "Easy") {
			difficulty = LevelOfDifficulty.EASY;
		} else if (kind_difficulty == "Medium") {
			difficulty = LevelOfDifficulty.MEDIUM;
		} else if (kind_difficulty == "Hard") {
			difficulty = LevelOfDifficulty.HARD;
		}
		string name_local = PlayerPrefs.GetString("Local");
		string name_visit = PlayerPrefs.GetString("Visit");

		if (name_local == string.Empty && name_visit == string.Empty) {
			name_local = "EEUU";
			name_visit = "Germany";
		}

		// The lists come from scene tags. In an online match Start destroys these objects and
		// refills the players list with the networked ones.
		players = new List<GameObject>(GameObject.FindGameObjectsWithTag("PlayerTeam1"));
		oponents = new List<GameObject>(GameObject.FindGameObjectsWithTag("OponentTeam"));

		goalkeeper = GameObject.FindGameObjectWithTag("GoalKeeper");
		GoalKeeper_Opponent = GameObject.FindGameObjectWithTag("GoalKeeper_Opponent");

		// Only competitions other than Training and Online recolour the pre-placed squads from
		// team files. Online instead stores Player_1 and Player_2, the same team file names Start
		// passes to SetTeamColorsToPlayer.
		if ((PlayerPrefs.GetString("KindCompetition") != "Training") && (PlayerPrefs.GetString("KindCompetition") != "Online")) {
			LoadTeams(PlayerPrefs.GetString("Local"), PlayerPrefs.GetString("Visit"));
		} else if (PlayerPrefs.GetString("KindCompetition") == "Online"){
			PlayerPrefs.SetString("Local", "Player_1");
			PlayerPrefs.SetString("Visit", "Player_2");
		}

		this.timeToChangeTimeMatch = 1f;
	}

	void Start() {

		// Values other than Friendly and Online leave kindCompetition at its inspector value.
		string kindCompetition_str = PlayerPrefs.GetString("KindCompetition");

		switch (kindCompetition_str) {
		case "Friendly":
			kindCompetition = eKindCompetition.FRIENDLY;
			PlayerPrefs.SetString ("NeverPlayed", "Yes");
			break;

		case "Online":

			kindCompetition = eKindCompetition.ONLINE;

			// The offline ball and players are removed first. DestroyImmediate removes the players
			// at once, before the lists are cleared and refilled in this frame, while Destroy
			// leaves the ball in place until the end of the frame.
			Destroy(Ball.gameObject);

			foreach (GameObject go in this.players) {
				DestroyImmediate(go);
			}

			foreach (GameObject go in oponents) {
				DestroyImmediate(go);
			}
			this.players.Clear();
			this.oponents.Clear();

			// Each client spawns networked players for its own side. The master spawns them at z 4
			// and the other client at z -4, but the loop overwrites both positions right after.
			for (int i = 0; i < 8; i++) {

				GameObject go = null;

				if (PhotonNetwork.isMasterClient) {
					go = PhotonNetwork.Instantiate("Player_Online", new Vector3(0, 0, 4), Quaternion.identity, 0);
					this.players.Add(go);
				} else {
					go = PhotonNetwork.Instantiate("Player_Online", new Vector3(0, 0, -4), Quaternion.identity, 0);
					this.players.Add(go);
				}
				go.transform.position = this.onlinePostionPlayers[i];
				go.GetComponent<Player>().type = this.onlineTypePlayers[i];
				// Mirroring puts the second client's team on the opposite half: an entry of (3, 0,
				// 10) ends at (3, 0, -10).
				if (!PhotonNetwork.isMasterClient)
					go.transform.position = new Vector3(go.transform.position.x, go.transform.position.y, -go.transform.position.z);

				if (PhotonNetwork.isMasterClient)
					SetTeamColorsToPlayer(go, "Player_1", onlineNumbers[i]);
				else
					SetTeamColorsToPlayer(go, "Player_2", onlineNumbers[i]);

				// Retagged so that lookups by the PlayerTeam1 tag treat these networked players as
				// the local team on each client.
				go.tag = "PlayerTeam1";
			}

			// Only the master client spawns the networked ball; the other client looks up the copy
			// sent by the master, which may not exist yet in this frame, so Update looks again.
			if (PhotonNetwork.isMasterClient) {
				GameObject ballP = PhotonNetwork.Instantiate("Ball_Online", new Vector3(-2, 4, 1), Quaternion.identity, 0);	// INSTANCIO OBJETO PELOTA
				this.Ball = ballP.GetComponent<Ball>();
			} else {
				this.Ball = FindObjectOfType(typeof(Ball)) as Ball;
			}

			break;
		}

		// An online match always starts in PLAYING, whatever initial value state had.
		if (this.kindCompetition == eKindCompetition.ONLINE) {
			this.state = InGameState.PLAYING;
		}
		this.bFirstHalf = 0;
	}

	/// <summary>
	/// Waits 0.1 seconds of scaled time, then loads the named scene.
	/// </summary>
	IEnumerator LoadScene(string _name) {

		yield return new WaitForSeconds(0.1f);

		Application.LoadLevel(_name);
	}

	private void Nothing() { }

	/// <summary>
	/// Photon callback: when the other player leaves, this client disconnects too and returns to
	/// the main menu, which ends the match.
	/// </summary>
	public void OnPhotonPlayerDisconnected(PhotonPlayer otherPlayer) {
		PhotonNetwork.Disconnect();
		Application.LoadLevel("MainMenu");
	}

	/// <summary>
	/// Loops finalSound on this object's AudioSource. The ten-second wait ends the coroutine but
	/// does not stop the looping clip.
	/// </summary>
	IEnumerator PlayFinalSound() {

		GetComponent<AudioSource>().clip = this.finalSound;
		GetComponent<AudioSource>().loop = true;
		GetComponent<AudioSource>().Play();

		yield return new WaitForSeconds(10);
	}

	/// <summary>
	/// True while any of the four gk_clear clips is playing on the keeper. The GOAL step uses this
	/// to leave such a keeper alone instead of forcing RESTING in the middle of the clip.
	/// </summary>
	public bool CheckIfGKisFlying(GoalKeeper gk) {
		if (gk.gameObject.GetComponent<Animation>().IsPlaying("gk_clear_right_up") ||
		    gk.gameObject.GetComponent<Animation>().IsPlaying("gk_clear_right_down") ||
		    gk.gameObject.GetComponent<Animation>().IsPlaying("gk_clear_left_up") ||
		    gk.gameObject.GetComponent<Animation>().IsPlaying("gk_clear_left_down"))
			return true;

		return false;
	}

	// Update is called once per frame
	void Update() {
		// Online, the other client's ball arrives from the master after Start, which left Ball null
		// or on the offline ball that Start destroyed.
		if (!this.Ball)
			this.Ball = FindObjectOfType(typeof(Ball)) as Ball;

		// Decremented every frame, even while the state machine is already running.
		timeToChangeState -= Time.deltaTime;

		if (timeToChangeState < 0) {
			switch (this.state) {
			case InGameState.TRAINING:
				break;
			case InGameState.TRAINING_FINISH:
				break;
			case InGameState.PLAYING:
			    
				this.timeToChangeTimeMatch -= Time.deltaTime;

				// Online only: once per second of PLAYING, Ball.SetTime is called and the
				// countdown restarts at 1.
				if (this.kindCompetition == eKindCompetition.ONLINE && this.timeToChangeTimeMatch < 0f) {
					this.Ball.SetTime();
					this.timeToChangeTimeMatch = 1f;
				}

				// Each Mode has its own scorer-minute threshold (50, 110 or 170) past which the
				// final sound starts. playedFinalSound keeps it from starting more than once per
				// scene.
				if (GameManager.Instance.Mode == 1 && this.scorerTime.minutes > 50 && !playedFinalSound) {
					playedFinalSound = true;
					StartCoroutine(PlayFinalSound());
				}

				if (GameManager.Instance.Mode == 2 && this.scorerTime.minutes > 110 && !playedFinalSound) {
					playedFinalSound = true;
					StartCoroutine(PlayFinalSound());
				}

				if (GameManager.Instance.Mode == 3 && this.scorerTime.minutes > 170 && !playedFinalSound) {
					playedFinalSound = true;
					StartCoroutine(PlayFinalSound());
				}

				// Past 200 scorer minutes, with bFirstHalf still 0 as Start sets it, friendly and
				// online matches save both scores to PlayerPrefs. They also leave any Photon room
				// and return to the menu after the short delay in LoadScene.
				if (this.scorerTime.minutes > 200 && this.bFirstHalf == 0) {
					if (this.kindCompetition == eKindCompetition.FRIENDLY || this.kindCompetition == eKindCompetition.ONLINE) {
						PlayerPrefs.SetInt("ScoreLocal", score_local);
						PlayerPrefs.SetInt("ScoreVisit", score_visiting);

						if (PhotonNetwork.connected) {
							PhotonNetwork.LeaveRoom(true);
							PhotonNetwork.Disconnect();
						}

						StartCoroutine(LoadScene("MainMenu"));
					}
				}

				break;
				
			case InGameState.PRE_GOAL:

				// Offline, every player first plays rest, then celebrates if its side scored and
				// looks sad otherwise. Online skips these reactions and goes straight to GOAL on
				// the next qualifying frame.
				if (this.kindCompetition != eKindCompetition.ONLINE) {
					
					foreach (GameObject go in players) {
						go.GetComponent<Animation>().Play("rest");

						if (scoredbylocal)
							go.GetComponent<Player>().SetState(Player.Player_State.CELEBRATION);
						else
							go.GetComponent<Player>().SetState(Player.Player_State.SAD);
					}
					
					foreach (GameObject go in oponents) {
						go.GetComponent<Animation>().Play("rest");

						if (scoredbylocal)
							go.GetComponent<Player>().SetState(Player.Player_State.SAD);
						else
							go.GetComponent<Player>().SetState(Player.Player_State.CELEBRATION);
					}
						
				} 

				state = InGameState.GOAL;
				break;
				
			case InGameState.GOAL:
				
				// Each frame of GOAL, offline keepers are set to RESTING unless a gk_clear clip is
				// playing, so a keeper in such a clip rests once the clip ends within the wait.
				if (this.kindCompetition != eKindCompetition.ONLINE) {
					if ((GoalKeeper_Opponent) && !CheckIfGKisFlying(GoalKeeper_Opponent.GetComponent<GoalKeeper>()))
						GoalKeeper_Opponent.GetComponent<GoalKeeper>().SetState(GoalKeeper.GoalKeeper_State.RESTING);

					if ((goalkeeper) && !CheckIfGKisFlying(goalkeeper.GetComponent<GoalKeeper>()))
						goalkeeper.GetComponent<GoalKeeper>().SetState(GoalKeeper.GoalKeeper_State.RESTING);
				}

				// With timeToKickOff at 4, GOAL lasts about four seconds before
				// PREPARE_TO_KICK_OFF.
				timeToKickOff -= Time.deltaTime;

				if (timeToKickOff < 0) {
					timeToKickOff = 4;
					state = InGameState.PREPARE_TO_KICK_OFF;
				}

				break;
				
			case InGameState.KICK_OFF:
				
				// Inicializar la posicion de los jugadores y el estado
				foreach (GameObject go in this.players) {
					// Players are snapped back to initialPosition and handed to automatic
					// movement, one frame after PREPARE_TO_KICK_OFF.
					go.GetComponent<Player>().SetState(Player.Player_State.MOVE_AUTOMATIC);
					go.transform.position = go.GetComponent<Player>().initialPosition;
				}
				foreach (GameObject go in this.oponents) {
					go.GetComponent<Player>().SetState(Player.Player_State.MOVE_AUTOMATIC);
					go.transform.position = go.GetComponent<Player>().initialPosition;
				}

				state = InGameState.PLAYING;
				break;
				
			case InGameState.PREPARE_TO_KICK_OFF:

				// Online, the ball is placed 10 units from center along z. After a local goal it
				// goes to z - 10; after a visiting goal, or with neither flag set, it goes to z +
				// 10.
				if (this.kindCompetition == eKindCompetition.ONLINE) {
					if (this.scoredbylocal)
						this.Ball.transform.position = center.transform.position + new Vector3(0, 0, -10);
					else
						this.Ball.transform.position = center.transform.position + new Vector3(0, 0, 10);

					this.scoredbylocal = false;
					this.scoredbyvisiting = false;
				} else {
					
					// Poner a todos los jugadores posicion hacia la pelota
					foreach (GameObject go in players) {
						go.transform.LookAt(Ball.transform);
					}
					foreach (GameObject go in oponents) {
						go.transform.LookAt(Ball.transform);
					}

					// The side that conceded restarts. After a visiting goal the local keeper
					// holds the ball with its rigidbody kinematic and starts a hand pass; after a
					// local goal the opponent keeper does the same.
					if (scoredbyvisiting) {
						this.Ball.owner = goalkeeper;
						this.Ball.GetComponent<Rigidbody>().isKinematic = true;
						goalkeeper.GetComponent<Animation>().Play("gk_throw_up");
						goalkeeper.GetComponent<GoalKeeper>().SetState(GoalKeeper.GoalKeeper_State.PASS_HAND);
					}

					if (scoredbylocal) {
						this.Ball.owner = GoalKeeper_Opponent;
						this.Ball.GetComponent<Rigidbody> ().isKinematic = true;
						GoalKeeper_Opponent.GetComponent<Animation> ().Play ("gk_throw_up");
						GoalKeeper_Opponent.GetComponent<GoalKeeper> ().SetState (GoalKeeper.GoalKeeper_State.PASS_HAND);
					}

					// Both flags are cleared only after they have been used, so the next goal
					// starts with neither flag set.
					this.scoredbylocal = false;
					this.scoredbyvisiting = false;
				}

				state = InGameState.KICK_OFF;
				
				break;
			}
		}
	}
	
	void finishShieldTween() {
		
		spriteShieldLocal.gameObject.transform.localScale = new Vector3(1, 1, 1);
		spriteShieldVisit.gameObject.transform.localScale = new Vector3(1, 1, 1);
	}

	/// <summary>
	/// Returns the nearest player that is not temporallyUnselectable. It returns null when the list
	/// is empty, every player is unselectable, or no player is closer than 1000. Distance is
	/// measured in the ball's local space, so the ball's scale divides it while the ball's rotation
	/// leaves it unchanged.
	/// </summary>
	private GameObject SearchPlayerNearBall(List<GameObject> arrayPlayers) {
		GameObject targetplayer = null;
		float distToPlayer = 1000f;
		
		foreach (GameObject player in arrayPlayers) {
			if (!player.GetComponent<Player>().temporallyUnselectable) {
				Vector3 dist = Ball.transform.InverseTransformPoint(player.transform.position);
				float d = dist.magnitude;
				if (d < distToPlayer) {
					distToPlayer = d;
					targetplayer = player;
				}
			}
		}
		
		return targetplayer;
	}
	
	/// <summary>
	/// Moves every player of the given type to a random x and z inside the world-space bounds of
	/// areaCorner's collider, keeping its height. For example, bounds from x 10 to 14 give a posX
	/// anywhere in that range.
	/// </summary>
	private void PutPlayersInCornerArea(List<GameObject> arrayPlayers, Player.TypePlayer type) {
		
		foreach (GameObject player in arrayPlayers) {

			if (player.GetComponent<Player>().type == type) {
				
				float minX = areaCorner.GetComponent<BoxCollider>().bounds.min.x;
				float maxX = areaCorner.GetComponent<BoxCollider>().bounds.max.x;
				float minZ = areaCorner.GetComponent<BoxCollider>().bounds.min.z;
				float maxZ = areaCorner.GetComponent<BoxCollider>().bounds.max.z;
				
				float posX = Random.Range(minX, maxX);
				float posZ = Random.Range(minZ, maxZ);
				
				player.transform.position = new Vector3(posX, player.transform.position.y, posZ);
			}
		}
	}

	/// <summary>
	/// Loads Resources/Teams/&lt;_team&gt; as XML and reads the colors node under the document's
	/// second top-level node. Material i of the player's skinned mesh gets colors[i] plus the
	/// number texture named by number.
	/// </summary>
	public void SetTeamColorsToPlayer(GameObject _player, string _team, string number) {
		TextAsset xmlFile = Resources.Load("Teams/" + _team) as TextAsset;
		XmlDocument xmlDoc = new XmlDocument();
		// With no resolver, external resources referenced by the file are not fetched.
		xmlDoc.XmlResolver = null;
		xmlDoc.Load(new StringReader(xmlFile.text));
		Color[] colors = new Color[8];
		
		int i = 0;
		XmlNodeList colorsMain = xmlDoc.ChildNodes[1].SelectSingleNode("colors").ChildNodes;
		foreach (XmlNode nodeMain in colorsMain) {
			float r = float.Parse(nodeMain.Attributes["red"].Value);
			float g = float.Parse(nodeMain.Attributes["green"].Value);
			float b = float.Parse(nodeMain.Attributes["blue"].Value);
			
			// Channels are stored as 0-255 values and scaled to 0-1. For example, red 255, green
			// 128 and blue 0 give (1, 0.502, 0).
			colors[i] = new Color(r / 255, g / 255, b / 255);
			
			i++;
		}
		
		Texture number_player = Resources.Load("Textures/Numbers/" + number) as Texture2D;

		Material[] materials = _player.GetComponentInChildren<SkinnedMeshRenderer>().materials;
		i = 0;
		foreach (Material material in materials) {
			
			material.SetColor("_Color", colors[i]);
			
			material.SetColor("_UnlitColor", colors[i]);

			material.SetTexture("_DetailMaskTex", number_player);
			
			i++;
		}
	}
	
	/// <summary>
	/// Applies one team file to each side. Its colours go into colorsTeamLocal or colorsTeamVisit,
	/// then each player node is passed to ChoosePlayerSingle or ChooseOponentSingle and sets a
	/// speed. Player node 0 is skipped and node i configures index i - 1, so five player nodes set
	/// indices 0 to 3. A missing Local or Visit key falls back to the EEUU or Germany file.
	/// </summary>
	private void LoadTeams(string _localTeam, string _visitTeam) {
		
		TextAsset xmlFile;

		if (!PlayerPrefs.HasKey("Local"))
			xmlFile = Resources.Load("Teams/EEUU") as TextAsset;
		else
			xmlFile = Resources.Load("Teams/" + _localTeam) as TextAsset;

		XmlDocument xmlDoc = new XmlDocument();
		xmlDoc.XmlResolver = null;
		xmlDoc.Load(new StringReader(xmlFile.text));
		
		XmlNodeList playersList = xmlDoc.ChildNodes[1].SelectSingleNode("players").ChildNodes;

		int i = 0;
		XmlNodeList colorsMain = xmlDoc.ChildNodes[1].SelectSingleNode("colors").ChildNodes;
		foreach (XmlNode nodeMain in colorsMain) {
			float r = float.Parse(nodeMain.Attributes["red"].Value);
			float g = float.Parse(nodeMain.Attributes["green"].Value);
			float b = float.Parse(nodeMain.Attributes["blue"].Value);
			
			colorsTeamLocal[i] = new Color(r / 255, g / 255, b / 255);
			
			i++;
		}
		
		i = 0;
		foreach (XmlNode playerInfo in playersList) {
			
			string name = playerInfo.Attributes["name"].Value;
			string skin = playerInfo.Attributes["skin"].Value;
			float speed = float.Parse(playerInfo.Attributes["speed"].Value);
			string type = playerInfo.Attributes["type"].Value;
			
			GameObject player = null;
			
			ChoosePlayerSingle(i, name, skin, type, ref player);
			
			if (i != 0) {
				playersLocal[i - 1].Speed = speed;
			}
			
			i++;
		}
		
		// Load visit team

		if (!PlayerPrefs.HasKey("Visit"))
			xmlFile = Resources.Load("Teams/Germany") as TextAsset;
		else
			xmlFile = Resources.Load("Teams/" + _visitTeam) as TextAsset;
		// Same parsing as for the local team, writing into the visiting arrays.
		xmlDoc = new XmlDocument();
		xmlDoc.XmlResolver = null;
		xmlDoc.Load(new StringReader(xmlFile.text));
		
		playersList = xmlDoc.ChildNodes[1].SelectSingleNode("players").ChildNodes;

		i = 0;
		colorsMain = xmlDoc.ChildNodes[1].SelectSingleNode("colors").ChildNodes;
		foreach (XmlNode nodeMain in colorsMain) {
			float r = float.Parse(nodeMain.Attributes["red"].Value);
			float g = float.Parse(nodeMain.Attributes["green"].Value);
			float b = float.Parse(nodeMain.Attributes["blue"].Value);
			
			colorsTeamVisit[i] = new Color(r / 255, g / 255, b / 255);
			
			i++;
		}
		
		i = 0;
		foreach (XmlNode playerInfo in playersList) {
			
			string name = playerInfo.Attributes["name"].Value;
			string skin = playerInfo.Attributes["skin"].Value;
			float speed = float.Parse(playerInfo.Attributes["speed"].Value);
			string type = playerInfo.Attributes["type"].Value;
			
			GameObject player = null;
			
			ChooseOponentSingle(i, name, skin, type, ref player);
			
			if (i != 0) {
				playersVisit[i - 1].Speed = speed;
			}
			
			i++;
		}
	}

	/// <summary>
	/// Switches the first two materials of the skinned mesh to the built-in Specular shader, with
	/// light grey colour, white specular colour and zero shininess. The mesh needs at least two
	/// materials.
	/// </summary>
	private void ChangeMaterialMacOX(GameObject _go) {
		_go.GetComponentInChildren<SkinnedMeshRenderer>().materials[0].shader = Shader.Find("Specular");
		_go.GetComponentInChildren<SkinnedMeshRenderer>().materials[1].shader = Shader.Find("Specular");

		_go.GetComponentInChildren<SkinnedMeshRenderer>().materials[0].SetColor("_Color", 
		                                                                        new Color(0.8f, 0.8f, 0.8f));
		_go.GetComponentInChildren<SkinnedMeshRenderer>().materials[0].SetColor("_SpecColor", 
		                                                                        new Color(1f, 1f, 1f));
		_go.GetComponentInChildren<SkinnedMeshRenderer>().materials[0].SetFloat("_Shininess", 0f);

		_go.GetComponentInChildren<SkinnedMeshRenderer>().materials[1].SetColor("_Color", 
		                                                                        new Color(0.8f, 0.8f, 0.8f));
		_go.GetComponentInChildren<SkinnedMeshRenderer>().materials[1].SetColor("_SpecColor", 
		                                                                        new Color(1f, 1f, 1f));
		_go.GetComponentInChildren<SkinnedMeshRenderer>().materials[1].SetFloat("_Shininess", 0f);
	}

	/// <summary>
	/// The skin attribute names the number texture. Type strings Striker, Middler and Defender map
	/// to player types, and any other string keeps the current type.
	/// </summary>
	private void ChoosePlayerSingle(int i, string name, string skin, string type, ref GameObject player) {
		
		if (i != 0) {

			Texture number_player = Resources.Load("Textures/Numbers/" + skin) as Texture2D;

			Material[] local_materials = playersLocal[i - 1].gameObject.GetComponentInChildren<SkinnedMeshRenderer>().materials;
			int j = 0;
			foreach (Material local_material in local_materials) {
				
				local_material.SetColor("_Color", colorsTeamLocal[j]);
				
				local_material.SetColor("_UnlitColor", colorsTeamLocal[j]);
				
				local_material.SetTexture("_DetailMaskTex", number_player);
				
				j++;
			}

			if (type == "Striker")
				playersLocal[i - 1].type = Player.TypePlayer.ATTACKER;
			if (type == "Middler")
				playersLocal[i - 1].type = Player.TypePlayer.MIDDLER;
			if (type == "Defender")
				playersLocal[i - 1].type = Player.TypePlayer.DEFENDER;
			
			playersLocal[i - 1].Name = name;
		}
	}
	
	/// <summary>
	/// Same as ChoosePlayerSingle, for playersVisit and the visiting colours.
	/// </summary>
	private void ChooseOponentSingle(int i, string name, string skin, string type, ref GameObject player) {

		if (i != 0) {

			Texture number_player = Resources.Load("Textures/Numbers/" + skin) as Texture2D;

			Material[] visit_materials = playersVisit[i - 1].gameObject.GetComponentInChildren<SkinnedMeshRenderer>().materials;
			int j = 0;
			foreach (Material visit_material in visit_materials) {

				visit_material.SetColor("_Color", colorsTeamVisit[j]);
				
				visit_material.SetColor("_UnlitColor", colorsTeamVisit[j]);
				
				visit_material.SetTexture("_DetailMaskTex", number_player);
				
				j++;
			}

			if (type == "Striker")
				playersVisit[i - 1].type = Player.TypePlayer.ATTACKER;
			if (type == "Middler")
				playersVisit[i - 1].type = Player.TypePlayer.MIDDLER;
			if (type == "Defender")
				playersVisit[i - 1].type = Player.TypePlayer.DEFENDER;

			playersVisit[i - 1].Name = name;
		}
	}
}
