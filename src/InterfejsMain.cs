/*
 * Controls the main menu scene. Awake reads the saved-designs XML into Parser. On a first run,
 * marked by the missing "isFirstStart" PlayerPrefs key, it reads the bundled resource, creates the
 * Save folders and writes the file out. On later runs it reads that file from the data path.
 * Update handles Escape and a press/release button scheme: the press raycasts and enlarges a
 * listed button, and the release shrinks it back. The action runs only when press and release hit
 * objects with the same name. New starts the painting scene, build index 1, through
 * LoadFarbanjeScena.
 */
using UnityEngine;
using System.Collections;

public class InterfejsMain : MonoBehaviour {


    /// <summary>
    /// Static so that other scripts can read it. This class only clears it, when a load item's _12
    /// button is used in load mode.
    /// </summary>
    public static LoadItem pressedLoadItem = null;

    private GameObject clickedItem;
    private GameObject releasedItem;	
	private GameObject loadingPaket;	
	private GameObject backToMain;
	
	/// <summary>
	/// Stops LoadFarbanjeScena from starting twice. Nothing here clears it, so one instance starts
	/// the scene load at most once.
	/// </summary>
	private bool isNewPressed = false;

	private GameObject server;
	
	void Awake()
	{

		string text ;
		
		// The key is set further down in Awake only after a first-run save, so its presence means
		// the save file has already been written.
		if(PlayerPrefs.HasKey("isFirstStart"))
		{
			using (System.IO.StreamReader reader = new System.IO.StreamReader(System.IO.Path.Combine(Parser.GetDataPath(),"Save/XML/SavedItems.xml")))
			{
	    	    text = reader.ReadToEnd();
	    	    
			} 
		}
		else
		{
			TextAsset txt = (TextAsset)Resources.Load("XML/StartSave");
		    text = txt.ToString();
			
			// Directory.CreateDirectory does nothing if the folder already exists, so this order
			// is safe for repeated calls.
			System.IO.Directory.CreateDirectory(System.IO.Path.Combine(Parser.GetDataPath(),"Save"));
			System.IO.Directory.CreateDirectory(System.IO.Path.Combine(Parser.GetDataPath(),"Save/XML"));
			System.IO.Directory.CreateDirectory(System.IO.Path.Combine(Parser.GetDataPath(),"Save/Textures"));	
		}
		
		
			Debug.Log("result: " + text);
		Parser.ReadXMLsavedDesign(text);

		// On a first run the text was parsed from the resource above, and only now is it written
		// to disk. SaveIndex starts at 2.
		if(!PlayerPrefs.HasKey("isFirstStart")){
            PlayerPrefs.SetInt("isFirstStart", 1);
            PlayerPrefs.SetInt("SaveIndex", 2);
			Parser.SaveXMLsavedDesign();
		}                
        
        // If no object named "Server" exists, the ParseInitializeBehaviour object is used instead.
        // The login buttons call FacebookManager on whichever was found.
        server = GameObject.Find("Server");
        if (server == null)
        {
            server = GameObject.Find("ParseInitializeBehaviour");
        }
        
        
	}
	void Start () {
        MyPlayer.SetPlayer();
		backToMain = GameObject.Find("BackToMain").gameObject;
		AnimationExtensions.SetOnStart(backToMain.animation, "Back to menu");
		
		loadingPaket = GameObject.Find("Loading paket").gameObject;
		// Parser.isFirstStart is set to false here, so the intro plays only on the first entry to
		// this scene. Later entries hide the intro sprite and place the loading package at a fixed
		// x with flag 2.
		if(Parser.isFirstStart){
		Debug.Log("Statujem PRVI put.");
		Parser.isFirstStart = false;
		AnimationExtensions.PlayFromStart(GameObject.Find("intro paket").transform.FindChild("LOADING").animation, "Intro privanex");
		}
		else
		{
        Debug.Log("Startujem DRUGI put.");
		GameObject.Find("intro paket").transform.FindChild("LOADING").FindChild("Loading_1").GetComponent<SpriteRenderer>().enabled = false;
		
		loadingPaket.transform.position = new Vector3 (-105.5647f, loadingPaket.transform.position.y, loadingPaket.transform.position.z);
		loadingPaket.transform.FindChild("LOADING").GetComponent<Animator>().SetInteger("flag", 2);
		AnimationExtensions.SetOnStart(loadingPaket.transform.FindChild("Loading odvojen").animation, "Loading vrti dolazi");
		}

		AnimationExtensions.SetOnStart(GameObject.Find("MENI prvi").animation, "Settings izlazi");
		AnimationExtensions.SetOnEnd(GameObject.Find("MENI prvi").animation, "Meni izlazi");

		// GameObject.Find does not return inactive objects, so after this these two buttons cannot
		// be found by name.
		GameObject.Find("Dugme RemoveAds").SetActive(false);
		GameObject.Find("Dugme Restore").SetActive(false);
	}
	
