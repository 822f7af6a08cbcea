/*
 * Drives the nail-design screen's 2D interface. Each frame it turns screen taps into actions on
 * the painting, sticker, jewel, shop, share and login components it finds in the scene. A tap
 * counts only when press and release hit objects with the same name. Pressing a listed button
 * enlarges it by 1.2, and releasing shrinks it back. Dragging while a sticker zoom or rotate
 * handle is held feeds horizontal movement into the sticker editor. Shared state lives in public
 * static mode flags and copyActiveState, and Awake must cache the scene objects before Start and
 * Update use them.
 */
using UnityEngine;
using System.Collections;
using System;
using System.IO;


/// <summary>
/// Raycasts and screen-to-world conversions use this object's own camera component, so the script
/// must sit on the GameObject that holds the interface camera.
/// </summary>
public class Interfejs : MonoBehaviour {
	/// <summary>
	/// Holds the object under the pointer at press, and Update compares its name with releasedItem
	/// to decide whether a tap happened. It stays set between frames until the next press.
	/// </summary>
	private GameObject clickedItem;
	private GameObject releasedItem;
	/// <summary>
	/// Last pointer position. It is the drag origin and also the reference for the zoom and rotate
	/// movement threshold.
	/// </summary>
	private Vector3 prethodnaPozicija = new Vector3(0,0,0);
	
	private FarbanjeManager farbanjeManager;
	private Stikerovanje stikerovanje;
	private StikerManager stikerManager;
	private Jewelovanje jewelovanje;
	private InterfejsAnimacije interfejsAnimacije;
	
	private GameObject stikerComandHolder;
	private GameObject jewelEditComandHolder;
	/// <summary>
	/// These flags are static so other scripts can read which sticker or jewel handle is held. They
	/// are set on press and cleared by ResetModeFlags 0.1 s after release.
	/// </summary>
	public static bool isStikerRotationMode 		= false;
	public static bool isStikerZoomMode 			= false;
	public static bool isStikerRemovePresed			= false;
	public static bool isStikerCopyPresed			= false;
	public static bool isJewelRemovePresed 			= false;
	
	/// <summary>
	/// Copy mode state. -1 means the five finger buttons are hidden, 0 means they are shown with no
	/// source finger picked, and 1 to 5 is the picked source finger taken from the button name.
	/// </summary>
	public static int   copyActiveState = -1;	
	private GameObject holderJewelComand;
	private GameObject undoButton;
	
	public Sprite tackaPuna;
	public Sprite tackaSuplja;
	private GameObject tackica1;
	private GameObject tackica2;
	private GameObject tackica3;
	
	/// <summary>
	/// Non-null only while the share keyboard is open. Update polls it each frame, and the Escape
	/// handler treats it as the topmost layer.
	/// </summary>
	private TouchScreenKeyboard keyBoard;
	
	private GameObject postText;
	
	private GameObject server;
	
	/// <summary>
	/// Name of the last tapped NoktiShape_ button, kept so the shape can still be applied later
	/// from the confirmation popup.
	/// </summary>
	private string lastShapePressed = string.Empty;

	/// <summary>
	/// When another component sets this, the next Update re-runs OffsetInterfejsa and clears the
	/// flag, so layout is recomputed once per request.
	/// </summary>
	public bool promenaParametara = false;

	/// <summary>
	/// Text shown in and edited through the share keyboard. PostaviText wraps it into the
	/// TextEditor's TextMesh.
	/// </summary>
	private string keyboardText = "Share photo.";
	/// <summary>
	/// Chooses the share target once the keyboard is done. "0" goes to FacebookManager, "1" and "2"
	/// go to the Android activity, and any other value shares nothing.
	/// </summary>
	private string shareType = "0";

	public float offset = 0.44f;

	/// <summary>
	/// Caches components from the scene. GameObject.Find returns null for missing or inactive
	/// objects, so every object named here must be active when the scene loads.
	/// </summary>
	private void Awake(){
	
		farbanjeManager = GameObject.Find ("Farbanje").GetComponent<FarbanjeManager>();
		stikerovanje = GameObject.Find ("Farbanje").GetComponent<Stikerovanje>();
		stikerManager = GameObject.Find ("Farbanje").GetComponent<StikerManager>();
		jewelovanje = GameObject.Find ("Farbanje").GetComponent<Jewelovanje>();
		stikerComandHolder = GameObject.Find ("StikerComandHolder").gameObject;
		jewelEditComandHolder = GameObject.Find ("JewelEditComandHolder").gameObject;
		
		holderJewelComand = GameObject.Find ("HolderJewelComand").gameObject;
		
		postText = GameObject.Find ("TextEditor").gameObject;
		// Fills the post preview with the default text after two seconds.
		Invoke ("PostaviText", 2f);
		// Hides the login button when the Facebook SDK already reports a logged-in user.
		if(FB.IsLoggedIn) GameObject.Find ("Log in").SetActive(false);

        // Server components are looked up on "Server" first and on "ParseInitializeBehaviour" as a
        // fallback. Every later server.GetComponent call depends on one of the two existing.
        server = GameObject.Find("Server");
        //ako je android server == null
        if (server == null) server = GameObject.Find("ParseInitializeBehaviour"); 


        server.GetComponent<FacebookManager>().SetActiveLikeFacebook(GameObject.Find("Visit").gameObject, true);
	}
	
	/// <summary>
	/// Screen height divided by width, set in OffsetInterfejsa. Above 0.7 (for example 1536/2048 =
	/// 0.75), panels are shrunk and the rhinestone panel placement gets an extra x shift.
	/// </summary>
	private float aspectRatio = 0;
	
	/// <summary>
	/// Runs after the Awake calls of scene objects, so the references cached there are available.
	/// </summary>
	private void Start(){
		
		GameObject.Find ("LanguageManager").GetComponent<LanguageManager>().setChangeLanguageSceneFarbanjeInterface();
		
		HideHolderJewelComand();
		interfejsAnimacije = this.gameObject.GetComponent<InterfejsAnimacije>();
		undoButton = GameObject.Find("Undo").gameObject;
		// Undo stays off screen until ShowUndoButton is called.
		HideUndoButton();
		tackica1 = GameObject.Find ("tackica 1");
		tackica2 = GameObject.Find ("tackica 2");
		tackica3 = GameObject.Find ("tackica 3");
		
		// Layout must be computed before the first interface animation, which is scheduled one
		// second later on InterfejsAnimacije.
		OffsetInterfejsa();
		interfejsAnimacije.Invoke("Next", 1f); 
		
		undoButton.animation.SetOnStart("Edit izlazi");
		GameObject.Find ("Reset").animation.SetOnStart("Edit izlazi");
		GameObject.Find ("Hand").animation.SetOnStart("Edit izlazi");
		GameObject.Find ("HandRight").animation.SetOnStart("Edit izlazi");
		GameObject.Find ("Copy").animation.SetOnStart("Edit izlazi");
		GameObject.Find ("ResetAll").animation.SetOnStart("Edit izlazi");
		GameObject.Find ("cirkon interfejs").animation.SetOnStart("Cirkon interfejs izlazi");
		// The Copy paste collider is enabled while Copy shows copy mode, and disabled after a tap.
		GameObject.Find ("Copy paste").GetComponent<BoxCollider>().enabled = false;
		
		MyPlayer.SetPlayer();
	}
	
