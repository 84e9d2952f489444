using UnityEngine;

/// <summary>
/// Outfield player. MOVE_AUTOMATIC runs it along the ground towards the ball at Speed; CELEBRATION
/// and SAD stop it and play their animation.
/// </summary>
public class Player : MonoBehaviour {

	public enum TypePlayer {
		DEFENDER,
		MIDDLER,
		ATTACKER
	}

	public enum Player_State {
		MOVE_AUTOMATIC,
		CELEBRATION,
		SAD
	}

	public TypePlayer type;
	public float Speed = 5f;
	public string Name;
	public bool temporallyUnselectable;

	[HideInInspector]
	public Vector3 initialPosition;
	[HideInInspector]
	public Player_State state = Player_State.MOVE_AUTOMATIC;

	private Ball ball;

	// Use this for initialization
	void Start () {
		initialPosition = transform.position;
	}

	public void SetState(Player_State _state) {
		state = _state;

		if (state == Player_State.CELEBRATION)
			GetComponent<Animation>().Play("celebration");
		if (state == Player_State.SAD)
			GetComponent<Animation>().Play("sad");
	}

	// Update is called once per frame
	void Update () {
		if (state != Player_State.MOVE_AUTOMATIC)
			return;

		// Looked up again once the ball is gone, as when an online match replaces it.
		if (!ball)
			ball = FindObjectOfType(typeof(Ball)) as Ball;
		if (!ball)
			return;

		Vector3 toBall = ball.transform.position - transform.position;
		toBall.y = 0;

		// Stops a step short of the ball instead of running through it.
		if (toBall.magnitude > 1f)
			transform.position += toBall.normalized * Speed * Time.deltaTime;
	}
}
