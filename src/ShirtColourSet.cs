/*
 * Colours a 3D shirt to match the flag chosen on a UI button. Every frame it reads the sprite on
 * Canvas_Button's Image and assigns the material paired with it. Each I_ sprite field pairs with
 * the material field of the same country name. Comparisons are by reference, the first match wins,
 * and a sprite that matches none keeps the last material.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShirtColourSet : MonoBehaviour {

    public GameObject Canvas_Button;
    public Sprite I_Argentina, I_Brazil, I_Spain, I_England, I_Italy, I_Germany, I_France, I_EEUU;

    private Renderer shirtRenderer;

    public Material Argentina, Brazil, Spain, England, Italy, Germany, France, EEUU;


    // Use this for initialization
    void Start () {
        // The renderer is cached once. Start always runs before the first Update, so shirtRenderer is
        // set before it is used.
        shirtRenderer = this.gameObject.GetComponent<Renderer>();
    }
	
	// Update is called once per frame
	void Update () {

        if(Canvas_Button.GetComponent<Image>().sprite == I_Argentina)
        {
            // Assigning Renderer.material replaces this renderer's material on every frame a match
            // is found, even when it has not changed.
            shirtRenderer.material = Argentina;
        }

        else if (Canvas_Button.GetComponent<Image>().sprite == I_Brazil)
        {
            shirtRenderer.material = Brazil;
        }

        else if (Canvas_Button.GetComponent<Image>().sprite == I_Spain)
        {
            shirtRenderer.material = Spain;
        }

        else if (Canvas_Button.GetComponent<Image>().sprite == I_England)
        {
            shirtRenderer.material = England;
        }

        else if (Canvas_Button.GetComponent<Image>().sprite == I_Italy)
        {
            shirtRenderer.material = Italy;
        }

        else if (Canvas_Button.GetComponent<Image>().sprite == I_Germany)
        {
            shirtRenderer.material = Germany;
        }

        else if (Canvas_Button.GetComponent<Image>().sprite == I_France)
        {
            shirtRenderer.material = France;
        }

        else if (Canvas_Button.GetComponent<Image>().sprite == I_EEUU)
        {
            shirtRenderer.material = EEUU;
        }

    }
}
