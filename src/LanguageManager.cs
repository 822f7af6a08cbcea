/*
 * Awake reads the saved language's element from the bundled Language XML and copies its fixed
 * strings into static fields that other scripts read. The element stays in jezik, so every later
 * look-up by key reads that same language. Start fills the menu's texts only in a scene that holds
 * "MENI prvi". Picking a flag saves its number, reloads the strings and fills the menu again.
 */
using UnityEngine;
using System.Xml;

/// <summary>
/// The strings of the chosen language, one of the twenty flags' (Resources/XML/Language); the
/// choice is kept in PlayerPrefs and applied at start.
/// </summary>
public class LanguageManager : MonoBehaviour
{
	public static string logIn = "Log in";
	public static string logOut = "Log out";
	/// <summary>
	/// SetMeni sets this to logOut or logIn depending on the Facebook login state, and SetLogInOut
	/// shows it.
	/// </summary>
	public static string logInStatus = "Log in";
	public static string loginError;
	public static string loginSuccesufull;
	public static string postError;
	public static string postImage;
	public static string shareText;
	public static string dailyAwards;

	private static XmlElement jezik;

	void Awake()
	{
		// Flag 1 is used when no choice has been saved.
		Ucitaj(PlayerPrefs.GetInt("Language", 1));
	}

	/// <summary>The menu's and album's texts once every script of the scene is awake (the sound's state among them).</summary>
	void Start()
	{
		if (GameObject.Find("MENI prvi") != null)
		{
			// This copies the sprite of the flag numbered by the saved choice; choice 3 reads
			// "Izabrana zastava3".
			GameObject.Find("Izabrana zastava").GetComponent<SpriteRenderer>().sprite = GameObject.Find("Izabrana zastava" + PlayerPrefs.GetInt("Language", 1)).GetComponent<SpriteRenderer>().sprite;
			SetMeni();
		}
	}

	static void Ucitaj(int zastava)
	{
		XmlDocument doc = new XmlDocument();
		doc.LoadXml(((TextAsset)Resources.Load("XML/Language")).text);
		// Flags count from 1 and the list from 0, so flag 1 takes the first Language element.
		jezik = (XmlElement)doc.DocumentElement.GetElementsByTagName("Language")[zastava - 1];
		logIn = Tekst("logIn");
		logOut = Tekst("logOut");
		loginError = Tekst("loginError");
		loginSuccesufull = Tekst("loginSuccesufull");
		postError = Tekst("postError");
		postImage = Tekst("postImage");
		shareText = Tekst("shareText");
		dailyAwards = Tekst("dailyAwards");
	}

	static string Tekst(string kljuc)
	{
		// This reads the text of the first child element named by the key, in the loaded language.
		return jezik[kljuc].InnerText;
	}

	static void SetText(GameObject textObject, string kljuc)
	{
		textObject.GetComponent<TextMesh>().text = Tekst(kljuc);
	}

	void SetMeni()
	{
		Transform meni = GameObject.Find("MENI prvi").transform;
		SetText(meni.FindChild("Dugme New").FindChild("New Text").gameObject, "newDesign");
		SetText(meni.FindChild("Dugme Load").FindChild("New Text").gameObject, "album");
		SetText(meni.FindChild("Dugme Rate").FindChild("New Text").gameObject, "rate");
		SetSoundOn(meni.FindChild("Dugme Sound").FindChild("New Text").gameObject);
		// When the Load button's sprite is off, this passes true, which shows the "back" text
		// instead of "settings".
		SetSettings(meni.FindChild("Dugme inventori").FindChild("New Text").gameObject, !meni.FindChild("Dugme Load").GetComponent<SpriteRenderer>().enabled);
		// The status is chosen before the button text is set from it on the next line.
		logInStatus = FB.IsLoggedIn ? logOut : logIn;
		SetLogInOut(meni.FindChild("Dugme Back").GetChild(0).gameObject);
		GameObject.Find("Load Album").GetComponent<LoadKarticeManager>().SetLanguage();
	}

	public void SetLogInOut(GameObject textObject)
	{
		textObject.GetComponent<TextMesh>().text = logInStatus;
	}

	public void SetSoundOn(GameObject textObject)
	{
		SetText(textObject, SoundManager.soundOn ? "soundOn" : "soundOff");
	}

	public void SetSettings(GameObject textObject, bool isSettingsShown)
	{
		SetText(textObject, isSettingsShown ? "back" : "settings");
	}

	public void SetBuyItemShop(GameObject textObject)
	{
		SetText(textObject, "buy");
	}

	public void SetLoadSave(GameObject textObject)
	{
		SetText(textObject, "load");
	}

	public void SetDeleteSave(GameObject textObject)
	{
		SetText(textObject, "delete");
	}

	/// <summary>True asks to save the finished design; false warns that a new shape removes the decorations.</summary>
	public void SetPopUpText(bool isSave)
	{
		SetText(GameObject.Find("Popup reset").transform.FindChild("New Text").gameObject, isSave ? "saveQuestion" : "shapeQuestion");
	}

	public void SetLanguageFromMainInterfejs(string flagName)
	{
		// "Izabrana zastava7" leaves "7" after the prefix, so flag 7 is chosen.
		int zastava = int.Parse(flagName.Substring("Izabrana zastava".Length));
		PlayerPrefs.SetInt("Language", zastava);
		// The choice is saved before the reload, so the next Awake starts in the same language.
		PlayerPrefs.Save();
		Ucitaj(zastava);
		SetMeni();
	}

	public void setChangeLanguageSceneFarbanje()
	{
		SetText(GameObject.Find("Tekst lakovi"), "lakovi");
		SetText(GameObject.Find("Tekst cirkoni"), "cirkoni");
		SetText(GameObject.Find("Tekst nakit"), "nakit");
		SetText(GameObject.Find("Tekst stikeri"), "stikeri");
	}

	public void setChangeLanguageSceneFarbanjeInterface()
	{
		GameObject.Find("Polica za kupovinu pozadina").GetComponent<ShopKarticeManager>().SetLanguage();
	}
}
