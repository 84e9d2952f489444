using UnityEngine;

/// <summary>
/// Keeper of one goal. RESTING stands still, GO_ORIGIN_GOALKEEPER walks back to where it started,
/// PASS_HAND holds the ball while "gk_throw_up" plays and then throws it towards the centre.
/// </summary>
public class GoalKeeper : MonoBehaviour {

	public enum GoalKeeper_State {
		RESTING,
		GO_ORIGIN_GOALKEEPER,
		PASS_HAND
	}

	[HideInInspector]
	public Goal goal;
	[HideInInspector]
	public Vector3 initial_Position;
	[HideInInspector]
	public GoalKeeper_State state = GoalKeeper_State.RESTING;

	private float speed = 4f;
	private float throwSpeed = 15f;

	// Use this for initialization
	void Start () {
		initial_Position = transform.position;
	}

	public void SetState(GoalKeeper_State _state) {
		state = _state;
	}

	// Update is called once per frame
	void Update () {
		if (state == GoalKeeper_State.GO_ORIGIN_GOALKEEPER) {
			Vector3 toOrigin = initial_Position - transform.position;
			float step = speed * Time.deltaTime;

			if (toOrigin.magnitude <= step) {
				transform.position = initial_Position;
				state = GoalKeeper_State.RESTING;
			} else {
				transform.position += toOrigin.normalized * step;
			}
		} else if (state == GoalKeeper_State.PASS_HAND) {
			// CoreGame has made the ball kinematic and this keeper its owner; it stays in the hands
			// until the throw animation ends.
			Ball ball = goal.Ball;
			ball.transform.position = transform.position + Vector3.up;

			if (!GetComponent<Animation>().IsPlaying("gk_throw_up")) {
				ball.owner = null;
				ball.GetComponent<Rigidbody>().isKinematic = false;

				Vector3 toCenter = goal.ingame.center.position - transform.position;
				toCenter.y = 0;
				ball.GetComponent<Rigidbody>().velocity = toCenter.normalized * throwSpeed;

				state = GoalKeeper_State.RESTING;
			}
		}
	}
}