	// Update is called once per frame
	void Update () {
		// If the camera has moved past x 0.1, Escape goes back to the menu. Otherwise, when the
		// Dugme Load renderer is disabled, the settings clip plays backwards. Otherwise an "Exit"
		// ad is shown.
		if( (Input.GetKeyUp(KeyCode.Escape)))
			{
			
			if(GameObject.Find("Main Camera").transform.localPosition.x > 0.1f){
			BackToMain();
			}
			else if(!GameObject.Find("MENI prvi").transform.FindChild("Dugme Load").renderer.enabled){
			AnimationExtensions.PlayFromEnd(GameObject.Find("MENI prvi").animation, "Settings izlazi");	
			}
			else{
				Parser.ShowAd("Exit");
			}
				
			}
        if (Input.GetMouseButtonDown(0))
        {
            // While the Loading_0 sprite is enabled, presses are ignored by storing null. That
            // also makes the next release do nothing.
            clickedItem = GameObject.Find("Loading_0").GetComponent<SpriteRenderer>().enabled ? null : RaycastFunction(Input.mousePosition);

            if (clickedItem != null)
            {

                // The IndexOf test also matches every numbered flag such as "Izabrana zastava7". A
                // pressed button's scale is multiplied by 1.2, for example 1 becomes 1.2.
                if (clickedItem.name == "Dugme New" || clickedItem.name == "Dugme inventori" || clickedItem.name == "Dugme Load" || clickedItem.name == "Dugme Sound" || clickedItem.name == "Dugme Back"
                || clickedItem.name == "Dugme Rate" || clickedItem.name == "Dugme RemoveAds" || clickedItem.name == "Dugme Restore" || clickedItem.name == "BackToMain" || clickedItem.name == "Delete"
                || clickedItem.name == "Textura Dugmici_12" || clickedItem.name == "Textura Dugmici_11" || clickedItem.name == "Izabrana zastava" || clickedItem.name == "AlertClose" || clickedItem.name.IndexOf("Izabrana zastava") != -1 || clickedItem.name == "day1")
                {
                    clickedItem.transform.localScale = new Vector3(clickedItem.transform.localScale.x * 1.2f, clickedItem.transform.localScale.y * 1.2f, clickedItem.transform.localScale.z * 1.2f);

                }
            }
        }
        else if (Input.GetMouseButtonUp(0))
        {
            // The raycast on release runs even when the press was ignored. The null checks below
            // filter that case out.
            releasedItem = RaycastFunction(Input.mousePosition);
            if (clickedItem != null)
            {
                if (clickedItem.name == "Dugme New" || clickedItem.name == "Dugme inventori" || clickedItem.name == "Dugme Load" || clickedItem.name == "Dugme Sound" || clickedItem.name == "Dugme Back"
                    || clickedItem.name == "Dugme Rate" || clickedItem.name == "Dugme RemoveAds" || clickedItem.name == "Dugme Restore" || clickedItem.name == "BackToMain" || clickedItem.name == "Delete"
                    || clickedItem.name == "Textura Dugmici_12" || clickedItem.name == "Textura Dugmici_11" || clickedItem.name == "Izabrana zastava" || clickedItem.name == "AlertClose" || clickedItem.name.IndexOf("Izabrana zastava") != -1 || clickedItem.name == "day1")
                {
                    // Dividing by 1.2 restores the scale on the object that was pressed, even if
                    // the release lands on a different object.
                    clickedItem.transform.localScale = new Vector3(clickedItem.transform.localScale.x / 1.2f, clickedItem.transform.localScale.y / 1.2f, clickedItem.transform.localScale.z / 1.2f);

                }
            }

            if (releasedItem != null && clickedItem != null)
            {
                Debug.Log("Klikno sam na: " + releasedItem.name);

                // Objects are compared by name, not by reference. Dragging from one object to a
                // different object with the same name still counts as a click.
                if (clickedItem.name == releasedItem.name)
                {
                    // Every handled name keeps the click sound. Names with no branch set this to
                    // false.
                    bool soundClick = true;

                    if (releasedItem.name == "Dugme New")
                    {
                        if (!isNewPressed)
                        {
                            isNewPressed = true;
                            Parser.saveItemPressed = null;
                            StartCoroutine("LoadFarbanjeScena");
                        }
                    }
                    else if (releasedItem.name == "Dugme inventori")
                    {
                        // The Dugme Load sprite's enabled state chooses which menu clip plays
                        // backwards.
                        if (releasedItem.transform.parent.FindChild("Dugme Load").GetComponent<SpriteRenderer>().enabled)
                        {
							AnimationExtensions.PlayFromEnd(releasedItem.transform.parent.animation, "Meni izlazi");
                        }
                        else
                        {
                            AnimationExtensions.PlayFromEnd(releasedItem.transform.parent.animation, "Settings izlazi");
                        }
                    }
                    else if (releasedItem.name == "Dugme Load")
                    {
						GameObject.Find("Load Album").GetComponent<LoadKarticeManager>().OpenCategory();
						
                        // The back button clip is started with a wait argument of 1.2 after the
                        // album opens.
                        StartCoroutine(AnimationExtensions.PlayFromStartWithWait(backToMain.animation, "Back to menu", 1.2f));
                    }
                    else if (releasedItem.name == "Dugme Sound")
                    {
                        SoundManager.SoundSwitch();
                        GameObject.Find("LanguageManager").GetComponent<LanguageManager>().SetSoundOn(releasedItem.transform.FindChild("New Text").gameObject);
                    }
                    else if (releasedItem.name == "Dugme Back")
                    {
						// When logInStatus equals LanguageManager.logIn the user is logged in;
						// otherwise the user is logged out.
						if(LanguageManager.logInStatus == LanguageManager.logIn)
						{
							server.GetComponent<FacebookManager>().UserLogin();
						}
						else
						{
							server.GetComponent<FacebookManager>().UserLogOut();
						}					
                    }				
                    else if (releasedItem.name == "BackToMain")
                    {
						BackToMain();
                    }
					else if (releasedItem.name == "Delete")
                    {
					AnimationExtensions.PlayFromStart(releasedItem.transform.parent.animation, "slika load delete");
                    }
					else if (releasedItem.name == "LogInYES")
                    {
						server.GetComponent<FacebookManager>().HideLogInPopUp();
						server.GetComponent<FacebookManager>().UserLogin();                 
                    }
					else if (releasedItem.name == "LogInNO")
                    {
						server.GetComponent<FacebookManager>().HideLogInPopUp();
                    }
					else if(releasedItem.name == "Textura Dugmici_12")
					{
						// For the _12 and _11 buttons, the "Load?" mesh renderer next to them
						// decides between load and delete. The buttons act on the item two parents
						// up. _12 plays the matching clip backwards, and in load mode also clears
						// pressedLoadItem. _11 calls LoadItemData or DeleteItemData.
						if(releasedItem.transform.parent.FindChild("Load?").GetComponent<MeshRenderer>().enabled){
						AnimationExtensions.PlayFromEnd(releasedItem.transform.parent.parent.animation, "Selektovana slika load");
                        pressedLoadItem = null;
        


						}
						else
							{
			        	AnimationExtensions.PlayFromEnd(releasedItem.transform.parent.parent.animation, "slika load delete");
						}
					}
					else if(releasedItem.name == "Textura Dugmici_11")
					{
					if(releasedItem.transform.parent.FindChild("Load?").GetComponent<MeshRenderer>().enabled){
					
					releasedItem.transform.parent.parent.GetComponent<LoadItem>().LoadItemData();
             
						}
			        else{            
					releasedItem.transform.parent.parent.GetComponent<LoadItem>().DeleteItemData();	
					}

					}
					else if(releasedItem.name == "Izabrana zastava")
					{
                        // This exact-name branch must come before the IndexOf branch below, which
                        // would also match this name. It toggles the list: if the first flag is
                        // visible the list closes, otherwise it opens.
                        if (GameObject.Find("Izabrana zastava1").GetComponent<SpriteRenderer>().enabled)
						{
					StartCoroutine("LanguageInterface", false);
						}else					
						{
					StartCoroutine("LanguageInterface", true);
						}
					}
					else if(releasedItem.name.IndexOf("Izabrana zastava")!= -1 )
					{

					// A numbered flag only acts while the list is open. Its sprite is copied onto
					// the selected flag, the language is set from the flag's name, and the list
					// closes.
					if(GameObject.Find("Izabrana zastava1").GetComponent<SpriteRenderer>().enabled)
						{
						GameObject.Find("Izabrana zastava").GetComponent<SpriteRenderer>().sprite = releasedItem.GetComponent<SpriteRenderer>().sprite;
					    GameObject.Find("LanguageManager").GetComponent<LanguageManager>().SetLanguageFromMainInterfejs(releasedItem.name);
						
						StartCoroutine("LanguageInterface", false);
						}
					}
					else if (releasedItem.name == "Dugme Rate")
                    {
						// Opens a fixed URL in the platform's browser or store.
						Application.OpenURL("https://play.google.com/store/apps/details?id=com.Fashion.Nails.Girls.Game");
                    }

                    else if (releasedItem.name == "AlertClose")
                    {                    
						GameObject.Find("PopupAlert").GetComponent<AlertMessage>().HideAlert();                       
					}
                    else if (releasedItem.name == "day1")
                    {                    
						GameObject.Find("IN App Holder desni").GetComponent<DailyRewards>().GetDailyRewards();                       
					}
                    else
                    {
                        soundClick = false;
                    }


                    if (soundClick)
                    {
                        SoundManager.PlayClick();
                    }

                }
            }
        }
	}
	
