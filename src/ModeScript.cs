/*
 * Lets the player pick a difficulty, buy the locked ones with stored Cash, and start the match.
 * Each pick writes GameManager.Instance.Mode (1 easy, 2 medium, 3 hard) and reveals the play
 * button. Play then runs a timed ad sequence before loading the match scene. Unlocks live in
 * PlayerPrefs as counts under "Medium" and "Hard", and any value of 1 or more means unlocked.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class ModeScript : MonoBehaviour {

    public Text Mode_text;
    public GameObject play_Btn;
    public Text Cash_Text;
    public GameObject Medium_Mode_Btn, Med_Lock, Hard_Mode_Btn, Hard_Lock, Loading;


    // Use this for initialization
    void Start ()
    {
        // The WaitForSeconds delays in waitfornewscene run on scaled time, so a time scale left at
        // 0 by an earlier scene would stall them.
        Time.timeScale = 1f;

        play_Btn.SetActive(false);
        Mode_text.text = string.Empty;

        // GetInt returns 0 for a missing key, so on a fresh install both buttons keep whatever
        // state the scene gives them.
        if (PlayerPrefs.GetInt("Medium") >= 1)
        {
            Medium_Mode_Btn.GetComponent<Button>().interactable = true;
            Med_Lock.SetActive(false);
        }

        if (PlayerPrefs.GetInt("Hard") >= 1)
        {
            Hard_Mode_Btn.GetComponent<Button>().interactable = true;
            Hard_Lock.SetActive(false);
        }

        Cash_Text.text = PlayerPrefs.GetInt("Cash").ToString();

        if (GameManager.Instance.Sounds == 1)
        {
            AudioListener.volume = 1;
        }
        else if (GameManager.Instance.Sounds == 2)
        {
            AudioListener.volume = 0;
        }

        AdsScript.ShowTopRightBanner();
    }

    // Update is called once per frame
    void Update () {

    }

    public void Easy()
    {
        print("easy_mode");
        GameManager.Instance.Mode = 1;
        GameObject.Find("ButtonSound").GetComponent<AudioSource>().Play();

        Mode_text.text = "Easy Mode";

        play_Btn.SetActive(true);
    }

    public void Medium()
    {
        print("medium_mode");
        GameManager.Instance.Mode = 2;
        GameObject.Find("ButtonSound").GetComponent<AudioSource>().Play();

        Mode_text.text = "Medium Mode";
        play_Btn.SetActive(true);
    }

    public void Hard()
    {
        print("hard_mode");
        GameManager.Instance.Mode = 3;
        GameObject.Find("ButtonSound").GetComponent<AudioSource>().Play();

        Mode_text.text = "Hard Mode";
        play_Btn.SetActive(true);
    }

    public void Play()
    {
        GameObject.Find("ButtonSound").GetComponent<AudioSource>().Play();
        AdsScript.RemoveTopRightBanner();

        Loading.SetActive(true);
        StartCoroutine(waitfornewscene());  
    }

    public void Back()
    {
        GameObject.Find("ButtonSound").GetComponent<AudioSource>().Play();
        // LoadScene takes effect at the end of the frame, so the ad calls after it still run.
        SceneManager.LoadScene("MainMenu");
        AdsScript.RemoveTopRightBanner();
        AdsScript.ShowStartApp();
    }

    public void Purchase_Medium()
    {
        GameObject.Find("ButtonSound").GetComponent<AudioSource>().Play();

        /* this mode costs 250 Cash */
        if (PlayerPrefs.GetInt("Cash") >= 250)
        {
            // Example: with 300 Cash, buying Medium leaves 50 Cash and raises Medium from 0 to 1,
            // which unlocks it now and on every later Start.
            PlayerPrefs.SetInt("Medium", PlayerPrefs.GetInt("Medium") + 1);
            PlayerPrefs.SetInt("Cash", PlayerPrefs.GetInt("Cash") - 250);
            Cash_Text.text = PlayerPrefs.GetInt("Cash").ToString();
            Medium_Mode_Btn.GetComponent<Button>().interactable = true;
            Med_Lock.SetActive(false);

        }
        else
        {
            // With too little Cash the play button is hidden even if a mode was already chosen.
            // GameManager.Instance.Mode keeps that choice, and a new pick shows the button again.
            Mode_text.text = "Insufficient Cash";
            play_Btn.SetActive(false);
        }
    }

    public void Purchase_Hard()
    {
        GameObject.Find("ButtonSound").GetComponent<AudioSource>().Play();

        /* this mode costs 500 Cash */
        if (PlayerPrefs.GetInt("Cash") >= 500)
        {
            PlayerPrefs.SetInt("Hard", PlayerPrefs.GetInt("Hard") + 1);
            PlayerPrefs.SetInt("Cash", PlayerPrefs.GetInt("Cash") - 500);
            Cash_Text.text = PlayerPrefs.GetInt("Cash").ToString();
            Hard_Mode_Btn.GetComponent<Button>().interactable = true;
            Hard_Lock.SetActive(false);

        }
        else
        {
            Mode_text.text = "Insufficient Cash";
            play_Btn.SetActive(false);
        }
    }

    IEnumerator waitfornewscene()
    {
        AdsScript.ShowCenterBanner();
        // The two 2-second waits put 4 seconds between showing the center banner and loading the
        // match, with the interstitial requested halfway through.
        yield return new WaitForSeconds(2f);
        AdsScript.ShowAdmob();
        yield return new WaitForSeconds(2f);
        AdsScript.RemoveCenterBanner();
        SceneManager.LoadScene("Football_Match");
    }
}
