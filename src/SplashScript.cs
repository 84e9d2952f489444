/*
 * Waits four seconds, then opens the main menu if a player name was saved (the "Name" flag), and
 * otherwise opens the name entry scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class SplashScript : MonoBehaviour {



    // Use this for initialization
    void Start () {

        Time.timeScale = 1f;

        Invoke("load", 4f);
	}

    void load()
    {
        if (PlayerPrefs.GetInt("Name") >= 1)
        {
            SceneManager.LoadScene("MainMenu");
        }
        else
        {
            SceneManager.LoadScene("NameScene");
        }
    }
}