	/// <summary>
	/// Pins the side panels to the screen edges in world space and shrinks them on taller screens.
	/// Left pieces are offset from the world x of pixel 0, and right pieces from the world x of the
	/// right edge, so they follow the edges on any width. Only x changes; y and z keep their scene
	/// values. With aspectRatio 1080/1920 = 0.5625 nothing is scaled. With 0.75, the moving holders
	/// and card panels get 0.8 of their current scale and the rhinestone panel gets 0.7.
	/// </summary>
	private void OffsetInterfejsa(){
		var current = GameObject.Find ("Interfejs LEFT").gameObject;
		current.transform.position = new Vector3(camera.ScreenToWorldPoint(Vector3.zero).x + 0.68f, current.transform.position.y, current.transform.position.z);
		aspectRatio = (float)Screen.height/Screen.width;
		
		Debug.Log("------------------------------------------------------------------- " + aspectRatio );
		if(aspectRatio > 0.7f){
			var interfejsHolder = current.transform.FindChild("Cetkice Holder").gameObject;  //Interfejs Levi koj se krece
			interfejsHolder.transform.localScale = new Vector3(interfejsHolder.transform.localScale.x * 0.8f, interfejsHolder.transform.localScale.y * 0.8f, interfejsHolder.transform.localScale.z * 0.8f);
        }
		
		current = GameObject.Find ("Interfejs RIGHT").gameObject;
		current.transform.position = new Vector3(camera.ScreenToWorldPoint(new Vector3(Screen.width, 0, 0)).x + 0.44f, current.transform.position.y, current.transform.position.z);
		if(aspectRatio > 0.7f){
			var interfejsHolder = current.transform.FindChild("Interfejs Desni koj se krece").gameObject;
			interfejsHolder.transform.localScale = new Vector3(interfejsHolder.transform.localScale.x * 0.8f, interfejsHolder.transform.localScale.y * 0.8f, interfejsHolder.transform.localScale.z * 0.8f);
        }
		
		current = GameObject.Find ("Interfejs kartice levo").gameObject;
		current.transform.position = new Vector3(camera.ScreenToWorldPoint(Vector3.zero).x + (-2.94f), current.transform.position.y, current.transform.position.z);
		if(aspectRatio > 0.7f){ 
			current.transform.localScale = new Vector3(current.transform.localScale.x * 0.8f, current.transform.localScale.y * 0.8f, current.transform.localScale.z * 0.8f);
        }
		
		current = GameObject.Find ("Interfejs kartice desno").gameObject;
		current.transform.position = new Vector3(camera.ScreenToWorldPoint(new Vector3(Screen.width, 0, 0)).x + 2.67f, current.transform.position.y, current.transform.position.z);
		if(aspectRatio > 0.7f){ 
			current.transform.localScale = new Vector3(current.transform.localScale.x * 0.8f, current.transform.localScale.y * 0.8f, current.transform.localScale.z * 0.8f);
        }
		
		current = GameObject.Find ("cirkon interfejs").gameObject;
		if(aspectRatio > 0.7f){
			current.transform.localScale = new Vector3(current.transform.localScale.x * 0.7f, current.transform.localScale.y * 0.7f, current.transform.localScale.z * 0.7f);
        }
	}
	
