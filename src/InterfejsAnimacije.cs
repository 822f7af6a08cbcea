/*
 * Runs a step-by-step editing interface whose position is held in the static state, from -1 before
 * the first step through 0 to 3. Next and Previous first hide all navigation buttons, then play
 * the current step's panels backwards and move state on. AnimacijaZavrsilaNaStart later brings in
 * the panels of the new step, and AnimacijaZavrsilaNaEnd shows the navigation buttons again. In
 * the painting step, ModeManager.mode decides which palette holder is animated. The loading
 * package's Animator integer "flag" is set to 2 on entry and to 1 before leaving or saving.
 */
using UnityEngine;
using System.Collections;

public class InterfejsAnimacije : MonoBehaviour {
	public GameObject bojaKoze;
	public GameObject oblikNoktaLevi;	
	public GameObject oblikNoktaDesni;	
	public GameObject interfaceRight;

	public GameObject cetkiceHolder;
	public GameObject paterniHolder;
	public GameObject lakHolder;
	public GameObject cetkicaVisiHolder;
	public GameObject cirkoniHolder;
	public GameObject jewelHolder;
	public GameObject stickeHolder;

	public GameObject mainCamera;
	public GameObject handComand;
	public GameObject copyComand;
	public GameObject changeComand;
	public GameObject photoMeni;
	public GameObject pozePozadine;

	public GameObject previous;
	public GameObject next;
	public GameObject previousMain;
	public GameObject nextMain;


	private GameObject loadingPaket;
	
	/// <summary>
	/// This is static, so it keeps its value when the scene is reloaded. Start resets it to false,
	/// and state to -1, so that a new visit always starts clean.
	/// </summary>
	public static bool isInEditMode = false;
	
	/// <summary>
	/// -1 means no step has been entered yet. Next raises this value and Previous lowers it, and
	/// both AnimacijaZavrsila methods branch on whatever value it holds when they are called.
	/// </summary>
	public static int state = -1;
	
