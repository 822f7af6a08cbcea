/*
 * Switches the editing mode among CIRKONI, JEWELS, LAKOVI and STICKERS when one of four text
 * objects is tapped through the "Interfejs kamera" camera. The mode and its item list from Parser
 * are static, so every instance and caller shares them. A change sets the matching static editing
 * flag and plays the old mode's category clip backwards. EndEvent then plays the new mode's clip
 * forward once the reversed clip ends. Restart returns to LAKOVI by the same route.
 */
using UnityEngine;
using System;
using System.Collections.Generic;


public class ModeManager : MonoBehaviour {

    private Camera kamera;

    private GameObject clickedOn;
    
    private string lastCategory = "null";
    public static List<System.Object> listCurrentModeItems;
    /// <summary>
    /// Starts as LAKOVI, matching the Polisher clip that Start plays.
    /// </summary>
    public static string mode = "LAKOVI";

    private InterfejsAnimacije interfaceAnimacije;

	// Use this for initialization
	void Awake () {
        kamera = GameObject.Find("Interfejs kamera").camera;
        interfaceAnimacije = GameObject.Find("Interfejs kamera").GetComponent<InterfejsAnimacije>();
	}

    public void SetListCurrentModeItems(string cat) {
        listCurrentModeItems = Parser.GetCategoryShop(cat);
        Debug.Log("LakItems " + cat + ".conut = " + listCurrentModeItems.Count);
    }

	// Use this for initialization
	void Start () {
        // Parser is prepared before the first category list is read.
        Parser.SetFirstItemsFromDictionary();
        SetListCurrentModeItems(mode);
        animation.PlayFromStart("Polisher kategorija");
	}

    public void Restart() {
        // When already in LAKOVI nothing is done, so the flags are left as they are.
        if (mode != "LAKOVI") {
            animation.PlayFromEnd(getAnimationName(mode));
            mode = "LAKOVI";
            SetListCurrentModeItems(mode);

            DisableAllFlagsForEdit();
            Farbanje.isInFarbanjeMode = true;
        }
    }
	
	// Update is called once per frame
	void Update () {
        // While the shop's scroll mask is active, taps are ignored here.
        if (GameObject.Find("Ceo SHOP").GetComponent<AnimCeoShop>().maskaScroll.activeSelf) {
            return;
        }

        if (Input.GetMouseButtonDown(0)) {
            clickedOn = RaycastFunction(Input.mousePosition);
        }
        else if (Input.GetMouseButtonUp(0)) {
            GameObject wasClickedOn = RaycastFunction(Input.mousePosition);
            // A tap counts only if press and release hit the same object and
            // InterfejsAnimacije.state is 2.
            if (wasClickedOn != null && clickedOn != null && wasClickedOn == clickedOn && InterfejsAnimacije.state == 2) {

                if (wasClickedOn.name == "Tekst cirkoni" ||
                    wasClickedOn.name == "Tekst nakit" ||
                    wasClickedOn.name == "Tekst lakovi" ||
                    wasClickedOn.name == "Tekst stikeri"
                    ) {
                    SoundManager.PlayClick();
                    Parser.ShowAd("Click");
                    GameObject.Find("Interfejs kamera").GetComponent<Interfejs>().HideUndoButton();

                    string newMode = "null";
                    // All flags are cleared first so only the chosen mode's flag ends up set;
                    // JEWELS sets none and instead sets Target of AnimationSaka to 0, while
                    // CIRKONI and STICKERS both use the Stikerovanje flag.
                    DisableAllFlagsForEdit();
                    switch (wasClickedOn.name) {
                        case "Tekst cirkoni": 
                            newMode = "CIRKONI";
                            Stikerovanje.isInStikerovanjeMode = true;
                            break;
                        case "Tekst nakit": 
                            newMode = "JEWELS";
                            GameObject.Find("Main Camera").GetComponent<AnimationSaka>().Target = 0;
                            break;
                        case "Tekst lakovi": 
                            newMode = "LAKOVI";
                            Farbanje.isInFarbanjeMode = true;
                            break;
                        case "Tekst stikeri": 
                            newMode = "STICKERS";
                            Stikerovanje.isInStikerovanjeMode = true;
                            break;
                        default: break;
                    }

                    // Tapping the current mode still resets and sets the flags but plays no clips
                    // and keeps the list.
                    if (newMode != mode) {
                        interfaceAnimacije.MoveCurrentModPaleta();

                        animation.PlayFromEnd(getAnimationName(mode));
                        mode = newMode;
                        SetListCurrentModeItems(mode);

                        GameObject change = GameObject.Find("Change");
                        // Only when Change is scaled up (local y above 0.5) does its parent play
                        // that clip backwards.
                        if (change.transform.localScale.y > 0.5f) {
                            change.transform.parent.animation.PlayFromEnd("Cirkon interfejs izlazi");
                        }
                    }
                }
            }
        }
	}

    /// <summary>
    /// PATERNS shares the Polisher clip with LAKOVI; an unknown mode gives the string "null".
    /// </summary>
    string getAnimationName(string tMode) {
        string animationName = "null";
        switch (tMode) {
            case "CIRKONI": animationName = "Cirkon kategorija"; break;
            case "JEWELS": animationName = "jewels kategorija"; break;
            case "PATERNS":
            case "LAKOVI": animationName = "Polisher kategorija"; break;
            case "STICKERS": animationName = "Sticker kategorija"; break;
            default: break;
        }
        return animationName;
    }

    /// <summary>
    /// When the clip that ended ran at speed minus 1, the current mode's clip is started, so the
    /// new category comes in after the old one has gone out; clips that ended forward do nothing.
    /// </summary>
    void EndEvent(string clipName)
    {
        if (gameObject.animation[clipName].speed == -1.0f) {
            animation.PlayFromStart(getAnimationName(mode));
        }
    }


    GameObject RaycastFunction(Vector3 vector)
    {
        // Mask 1 << 11 hits colliders on layer 11 only, within 500 units; a miss returns null.
        int layerMask = 1 << 11;
        Ray ray = kamera.ScreenPointToRay(vector);
        RaycastHit hit;
        if (Physics.Raycast(ray, out hit, 500.0F, layerMask))
        {
            return hit.collider.gameObject;
        }

        return null;
    }

    void DisableAllFlagsForEdit() {
        Farbanje.isInFarbanjeMode = false;
        Stikerovanje.isInStikerovanjeMode = false;
    }

    /// <summary>
    /// Stops all four category clips by name.
    /// </summary>
    public void StopAllAnimation() {
        animation.Stop("Cirkon kategorija");
        animation.Stop("jewels kategorija");
        animation.Stop("Polisher kategorija");
        animation.Stop("Sticker kategorija");
    }

    /// <summary>
    /// True if any of the four category clips is playing.
    /// </summary>
    public bool isAnyAnimationPlay() {
        if (animation.IsPlaying("Cirkon kategorija")) {
            return true;
        }

        if (animation.IsPlaying("jewels kategorija")) {
            return true;
        }

        if (animation.IsPlaying("Polisher kategorija")) {
            return true;
        }

        if (animation.IsPlaying("Sticker kategorija")) {
            return true;
        }

        return false;
    }
}