	// Update is called once per frame
	private void Update () {
		if(promenaParametara){
			OffsetInterfejsa();
			promenaParametara = false;
		}
		
		// Back/Escape closes only the topmost open layer, checked in this order: keyboard, share
		// window, shop, zoomed camera, then a step back in the interface flow. Reordering these
		// branches changes which layer a single press closes.
		if (Input.GetKeyDown(KeyCode.Escape)) { 
			Debug.Log("Input.GetKeyUp(KeyCode.Escape)");
			
			if(keyBoard != null){ //Operacija poziva tastaturu Share-a
				Debug.Log("1. Input.GetKeyUp(KeyCode.Escape)");
				
				HideTastatura();
			}else if(GameObject.Find ("PHOTO MODE SHARE").renderer.enabled){ //Operacija poziva SHARE prozor
				Debug.Log("2. Input.GetKeyUp(KeyCode.Escape)");
				
				GameObject.Find ("PHOTO MODE SHARE").GetComponent<Animator>().SetInteger("Flag", 2);
			} else if(GameObject.Find ("MaskaScroll") != null){ // Operacija poziva shop gde treba da izadje shop
				GameObject.Find("Ceo SHOP").animation.PlayFromEnd("SHOP izlazi");
				
				// Also clears the selected shop item so its buy holder does not stay visible after
				// the shop leaves.
				if(ShopKarticeManager.pressedShopItem != null)
				{
					ShopKarticeManager.pressedShopItem.HideBuyHolder();
					ShopKarticeManager.pressedShopItem = null;
				}
			}else if(GameObject.Find ("Main Camera").GetComponent<AnimationSaka>().Target != 0){
				Debug.Log("3. Input.GetKeyUp(KeyCode.Escape)");

				GameObject.Find ("Main Camera").GetComponent<AnimationSaka>().Target = 0;
			}else if(GameObject.Find ("Previous") != null) {
				Debug.Log("4. Input.GetKeyUp(KeyCode.Escape)");
				
				interfejsAnimacije.Previous();
			}
		} else {
			// Keyboard text is copied only when it changes, and wrapping is deferred with Invoke
			// instead of running here.
			if(keyBoard != null) {
				if(keyboardText != keyBoard.text) {
					keyboardText = keyBoard.text;
					Invoke("PostaviText", 0.001f);
				}
				
				// On confirmation the keyboard is closed before sharing. HideTastatura sets
				// keyBoard to null, so this branch runs once per opening.
				if(keyBoard.done) {
					
					Debug.Log("keyBoard.done");
					
					HideTastatura();
					
					switch(shareType){
					case "0":
						ShareTo("ShareToFacebook"); break;
					case "1":
						ShareTo("ShareToTwitter"); break;
					case "2":
						ShareTo("ShareToInstagram"); break;
					}
					
				}
			}
		}
		
		
		
		// Press, release and drag are exclusive within a frame because of the else-if chain. A
		// drag frame is one where the button is held with neither a press nor a release.
		if(Input.GetMouseButtonDown(0)) {
			
			prethodnaPozicija = Input.mousePosition;
			clickedItem = RaycastFunction(Input.mousePosition);
			
			if(clickedItem != null) {
				
				// Handle flags are set at press time so a following drag can zoom or rotate. The
				// remove and copy flags only record the press.
				if(clickedItem.name == "StikerRotation")
					isStikerRotationMode = true;
				else if(clickedItem.name == "StikerZoom")
					isStikerZoomMode = true;
				else if(clickedItem.name == "StikerRemove")
					isStikerRemovePresed = true;
				else if(clickedItem.name == "StikerCopy")
					isStikerCopyPresed = true;
				else if(clickedItem.name == "JewelRemove")
					isJewelRemovePresed = true;
				
				// Only buttons in this list get press feedback. The list must match the release
				// list exactly, or a button would stay enlarged by 1.2 or end up smaller than it
				// started.
				if(clickedItem.name == "Dugme New" || clickedItem.name == "Next" || clickedItem.name == "Previous" 
					|| clickedItem.name == "Hand" || clickedItem.name == "HandRight"
					|| clickedItem.name == "Reset" || clickedItem.name == "Undo" || clickedItem.name == "Copy" || clickedItem.name == "ResetAll"
					|| clickedItem.name == "Change" || clickedItem.name == "Place"
					|| clickedItem.name == "POZE" || clickedItem.name == "POZADINE" || clickedItem.name == "Poza1" 
					|| clickedItem.name == "Poza2" || clickedItem.name == "Poza3" || clickedItem.name == "Poza4" 
					|| clickedItem.name == "pozadina1" || clickedItem.name == "pozadina2" || clickedItem.name == "pozadina3" 
					|| clickedItem.name == "pozadina4" || clickedItem.name == "Money" || clickedItem.name == "PHOTO" || clickedItem.name == "Watch video" || clickedItem.name == "Download"
					|| clickedItem.name == "Log in" | clickedItem.name == "Visit" 
					|| clickedItem.name == "share1" || clickedItem.name == "share2" || clickedItem.name == "share3"  
					|| clickedItem.name == "Ios Inapp1" || clickedItem.name == "Ios Inapp2" || clickedItem.name == "Ios Inapp3"
					|| clickedItem.name == "day1"){
					
					clickedItem.transform.localScale = new Vector3(clickedItem.transform.localScale.x * 1.2f, clickedItem.transform.localScale.y * 1.2f, clickedItem.transform.localScale.z * 1.2f);
				}
			}
		}else if(Input.GetMouseButtonUp(0)) {
			
			if(clickedItem != null){
				// Restores the scale of the pressed object, not the released one, so the button
				// shrinks back wherever the pointer is lifted.
				if(clickedItem.name == "Dugme New" || clickedItem.name == "Next" || clickedItem.name == "Previous" 
					|| clickedItem.name == "Hand" || clickedItem.name == "HandRight"
					|| clickedItem.name == "Reset" || clickedItem.name == "Undo" || clickedItem.name == "Copy" || clickedItem.name == "ResetAll"
					|| clickedItem.name == "Change" || clickedItem.name == "Place"
					|| clickedItem.name == "POZE" || clickedItem.name == "POZADINE" || clickedItem.name == "Poza1" 
					|| clickedItem.name == "Poza2" || clickedItem.name == "Poza3" || clickedItem.name == "Poza4" 
					|| clickedItem.name == "pozadina1" || clickedItem.name == "pozadina2" || clickedItem.name == "pozadina3" 
					|| clickedItem.name == "pozadina4" || clickedItem.name == "Money" || clickedItem.name == "PHOTO"
					|| clickedItem.name == "Watch video" || clickedItem.name == "Download"
					|| clickedItem.name == "Log in" | clickedItem.name == "Visit" 
					|| clickedItem.name == "share1" || clickedItem.name == "share2" || clickedItem.name == "share3" 
					|| clickedItem.name == "Ios Inapp1" || clickedItem.name == "Ios Inapp2" || clickedItem.name == "Ios Inapp3"
					|| clickedItem.name == "day1"){
					
					clickedItem.transform.localScale = new Vector3(clickedItem.transform.localScale.x / 1.2f, clickedItem.transform.localScale.y / 1.2f, clickedItem.transform.localScale.z / 1.2f);
				}
			}
			
			releasedItem = RaycastFunction(Input.mousePosition);
			
			if(releasedItem != null && clickedItem != null) {
				
				Debug.Log("releasedItem.name " + releasedItem.name);
				
				// Dragging off a button cancels its action here, but its scale was already
				// restored above.
				if(clickedItem.name == releasedItem.name) { 
					
					// The click sound plays for every recognised name, and the final else turns it
					// off for unknown objects.
					bool soundClick = true;
					
					// Navigation is ignored while any ModeManager animation plays, so a repeated
					// tap cannot start a second transition mid-animation.
					if (releasedItem.name == "Previous" &&
						!GameObject.Find ("KATEGORIJE").GetComponent<ModeManager>().
							isAnyAnimationPlay()) {
						interfejsAnimacije.Previous();
					}
					
					else if (releasedItem.name == "Next" &&
						!GameObject.Find ("KATEGORIJE").GetComponent<ModeManager>().
							isAnyAnimationPlay()) {
						interfejsAnimacije.Next();
					} 
					
					else if (releasedItem.name == "Cetkice_1") {
						farbanjeManager.GetSmallBrush();
					} else if (releasedItem.name == "Cetkice_2") {
						farbanjeManager.GetMediumBrush();
					} else if (releasedItem.name == "Cetkice_3") {
						farbanjeManager.GetPointBrushHalf();
					} else if (releasedItem.name == "Cetkice_4") {
						farbanjeManager.GetLargeBrush();
					} else if (releasedItem.name == "Cetkice_14") {
						farbanjeManager.GetSprejCetkicu();
					} 
					
					else if (releasedItem.name == "tackica 1") {
						farbanjeManager.GetPointBrushFull();
						
						ResetTackiceSprite();
						
						tackica1.GetComponent <SpriteRenderer>().sprite = tackaPuna;
					} else if (releasedItem.name == "tackica 2") {
						farbanjeManager.GetPointBrushHalf();
						
						ResetTackiceSprite();
						tackica2.GetComponent <SpriteRenderer>().sprite = tackaPuna;
					} else if (releasedItem.name == "tackica 3") {
						farbanjeManager.GetPointBrushQuater();
						
						ResetTackiceSprite();
						tackica3.GetComponent <SpriteRenderer>().sprite = tackaPuna;
					} 
					
					// Deo za novcaniiiiiiiiiiiiiiiiiiiiica
					else if (releasedItem.name == "Money") {
						// The in-app holder's object name comes from Parser, so this opens
						// whichever holder Parser reports. A tap on MaskaInAppInterface hides that
						// same holder.
						GameObject.Find (Parser.GetInAppHolderName()).GetComponent<InAppLogic>().ShowInAppHolder();
					} else if (releasedItem.name == "MaskaInAppInterface") {
						GameObject.Find (Parser.GetInAppHolderName()).GetComponent<InAppLogic>().HideInAppHolder();
					} 
					
					// Za log in sistem
					else if (releasedItem.name == "LogInYES") {
						// The login popup is hidden before the login call starts.
						server.GetComponent<FacebookManager>().HideLogInPopUp();
						server.GetComponent<FacebookManager>().UserLogin();
					} else if (releasedItem.name == "LogInNO") {
						server.GetComponent<FacebookManager>().HideLogInPopUp();
					}
					
					/* Camera */
					else if (releasedItem.name == "Hand" || releasedItem.name == "HandRight") {
						// Both hand buttons return the camera to target 0.
						GameObject.Find ("Main Camera").GetComponent<AnimationSaka>().Target = 0;
					}
					
					/* Reset */
					else if (releasedItem.name == "Reset") {

						// Reset clears painting, stickers and the current nail's jewel. ResetAll
						// also resets the paint texture, calls ClearAll instead of Clear, and
						// removes the jewels from ring instances 0 to 3.
						farbanjeManager.farbanje.Clear();
						stikerManager.Clear();
						
						StikerManager.currentNail.GetComponent<NokatBase>().ClearJewel();
					}
					
					/* ResetAll */
					else if (releasedItem.name == "ResetAll") {
						
						farbanjeManager.farbanje.Clear();
						farbanjeManager.farbanje.ResetTexture();
						stikerManager.ClearAll();
						GameObject.Find ("RingInstanca_0").GetComponent<Jewel>().RemoveJewel();
						GameObject.Find ("RingInstanca_1").GetComponent<Jewel>().RemoveJewel();
						GameObject.Find ("RingInstanca_2").GetComponent<Jewel>().RemoveJewel();
						GameObject.Find ("RingInstanca_3").GetComponent<Jewel>().RemoveJewel();
						
					}
					
					/* Undo */
					else if (releasedItem.name == "Undo") {
						farbanjeManager.farbanje.UndoAction();
					}

					else if (releasedItem.name == "Copy") {

						/* Showing. */
						if (copyActiveState == -1) {
							ShowHolderComandCopy();
						}
						
						/* Hidding. */
						else {
							HideHolderComandCopy();
						}
						
						GameObject.Find ("Copy paste").GetComponent<BoxCollider>().enabled = copyActiveState != -1;
						
					} else if (releasedItem.name == "Copy paste") {
						// The Copy paste object toggles the same way, but always disables its own
						// collider after the tap.
						if (copyActiveState == -1) {
							ShowHolderComandCopy();
						}
						
						else {
							HideHolderComandCopy();
						}
						
						releasedItem.GetComponent<BoxCollider>().enabled = false;
						
					} else if (releasedItem.name.IndexOf("Copy dugme_") != -1) {
						
						/* If no fingers. */
						if (copyActiveState == 0) {
							copyActiveState = int.Parse(releasedItem.name.Substring (11));
							
							for (int index = 1; index <= 5; index ++) {
								GameObject item = GameObject.Find ("Copy dugme_" + index);
								item.GetComponent<CopyDugme>().endPosition = releasedItem.transform.position;
								
								item.GetComponent<LineRenderer>().enabled = true;
								
								if (releasedItem.name != item.name) {
									item.GetComponent<CopyDugme>().PlayIdle((index - 1) * 0.2f);
								}
							}
							
						} else {
							// With a source stored, tapping another finger copies from the source
							// to it, while tapping the source again only cancels. In both cases
							// the state returns to 0, and every button's line end is reset to its
							// own position, hidden and stopped.
							if (releasedItem.name != "Copy dugme_" + copyActiveState.ToString()) {						
								GameObject mainSaka = Parser.getSakaObject(0);
								mainSaka.GetComponent<SakaBase>().CopyFromTo(copyActiveState, int.Parse(releasedItem.name.Substring (11)));						
								
							}
							
							copyActiveState = 0;
							
							for (int index = 1; index <= 5; index ++) {
								GameObject item = GameObject.Find ("Copy dugme_" + index);
								item.GetComponent<CopyDugme>().endPosition = item.transform.position;
								item.GetComponent<LineRenderer>().enabled = false;
								
								item.GetComponent<CopyDugme>().StopIdle();
							}
						}
					}
					
					else if (releasedItem.name == "OPI") {
						
						// Switches to LAKOVI and refreshes that mode's item list only when the
						// mode actually changes. It then opens the LAKOVI shop category by
						// coroutine name.
						if (ModeManager.mode != "LAKOVI") {
							ModeManager.mode = "LAKOVI";
							GameObject.Find ("KATEGORIJE").GetComponent<ModeManager>().SetListCurrentModeItems(ModeManager.mode);
						}
						
						GameObject.Find ("Polica za kupovinu pozadina").GetComponent<ShopKarticeManager>().StartCoroutine("OpenCategory", "LAKOVI");						
						GameObject.Find ("Lak holder").animation.SetOnStart("izalzi lak");
						
					}
					
					else if (releasedItem.name == "MaskaScroll") {
						
						GameObject.Find ("Ceo SHOP").animation.PlayFromEnd("SHOP izlazi");
						
						if (ShopKarticeManager.pressedShopItem != null) {
							ShopKarticeManager.pressedShopItem.HideBuyHolder();
							ShopKarticeManager.pressedShopItem = null;
						}
					}
					
					/* Ring and other clicks. */
					else if (releasedItem.name == "Rhinestone_0" || releasedItem.name == "StikerInterface_0" || releasedItem.name == "RingInterface_0") {
						if (releasedItem.name == "Rhinestone_0") {
							AnimationResetCirkoni();
							releasedItem.animation.PlayFromStart("Gem se pojavljuje");
						} 
						
						GameObject item = GameObject.Find ("cirkon interfejs").gameObject;		
						item.transform.localPosition = Parser.getInterfaceChangePlaceVector(0);
						if(aspectRatio > 0.7f){
							item.transform.localPosition = new Vector3(item.transform.localPosition.x + 0.2653f, item.transform.localPosition.y, item.transform.localPosition.z);
						}
						item.animation.PlayFromStart("Cirkon interfejs izlazi");
					} else if (releasedItem.name == "Rhinestone_1" || releasedItem.name == "StikerInterface_1" || releasedItem.name == "RingInterface_1") {
						if (releasedItem.name == "Rhinestone_1") {
							AnimationResetCirkoni();
							releasedItem.animation.PlayFromStart("Gem se pojavljuje");
						}
						
						GameObject item = GameObject.Find ("cirkon interfejs").gameObject;		
						item.transform.localPosition = Parser.getInterfaceChangePlaceVector(1);
						if(aspectRatio > 0.7f){
							item.transform.localPosition = new Vector3(item.transform.localPosition.x + 0.4653f, item.transform.localPosition.y, item.transform.localPosition.z);
						}
						item.animation.PlayFromStart("Cirkon interfejs izlazi");
						
					} else if (releasedItem.name == "Rhinestone_2" || releasedItem.name == "StikerInterface_2" || releasedItem.name == "RingInterface_2") {
						if (releasedItem.name == "Rhinestone_2") {
							AnimationResetCirkoni();
							releasedItem.animation.PlayFromStart("Gem se pojavljuje");
						}
						
						GameObject item = GameObject.Find ("cirkon interfejs").gameObject;		
						item.transform.localPosition = Parser.getInterfaceChangePlaceVector(2);
						if(aspectRatio > 0.7f){
							item.transform.localPosition = new Vector3(item.transform.localPosition.x + 0.2653f, item.transform.localPosition.y, item.transform.localPosition.z);
						}
						item.animation.PlayFromStart("Cirkon interfejs izlazi");
					} else if (releasedItem.name == "Change") {
						// Change closes the rhinestone panel by playing its clip from the end and
						// reopens the shop on the current mode's category. In PATERNS it also
						// plays the lak holder clip.
						GameObject.Find ("cirkon interfejs").animation.PlayFromEnd("Cirkon interfejs izlazi");
						
						GameObject.Find ("Polica za kupovinu pozadina").GetComponent<ShopKarticeManager>().StartCoroutine("OpenCategory", ModeManager.mode);
						
						if (ModeManager.mode == "PATERNS") {
							GameObject.Find ("Lak holder").animation.SetOnStart("izalzi lak");
						}
					} else if (releasedItem.name == "Place") {
						// Place applies the item Parser.lastCirkonPresed points at, chosen by
						// ModeManager.mode. The camera returns to the last finger only when zoomed
						// out and not in JEWELS mode, because JEWELS shows the finger picker
						// instead.
						GameObject.Find ("cirkon interfejs").animation.PlayFromEnd("Cirkon interfejs izlazi");
						if (Parser.isZoomOut && ModeManager.mode != "JEWELS") {
							GameObject.Find ("Main Camera").GetComponent<AnimationSaka>().Target = Parser.lastPrstPresed;
						}
						
						if (ModeManager.mode == "CIRKONI") {
							stikerManager.AddCirkon(GameObject.Find ("Rhinestone_" + Parser.lastCirkonPresed.ToString()).GetComponent<Cirkon>().dataItem);
						} else if (ModeManager.mode == "STICKERS")	{
							stikerManager.AddSticker(GameObject.Find ("StikerInterface_" + Parser.lastCirkonPresed.ToString()).GetComponent<Stiker>().dataItem);
						}  else if (ModeManager.mode == "JEWELS") {
							ShowHolderJewelComand();
						} else if (Parser.lastCirkonPresed == 3) {
							farbanjeManager.SetPatern("Polica za kupovinu nova_5");
						} else {
							farbanjeManager.SetPatern("drugaPolica za kupovinu nova_5");
						}
						
						Debug.Log("ModeManager.mode = " + ModeManager.mode);
					}
					
					else if (releasedItem.name == "StikerRemove") {
						stikerovanje.RemoveStiker();
						// After removal the command holder is parked at screen point (-500, -500),
						// outside the visible screen.
						SetStikerComandHolder(new Vector3(-500, -500, 0));
					}
					
					else if (releasedItem.name == "StikerCopy") {
						stikerovanje.CopyStiker();
					}
					
					else if (releasedItem.name == "JewelRemove") {
						jewelovanje.RemoveJewel();
						SetJewelEditComandHolder(new Vector3(-500, -500, 0));
					}
					
					else if (releasedItem.name.IndexOf("NoktiShape_") != -1) {
						
						// A shape tap emits one particle at the button, with z reduced by 20. If
						// cirkons or stickers exist, the change waits for confirmation in the
						// reset popup; otherwise it is applied at once.
						GameObject.Find ("Bljesak Gem kupovina").transform.position = 
							new Vector3(releasedItem.transform.position.x, releasedItem.transform.position.y, releasedItem.transform.position.z - 20);
						
						GameObject.Find ("Bljesak Gem kupovina").particleSystem.Emit(1);
						
						GameObject.Find("LanguageManager").GetComponent<LanguageManager>().SetPopUpText(false);
						
						lastShapePressed = releasedItem.name;
						
						if (GameObject.Find ("Farbanje").GetComponent<StikerManager>().HaveCirkonStiker()) {
							GameObject.Find ("Popup reset").transform.localPosition = new Vector3(-167.2771f, 2.136738f, 27.22375f);
							GameObject.Find ("Popup reset").animation.PlayFromStart("Popup reset");
							SoundManager.PlayPopout();
							
							// The first time, the popup's buttons are renamed to the ShapeChange
							// names, so taps on them reach the ShapeChangeOK and ShapeChangeClose
							// branches below instead of the finish-save branches.
							if (GameObject.Find ("Popup reset").transform.FindChild("ShapeChangeOK") == null) {
								GameObject.Find ("Popup reset").transform.FindChild("FinishSaveOK").name = "ShapeChangeOK";
								GameObject.Find ("Popup reset").transform.FindChild("FinishSaveClose").name = "ShapeChangeClose";
								
							}
						} else {
							GameObject mainSaka = Parser.getSakaObject(0);
							// "NoktiShape_" is 11 characters, so "NoktiShape_4" passes "4".
							// Stickers are cleared only when SetShape returns true.
							if (mainSaka.GetComponent<SakaBase>().SetShape(lastShapePressed.Substring(11))) {
								stikerManager.ClearAll();
							}
						}
						
						
					}
					
					else if (releasedItem.name == "ShapeChangeClose") {
						// Closing moves the popup 18 units up on y, from 2.136738 to 20.136738.
						GameObject.Find ("Popup reset").transform.localPosition = new Vector3(-167.2771f, 20.136738f, 27.22375f);
					}
					
					else if (releasedItem.name == "ShapeChangeOK") {
						GameObject.Find ("Popup reset").transform.localPosition = new Vector3(-167.2771f, 20.136738f, 27.22375f);
						
						GameObject mainSaka = Parser.getSakaObject(0);
						if (mainSaka.GetComponent<SakaBase>().SetShape(lastShapePressed.Substring(11))) {
							stikerManager.ClearAll();
						}
					}
					
					else if (releasedItem.name == "FinishSaveClose") {
						Parser.ShowAd("Save");
						server.GetComponent<ParseManager>().UpdateData();
						

                        GameObject.Find("Interfejs kamera").GetComponent<InterfejsAnimacije>().GotoMainMenu();						
					}
					
					else if (releasedItem.name == "FinishSaveOK") {
						server.GetComponent<ParseManager>().UpdateData();
						
						GameObject.Find ("Interfejs kamera").GetComponent<InterfejsAnimacije>().SaveDesign();
					}
					
					/* Color of skin. */
					else if (releasedItem.name.IndexOf ("BojaKoze_") != -1) {
						
						// The skin colour index follows "BojaKoze_", which is 9 characters:
						// "BojaKoze_2" gives 2. int.Parse throws on a non-numeric suffix.
						GameObject.Find ("Bljesak Gem kupovina").transform.position = 
							new Vector3(releasedItem.transform.position.x, releasedItem.transform.position.y, releasedItem.transform.position.z - 10);
						GameObject.Find ("Bljesak Gem kupovina").particleSystem.Emit(1);
						
						GameObject mainSaka = Parser.getSakaObject(0);
						
						mainSaka.GetComponent<SakaBase>().SetBojaKoze(int.Parse(releasedItem.name.Substring(9)));
					}
					
					/* Shelf back in farbanje. */
					else if (releasedItem.name == "Polica za kupovinu nova_5") {
						// The two pattern shelves differ only in the place vector index, 3 or 4,
						// used to position the rhinestone panel.
						if (ModeManager.mode != "PATERNS") {
							ModeManager.mode = "PATERNS";
							GameObject.Find ("KATEGORIJE").GetComponent<ModeManager>().SetListCurrentModeItems(ModeManager.mode);
						}
						GameObject.Find ("cirkon interfejs").transform.localPosition = Parser.getInterfaceChangePlaceVector(3);
						GameObject.Find ("cirkon interfejs").animation.PlayFromStart("Cirkon interfejs izlazi");
					} else if (releasedItem.name == "drugaPolica za kupovinu nova_5") {
						if (ModeManager.mode != "PATERNS") {
							ModeManager.mode = "PATERNS";
							GameObject.Find ("KATEGORIJE").GetComponent<ModeManager>().SetListCurrentModeItems(ModeManager.mode);
						}
						
						GameObject.Find ("cirkon interfejs").transform.localPosition = Parser.getInterfaceChangePlaceVector(4);
						GameObject.Find ("cirkon interfejs").animation.PlayFromStart("Cirkon interfejs izlazi");
					}
					
					/* Finger peek up. */
					else if (releasedItem.name.IndexOf ("Dugme da bira prst_") != -1){
						// The suffix after the 19-character "Dugme da bira prst_" selects
						// RingInstanca_N. That instance receives the data of the ring chosen by
						// lastCirkonPresed.
						HideHolderJewelComand();
						GameObject.Find("RingInstanca_" + releasedItem.name.Substring(19)).GetComponent<Jewel>().SetJewel(
							GameObject.Find ("RingInterface_" + Parser.lastCirkonPresed.ToString()).GetComponent<Jewel>().dataItem);
					}
					
					else if (releasedItem.name == "PHOTO") {
						GameObject.Find ("Blic").GetComponent<Blic>().opaliBlic();
					}
					
					else if (releasedItem.name == "Watch video") {
						
						PlayVideoV4VC();
						
					}
					
					else if (releasedItem.name == "Download") {
						string urlLink = Parser.GetUrlDownloadInstall();
						
						// Parser signals "no link" with the string "null", not a null reference.
						// PlayerPrefs records the opened URL plus a general DownLoadInstall flag
						// and saves immediately.
						if(urlLink != "null")
						{
							Application.OpenURL(urlLink);
							
							Debug.Log("Otvara url " + urlLink);
							
							PlayerPrefs.SetInt (urlLink, 1);
							PlayerPrefs.SetInt("DownLoadInstall", 1);
							PlayerPrefs.Save();
						}
					}
					
					else if (releasedItem.name == "Log in") {
						server.GetComponent<FacebookManager>().UserLogin();
					}
					
					else if (releasedItem.name == "Visit") {
						server.GetComponent<FacebookManager>().OpenPage();
					}
					
					else if (releasedItem.name == "share1"){
						
						// Each share button preloads the keyboard text and sets shareType. share1
						// and share2 start from LanguageManager.shareText, and share3 starts
						// empty. Wrapping is deferred by Invoke.
						keyboardText = LanguageManager.shareText + " @sampleshare";
						
						ShowTastature();
						shareType = "2";
						
						
						Invoke("PostaviText", 0.001f);
						
					}
					
					else if (releasedItem.name == "share2"){
						
						keyboardText = LanguageManager.shareText;
						
						ShowTastature();
						
						shareType = "1";
						
						Invoke("PostaviText", 0.001f);
						
					}
					
					else if (releasedItem.name == "share3"){						
						
						keyboardText = "";
						
						ShowTastature();
						
						shareType = "0";
						
						Invoke("PostaviText", 0.001f);
					}
					
					/* Additial clicks. */
					else if (releasedItem.name == "TextEditor"){
						// Tapping the text preview closes the keyboard without sharing.
						SoundManager.PlayClick();
						HideTastatura();
					}
					else if (releasedItem.name == "PHOTO MODE SHARE") {
						// Tapping the share window sets its Animator Flag to 2 and requests the
						// "Share" ad.
						GameObject.Find ("PHOTO MODE SHARE").GetComponent<Animator>().SetInteger("Flag", 2);
						Parser.ShowAd("Share");
						
						
					}
					
					else if (releasedItem.name == "POZE") {
						GameObject.Find ("Poze i pozadine").GetComponent<AnimPozePozadine>().OnClickPoze();
					}
					
					else if (releasedItem.name == "POZADINE") {
						GameObject.Find ("Poze i pozadine").GetComponent<AnimPozePozadine>().OnClickPozadine();
					}
					
					else if (releasedItem.name == "Poza1" || releasedItem.name == "Poza2" || releasedItem.name == "Poza3" || releasedItem.name == "Poza4") {
						GameObject.Find ("Poze i pozadine").GetComponent<AnimPozePozadine>().SetPoza(releasedItem.name);
					}
					
					else if (releasedItem.name == "pozadina1" || releasedItem.name == "pozadina2" || releasedItem.name == "pozadina3" || releasedItem.name == "pozadina4") {
						GameObject.Find ("Poze i pozadine").GetComponent<AnimPozePozadine>().SetPozadina(releasedItem.name);
					}
					
					else if (releasedItem.name == "day1") {
						GameObject.Find("IN App Holder desni").GetComponent<DailyRewards>().GetDailyRewards();
					}
					
					else if (releasedItem.name == "AlertClose") {
						GameObject.Find("PopupAlert").GetComponent<AlertMessage>().HideAlert();
					}
					
					else {
						soundClick = false;
					}
					
					if(soundClick)
						SoundManager.PlayClick();
				}
			}
			
			// Mode flags are cleared 0.1 s after every release rather than at once, so they stay
			// readable for a short time after the release.
			Invoke("ResetModeFlags", 0.1f);
		} else if(Input.GetMouseButton(0) && Vector2.Distance(prethodnaPozicija, Input.mousePosition) > Screen.width/200) {
			if(isStikerZoomMode) {
				// Horizontal pixel delta divided by camera.aspect (width/height). A 100-pixel move
				// on a 16:9 camera gives about 56.25.
				float razlika = (Input.mousePosition.x - prethodnaPozicija.x)/camera.aspect;
				prethodnaPozicija = Input.mousePosition;
				
				stikerovanje.ZoomStiker(razlika);
			} else if(isStikerRotationMode) {
				float razlika = (Input.mousePosition.x - prethodnaPozicija.x)/camera.aspect;
				prethodnaPozicija = Input.mousePosition;
				
				stikerovanje.RotateStiker(razlika);
			}
		}
		
	}
	
