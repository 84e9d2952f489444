using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Every frame the shirt material follows the flag sprite on Canvas_Button's Image. An unmatched
/// sprite keeps the last material used.
/// </summary>
public class ShirtColourSet : MonoBehaviour {

    public GameObject Canvas_Button;
    public Sprite I_Argentina, I_Brazil, I_Spain, I_England, I_Italy, I_Germany, I_France, I_EEUU;

    private Renderer rand;

    public Material Argentina, Brazil, Spain, England, Italy, Germany, France, EEUU;


    // Use this for initialization
    void Start () {
        // The renderer is cached once. Start always runs before the first Update, so rand is set
        // before it is used.
        rand = this.gameObject.GetComponent<Renderer>();
    }
	
	// Update is called once per frame
	void Update () {

        if(Canvas_Button.GetComponent<Image>().sprite == I_Argentina)
        {
            rand.material = Argentina;
        }

        else if (Canvas_Button.GetComponent<Image>().sprite == I_Brazil)
        {
            rand.material = Brazil;
        }

        else if (Canvas_Button.GetComponent<Image>().sprite == I_Spain)
        {
            rand.material = Spain;
        }

        else if (Canvas_Button.GetComponent<Image>().sprite == I_England)
        {
            rand.material = England;
        }

        else if (Canvas_Button.GetComponent<Image>().sprite == I_Italy)
        {
            rand.material = Italy;
        }

        else if (Canvas_Button.GetComponent<Image>().sprite == I_Germany)
        {
            rand.material = Germany;
        }

        else if (Canvas_Button.GetComponent<Image>().sprite == I_France)
        {
            rand.material = France;
        }

        else if (Canvas_Button.GetComponent<Image>().sprite == I_EEUU)
        {
            rand.material = EEUU;
        }

    }
}
