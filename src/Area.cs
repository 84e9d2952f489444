using UnityEngine;

public class Area : MonoBehaviour {

    public GoalKeeper goalkeeper;

    CoreGame coreGame;

    // Use this for initialization
    void Start()
    {
        coreGame = FindObjectOfType(typeof(CoreGame)) as CoreGame;
    }

    // Update is called once per frame
    void Update() {
        // Sends the keeper back once it is more than 5 units from this area, unless it is
        // mid-dive. Checked every frame.
        if ((goalkeeper.transform.position - this.transform.position).magnitude > 5 && !coreGame.CheckIfGKisFlying(goalkeeper))
        {
            goalkeeper.SetState(GoalKeeper.GoalKeeper_State.GO_ORIGIN_GOALKEEPER);
        }
    }
}