	private void ResetModeFlags() {
		isStikerRotationMode 	= false;
		isStikerZoomMode		= false;
		isStikerRemovePresed	= false;
		isStikerCopyPresed		= false;
		isJewelRemovePresed		= false;
	}
	
	private void ResetTackiceSprite() {
		tackica1.GetComponent <SpriteRenderer>().sprite = tackaSuplja;
		tackica2.GetComponent <SpriteRenderer>().sprite = tackaSuplja;
		tackica3.GetComponent <SpriteRenderer>().sprite = tackaSuplja;
	}
	
	/// <summary>
	/// Casts a ray from this object's camera through the screen point, up to 500 units, on layer 0
	/// only (mask 1). It returns the hit collider's GameObject, or null when nothing is hit, and
	/// both callers in Update check for null.
	/// </summary>
	private GameObject RaycastFunction(Vector3 vector) {
		int layerMask = 1;
		Ray ray = camera.ScreenPointToRay(vector); 
		RaycastHit hit;
		if (Physics.Raycast(ray, out hit, 500, layerMask)) { 
			return hit.collider.gameObject;
		}
		else { return null; }
	}
	
	/// <summary>
	/// Converts the screen point with this camera and places the sticker command holder there, with
	/// z fixed at 20.
	/// </summary>
	public void SetStikerComandHolder(Vector3 screenPosition) {
		stikerComandHolder.transform.position = 
			new Vector3(camera.ScreenToWorldPoint(screenPosition).x, camera.ScreenToWorldPoint(screenPosition).y, 20);
	}
	
