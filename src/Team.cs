using UnityEngine;

/// <summary>
/// Holds a team name only.
/// </summary>
public class Team : MonoBehaviour
{
    public string nameTeam;

    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }    
}
