using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Match clock: one minute for each second of scaled time. Its Text shows the score and the minute.
/// </summary>
public class ScorerTimeHUD : MonoBehaviour {

	public int minutes;
	private float seconds;

	// Update is called once per frame
	void Update () {
		seconds += Time.deltaTime;

		if (seconds >= 1f) {
			seconds -= 1f;
			minutes++;
		}

		CoreGame coreGame = Camera.main.GetComponent<CoreGame>();
		GetComponent<Text>().text = coreGame.score_local + " - " + coreGame.score_visiting + "   " + minutes + "'";
	}
}