	public void SetJewelEditComandHolder(Vector3 screenPosition) {
		// Unlike the sticker version, this keeps the z that ScreenToWorldPoint returns.
		jewelEditComandHolder.transform.position = camera.ScreenToWorldPoint(screenPosition);
	}
	
	/// <summary>
	/// The undo button is shown and hidden by moving it between two local x positions rather than
	/// deactivating it, so GameObject.Find can still locate it.
	/// </summary>
	public void ShowUndoButton() {
		undoButton.transform.localPosition = new Vector3(1.65892f, -2.373047f, 0.532259f);
	}
	
	public void HideUndoButton() {
		undoButton.transform.localPosition = new Vector3(555.65894f, -2.373047f, 0.532259f);
	}
	
	public void HideHolderJewelComand() {
		holderJewelComand.transform.localPosition = new Vector3(-563.341f, 0.9492151f, 0);
	}
	
	/// <summary>
	/// Moves the finger-picker holder into view and replays the "Bira prst" clip on each direct
	/// child.
	/// </summary>
	public void ShowHolderJewelComand() {
		holderJewelComand.transform.localPosition = new Vector3(-163.341f, 0.9492151f, 0);
		
		foreach (Transform item in holderJewelComand.transform) {
			item.animation.PlayFromStart("Bira prst");
		}
	}
	