	void Start () {
		state = -1;
		isInEditMode = false;
		// With normalizedTime 0 and speed 0, Play samples the clip's first frame and holds it
		// there, so the right panel starts in that pose without moving.
		interfaceRight.animation["Interfejs desni se sklanja"].normalizedTime = 0 ;
		interfaceRight.animation["Interfejs desni se sklanja"].speed = 0;
		interfaceRight.animation.Play("Interfejs desni se sklanja");

		GameObject.Find("LanguageManager").GetComponent<LanguageManager>().setChangeLanguageSceneFarbanje();

		// Passing false makes next active and nextMain inactive.
		SetNextMeniSave(false);
		loadingPaket = GameObject.Find("Loading paket").gameObject;
		// Moves the loading package along x by a fixed offset and keeps y and z unchanged.
		loadingPaket.transform.position = new Vector3 (loadingPaket.transform.position.x - 56.88f, loadingPaket.transform.position.y, loadingPaket.transform.position.z);
		loadingPaket.transform.FindChild("LOADING").GetComponent<Animator>().SetInteger("flag", 2);
		AnimationExtensions.SetOnStart(loadingPaket.transform.FindChild("Loading odvojen").animation, "Loading vrti dolazi");
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Hides all four navigation buttons, so none can be pressed again while a transition is
	/// playing. AnimacijaZavrsilaNaEnd later enables only the pair that fits the state.
	/// </summary>
	private void DeselectNextPrevios()
		{
		        next.SetActive(false);
				previous.SetActive(false);
				nextMain.SetActive(false);
				previousMain.SetActive(false);		
		}

	/// <summary>
	/// At -1 the first panel plays in and state becomes 0. At 0 to 2 the current step's panels play
	/// backwards and state goes up by one. For example, at 1 AnimOblikNokta(false) runs, state
	/// becomes 2, and a later AnimacijaZavrsilaNaStart call runs AnimFarbanje(true). At 3 state
	/// stays the same and the reset popup is shown instead.
	/// </summary>
	public void Next()
	{
		DeselectNextPrevios();
		switch(state)
		{
		case -1:
			AnimBojaKoza(true);
			state++;
			break;
		case 0:
			AnimBojaKoza(false);
			state++;			
			break;
		case 1:
			AnimOblikNokta(false);
			state++;
			break;
		case 2:
			AnimFarbanje(false);
			GameObject.Find("Main Camera").GetComponent<AnimationSaka>().Target = 7;
			state++;
			break;
		case 3:
			GameObject.Find("LanguageManager").GetComponent<LanguageManager>().SetPopUpText(true);
            GameObject.Find("Popup reset").transform.localPosition = new Vector3(-167.2771f, 2.136738f, 27.22375f);            
			AnimationExtensions.PlayFromStart(GameObject.Find("Popup reset").animation, "Popup reset");
			SoundManager.PlayPopout();

		// The first time through, the popup's ShapeChangeOK and ShapeChangeClose children are
		// renamed so it works as the finish/save popup. After that the FinishSaveOK child exists
		// and the renaming is skipped.
		if( GameObject.Find("Popup reset").transform.FindChild("FinishSaveOK") == null)

			{
			GameObject.Find("Popup reset").transform.FindChild("ShapeChangeOK").name = "FinishSaveOK";
			GameObject.Find("Popup reset").transform.FindChild("ShapeChangeClose").name = "FinishSaveClose";
			}

			break;
		default:
			break;
		}
	}
	
	
	/// <summary>
	/// StartCoroutine is called by name, so SakaBase must have a coroutine method named exactly
	/// "SaveDesign". The design object at index 0 is the one that gets saved.
	/// </summary>
	public void SaveDesign()
	{
        GameObject mainSaka = Parser.getSakaObject(0);
        mainSaka.GetComponent<SakaBase>().StartCoroutine("SaveDesign");
			
		loadingPaket.transform.FindChild("LOADING").GetComponent<Animator>().SetInteger("flag", 1);			
	}


	/// <summary>
	/// The loading animation flag is set at once, while LoadMainScena runs one second later through
	/// Invoke. The gap gives the loading animation time to start.
	/// </summary>
	public void GotoMainMenu()
	{
			
		Invoke("LoadMainScena", 1f);
		
		loadingPaket.transform.FindChild("LOADING").GetComponent<Animator>().SetInteger("flag", 1);	
		
		// da se resetuje sve.
	}
	
	
	/// <summary>
	/// At 0 this mirrors GotoMainMenu and state drops to -1. At 2, an active copy mode
	/// (copyActiveState other than -1) is closed and the buttons come back with no change of state.
	/// When Parser.isZoomOut is set, the painting step is left. Otherwise only the buttons are
	/// shown again.
	/// </summary>
	public void Previous()
	{
		DeselectNextPrevios();
		switch(state)
		{
		case 0:
			Invoke("LoadMainScena", 1f);

			loadingPaket.transform.FindChild("LOADING").GetComponent<Animator>().SetInteger("flag", 1);					
			
			state--;
			break;
		case 1:
			AnimOblikNokta(false);
			state--;
			break;
		case 2:
			if(Interfejs.copyActiveState != -1){
			GameObject.Find("Interfejs kamera").GetComponent<Interfejs>().HideHolderComandCopy();
				AnimacijaZavrsilaNaEnd();
				
				}
				else
			if(Parser.isZoomOut){
				AnimFarbanje(false);
				state--;
			}
			else
			{
				AnimacijaZavrsilaNaEnd();
			}

			break;
		case 3:
			GameObject.Find("Poze i pozadine").GetComponent<AnimPozePozadine>().SetPoza("Poza1");
			// The pose is set first, and the rest runs in a coroutine one frame later.
			StartCoroutine(WaitForPozeAnimator());		
			break;
		default:
			break;
		}
	}
	
	private IEnumerator WaitForPozeAnimator(){
	 // Waiting this single frame means the camera target change, the panel animation and the lower
	 // state all happen after SetPoza.
	 yield return null;
			GameObject.Find("Main Camera").GetComponent<AnimationSaka>().Target = 0;
			AnimSaveShare(false);
			state--;
			
	}
	
	// Nakon animacije
	public void AnimacijaZavrsilaNaStart()
	{	
			// Steps are skipped while copy mode is active. State has already been changed by Next
			// or Previous, so this plays in the panels of the step just entered.
			if(Interfejs.copyActiveState == -1)
			{
		switch(state)
		{
		case 0:
			AnimBojaKoza(true);		
			break;
		case 1:
			AnimOblikNokta(true);
			break;
		case 2:
			AnimFarbanje(true);	
			break;
		case 3:
			AnimSaveShare(true);
			
			break;
		default:
			break;
		}
			}
	}
	
	/// <summary>
	/// Clears Parser's data, restarts the loading spinner, then loads build index 0 asynchronously.
	/// </summary>
	private void LoadMainScena(){
		Parser.ClearAll();
		AnimationExtensions.PlayFromStart(loadingPaket.transform.FindChild("Loading odvojen").animation, "Loading vrti dolazi");
		Application.LoadLevelAsync (0);
	}
	
	/// <summary>
	/// Buttons shown by state: 0 shows next and previousMain, 1 and 2 show next and previous, and 3
	/// shows nextMain and previous. Any other value, -1 included, leaves all four hidden.
	/// </summary>
	public void AnimacijaZavrsilaNaEnd()
	{
        Debug.Log("state: " + state);
        
		switch(state)
		{
		case 0:	
        next.SetActive(true);
		previousMain.SetActive(true);
			break;
		case 1:
		case 2:
        next.SetActive(true);
		previous.SetActive(true);
			break;
		case 3:
        nextMain.SetActive(true);
		previous.SetActive(true);
			break;
		default:
			break;
		}
	}
	
	/// <summary>
	/// This method, AnimOblikNokta and AnimSaveShare share one pattern: true plays a clip from its
	/// start and false plays the same clip from its end.
	/// </summary>
	private void AnimBojaKoza(bool fromStart)
	{
		if(fromStart)
		{
            AnimationExtensions.PlayFromStart(bojaKoze.animation, "Kartica nokti izlazi");
		}
		else{
            AnimationExtensions.PlayFromEnd(bojaKoze.animation, "Kartica nokti izlazi");
		}
	}
	
	private void AnimOblikNokta(bool fromStart)
	{
		if(fromStart)
		{
            AnimationExtensions.PlayFromStart(oblikNoktaLevi.animation, "Kartica nokti izlazi");	
            AnimationExtensions.PlayFromStart(oblikNoktaDesni.animation, "Kartica nokti izlazi");
		}
		else
		{
            // Uses the same x and z as the placement in Next's step 3, but y is 20.136738 instead
            // of 2.136738.
            GameObject.Find("Popup reset").transform.localPosition = new Vector3(-167.2771f, 20.136738f, 27.22375f);
            AnimationExtensions.PlayFromEnd(oblikNoktaLevi.animation, "Kartica nokti izlazi");                
            AnimationExtensions.PlayFromEnd(oblikNoktaDesni.animation, "Kartica nokti izlazi");
		}
	}
	
	/// <summary>
	/// Going in resets ModeManager, shows the right panel, sets camera target 2 and turns edit mode
	/// on. Going out plays the current mode's palette away, turns edit mode off and hides any
	/// command buttons that are up.
	/// </summary>
	private void AnimFarbanje(bool fromStart)
	{
		if(fromStart)
		{
            GameObject.Find("KATEGORIJE").GetComponent<ModeManager>().Restart();
			AnimationExtensions.PlayFromStart(interfaceRight.animation, "Interfejs desni se sklanja");
            mainCamera.GetComponent<AnimationSaka>().Target = 2;
			isInEditMode = true;
		}
		else{
			GameObject.Find("Popup reset").transform.localPosition = new Vector3(-167.2771f, 20.136738f, 27.22375f);
		// A mode string not listed here plays no palette animation, but the edit-mode and command
		// cleanup below still runs.
		switch(ModeManager.mode)
		{
		case "CIRKONI":
		cirkoniHolder.GetComponent<AnimPaleteOdlaze>().PlayAnimPaleteOdlaze(false);
			break;
		case "JEWELS":
		jewelHolder.GetComponent<AnimPaleteOdlaze>().PlayAnimPaleteOdlaze(false);
		break;
		case "LAKOVI":
		case "PATERNS":
            cetkiceHolder.GetComponent<AnimCetkiceOdlaze>().PlayAnimCetkiceOdlaze(false);
			AnimationExtensions.PlayFromEnd(paterniHolder.animation, "Paterni izlaze");
			AnimationExtensions.PlayFromEnd(cetkicaVisiHolder.animation, "Cetkica koju koristish izlazi");
			AnimationExtensions.PlayFromEnd(lakHolder.animation, "izalzi lak");
			
			break;
		case "STICKERS":
		stickeHolder.GetComponent<AnimPaleteOdlaze>().PlayAnimPaleteOdlaze(false);
			break;
		}
		DisableEditMode();
		
			// A y scale above 0.5 is used to tell which command group is showing. The hand group
			// wins over the copy group, and the change command is checked on its own.
			if(handComand.transform.localScale.y > 0.5f){
				handComand.GetComponent<AnimHand>().PlayAnimDugmiciOdlaze(false);
				GameObject.Find("HandRight").GetComponent<AnimHand>().PlayAnimDugmiciOdlaze(false);
			}
			else if(copyComand.transform.localScale.y > 0.5f){
				copyComand.GetComponent<AnimCopy>().PlayAnimDugmiciOdlaze(false);	
			}
			
			if(changeComand.transform.localScale.y > 0.5f){
				AnimationExtensions.PlayFromEnd(changeComand.transform.parent.animation, "Cirkon interfejs izlazi");	
			}
		}
	}




    private void AnimSaveShare(bool fromStart)
    {
        if (fromStart)
        {
            AnimationExtensions.PlayFromStart(photoMeni.animation, "Izlazi photo dugme");
            AnimationExtensions.PlayFromStart(pozePozadine.animation, "Izlazi interfejs za background");

        }
        else
        {
            AnimationExtensions.PlayFromEnd(photoMeni.animation, "Izlazi photo dugme");
            AnimationExtensions.PlayFromEnd(pozePozadine.animation, "Izlazi interfejs za background");
        }
    }

    /// <summary>
    /// Behaves exactly like leaving the painting step's palette: the palette goes away, edit mode
    /// ends and the commands are hidden.
    /// </summary>
    public void AnimaPromenaModa()
	{
        AnimFarbanje(false);
	}
	
	public void ModPaletaZavrsilaAnimacijuPrevNext()
	{
        AnimationExtensions.PlayFromEnd(interfaceRight.animation, "Interfejs desni se sklanja");
	}
	
	/// <summary>
	/// True brings in the copy command and plays the light clip from its end. False brings in both
	/// hand commands and plays the light clip from its start.
	/// </summary>
	public void ModZoomOutComand(bool isZoomOut)
	{
		
		if(isZoomOut){
        AnimationExtensions.PlayFromStart(copyComand.animation, "Edit izlazi");
		AnimationExtensions.PlayFromEnd(GameObject.Find("Directional light").animation, "svetlo se rotira");
		}
		else{
        AnimationExtensions.PlayFromStart(handComand.animation, "Edit izlazi");
		AnimationExtensions.PlayFromStart(GameObject.Find("HandRight").animation, "Edit izlazi");
		AnimationExtensions.PlayFromStart(GameObject.Find("Directional light").animation, "svetlo se rotira");
		}
	}

	/// <summary>
	/// Tells the visible command group, hand first and then copy, to animate away with true. If
	/// neither has a y scale above 0.5, it brings the hand commands in directly through
	/// ModZoomOutComand(false).
	/// </summary>
	public void MoveCurrentZoomOutComand()
	{
		if(handComand.transform.localScale.y > 0.5f){
			handComand.GetComponent<AnimHand>().PlayAnimDugmiciOdlaze(true);
			GameObject.Find("HandRight").GetComponent<AnimHand>().PlayAnimDugmiciOdlaze(true);
		}
		else if(copyComand.transform.localScale.y > 0.5f){
			copyComand.GetComponent<AnimCopy>().PlayAnimDugmiciOdlaze(true);	
		}
		else{
			ModZoomOutComand(false);
		}
	}

	
	/// <summary>
	/// Plays in the palette for ModeManager.mode, except while copy mode is active. Unlisted modes
	/// do nothing.
	/// </summary>
	public void ModPaletaZavrsilaAnimacijuChangeMod()
	{
		
		if(Interfejs.copyActiveState == -1)
		{

		switch(ModeManager.mode){
		case "CIRKONI":			
        AnimationExtensions.PlayFromStart(cirkoniHolder.animation, "Cirkoni izlaze");
			break;
		case "JEWELS":	
        AnimationExtensions.PlayFromStart(jewelHolder.animation, "Cirkoni izlaze");
			break;
		case "LAKOVI":
		case "PATERNS":
			AnimationExtensions.PlayFromStart(cetkiceHolder.animation, "Izlaze cetkice");
			AnimationExtensions.PlayFromStart(paterniHolder.animation, "Paterni izlaze");
			AnimationExtensions.PlayFromStart(cetkicaVisiHolder.animation, "Cetkica koju koristish izlazi");
			AnimationExtensions.PlayFromStart(lakHolder.animation, "izalzi lak");
			
			break;
		case "STICKERS":	
        AnimationExtensions.PlayFromStart(stickeHolder.animation, "Cirkoni izlaze");
			break;
		}
			
		}

	}
	
	
	
	
	
	/// <summary>
	/// Uses the same mode switch as AnimFarbanje(false) but passes true. In JEWELS mode it also
	/// hides the jewel command holder first.
	/// </summary>
	public void MoveCurrentModPaleta()
	{
		switch(ModeManager.mode){
		case "CIRKONI":
		cirkoniHolder.GetComponent<AnimPaleteOdlaze>().PlayAnimPaleteOdlaze(true);		
			break;
		case "JEWELS":
			GameObject.Find("Interfejs kamera").GetComponent<Interfejs>().HideHolderJewelComand();
			jewelHolder.GetComponent<AnimPaleteOdlaze>().PlayAnimPaleteOdlaze(true);	
			break;
		case "LAKOVI":
		case "PATERNS":
            
            cetkiceHolder.GetComponent<AnimCetkiceOdlaze>().PlayAnimCetkiceOdlaze(true);
			AnimationExtensions.PlayFromEnd(paterniHolder.animation, "Paterni izlaze");
			AnimationExtensions.PlayFromEnd(cetkicaVisiHolder.animation, "Cetkica koju koristish izlazi");
			AnimationExtensions.PlayFromEnd(lakHolder.animation, "izalzi lak");
			
			break;
		case "STICKERS":
		stickeHolder.GetComponent<AnimPaleteOdlaze>().PlayAnimPaleteOdlaze(true);	
			break;
			
		}
		
	}
	
	/// <summary>
	/// Camera target 0 matches the value WaitForPozeAnimator sets when the save step is left.
	/// </summary>
	private void DisableEditMode(){
		mainCamera.GetComponent<AnimationSaka>().Target = 0;
		
		isInEditMode = false;
	}
	
	
	
	/// <summary>
	/// Exactly one of previous and previousMain ends up active, depending on show.
	/// </summary>
	private void SetPreviosMeniSave(bool show)
	{
		previous.SetActive(!show);
		previousMain.SetActive(show);
	}
	private void SetNextMeniSave(bool show)
	{
		next.SetActive(!show);
		nextMain.SetActive(show);
	}
	
}
