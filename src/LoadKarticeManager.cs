/*
 * Drives a vertically scrolling list of saved items built from four row children, LOAD_red_0 to
 * LOAD_red_3, each a LoadKartica that is positioned by sampling the same "Load scroll" clip at its
 * own frame. OpenCategory fills the rows, plays the camera transitions and spaces the rows a
 * quarter of the clip apart. Update turns a press into either a tap on a card or a drag. Drags add
 * to force, which each frame advances every row's clip by the same amount and then decays. When
 * the pointer is up and force is small, Snap moves all rows together so the nearest row lands on
 * the snap frame.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;


public class LoadKarticeManager : MonoBehaviour {

    /// <summary>
    /// Rows needed for the saved items; OpenCategory overwrites the default with the item count
    /// divided by thumbCount, rounded up.
    /// </summary>
    public int countKartice = 200;
    /// <summary>
    /// Items shown per row, used as the divisor for countKartice.
    /// </summary>
    public int thumbCount = 2;
	/// <summary>
	/// Pixels per world unit of the orthographic camera, set in Start.
	/// </summary>
	private float aspectRatio;
    /// <summary>
    /// True while force is positive and false while it is negative; left unchanged once force has
    /// been zeroed.
    /// </summary>
    public bool isBackward;

    public GameObject kamera;
    public float speed = 10.0f;

    /// <summary>
    /// Frame length of the scroll clip: frame numbers are divided by it to get normalized time, and
    /// normalized deltas are multiplied by it to get frames.
    /// </summary>
    private float frameCount = 220;
    /// <summary>
    /// Frame the nearest row is pulled to on a snap; 90 / 220 is about 0.409 in normalized time.
    /// </summary>
    private float snapToFrame = 90;

    private string karticaScrol = "Load scroll";

    /// <summary>
    /// StartY and EndY are pointer heights in screen pixels during a drag; StartY is moved up to
    /// EndY each frame, so only the latest movement counts.
    /// </summary>
    private float StartY;
    private float EndY;
    /// <summary>
    /// Scroll velocity built up by dragging, passed negated to every row's PlayFrame and decayed
    /// each frame.
    /// </summary>
    private float force;

    /// <summary>
    /// Object under the pointer when the button went down; a release counts as a tap only when it
    /// hits the same object.
    /// </summary>
    private GameObject clickedOn;

    /// <summary>
    /// False while a press may still be a tap on a card or button; set once the press starts
    /// elsewhere or moves far enough.
    /// </summary>
    private bool isScrollMode;

    private Vector3 myOldPosition;
    

    public void OpenCategory() {
        Debug.Log("Parser.listSaveItem = " + Parser.listSaveItem.Count);
        // An empty list leaves everything as it is, so the view is not opened without saves.
        if (Parser.listSaveItem != null && Parser.listSaveItem.Count != 0) {
            SetKartice();

            GameObject.Find("Main Camera").animation.PlayFromStart("Meni ide ka load");
            kamera.animation.PlayFromStart("Meni ide ka load interfejs");
            // Ceiling division: 5 items with thumbCount 2 give 2 + 1 = 3 rows, while 4 items give
            // exactly 2.
            countKartice = Parser.listSaveItem.Count / thumbCount + ((Parser.listSaveItem.Count % thumbCount == 0) ? 0 : 1);

            // Each row starts its SetStartNum coroutine with 0.1 as argument before the rows are
            // repositioned below.
            transform.FindChild("LOAD_red_0").GetComponent<LoadKartica>().StartCoroutine("SetStartNum", 0.1f);
            transform.FindChild("LOAD_red_1").GetComponent<LoadKartica>().StartCoroutine("SetStartNum", 0.1f);
            transform.FindChild("LOAD_red_2").GetComponent<LoadKartica>().StartCoroutine("SetStartNum", 0.1f);
            transform.FindChild("LOAD_red_3").GetComponent<LoadKartica>().StartCoroutine("SetStartNum", 0.1f);

            setStartPosition();
        }
    }


    public void ClearKartice() {
        transform.FindChild("LOAD_red_0").GetComponent<LoadKartica>().ClearThumb();
        transform.FindChild("LOAD_red_1").GetComponent<LoadKartica>().ClearThumb();
        transform.FindChild("LOAD_red_2").GetComponent<LoadKartica>().ClearThumb();
        transform.FindChild("LOAD_red_3").GetComponent<LoadKartica>().ClearThumb();
    }

    void SetKartice() {
        transform.FindChild("LOAD_red_0").GetComponent<LoadKartica>().SetThumb();
        transform.FindChild("LOAD_red_1").GetComponent<LoadKartica>().SetThumb();
        transform.FindChild("LOAD_red_2").GetComponent<LoadKartica>().SetThumb();
        transform.FindChild("LOAD_red_3").GetComponent<LoadKartica>().SetThumb();
    }

    /// <summary>
    /// Clears drag state so leftover force does not keep scrolling or trigger a snap, then resets
    /// each row.
    /// </summary>
    public void Restart() {
        isScrollMode = false;
        clickedOn = null;
        force = 0;
        
        transform.FindChild("LOAD_red_0").GetComponent<LoadKartica>().Restart();
        transform.FindChild("LOAD_red_1").GetComponent<LoadKartica>().Restart();
        transform.FindChild("LOAD_red_2").GetComponent<LoadKartica>().Restart();
        transform.FindChild("LOAD_red_3").GetComponent<LoadKartica>().Restart();
    }

    public void SetLanguage() {
        transform.FindChild("LOAD_red_0").GetComponent<LoadKartica>().SetLanguage();
        transform.FindChild("LOAD_red_1").GetComponent<LoadKartica>().SetLanguage();
        transform.FindChild("LOAD_red_2").GetComponent<LoadKartica>().SetLanguage();
        transform.FindChild("LOAD_red_3").GetComponent<LoadKartica>().SetLanguage();
    }

    public void StopOpenCategory() {
        StopCoroutine("OpenCategory");
    }

    IEnumerator ForceScroll() {
        yield return null;
        force -= 0.6f;
    }

    // Use this for initialization
    void Awake() {
        myOldPosition = transform.localPosition;
    }

    void Start() {
        // Screen.height is an int but orthographicSize is a float, so the division is done in
        // floating point: 1080 pixels over a size of 5 gives 108 pixels per unit.
        aspectRatio = Screen.height / (kamera.camera.orthographicSize * 2);
    }

    /// <summary>
    /// Freezes each row (speed 0) at 0, 55, 110 and 165 of 220 frames, which is normalized 0, 0.25,
    /// 0.5 and 0.75, so the four rows are evenly spaced over the clip.
    /// </summary>
    public void setStartPosition() {
        transform.FindChild("LOAD_red_0").animation[karticaScrol].normalizedTime = 0 / frameCount;
        transform.FindChild("LOAD_red_0").animation[karticaScrol].speed = 0;
        transform.FindChild("LOAD_red_0").animation.Play(karticaScrol);

        transform.FindChild("LOAD_red_1").animation[karticaScrol].normalizedTime = 55 / frameCount;
        transform.FindChild("LOAD_red_1").animation[karticaScrol].speed = 0;
        transform.FindChild("LOAD_red_1").animation.Play(karticaScrol);

        transform.FindChild("LOAD_red_2").animation[karticaScrol].normalizedTime = 110 / frameCount;
        transform.FindChild("LOAD_red_2").animation[karticaScrol].speed = 0;
        transform.FindChild("LOAD_red_2").animation.Play(karticaScrol);

        transform.FindChild("LOAD_red_3").animation[karticaScrol].normalizedTime = 165 / frameCount;
        transform.FindChild("LOAD_red_3").animation[karticaScrol].speed = 0;
        transform.FindChild("LOAD_red_3").animation.Play(karticaScrol);
    }
    void Update() {
        // On press, a hit on one of the listed card or button names starts a possible tap;
        // anything else, including empty space, goes straight to scrolling.
        if (Input.GetMouseButtonDown(0)) {
            clickedOn = RaycastFunction(Input.mousePosition);

            if (clickedOn != null &&
                (clickedOn.name == "KARTICA LOAD 0"
                || clickedOn.name == "KARTICA LOAD 1"
                || clickedOn.name == "Delete"
                || clickedOn.name == "Textura Dugmici_11"
                || clickedOn.name == "Textura Dugmici_12")) {
                isScrollMode = false;
            }
            else {
                isScrollMode = true;
            }

            // Both ends start at the press height, so the first drag frame measures movement from
            // the press.
            StartY = EndY = Input.mousePosition.y;
        }
        else if (Input.GetMouseButtonUp(0)) {
            GameObject wasClickedOn = RaycastFunction(Input.mousePosition);
            // A tap needs the release over the same object as the press and no switch to scrolling
            // in between; only the two card names snap their row and open the item.
            if (!isScrollMode && wasClickedOn == clickedOn) {
                if (clickedOn.name == "KARTICA LOAD 0" ||
                   clickedOn.name == "KARTICA LOAD 1") {
                    SnapToRow(clickedOn.transform.parent.name);

                    clickedOn.GetComponent<LoadItem>().clikOnMe();
                }
                else {
                    Debug.Log(" clickOther = " + clickedOn.name);
                }
            }
        }

        // Holding on DugmeBack0, or on nothing (clickedOn is then null), never moves the list.
        if (Input.GetMouseButton(0) && clickedOn != null && clickedOn.name != "DugmeBack0") {
            // World y of the screen origin; subtracting it from ScreenToWorldPoint of a pixel
            // offset turns that offset into a world distance.
            float deltaY = kamera.camera.ScreenToWorldPoint(new Vector3(0.0F, 0.0F, 0)).y;
            if (!isScrollMode) {
                // Moving more than 20 percent of the pressed collider's height turns a press on a
                // card into a drag.
                if (Mathf.Abs(kamera.camera.ScreenToWorldPoint(new Vector3(0.0F, Input.mousePosition.y - StartY, 0)).y - deltaY) > 0.2 * clickedOn.collider.bounds.size.y) {
                    isScrollMode = true;
                }
            }
            else {

                EndY = Input.mousePosition.y;
                // The pixel difference StartY minus EndY is negative when the pointer moves up;
                // its world distance is scaled by deltaTime and speed and added, so force builds
                // up over a drag.
                force += (kamera.camera.ScreenToWorldPoint(new Vector3(0.0F, StartY - EndY, 0)).y - deltaY) * Time.deltaTime * speed;
                StartY = EndY;
            }
        }
        if (Mathf.Abs(force) > 0.00001f) {
            if (force > 0) {
                isBackward = true;
            }
            else {
                isBackward = false;
            }

            // Snapping waits until the button is released and force has decayed below 0.1; return
            // skips this frame's row update and decay, and Snap has already zeroed force.
            if (!Input.GetMouseButton(0) && Mathf.Abs(force) < 0.1f) {
                Snap();
                return;
            }
            // All four rows get the same negated force, so their spacing is kept.
            StartCoroutine(transform.FindChild("LOAD_red_0").animation.PlayFrame(karticaScrol, -force, frameCount, transform.FindChild("LOAD_red_0").GetComponent<LoadKartica>()));
            StartCoroutine(transform.FindChild("LOAD_red_1").animation.PlayFrame(karticaScrol, -force, frameCount, transform.FindChild("LOAD_red_1").GetComponent<LoadKartica>()));
            StartCoroutine(transform.FindChild("LOAD_red_2").animation.PlayFrame(karticaScrol, -force, frameCount, transform.FindChild("LOAD_red_2").GetComponent<LoadKartica>()));
            StartCoroutine(transform.FindChild("LOAD_red_3").animation.PlayFrame(karticaScrol, -force, frameCount, transform.FindChild("LOAD_red_3").GetComponent<LoadKartica>()));

            // Damping per frame: while held, 0.92 brings a force of 1 below 0.1 after about 28
            // frames; once released, 0.98 takes about 114 frames.
            if (Input.GetMouseButton(0)) {
                force = force * 0.92f;
            }
            else {
                force = force * 0.98f;
            }
        }
        else {
            // Values at or under 0.00001 are zeroed so force does not shrink forever.
            force = 0.0f;
        }
    }

    GameObject RaycastFunction(Vector3 vector) {
        // Mask 1 hits layer 0 only, within 500 units; a miss returns null.
        int layerMask = 1;
        Ray ray = kamera.camera.ScreenPointToRay(vector);
        RaycastHit hit;
        if (Physics.Raycast(ray, out hit, 500.0F, layerMask)) {
            return hit.collider.gameObject;
        }

        return null;
    }

    void Snap() {
        float snapTime = snapToFrame / frameCount;
        force = 0;

        // Picks the row whose normalized time is nearest the snap time; the strict greater-than
        // keeps the earlier row on a tie.
        float delta = transform.FindChild("LOAD_red_0").animation[karticaScrol].normalizedTime - snapTime;
        if (Mathf.Abs(delta) > Mathf.Abs(transform.FindChild("LOAD_red_1").animation[karticaScrol].normalizedTime - snapTime)) {
            delta = transform.FindChild("LOAD_red_1").animation[karticaScrol].normalizedTime - snapTime;
        }
        if (Mathf.Abs(delta) > Mathf.Abs(transform.FindChild("LOAD_red_2").animation[karticaScrol].normalizedTime - snapTime)) {
            delta = transform.FindChild("LOAD_red_2").animation[karticaScrol].normalizedTime - snapTime;
        }
        if (Mathf.Abs(delta) > Mathf.Abs(transform.FindChild("LOAD_red_3").animation[karticaScrol].normalizedTime - snapTime)) {
            delta = transform.FindChild("LOAD_red_3").animation[karticaScrol].normalizedTime - snapTime;
        }

        // Example: if LOAD_red_2 is nearest at 0.5, delta is 0.5 minus 0.409, about 0.091; negated
        // and times 220 it gives about minus 20 frames, played on all rows.
        delta = delta * (-1.0f);

        StartCoroutine(transform.FindChild("LOAD_red_0").animation.Play(karticaScrol, Mathf.Floor(delta * frameCount), frameCount, false));
        StartCoroutine(transform.FindChild("LOAD_red_1").animation.Play(karticaScrol, Mathf.Floor(delta * frameCount), frameCount, false));
        StartCoroutine(transform.FindChild("LOAD_red_2").animation.Play(karticaScrol, Mathf.Floor(delta * frameCount), frameCount, false));
        StartCoroutine(transform.FindChild("LOAD_red_3").animation.Play(karticaScrol, Mathf.Floor(delta * frameCount), frameCount, false));
    }

    /// <summary>
    /// rowName is the name of a row child, and that row is moved onto the snap frame.
    /// </summary>
    void SnapToRow(string rowName) {
        float snapTime = snapToFrame / frameCount;
        force = 0;

        // Unlike Snap, the named row is used even if another row is nearer; all four rows still
        // move by the same floored frame count.
        float delta = transform.FindChild(rowName).animation[karticaScrol].normalizedTime - snapTime;

        delta = delta * (-1.0f);

        StartCoroutine(transform.FindChild("LOAD_red_0").animation.Play(karticaScrol, Mathf.Floor(delta * frameCount), frameCount, false));
        StartCoroutine(transform.FindChild("LOAD_red_1").animation.Play(karticaScrol, Mathf.Floor(delta * frameCount), frameCount, false));
        StartCoroutine(transform.FindChild("LOAD_red_2").animation.Play(karticaScrol, Mathf.Floor(delta * frameCount), frameCount, false));
        StartCoroutine(transform.FindChild("LOAD_red_3").animation.Play(karticaScrol, Mathf.Floor(delta * frameCount), frameCount, false));
    }
}
