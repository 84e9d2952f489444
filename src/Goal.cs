/*
 * Detects the ball entering a goal trigger and decides which side scored. It then updates
 * CoreGame's scores and who-scored flags and starts the goal sequence by zeroing timeToChangeState
 * and asking for PRE_GOAL. Start stores this goal in the assigned keeper's goal field.
 */
using UnityEngine;

public class Goal : MonoBehaviour {
	public Ball Ball;
	public GameObject goalKeeper;
	public CoreGame ingame;

	public MeshFilter red;
	private Vector3[] arrayOriginalVertices;

	public AudioClip goal_sound;

	// Use this for initialization
	void Start () {
		if (goalKeeper)
			goalKeeper.GetComponent<GoalKeeper>().goal = this;

		// Looks up the ball at start. In online matches the ball is spawned later, so OnTriggerEnter
		// takes the ball that enters.
		Ball = (Ball)FindObjectOfType(typeof(Ball));
	}
	
	// Update is called once per frame
	void Update () {}

	/// <summary>
	/// Counts a goal when the ball moves faster than 0.5 along the goal's negative local z, or when
	/// a Player owns the ball. A local velocity of (0, 0, -2) qualifies; (0, 0, -0.3) qualifies
	/// only if a player owns the ball.
	/// </summary>
	void OnTriggerEnter (Collider other) {
		if (other.gameObject.tag == "Ball") {
			this.Ball = other.gameObject.GetComponent<Ball>();

			Vector3 velocityBall = other.gameObject.GetComponent<Rigidbody>().velocity;
			velocityBall = transform.InverseTransformDirection(velocityBall);

			if (velocityBall.z < -0.5f || (this.Ball.owner && this.Ball.owner.GetComponent<Player>())) {
				this.Ball.owner = null;

				// Online, the goal's tag decides the scorer, and Ball.SetScorer passes on the new
				// score. Offline, the tag of this goal's keeper decides it, and a local goal adds
				// 10 to the Cash pref. Every branch skips counting while CoreGame is already in
				// GOAL.
				if (PhotonNetwork.connected) {
					if (this.gameObject.tag == "GoalLocal" && this.ingame.GetState() != CoreGame.InGameState.GOAL) {
						this.ingame.score_visiting++;

						this.ingame.scoredbylocal = false;
						this.ingame.scoredbyvisiting = true;
						this.GetComponent<AudioSource>().Play();

						this.Ball.SetScorer(this.ingame.score_local, this.ingame.score_visiting);
					} else if (this.gameObject.tag == "GoalVisit" && this.ingame.GetState() != CoreGame.InGameState.GOAL) {
						this.ingame.score_local++;

						this.ingame.scoredbylocal = true;
						this.ingame.scoredbyvisiting = false;
						this.GetComponent<AudioSource>().Play();

						this.Ball.SetScorer(this.ingame.score_local, this.ingame.score_visiting);
					}
				} else {
					if (this.goalKeeper && this.goalKeeper.tag == "GoalKeeper_Opponent" && this.ingame.GetState() != CoreGame.InGameState.GOAL) {
						this.ingame.score_local++;
						this.ingame.scoredbylocal = true;
						this.ingame.scoredbyvisiting = false;

						PlayerPrefs.SetInt("Cash", PlayerPrefs.GetInt("Cash") + 10);
						this.GetComponent<AudioSource> ().Play ();

						GameObject.Find("Goal_Sound").GetComponent<AudioSource>().Play();
					}
					if (this.goalKeeper && this.goalKeeper.tag == "GoalKeeper" && ingame.GetState() != CoreGame.InGameState.GOAL) {
						this.ingame.score_visiting++;
						this.ingame.scoredbylocal = false;
						this.ingame.scoredbyvisiting = true;
						this.GetComponent<AudioSource>().Play();

						GameObject.Find("Goal_Sound").GetComponent<AudioSource>().Play();
					}
				}

				// Zeroing the countdown lets CoreGame's state switch run. The master client
				// requests PRE_GOAL through the ball, and every other case sets it directly on the
				// main camera's CoreGame.
				Camera.main.GetComponent<CoreGame>().timeToChangeState = 0f;

				if (PhotonNetwork.connected && PhotonNetwork.isMasterClient)
					this.Ball.ChangeStateInGame(CoreGame.InGameState.PRE_GOAL);
				else
					Camera.main.GetComponent<CoreGame>().SetState(CoreGame.InGameState.PRE_GOAL);
			}
			
		}
	}
}
