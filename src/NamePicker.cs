/*
 * Shows the country name for whichever flag sprite this object's Image holds, rechecking every
 * frame so a changed sprite updates the label. Sprites are compared by reference against the eight
 * assigned fields, and the first match wins. A sprite that matches none leaves the previous text
 * in place.
 */
using UnityEngine;
using UnityEngine.UI;

public class NamePicker : MonoBehaviour {

    public Sprite Argentina, Brazil, EEUU, England, France, Germany, Italy, Spain;

    public Text Name_text;
	
	// Update is called once per frame
	void Update () {

        // GetComponent is repeated in each branch, so a sprite that matches nothing costs up to
        // eight lookups per frame.
        if (this.gameObject.GetComponent<Image>().sprite == Argentina)
        {
            Name_text.text = "Argentina";
        }

        else if (this.gameObject.GetComponent<Image>().sprite == Brazil)
        {
            Name_text.text = "Brazil";
        }

        else if (this.gameObject.GetComponent<Image>().sprite == EEUU)
        {
            Name_text.text = "EEUU";
        }

        else if (this.gameObject.GetComponent<Image>().sprite == England)
        {
            Name_text.text = "England";
        }

        else if (this.gameObject.GetComponent<Image>().sprite == France)
        {
            Name_text.text = "France";
        }

        else if (this.gameObject.GetComponent<Image>().sprite == Germany)
        {
            Name_text.text = "Germany";
        }

        else if (this.gameObject.GetComponent<Image>().sprite == Italy)
        {
            Name_text.text = "Italy";
        }

        else if (this.gameObject.GetComponent<Image>().sprite == Spain)
        {
            Name_text.text = "Spain";
        }
    }
}
