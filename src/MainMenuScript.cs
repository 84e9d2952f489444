/*
 * Drives the main menu: applies the stored sound setting to global volume every frame, toggles the
 * matching sound button, opens outside pages, and shows stored scores from PlayerPrefs. The sound
 * buttons only write GameManager.Instance.Sounds, and Update turns that value into volume and
 * button state on the next frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class MainMenuScript : MonoBehaviour {

    private string Bundle_Id;
    public GameObject Sound_On_Btn, Sound_Off_Btn, Score_Board;
    public Text player_Name, player_High_Score, opponent_High_Score;


    // Use this for initialization
    void Start () {
        Bundle_Id = Application.bundleIdentifier;
        AudioListener.volume = 1;

        AdsScript.RemoveCenterBanner();
        AdsScript.ShowBottomLeftBanner();
        AdsScript.ShowTopRightBanner();
	}

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            Application.Quit();
        }

        // Sounds 1 means on and 2 means off; any other value leaves volume and buttons as they
        // are. The button left visible is the one that switches to the other state.
        if (GameManager.Instance.Sounds == 1)
        {
            AudioListener.volume = 1;
            Sound_On_Btn.SetActive(false);
            Sound_Off_Btn.SetActive(true);
        }
        else if (GameManager.Instance.Sounds == 2)
        {
            AudioListener.volume = 0;
            Sound_On_Btn.SetActive(true);
            Sound_Off_Btn.SetActive(false);
        }
    }

    public void Rate_Us()
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=" + Bundle_Id);
    }

    public void PrivacyBtn(string PrivacyLink)
    {
        Application.OpenURL(PrivacyLink);
    }

    public void SoundsOn()
    {
        GameManager.Instance.Sounds = 1;
    }

    public void SoundsOff()
    {
        GameManager.Instance.Sounds = 2;
    }

    public void ShowScoreBoard()
    {
        Score_Board.SetActive(true);
        // Keys never saved read back as an empty name and scores of 0.
        player_Name.text = PlayerPrefs.GetString("PlayerName");
        player_High_Score.text = PlayerPrefs.GetInt("ScoreLocal").ToString();
        opponent_High_Score.text = PlayerPrefs.GetInt("ScoreVisit").ToString();
    }

    public void HideScoreBoard()
    {
        Score_Board.SetActive(false);
    }
}
