/*
 * Drives one side's team picker: Start presets the saved teams and picks this side's starting
 * index, and Up and Down step that index through the eight team names. Each change runs
 * IndexChanged, which wraps the index, shows the matching crest, plays the particle effect and
 * saves the choice in PlayerPrefs under this side's key. It then recolors three player meshes from
 * the team's XML file in Resources. The colorsTeam buffer is shared by the three recolor methods
 * and refilled on each call.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Xml;

public class SelectTeamManager : MonoBehaviour {

	public ParticleSystem ps;

	public Image escudo;
	/// <summary>
	/// Used as the PlayerPrefs key for this side's team, expected to be "Local" or "Visit".
	/// </summary>
	public string localOrVisiting_PlayerSetting;
	private int index;
	/// <summary>
	/// The picker for the opposite side; Up and Down read its saved team to avoid a clash in
	/// friendlies.
	/// </summary>
	public SelectTeamManager otherManager;

	public SkinnedMeshRenderer meshPlayer;
	public SkinnedMeshRenderer meshPlayer2;
	public SkinnedMeshRenderer meshPlayer3;

	/// <summary>
	/// Order sets what index means: 5 is "Italy", 6 is "EEUU", and these strings must equal the
	/// sprite names in shields and the files under Teams.
	/// </summary>
	readonly string[] shieldSprites = new string[] {"France", "England", "Spain", "Brazil", "Argentina", "Italy", "EEUU", "Germany"};

	public Sprite[] shields = new Sprite[8];

	/// <summary>
	/// Holds at most eight colors parsed from a team file, so a file with more color entries
	/// throws.
	/// </summary>
	readonly Color[] colorsTeam = new Color[8];

	

	void Start(){
		escudo = GetComponent<Image>();
		PlayerPrefs.SetString("Local", "Italy");
		PlayerPrefs.SetString("Visit", "EEUU");
		
		// Matches the "Local" default of Italy (5) and the "Visit" default of EEUU (6) saved
		// above; any other key leaves index at 0.
		if (localOrVisiting_PlayerSetting == "Local")
		{
			index = 5;
		}
		if (localOrVisiting_PlayerSetting == "Visit")
		{
			index = 6;
		}
		PlayerPrefs.SetString("CupTeam", "Italy");
		IndexChanged();
	}
	
	void IndexChanged ()
	{
		// Wraps in both directions: -1 becomes 7 and 8 becomes 0.
		if (index < 0)
		{
			index = shieldSprites.Length - 1;
		}
		if (index > shieldSprites.Length - 1)
		{
			index = 0;
		}

		// If no sprite name matches, the crest keeps its previous sprite.
		foreach(Sprite shield in shields)
		{
			if(shield.name == shieldSprites[index])
			{
				escudo.sprite = shield;
			}
		}

		ps.Play ();

		PlayerPrefs.SetString(localOrVisiting_PlayerSetting, shieldSprites[index]);

		SetTeamColors(shieldSprites[index], meshPlayer);
		SetTeamColors2(shieldSprites[index], meshPlayer2);
		SetTeamColors3(shieldSprites[index], meshPlayer3);
	}

	void Update(){
		
	}

	public void Down()
	{
		index--;
		IndexChanged();
		// Stepping again keeps the two sides apart in a friendly: with local on Italy (5) and
		// visit on EEUU (6), Up on local lands on EEUU and moves on to Germany (7).
		if (PlayerPrefs.GetString("KindCompetition") == "Friendly" && PlayerPrefs.GetString(localOrVisiting_PlayerSetting) == PlayerPrefs.GetString(otherManager.localOrVisiting_PlayerSetting))
		{
			index--;
			IndexChanged();			
		}
	}
	public void Up()
	{
		index++;
		IndexChanged();
		if(PlayerPrefs.GetString("KindCompetition") == "Friendly" && PlayerPrefs.GetString(localOrVisiting_PlayerSetting) == PlayerPrefs.GetString(otherManager.localOrVisiting_PlayerSetting))
		{
			index++;
			IndexChanged();			
		}
	}
	
	void SetTeamColors(string _team, SkinnedMeshRenderer meshRenderer)
	{
		var text = Resources.Load("Teams/" + _team) as TextAsset;

		XmlDocument xmlDoc = new XmlDocument();
		// With no resolver, the parser fetches no external entities or DTDs.
		xmlDoc.XmlResolver = null;
		
		xmlDoc.Load(new System.IO.StringReader(text.text));
		
		
		// ChildNodes[1] is the second top-level node, so the file needs one node, such as a
		// declaration, before the element holding players and colors.
		XmlNodeList _xmlPlayers = xmlDoc.ChildNodes[1].SelectSingleNode("players").ChildNodes;
		
		int i = 0;
		
		XmlNodeList xmlColors = xmlDoc.ChildNodes[1].SelectSingleNode("colors").ChildNodes;
		
		foreach ( XmlNode xmlColr in xmlColors )
		{
			float red = float.Parse(xmlColr.Attributes["red"].Value);
			float green = float.Parse(xmlColr.Attributes["green"].Value);
			float blue = float.Parse(xmlColr.Attributes["blue"].Value);
			
			
			// Attributes are 0–255 values scaled to Unity's 0–1 range, e.g. 255,128,0 gives (1,
			// 0.502, 0).
			colorsTeam[i] = new Color(red / 255f, green / 255f, blue / 255f);
			
			i++;
		}
		
		// Each player node repeats the same pass; material j gets color j, so there must be at
		// least as many colors as materials.
		foreach(XmlNode xmlPlayer in _xmlPlayers)
		{
			var materials = meshRenderer.materials;
			
			var j = 0;
			
			foreach(var material in materials)
			{
				material.SetColor("_Color", colorsTeam[j]);
				material.SetColor("_UnlitColor", colorsTeam[j]);
				j++;
			}
		}
	}
	
	/// <summary>
	/// Same steps as SetTeamColors, applied to the second mesh.
	/// </summary>
	void SetTeamColors2(string _team, SkinnedMeshRenderer meshRenderer)
	{
		var text = Resources.Load("Teams/" + _team) as TextAsset;
		
		XmlDocument xmlDoc = new XmlDocument();
		xmlDoc.XmlResolver = null;
		
		xmlDoc.Load(new System.IO.StringReader(text.text));
		
		
		XmlNodeList _xmlPlayers = xmlDoc.ChildNodes[1].SelectSingleNode("players").ChildNodes;
		
		int i = 0;
		
		XmlNodeList xmlColors = xmlDoc.ChildNodes[1].SelectSingleNode("colors").ChildNodes;
		
		foreach ( XmlNode xmlColr in xmlColors )
		{
			float red = float.Parse(xmlColr.Attributes["red"].Value);
			float green = float.Parse(xmlColr.Attributes["green"].Value);
			float blue = float.Parse(xmlColr.Attributes["blue"].Value);
			
			
			colorsTeam[i] = new Color(red / 255f, green / 255f, blue / 255f);
			
			i++;
		}
		
		foreach(XmlNode xmlPlayer in _xmlPlayers)
		{
			var materials = meshRenderer.materials;
			
			var j = 0;
			
			foreach(var material in materials)
			{
				material.SetColor("_Color", colorsTeam[j]);
				material.SetColor("_UnlitColor", colorsTeam[j]);
				j++;
			}
		}
	}
	
	/// <summary>
	/// Same steps as SetTeamColors, applied to the third mesh.
	/// </summary>
	void SetTeamColors3(string _team, SkinnedMeshRenderer meshRenderer)
	{
		var text = Resources.Load("Teams/" + _team) as TextAsset;
		
		XmlDocument xmlDoc = new XmlDocument();
		xmlDoc.XmlResolver = null;
		
		xmlDoc.Load(new System.IO.StringReader(text.text));
		
		
		XmlNodeList _xmlPlayers = xmlDoc.ChildNodes[1].SelectSingleNode("players").ChildNodes;
		
		int i = 0;
		
		XmlNodeList xmlColors = xmlDoc.ChildNodes[1].SelectSingleNode("colors").ChildNodes;
		
		foreach ( XmlNode xmlColr in xmlColors )
		{
			float red = float.Parse(xmlColr.Attributes["red"].Value);
			float green = float.Parse(xmlColr.Attributes["green"].Value);
			float blue = float.Parse(xmlColr.Attributes["blue"].Value);
			
			
			colorsTeam[i] = new Color(red / 255f, green / 255f, blue / 255f);
			
			i++;
		}
		
		foreach(XmlNode xmlPlayer in _xmlPlayers)
		{
			var materials = meshRenderer.materials;
			
			var j = 0;
			
			foreach(var material in materials)
			{
				material.SetColor("_Color", colorsTeam[j]);
				material.SetColor("_UnlitColor", colorsTeam[j]);
				j++;
			}
		}
	}
}
