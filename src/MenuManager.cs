/*
 * Drives the design scene's menus and tool buttons. It keeps a back-navigation history of Menu
 * objects and routes presses to the painting, sticker, rhinestone and jewel components gathered
 * from ScriptsHolder. It also moves the main camera between numbered targets and queues short
 * alerts. Awake loads the saved designs from XML, seeding them from a bundled resource on first
 * run, and collects components before Start shows the first menu. Shared state sits in fields such
 * as currentMenu, menuHistory, zoomed and currentCategory, and in static fields on Parser,
 * GlobalVariables and ModeManager. Update maps the Escape key to ShowPreviousMenu and advances the
 * alert queue each frame.
 */
using ArabicSupport;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public partial class MenuManager : MonoBehaviour
{
	/// <summary>
	/// ParseXMLS runs first so saved designs exist before anything else reads them. The history and
	/// alert lists are created here, before Start's ShowMenu and any alert call can add to them.
	/// </summary>
	private void Awake()
	{
		// Starts true, which matches camera Target 0. Zoom flips it, so the first Zoom() call
		// leaves it false with camera Target 2.
		this.zoomed = true;
		this.ParseXMLS();
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		Application.targetFrameRate = 60;
		this.listOfMessagesForAlert = new List<int>();
		this.listOfCommentsForAlert = new List<string>();
		this.menuHistory = new List<Menu>();
		// Optional array; each listed object is hidden at startup.
		if (this.disabledObjects != null)
		{
			for (int i = 0; i < this.disabledObjects.Length; i++)
			{
				this.disabledObjects[i].SetActive(false);
			}
		}
		// Components are collected before any handler that goes through SC can run.
		this.GetScritps();
		this.DisableButtons();
		// These optional objects start hidden; Zoom, Copy and the jewel and sticker handlers show
		// them later.
		if (this.resetAll != null)
		{
			this.resetAll.SetActive(false);
		}
		if (this.copyBtn != null)
		{
			this.copyBtn.SetActive(false);
		}
		if (this.ringIndicators != null)
		{
			this.ringIndicators.SetActive(false);
		}
		if (this.jewelEditComandHolder != null)
		{
			this.jewelEditComandHolder.SetActive(false);
		}
		if (this.copyBtnsHolder != null)
		{
			this.copyBtnsHolder.transform.parent.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// The poses and backgrounds panels share posesAnim. Each press toggles poses, firing "Poses"
	/// to open it or "Open" to go back. backgorundClicked is cleared either way because neither
	/// trigger leaves the backgrounds panel open.
	/// </summary>
	public void ShowPosesBtns()
	{
		if (!this.posesClicked)
		{
			this.posesAnim.SetTrigger("Poses");
			this.backgorundClicked = false;
			this.posesClicked = true;
		}
		else
		{
			this.posesAnim.SetTrigger("Open");
			this.backgorundClicked = false;
			this.posesClicked = false;
		}
	}

	/// <summary>
	/// Called by Zoom(int) with the new zoomed value; both branches play the same clip on the
	/// object named "Directional light".
	/// </summary>
	public void ModZoomOutComand(bool isZoomOut)
	{
		if (isZoomOut)
		{
			GameObject.Find("Directional light").GetComponent<Animation>().Play("svetlo se rotira");
			return;
		}
		GameObject.Find("Directional light").GetComponent<Animation>().Play("svetlo se rotira");
	}

	public void CreatePhoto()
	{
		GameObject.Find("Blic").GetComponent<Blic>().opaliBlic();
	}

	/// <summary>
	/// Coroutine that captures the 3D view for sharing. It renders one frame with the UI camera off
	/// and the watermark on, reads that frame into textureForShare and shows it in shareImageMenu.
	/// It then writes the image as a PNG under Parser.GetDataPath() and passes the file to Android.
	/// </summary>
	public IEnumerator CreatePhotoForShare()
	{
		yield return new WaitForEndOfFrame();
		// For the next rendered frame the canvas camera is disabled and the watermark is shown, so
		// the frame holds the scene without UI.
		GameObject.Find("CanvasCamera").GetComponent<Camera>().enabled = false;
		GameObject.Find("WatherMark").GetComponent<SpriteRenderer>().enabled = true;
		yield return new WaitForEndOfFrame();
		// The flags are restored before ReadPixels. ReadPixels still reads the frame already drawn
		// after the wait, which was rendered with the UI off and the watermark on.
		GameObject.Find("CanvasCamera").GetComponent<Camera>().enabled = true;
		GameObject.Find("WatherMark").GetComponent<SpriteRenderer>().enabled = false;
		// The capture is screen sized with no alpha and no mipmaps. For example, a 1080x1920
		// screen gives a 1080x1920 RGB24 texture. The previous share's capture and sprite go first.
		if (this.textureForShare != null)
		{
			UnityEngine.Object.Destroy(this.imageForShare.sprite);
			UnityEngine.Object.Destroy(this.textureForShare);
		}
		this.textureForShare = new Texture2D(Screen.width, Screen.height, TextureFormat.RGB24, false);
		this.textureForShare.ReadPixels(new Rect(0f, 0f, Screen.width, Screen.height), 0, 0);
		this.textureForShare.Apply(false);
		this.imageForShare.sprite = Sprite.Create(this.textureForShare, new Rect(0f, 0f, this.textureForShare.width, this.textureForShare.height), Vector2.zero);
		this.imageForShare.preserveAspect = true;
		// The share menu is activated before IsOpen is set, so its animator runs on an active
		// object.
		this.shareImageMenu.gameObject.SetActive(true);
		this.shareImageMenu.IsOpen = true;
		yield return new WaitForEndOfFrame();
		// Encoding waits one more frame after the menu opens. The same file name is overwritten on
		// every share.
		byte[] bytes = this.textureForShare.EncodeToPNG();
		File.WriteAllBytes(Parser.GetDataPath() + "/SaveForShare.png", bytes);
		yield return new WaitForEndOfFrame();
		GameObject.Find("CanvasCamera").GetComponent<Camera>().enabled = true;
		// The PNG is written before this call, which needs the file on disk.
		this.SaveImageToPhone();
	}

	/// <summary>
	/// Calls "SaveToSD" on the current Unity activity through JNI, passing the PNG path and a
	/// message. Any exception, including one from running outside Android, is caught and only
	/// logged.
	/// </summary>
	public void SaveImageToPhone()
	{
		try
		{
			using (AndroidJavaClass androidJavaClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
			{
				using (AndroidJavaObject currentActivity = androidJavaClass.GetStatic<AndroidJavaObject>("currentActivity"))
				{
					currentActivity.Call("SaveToSD", Parser.GetDataPath() + "/SaveForShare.png", "Image saved");
				}
			}
		}
		catch
		{
			Debug.Log("Error Contacting Android!");
		}
	}

	/// <summary>
	/// Mirror of ShowPosesBtns: it toggles the backgrounds panel with "Background" or "Open" and
	/// always clears posesClicked.
	/// </summary>
	public void ShowBackgroundsBtns()
	{
		if (!this.backgorundClicked)
		{
			this.posesAnim.SetTrigger("Background");
			this.backgorundClicked = true;
			this.posesClicked = false;
		}
		else
		{
			this.posesAnim.SetTrigger("Open");
			this.backgorundClicked = false;
			this.posesClicked = false;
		}
	}

	/// <summary>
	/// Pressing the pose already shown only logs. An unknown name is still stored in lastPoza but
	/// fires no trigger, so a later press of that name also only logs.
	/// </summary>
	public void SetPose(GameObject pose)
	{
		if (this.lastPoza != pose.name)
		{
			this.lastPoza = pose.name;
			if (pose.name == "Pose_1")
			{
				GameObject.Find("3DHand").GetComponent<Animator>().SetTrigger("Poza1");
				return;
			}
			if (pose.name == "Pose_2")
			{
				GameObject.Find("3DHand").GetComponent<Animator>().SetTrigger("Poza2");
				return;
			}
			if (pose.name == "Pose_3")
			{
				GameObject.Find("3DHand").GetComponent<Animator>().SetTrigger("Poza3");
				return;
			}
			if (pose.name != "Pose_4")
			{
				return;
			}
			GameObject.Find("3DHand").GetComponent<Animator>().SetTrigger("Poza4");
			return;
		}
		else
		{
			Debug.Log("Ista Poza");
		}
	}

	/// <summary>
	/// Loads a background texture from Resources and sets a tint on the WorldSphere material, keyed
	/// by the button name.
	/// </summary>
	public void SetBackground(GameObject back)
	{
		Color color = new Color(0.38431373f, 0.38431373f, 0.38431373f, 1f);
		Texture2D tex = null;
		if (back.name != null)
		{
			if (back.name == "Background_1")
			{
				tex = (Texture2D)Resources.Load("Texture/back_Default");
			}
			else if (back.name == "Background_2")
			{
				tex = (Texture2D)Resources.Load("Texture/back_Svetalca");
				color = new Color(0.14901961f, 0.015686275f, 0.07450981f, 1f);
			}
			else if (back.name == "Background_3")
			{
				tex = (Texture2D)Resources.Load("Texture/back_Towel");
				color = new Color(0.28627452f, 0.09411765f, 0.13725491f, 1f);
			}
			else if (back.name == "Background_4")
			{
				tex = (Texture2D)Resources.Load("Texture/back_WhiteSatin");
				color = new Color(0.43529412f, 0.33333334f, 0.35686275f, 1f);
			}
		}
		// The texture changes only for the four known names.
		if (tex != null)
		{
			GameObject.Find("WorldSphere").GetComponent<Renderer>().material.SetTexture("_node_2", tex);
		}
		// The tint is set every time, so an unknown name keeps the current texture but resets the
		// tint to the default at the top of the method.
		GameObject.Find("WorldSphere").GetComponent<Renderer>().material.SetColor("_node_41", color);
	}

	/// <summary>
	/// Subscribed here and removed in OnDisable, so a disabled or destroyed manager stops receiving
	/// scene-load events.
	/// </summary>
	private void OnEnable()
	{
		SceneManager.sceneLoaded += this.OnLevelFinishedLoading;
	}

	private void OnDisable()
	{
		SceneManager.sceneLoaded -= this.OnLevelFinishedLoading;
	}

	/// <summary>
	/// Starts the coroutine by its string name on the SakaBase of Parser.getSakaObject(0), so that
	/// class must define a coroutine called SaveDesign.
	/// </summary>
	public void SaveDesign()
	{
		Parser.getSakaObject(0).GetComponent<SakaBase>().StartCoroutine("SaveDesign");
	}

	/// <summary>
	/// Picks the transition menu's animator layer after each scene load. A
	/// GlobalVariables.sceneToLoad other than -1 gives layer 1 full weight; -1 gives layer 0.
	/// </summary>
	private void OnLevelFinishedLoading(Scene s, LoadSceneMode m)
	{
		if (GlobalVariables.sceneToLoad != -1)
		{
			// Only for the scene named "Meni scena", the transition menu is shown and its sibling
			// "Loading" is hidden. The Find call requires that sibling to exist.
			if (s.name == "Meni scena")
			{
				this.ShowMenu(this.transitionMenu);
				this.transitionMenu.transform.parent.Find("Loading").gameObject.SetActive(false);
			}
			if (this.transitionMenu != null)
			{
				this.transitionMenu.GetComponent<Animator>().SetLayerWeight(0, 0f);
				this.transitionMenu.GetComponent<Animator>().SetLayerWeight(1, 1f);
				return;
			}
		}
		else if (this.transitionMenu != null)
		{
			this.transitionMenu.GetComponent<Animator>().SetLayerWeight(0, 1f);
			this.transitionMenu.GetComponent<Animator>().SetLayerWeight(1, 0f);
		}
	}

	/// <summary>
	/// Sets zoomed to true so that the toggle in Zoom(int) turns it false. The end state is zoom
	/// buttons shown and camera Target 2.
	/// </summary>
	public void ZoomIn()
	{
		this.zoomed = true;
		this.Zoom();
	}

	/// <summary>
	/// Sets zoomed to false so that the toggle turns it true. The end state is camera Target 0,
	/// with resetAll and copyBtn shown.
	/// </summary>
	public void ZoomOut()
	{
		this.zoomed = false;
		this.Zoom();
	}

	/// <summary>
	/// Flips zoomed and applies it. When true, the camera targets 0 and the zoom buttons hide. When
	/// false, the camera targets index and the zoom buttons show. For example, Zoom(3) from zoomed
	/// true gives Target 3.
	/// </summary>
	public void Zoom(int index)
	{
		this.zoomed = !this.zoomed;
		this.ModZoomOutComand(this.zoomed);
		foreach (GameObject zoomBtn in this.zoomBtns)
		{
			zoomBtn.SetActive(!this.zoomed);
		}
		if (this.zoomed)
		{
			GameObject.Find("Main Camera").GetComponent<AnimationSaka>().Target = 0;
		}
		else
		{
			GameObject.Find("Main Camera").GetComponent<AnimationSaka>().Target = index;
		}
		// resetAll and copyBtn are visible only while zoomed; resetBtn only while not.
		this.resetAll.SetActive(this.zoomed);
		this.copyBtn.SetActive(this.zoomed);
		this.resetBtn.SetActive(!this.zoomed);
	}

	/// <summary>
	/// Two-click copy between sibling buttons whose names carry an integer after the first
	/// underscore. copyActiveState is 0 while no source is chosen. For example, clicking "X_2" then
	/// "X_4" calls CopyFromTo(2, 4), and clicking "X_2" twice cancels.
	/// </summary>
	public void CopyFromFinger(GameObject clickedBtn)
	{
		if (this.copyActiveState == 0)
		{
			// The first click records the source number. Every other sibling enters its Paste
			// state, with a line drawn to the source button.
			this.copyActiveState = int.Parse(clickedBtn.name.Split('_')[1]);
			foreach (Transform child in clickedBtn.transform.parent)
			{
				if (clickedBtn.name != child.name)
				{
					child.GetComponent<Animator>().SetBool("Paste", true);
					child.Find("Paste").GetComponent<CopyDugme>().endPosition = clickedBtn.transform.position;
					child.Find("Paste").GetComponent<LineRenderer>().enabled = true;
				}
				else
				{
					child.GetComponent<Animator>().SetBool("Paste", false);
				}
			}
			return;
		}
		// The numbers are compared as strings; a match means the source was clicked again, so
		// nothing is copied.
		if (clickedBtn.name.Split('_')[1] != this.copyActiveState.ToString())
		{
			Parser.getSakaObject(0).GetComponent<SakaBase>().CopyFromTo(this.copyActiveState, int.Parse(clickedBtn.name.Split('_')[1]));
		}
		this.copyActiveState = 0;
		// Every sibling's line and Paste state are cleared, whether or not a copy happened.
		foreach (Transform child in clickedBtn.transform.parent)
		{
			child.Find("Paste").GetComponent<LineRenderer>().enabled = false;
			child.GetComponent<Animator>().SetBool("Paste", false);
		}
	}

	/// <summary>
	/// Default camera target index 2 is used whenever the view is not zoomed.
	/// </summary>
	public void Zoom()
	{
		this.Zoom(2);
	}

	public void LoadDesignScene()
	{
		this.ShowMenu(this.transitionMenu);
		// Shows the transition menu, then records scene index 1 in GlobalVariables.sceneToLoad.
		GlobalVariables.sceneToLoad = 1;
	}

	public void NewGame()
	{
		// Clears the selected save before moving to the design scene.
		Parser.saveItemPressed = null;
		this.LoadDesignScene();
	}

	public void LoadMainMenuScene()
	{
		// Parser state is cleared before the transition, which then records scene index 0.
		Parser.ClearAll();
		this.ShowMenu(this.transitionMenu);
		GlobalVariables.sceneToLoad = 0;
	}

	public void SetSkinColor(int id)
	{
		Parser.getSakaObject(0).GetComponent<SakaBase>().SetBojaKoze(id);
	}

	/// <summary>
	/// The shape is stored in typeOfNail first because a rhinestone sticker defers the change to a
	/// pop-up. ChangeTypeOfNail then reads the stored value.
	/// </summary>
	public void SetNailShape(string id)
	{
		this.typeOfNail = id;
		if (this.SC.stikerManager.HaveCirkonStiker())
		{
			this.SC.popUpManager.ShowMessageChangeNail();
			return;
		}
		this.ChangeTypeOfNail();
	}

	public void ChangeTypeOfNail()
	{
		GameObject mainSaka = Parser.getSakaObject(0);
		// Stickers are cleared only when SetShape reports true.
		if (mainSaka.GetComponent<SakaBase>().SetShape(this.typeOfNail))
		{
			this.SC.stikerManager.ClearAll();
		}
	}

	/// <summary>
	/// Selects a brush on the painting manager by button name, then updates the "Clicked"
	/// highlights. Brush_3 holds three point sizes (Large, Medium, Small) under a child named
	/// "Holder". lastSize remembers the chosen size.
	/// </summary>
	public void SetBrushSize(GameObject clickedObj)
	{
		if (clickedObj.name == "Brush_1")
		{
			this.SC.farbanjeManager.GetSmallBrush();
		}
		else if (clickedObj.name == "Brush_2")
		{
			this.SC.farbanjeManager.GetMediumBrush();
		}
		else if (clickedObj.name == "Brush_3")
		{
			// With a remembered size, the call re-enters with that size button, reapplies it and
			// returns before the highlight code below. Without one, Medium is chosen and
			// remembered.
			if (this.lastSize != null)
			{
				this.SetBrushSize(this.lastSize);
				return;
			}
			this.SC.farbanjeManager.GetPointBrushHalf();
			foreach (Transform child in clickedObj.transform.Find("Holder"))
			{
				if (child.name != "Medium")
				{
					child.GetChild(0).gameObject.SetActive(false);
				}
				else
				{
					this.lastSize = child.gameObject;
					child.GetChild(0).gameObject.SetActive(true);
				}
			}
		}
		else if (clickedObj.name == "Brush_5")
		{
			this.SC.farbanjeManager.GetLargeBrush();
		}
		else if (clickedObj.name == "Brush_4")
		{
			this.SC.farbanjeManager.GetSprejCetkicu();
		}
		else if (clickedObj.name == "Large")
		{
			this.SC.farbanjeManager.GetPointBrushFull();
			foreach (Transform child in clickedObj.transform.parent)
			{
				if (child.name != "Large")
				{
					child.GetChild(0).gameObject.SetActive(false);
				}
				else
				{
					child.GetChild(0).gameObject.SetActive(true);
				}
			}
			this.lastSize = clickedObj;
		}
		else if (clickedObj.name == "Medium")
		{
			this.SC.farbanjeManager.GetPointBrushHalf();
			foreach (Transform child in clickedObj.transform.parent)
			{
				if (child.name != "Medium")
				{
					child.GetChild(0).gameObject.SetActive(false);
				}
				else
				{
					child.GetChild(0).gameObject.SetActive(true);
				}
			}
			this.lastSize = clickedObj;
		}
		else if (clickedObj.name == "Small")
		{
			this.SC.farbanjeManager.GetPointBrushQuater();
			foreach (Transform child in clickedObj.transform.parent)
			{
				if (child.name != "Small")
				{
					child.GetChild(0).gameObject.SetActive(false);
				}
				else
				{
					child.GetChild(0).gameObject.SetActive(true);
				}
			}
			this.lastSize = clickedObj;
		}
		// Both the previous and the new object are Brush buttons. The old highlight is dropped and
		// the new one becomes current. The point-size group, two parents above lastSize, is
		// un-highlighted.
		if (this.currentBrushClicked != null && this.currentBrushClicked.name.Contains("Brush") && clickedObj.name.Contains("Brush"))
		{
			this.currentBrushClicked.GetComponent<Animator>().SetBool("Clicked", false);
			this.currentBrushClicked = clickedObj;
			if (this.lastSize != null)
			{
				this.lastSize.transform.parent.parent.GetComponent<Animator>().SetBool("Clicked", false);
			}
		}
		// A size button was pressed. Its group is highlighted, the current brush is
		// un-highlighted, and the method returns. A Brush_3 press with a saved size reaches this
		// step through the re-entrant call.
		if (clickedObj != null && this.lastSize != null && !this.lastSize.name.Contains("Brush") && !clickedObj.name.Contains("Brush"))
		{
			clickedObj.transform.parent.parent.GetComponent<Animator>().SetBool("Clicked", true);
			this.currentBrushClicked.GetComponent<Animator>().SetBool("Clicked", false);
			return;
		}
		// Otherwise the current Brush button is marked clicked.
		if (this.currentBrushClicked != null && this.currentBrushClicked.name.Contains("Brush"))
		{
			this.currentBrushClicked.GetComponent<Animator>().SetBool("Clicked", true);
		}
	}

	/// <summary>
	/// Closes the previously open place button, opens tmpObj, and stores the integer after its
	/// first underscore in Parser.lastCirkonPresed. Place and SetRingToFinger read that index.
	/// </summary>
	public void OpenCloseChangePlaceBtns(GameObject tmpObj)
	{
		if (this.currentChangePlaceBtn != null)
		{
			this.currentChangePlaceBtn.GetComponent<Animator>().SetBool("IsOpen", false);
		}
		this.currentChangePlaceBtn = tmpObj;
		if (this.currentChangePlaceBtn != null)
		{
			this.currentChangePlaceBtn.GetComponent<Animator>().SetBool("IsOpen", true);
		}
		Parser.lastCirkonPresed = int.Parse(tmpObj.name.Split('_')[1]);
	}

	/// <summary>
	/// Loads the saved-design XML. On first run no "isFirstStart" key exists, so the bundled
	/// XML/StartSave resource is read and the Save, Save/XML and Save/Textures folders are created.
	/// </summary>
	private void ParseXMLS()
	{
		string text;
		if (PlayerPrefs.HasKey("isFirstStart"))
		{
			string path = Path.Combine(Parser.GetDataPath(), "Save/XML/SavedItems.xml");
			using (StreamReader streamReader = new StreamReader(path))
			{
				text = streamReader.ReadToEnd();
			}
		}
		else
		{
			TextAsset textAsset = (TextAsset)Resources.Load("XML/StartSave");
			text = textAsset.ToString();
			Directory.CreateDirectory(Path.Combine(Parser.GetDataPath(), "Save"));
			Directory.CreateDirectory(Path.Combine(Parser.GetDataPath(), "Save/XML"));
			Directory.CreateDirectory(Path.Combine(Parser.GetDataPath(), "Save/Textures"));
		}
		Debug.Log("result: " + text);
		Parser.ReadXMLsavedDesign(text);
		// The key is set only after parsing succeeds. SaveIndex starts at 2, and the design is
		// written out so later starts read Save/XML/SavedItems.xml.
		if (!PlayerPrefs.HasKey("isFirstStart"))
		{
			PlayerPrefs.SetInt("isFirstStart", 1);
			PlayerPrefs.SetInt("SaveIndex", 2);
			Parser.SaveXMLsavedDesign();
		}
		// Shop items are read on every start, after the saved designs.
		Parser.readXMLShopItems();
	}

	public void ShowLanguages()
	{
		this.languagesAnim.SetBool("IsOpen", !this.languagesAnim.GetBool("IsOpen"));
	}

	public void HideLanguages()
	{
		if (this.languagesAnim != null)
		{
			this.languagesAnim.SetBool("IsOpen", false);
		}
	}

	/// <summary>
	/// Runs on every Awake: the remove-ads and restore buttons are hidden where assigned, and
	/// GlobalVariables.unlockAll is set to true.
	/// </summary>
	private void DisableButtons()
	{
		if (this.removeAds != null)
		{
			this.removeAds.SetActive(false);
		}
		if (this.restoreBtn != null)
		{
			this.restoreBtn.SetActive(false);
		}
		GlobalVariables.unlockAll = true;
	}

	public void SetPrice(string price)
	{
	}

	/// <summary>
	/// Copies each component found on the object named "ScriptsHolder" into the matching SC field.
	/// A missing component leaves that field as it was.
	/// </summary>
	private void GetScritps()
	{
		GameObject scriptsHolder = GameObject.Find("ScriptsHolder").gameObject;
		if (scriptsHolder.GetComponent<StikerManager>() != null)
		{
			this.SC.stikerManager = scriptsHolder.GetComponent<StikerManager>();
		}
		if (scriptsHolder.GetComponent<Farbanje>() != null)
		{
			this.SC.farbanje = scriptsHolder.GetComponent<Farbanje>();
		}
		if (scriptsHolder.GetComponent<FarbanjeManager>() != null)
		{
			this.SC.farbanjeManager = scriptsHolder.GetComponent<FarbanjeManager>();
		}
		if (scriptsHolder.GetComponent<Jewelovanje>() != null)
		{
			this.SC.jewelovanje = scriptsHolder.GetComponent<Jewelovanje>();
		}
		if (scriptsHolder.GetComponent<Stikerovanje>() != null)
		{
			this.SC.stikerovanje = scriptsHolder.GetComponent<Stikerovanje>();
		}
		if (scriptsHolder.GetComponent<ModeManager>() != null)
		{
			this.SC.modeManager = scriptsHolder.GetComponent<ModeManager>();
		}
		if (scriptsHolder.GetComponent<ScrollManager>() != null)
		{
			this.SC.scrollManger = scriptsHolder.GetComponent<ScrollManager>();
		}
		// Unlike the fields above, popUpManager is assigned unconditionally and becomes null when
		// the component is absent.
		this.SC.popUpManager = scriptsHolder.GetComponent<PopUpManager>();
		this.SC.menuManager = this;
	}

	public void OpenLastCategory()
	{
		this.categoryAnimator.SetTrigger(this.currentCategory);
	}

	/// <summary>
	/// Selecting the current category does nothing. Otherwise the category trigger fires, an ad
	/// action runs, undo hides and both editing modes are cleared.
	/// </summary>
	public void SelectCategory(string cat)
	{
		if (this.currentCategory == cat)
		{
			return;
		}
		this.categoryAnimator.SetTrigger(cat);
		Parser.ShowAd("Click");
		this.undoBtn.SetActive(false);
		Farbanje.isInFarbanjeMode = false;
		Stikerovanje.isInStikerovanjeMode = false;
		// CIRKONI and STICKERS turn on sticker mode and close the brushes and bottle panels.
		// LAKOVI turns on painting mode, calls ZoomIn and opens both panels. JEWELS calls ZoomOut
		// and closes them. Any other name gets only the common steps above.
		if (cat != "CIRKONI")
		{
			if (cat != "JEWELS")
			{
				if (cat != "LAKOVI")
				{
					if (cat == "STICKERS")
					{
						Stikerovanje.isInStikerovanjeMode = true;
						this.brushesAnimator.SetBool("IsOpen", false);
						this.bocica.transform.parent.GetComponent<Animator>().SetBool("IsOpen", false);
					}
				}
				else
				{
					Farbanje.isInFarbanjeMode = true;
					this.ZoomIn();
					this.brushesAnimator.SetBool("IsOpen", true);
					this.bocica.transform.parent.GetComponent<Animator>().SetBool("IsOpen", true);
				}
			}
			else
			{
				this.ZoomOut();
				this.brushesAnimator.SetBool("IsOpen", false);
				this.bocica.transform.parent.GetComponent<Animator>().SetBool("IsOpen", false);
			}
		}
		else
		{
			Stikerovanje.isInStikerovanjeMode = true;
			this.brushesAnimator.SetBool("IsOpen", false);
			this.bocica.transform.parent.GetComponent<Animator>().SetBool("IsOpen", false);
		}
		// ModeManager.mode mirrors the category; Place dispatches on it.
		this.currentCategory = cat;
		ModeManager.mode = this.currentCategory;
	}

	/// <summary>
	/// Clears paint and stickers on the current nail, plus the jewel of StikerManager.currentNail.
	/// </summary>
	public void Reset()
	{
		this.SC.farbanje.Clear();
		this.SC.stikerManager.Clear();
		StikerManager.currentNail.GetComponent<NokatBase>().ClearJewel();
	}

	/// <summary>
	/// Opens the copy buttons, resets any half-finished copy, moves the camera to Target 6, and
	/// hides the category and brush panels.
	/// </summary>
	public void Copy()
	{
		this.copyBtnsHolder.transform.parent.gameObject.SetActive(true);
		foreach (Transform child in this.copyBtnsHolder.transform)
		{
			child.GetComponent<Animator>().SetBool("Open", true);
		}
		this.copyActiveState = 0;
		GameObject.Find("Main Camera").GetComponent<AnimationSaka>().Target = 6;
		this.categoryAnimator.SetTrigger("HIDE");
		this.brushesAnimator.SetBool("IsOpen", false);
		this.bocica.transform.parent.GetComponent<Animator>().SetBool("IsOpen", false);
	}

	/// <summary>
	/// Reverses Copy. The camera returns to Target 0 and the last category reopens, including the
	/// brushes only for LAKOVI.
	/// </summary>
	public void CloseCopy()
	{
		foreach (Transform child in this.copyBtnsHolder.transform)
		{
			child.GetComponent<Animator>().SetBool("Open", false);
		}
		this.copyActiveState = 0;
		GameObject.Find("Main Camera").GetComponent<AnimationSaka>().Target = 0;
		this.categoryAnimator.SetTrigger(this.currentCategory);
		if (this.currentCategory == "LAKOVI")
		{
			this.brushesAnimator.SetBool("IsOpen", true);
			this.bocica.transform.parent.GetComponent<Animator>().SetBool("IsOpen", true);
		}
		// The holder is deactivated 0.2 s later, leaving time for the Open=false animations.
		base.StartCoroutine(this.CloseCopyPaste());
	}

	private IEnumerator CloseCopyPaste()
	{
		yield return new WaitForSeconds(0.2f);
		this.copyBtnsHolder.transform.parent.gameObject.SetActive(false);
	}

	/// <summary>
	/// Unlike Reset, it also restores the paint texture, clears all stickers, and removes the jewel
	/// from the four fixed ring objects RingInstanca_0 to RingInstanca_3.
	/// </summary>
	public void ResetAll()
	{
		this.SC.farbanje.Clear();
		this.SC.farbanje.ResetTexture();
		this.SC.stikerManager.ClearAll();
		GameObject.Find("RingInstanca_0").GetComponent<Jewel>().RemoveJewel();
		GameObject.Find("RingInstanca_1").GetComponent<Jewel>().RemoveJewel();
		GameObject.Find("RingInstanca_2").GetComponent<Jewel>().RemoveJewel();
		GameObject.Find("RingInstanca_3").GetComponent<Jewel>().RemoveJewel();
	}

	public void Undo()
	{
		this.SC.farbanje.UndoAction();
	}

	/// <summary>
	/// Enters edit mode in the coloring menu and reapplies the current brush through SetBrushSize.
	/// </summary>
	public void ShowColoringPanel()
	{
		this.SC.modeManager.Restart();
		GlobalVariables.isInEditMode = true;
		this.ShowMenu(this.coloringMenu);
		this.SetBrushSize(this.currentBrushClicked);
		// currentCategory is emptied so SelectCategory does not skip LAKOVI when it is already the
		// current category.
		this.currentCategory = string.Empty;
		this.SelectCategory("LAKOVI");
	}

	public void DisableEditMode()
	{
		GlobalVariables.isInEditMode = false;
	}

	/// <summary>
	/// Shows the first menu, hides the test buttons, and creates the CMS object once per app run.
	/// The static flag stops a reloaded scene from adding a second one.
	/// </summary>
	private void Start()
	{
		if (this.firstMenuToShow != null)
		{
			this.ShowMenu(this.firstMenuToShow);
		}
		this.ShowTestBtns(false);
		if (!GlobalVariables.dontLoaFbNative)
		{
			new GameObject("ZenvirixCMS").AddComponent<ZenvirixCMS>();
			GlobalVariables.dontLoaFbNative = true;
		}
	}

	public void ShowTestBtns(bool show)
	{
		foreach (GameObject testBtn in this.testBtns)
		{
			testBtn.SetActive(show);
		}
	}

	public void RateApp()
	{
		// The rating URL is opened only after a web request to it completes without error.
		base.StartCoroutine(this.OpenUrl(GlobalVariables.rateUrlANDROID));
	}

	private IEnumerator OpenUrl(string url)
	{
		WWW www = new WWW(url);
		yield return www;
		if (www.error == null)
		{
			Application.OpenURL(url);
		}
		else
		{
			Debug.Log("WWW Error: " + www.error);
		}
	}

	public void StartCmsAction(string action)
	{
		ZenvirixCMS.Instance.StartCMSAction(action);
	}

	/// <summary>
	/// Only queries whether the "Reward" action is loaded; the result is discarded.
	/// </summary>
	public void LoadVideo()
	{
		ZenvirixCMS.Instance.IsActionLoaded("Reward");
	}

	public void LoadVideoInoke()
	{
		ZenvirixCMS.Instance.IsActionLoaded("Reward");
		// Reschedules itself every 10 seconds, repeating until the invoke is cancelled.
		base.Invoke("LoadVideoInoke", 10f);
	}

	private void Update()
	{
		// Escape, the Android back button, steps back through the menu history.
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			this.ShowPreviousMenu();
		}
		this.UpdateAlert();
	}

	/// <summary>
	/// Shows at most one queued alert while stopAlert is false. Entries are taken from the end of
	/// the paired lists, so the newest alert goes first.
	/// </summary>
	private void UpdateAlert()
	{
		if (this.listOfMessagesForAlert.Count != 0 && !this.stopAlert)
		{
			this.stopAlert = true;
			int idOfMessage = this.listOfMessagesForAlert[this.listOfMessagesForAlert.Count - 1];
			string comment = this.listOfCommentsForAlert[this.listOfCommentsForAlert.Count - 1];
			this.listOfMessagesForAlert.RemoveAt(this.listOfMessagesForAlert.Count - 1);
			this.listOfCommentsForAlert.RemoveAt(this.listOfCommentsForAlert.Count - 1);
			// The alert text is cleared, and the popped id and comment are not shown.
			this.textOfAlert.text = string.Empty;
			this.alertAnim.SetBool("Open", true);
			// The alert closes after 2 seconds. stopAlert stays true, so no further alert shows
			// until StartAlert is called.
			base.StartCoroutine(this.CloseAlertAfterSec(2f));
		}
	}

	private IEnumerator CloseAlertAfterSec(float sec)
	{
		yield return new WaitForSeconds(sec);
		this.alertAnim.SetBool("Open", false);
	}

	public void StartAlert()
	{
		this.stopAlert = false;
	}

	public void ShowAlertWithMessage(int idOfMessage)
	{
		this.ShowAlertWithMessageAndComment(idOfMessage, string.Empty);
	}

	/// <summary>
	/// Appends an id and comment pair unless the id or the comment is already waiting. For example,
	/// a second alert with id 5 is dropped while the first is still queued.
	/// </summary>
	public void ShowAlertWithMessageAndComment(int idOfMessage, string comment)
	{
		Debug.Log(comment);
		if (!this.listOfCommentsForAlert.Contains(comment) && !this.listOfMessagesForAlert.Contains(idOfMessage))
		{
			this.listOfMessagesForAlert.Add(idOfMessage);
			this.listOfCommentsForAlert.Add(comment);
		}
	}

	/// <summary>
	/// Converts the jewel's world position to screen space with the main camera, then places the
	/// holder there through the canvas camera.
	/// </summary>
	public void ShowJewelEditCommandHolder(GameObject tempJewel)
	{
		this.SetJewelEditComandHolder(GameObject.Find("Main Camera").GetComponent<Camera>().WorldToScreenPoint(tempJewel.transform.position));
		this.jewelEditComandHolder.SetActive(true);
	}

	public void SetJewelEditComandHolder(Vector3 screenPosition)
	{
		// The screen point goes back to world space through the canvas camera, and z is flattened
		// to 0 so the holder sits on the canvas plane.
		Vector3 position = GameObject.Find("CanvasCamera").GetComponent<Camera>().ScreenToWorldPoint(screenPosition);
		position.z = 0f;
		this.jewelEditComandHolder.transform.position = position;
	}

	public void SetStikerComandHolder(Vector3 screenPosition)
	{
		Vector3 position = GameObject.Find("CanvasCamera").GetComponent<Camera>().ScreenToWorldPoint(screenPosition);
		position.z = 0f;
		this.stickerEditComandHolder.transform.position = position;
	}

	public void ShowStickerEditCommandHolder(GameObject tmpSticker)
	{
		this.SetStikerComandHolder(GameObject.Find("Main Camera").GetComponent<Camera>().WorldToScreenPoint(tmpSticker.transform.position));
		this.stickerEditComandHolder.SetActive(true);
	}

	/// <summary>
	/// Rotate and scale modes are held only while their buttons are pressed; the Up handlers clear
	/// them.
	/// </summary>
	public void RotateStickerClickDown()
	{
		GlobalVariables.stickerRotateMode = true;
	}

	public void RotateStickerClickUp()
	{
		GlobalVariables.stickerRotateMode = false;
	}

	public void ScaleStickerClickDown()
	{
		GlobalVariables.stickerScaleMode = true;
	}

	public void ScaleStickerClickUp()
	{
		GlobalVariables.stickerScaleMode = false;
	}

	public void RemoveSticker()
	{
		this.SC.stikerovanje.RemoveStiker();
		this.stickerEditComandHolder.SetActive(false);
	}

	public void CopySticker()
	{
		this.SC.stikerovanje.CopyStiker();
	}

	public void RemoveJewel()
	{
		this.SC.jewelovanje.RemoveJewel();
		this.jewelEditComandHolder.SetActive(false);
	}

	public void CloseMenu(Menu m)
	{
		m.IsOpen = false;
	}

	public void ShowHolderJewelComand(bool show)
	{
		this.ringIndicators.gameObject.SetActive(show);
	}

	/// <summary>
	/// Hides the finger indicators and copies the dataItem of RingInterface_n, where n is
	/// Parser.lastCirkonPresed, onto the ring of the chosen finger.
	/// </summary>
	public void SetRingToFinger(int fingerId)
	{
		this.ShowHolderJewelComand(false);
		GameObject.Find("RingInstanca_" + fingerId).GetComponent<Jewel>().SetJewel(GameObject.Find("RingInterface_" + Parser.lastCirkonPresed).GetComponent<Jewel>().dataItem);
	}

	/// <summary>
	/// Applies the item chosen by the last place button, according to ModeManager.mode. Outside
	/// JEWELS, a zoomed-out camera first moves to Parser.lastPrstPresed.
	/// </summary>
	public void Place()
	{
		if (Parser.isZoomOut && ModeManager.mode != "JEWELS")
		{
			GameObject.Find("Main Camera").GetComponent<AnimationSaka>().Target = Parser.lastPrstPresed;
		}
		if (ModeManager.mode == "CIRKONI")
		{
			this.SC.stikerManager.AddCirkon(GameObject.Find("Rhinestone_" + Parser.lastCirkonPresed).GetComponent<Cirkon>().dataItem);
		}
		else if (ModeManager.mode == "STICKERS")
		{
			this.SC.stikerManager.AddSticker(GameObject.Find("StikerInterface_" + Parser.lastCirkonPresed).GetComponent<Stiker>().dataItem);
		}
		else if (ModeManager.mode == "JEWELS")
		{
			this.ShowHolderJewelComand(true);
		}
		else if (Parser.lastCirkonPresed == 0)
		{
			this.SC.farbanjeManager.SetPatern("TopPattern_0");
		}
		else
		{
			this.SC.farbanjeManager.SetPatern("BottomPattern_1");
		}
		Debug.Log("ModeManager.mode = " + ModeManager.mode);
		// currentChangePlaceBtn must have been set by OpenCloseChangePlaceBtns.
		this.currentChangePlaceBtn.GetComponent<Animator>().SetBool("IsOpen", false);
	}

	/// <summary>
	/// Replaces the current menu. Reopening a menu with the current menu's name does nothing.
	/// </summary>
	public void ShowMenu(Menu menu)
	{
		Debug.Log("MENU NAME " + menu.name);
		if (menu != null && this.currentMenu != null && this.currentMenu.name == menu.name)
		{
			return;
		}
		if (menu != null)
		{
			if (this.currentMenu != null)
			{
				// Going to MainMenu empties the history. Otherwise the outgoing menu is pushed
				// once, unless it is LoadMenu or TextShareMenu, which are never returned to.
				if (menu.name == "MainMenu")
				{
					this.menuHistory.Clear();
				}
				else if (this.currentMenu.name != "LoadMenu" && this.currentMenu.name != "TextShareMenu" && !this.menuHistory.Contains(this.currentMenu))
				{
					this.menuHistory.Add(this.currentMenu);
				}
				this.currentMenu.IsOpen = false;
			}
			menu.gameObject.SetActive(true);
			this.currentMenu = menu;
			this.currentMenu.IsOpen = true;
		}
	}

	/// <summary>
	/// Same history rules as ShowMenu, but the current menu is not closed, so the new menu opens
	/// over it.
	/// </summary>
	public void ShowMenuOnTop(Menu menu)
	{
		Debug.Log("MENU NAME " + menu.name);
		if (menu != null && this.currentMenu != null && this.currentMenu.name == menu.name)
		{
			return;
		}
		if (menu != null)
		{
			if (this.currentMenu != null)
			{
				if (menu.name == "MainMenu")
				{
					this.menuHistory.Clear();
				}
				else if (this.currentMenu.name != "LoadMenu" && this.currentMenu.name != "TextShareMenu" && !this.menuHistory.Contains(this.currentMenu))
				{
					this.menuHistory.Add(this.currentMenu);
				}
			}
			menu.gameObject.SetActive(true);
			this.currentMenu = menu;
			this.currentMenu.IsOpen = true;
		}
	}

	/// <summary>
	/// Back navigation. It peeks at the newest history entry, and some entries handle the back
	/// press themselves instead of being reopened.
	/// </summary>
	public void ShowPreviousMenu()
	{
		if (this.menuHistory.Count > 0)
		{
			SoundManager.Instance.ClickAudio();
			Menu menu = this.menuHistory[this.menuHistory.Count - 1];
			bool showPrevious = true;
			if (menu.name != null)
			{
				// For NailMenu, an open scroll menu is closed first. Next, a non-zoomed view is
				// zoomed back. Only then is edit mode left and the menu reopened.
				if (menu.name != "NailMenu")
				{
					if (menu.name == "ColoringMenu")
					{
						showPrevious = false;
						int count = this.menuHistory.Count;
						// ColoringMenu is rebuilt through ShowColoringPanel rather than reopened.
						this.ShowColoringPanel();
						// ShowColoringPanel goes through ShowMenu, which may push the current menu.
						// The entry it pushed, if any, is removed, and the ColoringMenu entry itself.
						if (this.menuHistory.Count > count)
						{
							this.menuHistory.RemoveAt(this.menuHistory.Count - 1);
						}
						this.menuHistory.RemoveAt(this.menuHistory.Count - 1);
					}
				}
				else if (this.scrollMenu.IsOpen)
				{
					this.scrollMenu.IsOpen = false;
					showPrevious = false;
					this.OpenLastCategory();
				}
				else if (!this.zoomed)
				{
					this.Zoom();
					showPrevious = false;
				}
				else
				{
					this.DisableEditMode();
				}
			}
			// Pops the entry, closes the current menu and reopens the popped one.
			if (showPrevious)
			{
				this.menuHistory.RemoveAt(this.menuHistory.Count - 1);
				this.currentMenu.IsOpen = false;
				menu.gameObject.SetActive(true);
				this.currentMenu = menu;
				this.currentMenu.IsOpen = true;
				Debug.Log("COUNT OF HISTORY " + this.menuHistory.Count);
				return;
			}
		}
		else if (this.currentMenu.name == "SkinColorMenu")
		{
			// With no history, SkinColorMenu returns to the main-menu scene, and any other menu
			// starts the "Exit" CMS action.
			this.LoadMainMenuScene();
		}
		else
		{
			this.StartCmsAction("Exit");
		}
	}

	public void StartNextCMSAction()
	{
	}

	public void StartBackCMSAction()
	{
	}

	public void ShowBanner()
	{
		ZenvirixCMS.Instance.ShowBanner("Banner");
	}

	public void HideBanner()
	{
		ZenvirixCMS.Instance.HideBanner();
	}

	/// <summary>
	/// Toggles the "Open" bool of the given animator.
	/// </summary>
	public void OpenAnimator(Animator a)
	{
		a.SetBool("Open", !a.GetBool("Open"));
	}

	public void CloseCurrentMenu()
	{
		// With currentMenu null, the next ShowMenu pushes nothing onto the history.
		if (this.currentMenu != null)
		{
			this.currentMenu.IsOpen = false;
			this.currentMenu = null;
		}
	}

	/// <summary>
	/// Trigger name of the open category; SelectCategory compares against it, so setting it to
	/// empty forces a reselect.
	/// </summary>
	public string currentCategory = string.Empty;

	public Menu mainMenu;

	public Menu textSareMenu;

	public Menu transitionMenu;

	public Menu coloringMenu;

	public Menu screenshotMenu;

	public Menu scrollMenu;

	public Menu shareImageMenu;

	public GameObject[] disabledObjects;

	/// <summary>
	/// Menu currently open; ShowMenu and ShowPreviousMenu swap it.
	/// </summary>
	public Menu currentMenu;

	public Menu firstMenuToShow;

	/// <summary>
	/// Stack of menus for back navigation, with no duplicates; the newest entry is last.
	/// </summary>
	private List<Menu> menuHistory;

	public Animator alertAnim;

	public Text textOfAlert;

	/// <summary>
	/// Parallel to listOfCommentsForAlert: items at the same index form one alert.
	/// </summary>
	private List<int> listOfMessagesForAlert;

	private List<string> listOfCommentsForAlert;

	/// <summary>
	/// True while an alert is shown and until StartAlert clears it.
	/// </summary>
	private bool stopAlert;

	public GameObject shareTextInputField;

	public List<GameObject> testBtns;

	public GameObject fbNativePrefabType1;

	public List<GameObject> listOfFbHoldersType1;

	public GameObject restoreBtn;

	public GameObject removeAds;

	public GameObject cetkicaLarge;

	public GameObject cetkicaMedium;

	public GameObject cetkicaSmall;

	public GameObject cetkicaTackasta;

	public GameObject cetkicaSprej;

	public GameObject patternTopBtn;

	public GameObject patternBottomBtn;

	public GameObject bocica;

	public GameObject rhinestoneBtn1;

	public GameObject rhinestoneBtn2;

	public GameObject rhinestoneBtn3;

	public GameObject stickerBtn1;

	public GameObject stickerBtn2;

	public GameObject stickerBtn3;

	public GameObject ring1;

	public GameObject ring2;

	public GameObject ring3;

	public Animator languagesAnim;

	public List<Sprite> listOfStickers;

	public List<Sprite> listOfPatterns;

	public GameObject undoBtn;

	public GameObject copyBtn;

	public GameObject resetBtn;

	public GameObject resetAll;

	public List<GameObject> zoomBtns;

	/// <summary>
	/// True means camera Target 0 with the reset-all and copy buttons shown; Zoom(int) flips it.
	/// </summary>
	public bool zoomed;

	public Animator brushesAnimator;

	public Button scrollButtonBack;

	public Animator posesAnim;

	/// <summary>
	/// Last capture for sharing; it is destroyed with its sprite before the next capture.
	/// </summary>
	public Texture2D textureForShare;

	public Image imageForShare;

	/// <summary>
	/// Tracks which half of the shared poses and backgrounds animator was opened last.
	/// </summary>
	private bool backgorundClicked;

	private bool posesClicked;

	/// <summary>
	/// Name of the last pose button pressed, used to ignore repeats.
	/// </summary>
	private string lastPoza;

	/// <summary>
	/// Source number of a pending copy; 0 means none.
	/// </summary>
	public int copyActiveState;

	/// <summary>
	/// Shape waiting to be applied by ChangeTypeOfNail.
	/// </summary>
	private string typeOfNail;

	/// <summary>
	/// Last point-size button chosen; Brush_3 restores it.
	/// </summary>
	public GameObject lastSize;

	/// <summary>
	/// Brush button currently highlighted; ShowColoringPanel reapplies it.
	/// </summary>
	public GameObject currentBrushClicked;

	/// <summary>
	/// Place button currently open; Place closes it.
	/// </summary>
	public GameObject currentChangePlaceBtn;

	public Animator categoryAnimator;

	public GameObject copyBtnsHolder;

	public GameObject jewelEditComandHolder;

	public GameObject stickerEditComandHolder;

	public GameObject ringIndicators;
}
