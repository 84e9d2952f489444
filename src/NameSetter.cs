/*
 * Sets the country label once, at Awake, from the sprite on this object's SpriteRenderer. A sprite
 * assigned after Awake is never reflected, and a sprite that matches none of the eight fields
 * leaves Name_text unchanged.
 */
using UnityEngine;
using UnityEngine.UI;

public class NameSetter : MonoBehaviour {

    public Sprite Argentina, Brazil, EEUU, England, France, Germany, Italy, Spain;

    public Text Name_text;

    private void Awake()
    {
        // Awake runs before any Start, so the label is filled in before other scripts' Start
        // methods could read it. The sprite must already be set on the object by that point.
        if (this.gameObject.GetComponent<SpriteRenderer>().sprite == Argentina)
        {
            Name_text.text = "Argentina";
        }

        else if (this.gameObject.GetComponent<SpriteRenderer>().sprite == Brazil)
        {
            Name_text.text = "Brazil";
        }

        else if (this.gameObject.GetComponent<SpriteRenderer>().sprite == EEUU)
        {
            Name_text.text = "EEUU";
        }

        else if (this.gameObject.GetComponent<SpriteRenderer>().sprite == England)
        {
            Name_text.text = "England";
        }

        else if (this.gameObject.GetComponent<SpriteRenderer>().sprite == France)
        {
            Name_text.text = "France";
        }

        else if (this.gameObject.GetComponent<SpriteRenderer>().sprite == Germany)
        {
            Name_text.text = "Germany";
        }

        else if (this.gameObject.GetComponent<SpriteRenderer>().sprite == Italy)
        {
            Name_text.text = "Italy";
        }

        else if (this.gameObject.GetComponent<SpriteRenderer>().sprite == Spain)
        {
            Name_text.text = "Spain";
        }
    }


}
