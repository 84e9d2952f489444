/*
 * Runs the match HUD: shows Cash, pauses and resumes the game, shows end-of-match panels with
 * scores from CoreGame, and leaves the scene. Fail, Success and Draw are public and take no input,
 * so the caller decides the result. Each one mutes global volume and requests an ad. Pause stops
 * time with Time.timeScale 0, and Resume sets it back to 1.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class UIScript : MonoBehaviour {

    public Text Cash_Text;
    public GameObject PausePanel, SuccesspanelPanel, FailPanel, DrawPanel;
    public Text Player_Score1, Opponent_Score1, Player_Score2, Opponent_Score2, Player_Score3, Opponent_Score3, Player_Score4, Opponent_Score4;

    private CoreGame coreGame;
    // Use this for initialization
    void Start()
    {

        // Replay and Home can be pressed from the pause panel while the time scale is 0, and that
        // value carries across scene loads, so it is reset here.
        Time.timeScale = 1f;
        Cash_Text.text = PlayerPrefs.GetInt("Cash").ToString();

        coreGame = FindObjectOfType(typeof(CoreGame)) as CoreGame;

        AdsScript.ShowTopRightBanner();

        if(GameManager.Instance.Sounds == 1)
        {
            AudioListener.volume = 1;
        }
        else if(GameManager.Instance.Sounds == 2)
        {
            AudioListener.volume = 0;
        }
    }

    // Update is called once per frame
    void Update () {

        // Cash is reread every frame so that the P key and Success show their additions on the
        // display without further code.
        Cash_Text.text = PlayerPrefs.GetInt("Cash").ToString();

        if (Input.GetKeyDown(KeyCode.P))
        {
            PlayerPrefs.SetInt("Cash", PlayerPrefs.GetInt("Cash") + 100);
        }
    }

    /* Button for showing the pause panel */
    public void Pause_Btn()
    {

        GameObject.Find("ButtonSound").GetComponent<AudioSource>().Play();

        Time.timeScale = 0;
        PausePanel.SetActive(true);

        Player_Score1.text = coreGame.score_local.ToString();
        Opponent_Score1.text = coreGame.score_visiting.ToString();

        // Called at once: an Invoke waits in scaled time, which the pause has stopped.
        Pause();


    }

    /* Button for unshowing the pause panel aka Resume */
    public void Resume_Btn()
    {

        GameObject.Find("ButtonSound").GetComponent<AudioSource>().Play();

        Time.timeScale = 1;
        PausePanel.SetActive(false);
        AdsScript.RemoveBottomRightBanner();
    }

    void Pause()
    {
        AdsScript.ShowAdOnLevelCompleteOrPause();
        AdsScript.ShowBottomRightBanner();
    }

    public void Fail()
    {
        FailPanel.SetActive(true);

        Player_Score2.text = coreGame.score_local.ToString();
        Opponent_Score2.text = coreGame.score_visiting.ToString();

        // Volume stays at 0 until a later scene's Start reapplies GameManager.Instance.Sounds.
        AudioListener.volume = 0;

        AdsScript.ShowAdOnLevelFail();

    }


    public void Success()
    {

        SuccesspanelPanel.SetActive(true);

        Player_Score3.text = coreGame.score_local.ToString();
        Opponent_Score3.text = coreGame.score_visiting.ToString();

        // Each win adds 100 to the stored Cash, which ModeScript spends on unlocking modes.
        PlayerPrefs.SetInt("Cash", PlayerPrefs.GetInt("Cash") + 100);

        AudioListener.volume = 0;

        AdsScript.ShowAdOnLevelCompleteOrPause();
    }

    public void Draw()
    {
        DrawPanel.SetActive(true);

        Player_Score4.text = coreGame.score_local.ToString();
        Opponent_Score4.text = coreGame.score_visiting.ToString();

        AudioListener.volume = 0;

        AdsScript.ShowAdOnLevelFail();
    }

    public void Replay()
    {
        GameObject.Find("ButtonSound").GetComponent<AudioSource>().Play();

        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
        AdsScript.RemoveTopRightBanner();
        AdsScript.RemoveBottomRightBanner();

    }

    public void Home()
    {

        GameObject.Find("ButtonSound").GetComponent<AudioSource>().Play();

        // Going through Splash reruns its four-second delay and its name check before the menu
        // appears.
        SceneManager.LoadScene("Splash");
        AdsScript.RemoveTopRightBanner();
        AdsScript.RemoveBottomRightBanner();
    }
}
