using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// First-run name entry. The saved name and flag decide where the splash screen goes next.
/// </summary>
public class NameScript : MonoBehaviour
{

    public InputField input;
    public Text Player_Name;
    public GameObject Setter_Btn;

    // Use this for initialization
    void Start()
    {
        AdsScript.RemoveCenterBanner();

        if (GameManager.Instance.Sounds == 1)
        {
            AudioListener.volume = 1;
        }
        else if (GameManager.Instance.Sounds == 2)
        {
            AudioListener.volume = 0;
        }
    }

    // Update is called once per frame
    void Update()
    {
        // A whitespace-only name counts as non-empty and can still be saved. Once Set has locked the
        // field, the button stays hidden.
        if (input.text == string.Empty || !input.interactable)
        {
            Setter_Btn.SetActive(false);
        }
        else
        {
            Setter_Btn.SetActive(true);
        }

    }

    public void Setter_Click()
    {
        PlayerPrefs.SetString("PlayerName", input.text);
        Player_Name.text = PlayerPrefs.GetString("PlayerName");
        // SplashScript reads this flag to skip this scene on later launches.
        PlayerPrefs.SetInt("Name", 1);

        Setter_Btn.SetActive(false);
        // Input and button are locked so the name can't be changed during the 2 s delay before the
        // menu loads.
        input.interactable = false;

        Invoke("loading", 2);
    }

    void loading()
    {
        SceneManager.LoadScene("MainMenu");
    }
}