	/// <summary>
	/// Reverses the appear animation of the previously selected rhinestone. Only indices 0 to 2 are
	/// handled, so -1 and values of 3 or more are skipped.
	/// </summary>
	public void AnimationResetCirkoni() {
		if (Parser.lastCirkonPresed != -1 && Parser.lastCirkonPresed < 3) {
			GameObject.Find ("Rhinestone_" + Parser.lastCirkonPresed.ToString()).animation.PlayFromEnd("Gem se pojavljuje");
		}
	}
	
	/// <summary>
	/// Shows all five finger buttons, sets state 0 (no source yet), sets camera target 6, and moves
	/// the palette and right panel aside. HideHolderComandCopy undoes each step by playing the
	/// clips backwards, hiding the lines, setting state -1 and returning the camera to target 0.
	/// </summary>
	public void ShowHolderComandCopy() {
		
		for (int index = 1; index <= 5; index ++) {
			GameObject item = GameObject.Find ("Copy dugme_" + index);
			item.animation.PlayFromStart("CopyPaste in");
		}
		
		copyActiveState = 0;
		GameObject.Find ("Main Camera").GetComponent<AnimationSaka>().Target = 6;
		GameObject.Find ("Interfejs kamera").GetComponent<InterfejsAnimacije>().MoveCurrentModPaleta();
		GameObject.Find ("Interfejs kamera").GetComponent<InterfejsAnimacije>().interfaceRight.animation.PlayFromEnd("Interfejs desni se sklanja");
	}
	
