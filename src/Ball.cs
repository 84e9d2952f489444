using UnityEngine;

/// <summary>
/// The match ball; owner is whoever holds it. In online matches it carries the score, the state
/// and the time to the other client.
/// </summary>
public class Ball : Photon.MonoBehaviour {

	public GameObject owner;

	public void SetScorer(int local, int visiting) {
		photonView.RPC("SetScorerRPC", PhotonTargets.Others, local, visiting);
	}

	[PunRPC]
	public void SetScorerRPC(int local, int visiting) {
		CoreGame coreGame = Camera.main.GetComponent<CoreGame>();
		coreGame.score_local = local;
		coreGame.score_visiting = visiting;
	}

	// Runs on every client, this one included.
	public void ChangeStateInGame(CoreGame.InGameState state) {
		photonView.RPC("ChangeStateInGameRPC", PhotonTargets.All, (int)state);
	}

	[PunRPC]
	public void ChangeStateInGameRPC(int state) {
		CoreGame coreGame = Camera.main.GetComponent<CoreGame>();
		coreGame.timeToChangeState = 0f;
		coreGame.SetState((CoreGame.InGameState)state);
	}

	// The master's clock is the one both clients show.
	public void SetTime() {
		if (PhotonNetwork.isMasterClient)
			photonView.RPC("SetTimeRPC", PhotonTargets.Others, Camera.main.GetComponent<CoreGame>().scorerTime.minutes);
	}

	[PunRPC]
	public void SetTimeRPC(int minutes) {
		Camera.main.GetComponent<CoreGame>().scorerTime.minutes = minutes;
	}
}