	/// <summary>
	/// Plays each of the flags "Izabrana zastava1" to "Izabrana zastava20" forwards or backwards,
	/// with two frames between flags. Flag 5 therefore starts 8 frames after flag 1, and the whole
	/// run takes 40 frames.
	/// </summary>
	private IEnumerator LanguageInterface(bool isStart){

        Debug.Log("StartCoroutine(LanguageInterface);");
	int i = 1;
			while(i<=20)
		   {
			
			    if(isStart){
				
					AnimationExtensions.PlayFromStart(GameObject.Find("Izabrana zastava"+i).animation, "Zastava izlazi");
				}
				else
			{
				AnimationExtensions.PlayFromEnd(GameObject.Find("Izabrana zastava"+i).animation, "Zastava izlazi");
			}
				  	yield return null;
					  yield return null;
					 
					 i++;
      	 	}
	}
	
	/// <summary>
	/// All three clips play from their ends: the back button, the camera and this object.
	/// </summary>
	private void BackToMain()
    {
		
		AnimationExtensions.PlayFromEnd(backToMain.animation, "Back to menu");
		AnimationExtensions.PlayFromEnd(GameObject.Find("Main Camera").animation, "Meni ide ka load");
		AnimationExtensions.PlayFromEnd(this.gameObject.animation, "Meni ide ka load interfejs");
	}

	/// <summary>
	/// Sets flag 1 first and then waits one second. It starts the spinner, waits one more frame,
	/// and loads build index 1 asynchronously.
	/// </summary>
	IEnumerator LoadFarbanjeScena()
	{
		loadingPaket.transform.FindChild("LOADING").GetComponent<Animator>().SetInteger("flag", 1);
	
		yield return new WaitForSeconds(1f);
		AnimationExtensions.PlayFromStart(loadingPaket.transform.FindChild("Loading odvojen").animation, "Loading vrti dolazi");
		yield return null;
		Application.LoadLevelAsync (1);
	}
	

	private GameObject RaycastFunction(Vector3 vector)
	{
		// A mask value of 1 limits hits to layer 0. The ray comes from this object's camera and
		// reaches at most 500 units.
		int layerMask = 1;
		Ray ray = camera.ScreenPointToRay(vector);
		RaycastHit hit;
		if (Physics.Raycast(ray, out hit, 500, layerMask))
		{	
			// got the object
			return hit.collider.gameObject;
		}
		return null;	
	}
	
	
	/// <summary>
	/// Does the same as Escape pressed at the menu root.
	/// </summary>
	void ExitApp()
	{
		Parser.ShowAd("Exit");
	}
}