	public void HideHolderComandCopy() {
		
		for (int index = 1; index <= 5; index ++) {
			GameObject item = GameObject.Find ("Copy dugme_" + index);
			item.animation.PlayFromEnd("CopyPaste in");
			item.GetComponent<LineRenderer>().enabled = false;
		}
		copyActiveState = -1;
		GameObject.Find ("Main Camera").GetComponent<AnimationSaka>().Target = 0;
		GameObject.Find ("Interfejs kamera").GetComponent<InterfejsAnimacije>().interfaceRight.animation.PlayFromStart("Interfejs desni se sklanja");
	}
	
	/// <summary>
	/// Disables this interface camera and shows the watermark, then waits for end of frame so that
	/// frame is rendered without the interface. After re-enabling both, it reads the screen into an
	/// RGB24 texture. The PNG is written as SaveForShare.png under Parser.GetDataPath().
	/// </summary>
	private IEnumerator SetScreenShootShare() {
		camera.enabled = false;
		
		GameObject.Find("WatherMark").GetComponent<SpriteRenderer>().enabled = true;
		yield return new WaitForEndOfFrame ();
		
		camera.enabled = true;
		GameObject.Find("WatherMark").GetComponent<SpriteRenderer>().enabled = false;
		
		
		Texture2D texture = new Texture2D (Screen.width, Screen.height, TextureFormat.RGB24, false);
		texture.ReadPixels(new Rect (0, 0, Screen.width, Screen.height),0,0);
		texture.Apply (false, false);
		
		yield return new WaitForEndOfFrame ();
		
		byte[] bytes =texture.EncodeToPNG ();
		
		File.WriteAllBytes(Parser.GetDataPath() + "/SaveForShare.png", bytes);
		
		Transform tempModoPhotoShare = GameObject.Find ("PHOTO MODE SHARE").transform;
		
		// Shows the capture as a centred square on the preview. With height/width 0.5625, the
		// texture scale x is 0.5625 and the offset x is (1 - 0.5625)/2 = 0.21875, trimming equal
		// parts from both sides.
		float tempAspect = (float)Screen.height/Screen.width;
		
		tempModoPhotoShare.FindChild("Photo_0").GetChild(0).renderer.material.mainTextureScale = new Vector2(tempAspect, 1);
		tempModoPhotoShare.FindChild("Photo_0").GetChild(0).renderer.material.mainTextureOffset = new Vector2((1 - tempAspect) / 2, 0);
		tempModoPhotoShare.FindChild("Photo_0").GetChild(0).renderer.material.mainTexture = texture;
		tempModoPhotoShare.FindChild("Photo_0").GetChild(0).renderer.material.color = new Color(0.7882353f, 0.7882353f, 0.7882353f, 0.5019608f);
		

		yield return new WaitForEndOfFrame ();
		// One frame later, the share window is moved into place and its Animator Flag is set to 1.
		tempModoPhotoShare.localPosition = new Vector3(-166.6672f, 2.686989f, 8.738018f);
		tempModoPhotoShare.GetComponent<Animator>().SetInteger("Flag", 1);
		
		camera.enabled = true;
	}
	
	
	#region ShareTo Platforms
	
	/// <summary>
	/// Facebook posts go through FacebookManager. Instagram falls through to the Twitter case, so
	/// both call a Java method of that name on the current Android activity, passing the screenshot
	/// path and the preview text. That path is built from Application.persistentDataPath, so the
	/// file is found only if Parser.GetDataPath() is the same folder. Unknown names do nothing.
	/// </summary>
	public void ShareTo(string function){
		
		switch (function) {
		case "ShareToFacebook":
			server.GetComponent<FacebookManager>().SharePost();
			break;
		case "ShareToInstagram":

		case "ShareToTwitter":

			Debug.Log ("ShareTo: " + function);
			
			using(AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
			using(AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity")) 
			{
				jo.Call(function,Application.persistentDataPath + "/SaveForShare.png",GameObject.Find("TextEditor").transform.FindChild("New Text").GetComponent<TextMesh>().text);
			}

			break;
		default:
			break;
		}
	}
	
	#endregion
	
	#region TextEditor
	
	/// <summary>
	/// Opens the device keyboard seeded with keyboardText, hides its own input field, and moves the
	/// post preview into view. From here Update polls the keyboard.
	/// </summary>
	private void ShowTastature() {
		TouchScreenKeyboard.hideInput = true;
		keyBoard = TouchScreenKeyboard.Open(keyboardText, TouchScreenKeyboardType.ASCIICapable, false, false, false, false, "Enter post");
		postText.transform.localPosition = new Vector3(-161.1551f, -3.693108f, 5.699476f);
	}
	
	/// <summary>
	/// Also works with no keyboard open, in which case it only moves the preview away.
	/// </summary>
	private void HideTastatura() {
		Debug.Log("HideTastatura");
		
		if(keyBoard != null) {
			
			keyBoard.active = false;
			
			keyBoard = null;
		}
		
		postText.transform.localPosition = new Vector3(-161.1551f, 33.38693f, 5.699476f);
	}
	
	#region TextEditor
	
	/// <summary>
	/// Greedy word wrap that measures with the TextMesh itself. Words are appended to the current
	/// line, and when the rendered half-width (bounds.extents.x) exceeds bound, a newline goes
	/// before that word, which then starts the next line. For "aa bb cc", where "aa bb cc " is too
	/// wide, the result is "aa bb \ncc ". Words are split on single spaces and each keeps a
	/// trailing space, so empty text yields " ". Measuring overwrites the mesh's text, so the
	/// caller assigns the result afterwards.
	/// </summary>
	private string WrapKeyboardText(string text, TextMesh texmesh, float bound) {
		
		string[] originalLines = text.Split (' ');
		string wrapped = "";
		string currentLine = "";
		
		for (int indx = 0; indx < originalLines.Length; indx ++) {
			currentLine = currentLine + originalLines[indx] + " "; 
			texmesh.text = currentLine;
			
			if (texmesh.renderer.bounds.extents.x > bound) {
				
				currentLine = originalLines[indx] + " ";
				
				texmesh.text = currentLine;
				if(texmesh.renderer.bounds.extents.x > bound) {

					if(originalLines[indx].Contains("https")) {
						originalLines[indx] = originalLines[indx].Replace ("https://", "");
						originalLines[indx] = originalLines[indx].Replace ("//:https", "");
						currentLine = originalLines[indx] + " ";
					}
				}
				
				wrapped += "\n" + originalLines[indx] + " ";
				
			} else {
				wrapped += originalLines[indx] + " ";
				
			}
		}
		
		return wrapped;
	}
	
	/// <summary>
	/// Wraps keyboardText to a half-width of 8.45 units using the preview's first child TextMesh,
	/// then shows the result there.
	/// </summary>
	private void PostaviText() {
		postText.transform.GetChild(0).GetComponent<TextMesh>().text = WrapKeyboardText(keyboardText, 
				postText.transform.GetChild(0).GetComponent<TextMesh>(), 8.45f);
	}
	
	#endregion
	
	#endregion
	
	#region Video V4VC
	
	public void PlayVideoV4VC() {
		// Queries IsActionLoaded for the "Reward" action on the CMS singleton.
		ZenvirixCMS.Instance.IsActionLoaded("Reward"); 
	}
	
	#endregion
}
