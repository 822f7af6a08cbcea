/*
 * Drives a vertically scrolling shop grid made of five row holders, red_0 to red_4, which all play
 * the "SCROLL shopa" animation at staggered offsets. OpenCategory works out how many rows the
 * current mode's item list needs and resets the rows. Each frame, Update turns mouse drags into a
 * decaying force that moves all five row animations through PlayFrame, and it turns a press and
 * release on the same item into a category-specific clikOnMe call. lastCategory is the shared
 * state: it picks which item component a click reaches and stops a reopened category from
 * reloading.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class ShopKarticeManager : MonoBehaviour {
	
    public GameObject kamera;
    public bool isBackward;
    
    /// <summary>
    /// Holds the number of card rows; OpenCategory overwrites it whenever the current mode has
    /// items.
    /// </summary>
    public int countKartice = 200;
	public int thumbCount = 3;
    public static ShopItem pressedShopItem = null;

    private float aspectRatio;
    /// <summary>
    /// StartY and EndY are mouse y values in screen pixels; a press resets both, and each drag step
    /// moves StartY forward so force only receives the movement since the last frame.
    /// </summary>
    private float StartY;
    private float EndY;
    public float speed = 10;
    /// <summary>
    /// Scroll velocity; its sign sets isBackward, and it decays every frame until it falls below
    /// 0.00001, when it is snapped to zero.
    /// </summary>
    private float force;
    /// <summary>
    /// The object hit when the button went down; the release hit is compared with it to recognise a
    /// click rather than a drag.
    /// </summary>
    private GameObject clickedOn;
    private bool isScrollMode;
    private Vector3 myOldPosition;
    String karticaScrol = "SCROLL shopa";
    /// <summary>
    /// Starts as the text "null", not a null reference, so the first real category name always
    /// differs and loads; StopOpenCategory restores this text.
    /// </summary>
    private String lastCategory = "null";

    IEnumerator OpenCategory(String category)
    {
        // Reopening the same category skips all reloading and only replays the parent's "SHOP
        // izlazi" animation when there are items.
        if (lastCategory == category)
        {
            if (ModeManager.listCurrentModeItems != null && ModeManager.listCurrentModeItems.Count != 0)
                transform.parent.animation.PlayFromStart("SHOP izlazi");
            yield break;
        }
        lastCategory = category;

        // The category is already recorded above, so opening it with a null or empty list leaves
        // the rows untouched yet makes a later reopen count as the same category.
        if (ModeManager.listCurrentModeItems != null && ModeManager.listCurrentModeItems.Count != 0)
        {
            transform.parent.animation.PlayFromStart("SHOP izlazi");

			// Rounds up: with 7 items and thumbCount 3, 7 / 3 = 2, the remainder 1 adds one more
			// row, giving 3.
			countKartice = ModeManager.listCurrentModeItems.Count / thumbCount + (ModeManager.listCurrentModeItems.Count % thumbCount == 0 ? 0 : 1);
            // Rows are found by fixed child names, so a missing child makes the chained
            // GetComponent call throw.
            transform.FindChild("Holder kupovina red_0").GetComponent<ShopKartica>().StartCoroutine("SetStartNum", 0.1f);
            transform.FindChild("Holder kupovina red_1").GetComponent<ShopKartica>().StartCoroutine("SetStartNum", 0.1f);
            transform.FindChild("Holder kupovina red_2").GetComponent<ShopKartica>().StartCoroutine("SetStartNum", 0.1f);
            transform.FindChild("Holder kupovina red_3").GetComponent<ShopKartica>().StartCoroutine("SetStartNum", 0.1f);
            transform.FindChild("Holder kupovina red_4").GetComponent<ShopKartica>().StartCoroutine("SetStartNum", 0.1f);

            // Rows are first rewound to their staggered starting frames and only then told the new
            // category.
            setStartPosition();
            SetTypeKartice(category);
        }

    }
    /// <summary>
    /// Like the three methods below, this forwards the call to each of the five rows by name, so
    /// adding a row means extending every one of these lists.
    /// </summary>
    public void ClearKartice()
    {
        transform.FindChild("Holder kupovina red_0").GetComponent<ShopKartica>().ClearThumb();
        transform.FindChild("Holder kupovina red_1").GetComponent<ShopKartica>().ClearThumb();
        transform.FindChild("Holder kupovina red_2").GetComponent<ShopKartica>().ClearThumb();
        transform.FindChild("Holder kupovina red_3").GetComponent<ShopKartica>().ClearThumb();
        transform.FindChild("Holder kupovina red_4").GetComponent<ShopKartica>().ClearThumb();
    }

    public void RefreshKartice()
    {
        transform.FindChild("Holder kupovina red_0").GetComponent<ShopKartica>().RefreshThumb();
        transform.FindChild("Holder kupovina red_1").GetComponent<ShopKartica>().RefreshThumb();
        transform.FindChild("Holder kupovina red_2").GetComponent<ShopKartica>().RefreshThumb();
        transform.FindChild("Holder kupovina red_3").GetComponent<ShopKartica>().RefreshThumb();
        transform.FindChild("Holder kupovina red_4").GetComponent<ShopKartica>().RefreshThumb();
    }

    private  void SetTypeKartice(String category)
    {
        transform.FindChild("Holder kupovina red_0").GetComponent<ShopKartica>().SetTypeThumb(category);
        transform.FindChild("Holder kupovina red_1").GetComponent<ShopKartica>().SetTypeThumb(category);
        transform.FindChild("Holder kupovina red_2").GetComponent<ShopKartica>().SetTypeThumb(category);
        transform.FindChild("Holder kupovina red_3").GetComponent<ShopKartica>().SetTypeThumb(category);
        transform.FindChild("Holder kupovina red_4").GetComponent<ShopKartica>().SetTypeThumb(category);
    }

	public void SetLanguage(){
		transform.FindChild("Holder kupovina red_0").GetComponent<ShopKartica>().SetLanguage();
        transform.FindChild("Holder kupovina red_1").GetComponent<ShopKartica>().SetLanguage();
        transform.FindChild("Holder kupovina red_2").GetComponent<ShopKartica>().SetLanguage();
        transform.FindChild("Holder kupovina red_3").GetComponent<ShopKartica>().SetLanguage();
        transform.FindChild("Holder kupovina red_4").GetComponent<ShopKartica>().SetLanguage();

	}


    /// <summary>
    /// Stopping by string only affects a coroutine that was started by the name "OpenCategory";
    /// resetting lastCategory makes the next open reload even the same category.
    /// </summary>
    public void StopOpenCategory()
    {
        this.StopCoroutine("OpenCategory");
        lastCategory = "null";

    }

    /// <summary>
    /// Waits one frame, then lowers force by 0.6, pushing the scroll toward negative force.
    /// </summary>
    IEnumerator ForceScroll()
    {
        yield return null;
        force -= 0.6f;
    }

    void Awake()
    {
        myOldPosition = this.transform.localPosition;
    }

    // Use this for initialization
    void Start()
    {
        // Pixels per world unit: for example, a 960-pixel screen with orthographicSize 5 gives 960
        // / 10 = 96.
        aspectRatio = Screen.height / (kamera.camera.orthographicSize * 2);
    }

    /// <summary>
    /// Each row is frozen at speed 0 at its own fifth of the loop (red_0 at 0, red_1 at 0.2, up to
    /// red_4 at 0.8), so the five rows sit evenly spaced along one animation; Play makes that state
    /// active for later PlayFrame calls.
    /// </summary>
    public void setStartPosition()
    {
        transform.FindChild("Holder kupovina red_0").animation[karticaScrol].normalizedTime = 0f;
        transform.FindChild("Holder kupovina red_0").animation[karticaScrol].speed = 0;
        transform.FindChild("Holder kupovina red_0").animation.Play(karticaScrol);
        transform.FindChild("Holder kupovina red_1").animation[karticaScrol].normalizedTime = 1f / 5;
        transform.FindChild("Holder kupovina red_1").animation[karticaScrol].speed = 0;
        transform.FindChild("Holder kupovina red_1").animation.Play(karticaScrol);
        transform.FindChild("Holder kupovina red_2").animation[karticaScrol].normalizedTime = 2f / 5;
        transform.FindChild("Holder kupovina red_2").animation[karticaScrol].speed = 0;
        transform.FindChild("Holder kupovina red_2").animation.Play(karticaScrol);
        transform.FindChild("Holder kupovina red_3").animation[karticaScrol].normalizedTime = 3f / 5;
        transform.FindChild("Holder kupovina red_3").animation[karticaScrol].speed = 0;
        transform.FindChild("Holder kupovina red_3").animation.Play(karticaScrol);
        transform.FindChild("Holder kupovina red_4").animation[karticaScrol].normalizedTime = 4f / 5;
        transform.FindChild("Holder kupovina red_4").animation[karticaScrol].speed = 0;
        transform.FindChild("Holder kupovina red_4").animation.Play(karticaScrol);

    }

    // Update is called once per frame
    void Update()
    {
        // Input is handled only while the parent holder sits at local y of 10 or more.
        if (this.transform.parent.localPosition.y < 10)
            return;
        // On press, hitting one of the three item objects starts in select mode; anything else,
        // including no hit at all, starts in scroll mode.
        if (Input.GetMouseButtonDown(0))
        {
            clickedOn = RaycastFunction(Input.mousePosition);

            if (clickedOn != null)
            {
                if (clickedOn.name == "Predmet za kupovinu3" || clickedOn.name == "Predmet za kupovinu2" || clickedOn.name == "Predmet za kupovinu1")
                {
                    isScrollMode = false;
                }
                else
                {
                    isScrollMode = true;
                }

            }
            else
            {

                isScrollMode = true;
            }
            StartY = EndY = Input.mousePosition.y;
        }
        else if (Input.GetMouseButtonUp(0))
        {

            // A release counts as a click only while still in select mode and only when it hits
            // the same object as the press.
            GameObject clickedOnRealise = RaycastFunction(Input.mousePosition);

            if (!isScrollMode && clickedOnRealise == clickedOn)
            {
                if (clickedOn.name == "Predmet za kupovinu3" || clickedOn.name == "Predmet za kupovinu2" || clickedOn.name == "Predmet za kupovinu1")
                {
                    // lastCategory decides which ShopItem component receives the click; a category
                    // not listed here does nothing.
                    switch (lastCategory)
                    {
                        case "CIRKONI":
                            {
                                clickedOn.GetComponent<ShopItemCirkon>().clikOnMe();
                            }
                            break;
                        case "JEWELS":
                            {
                                clickedOn.GetComponent<ShopItemJewel>().clikOnMe();
                            }
                            break;
                        case "LAKOVI":
                            {
                                clickedOn.GetComponent<ShopItemLak>().clikOnMe();
                            }
                            break;
                        case "STICKERS":
                            {
                                clickedOn.GetComponent<ShopItemStiker>().clikOnMe();
                            }
                            break;
                        case "PATERNS":
                            {
                                clickedOn.GetComponent<ShopItemPatern>().clikOnMe();
                            }
                            break;

                    }
                }
                else
                {
                    Debug.Log(" clickOther = " + clickedOn.name);
                }
            }

        }

        // Holding the button scrolls only when the press hit something other than DugmeBack0.
        if (Input.GetMouseButton(0) && clickedOn != null && clickedOn.name != "DugmeBack0")
        {
            // posY is the world y of the screen origin; subtracting it from the world point of a
            // pixel offset turns a pixel distance into a world distance.
            float posY = this.kamera.camera.ScreenToWorldPoint(new Vector3(0, 0, 0)).y;
            if (!isScrollMode)
            {
                // Once the vertical drag exceeds 10% of the pressed item's collider height, the
                // press turns into a scroll and can no longer select.
                if (Mathf.Abs(this.kamera.camera.ScreenToWorldPoint(new Vector3(0, Input.mousePosition.y - StartY, 0)).y - posY) > 0.1 * clickedOn.collider.bounds.size.y)
                {
                    isScrollMode = true;

                }

            }
            else
            {
                EndY = Input.mousePosition.y;
                // Moving the mouse up makes StartY minus EndY negative, so force grows more
                // negative, scaled by frame time and speed.
                force += (this.kamera.camera.ScreenToWorldPoint(new Vector3(0, StartY - EndY, 0)).y - posY) * Time.deltaTime * speed;
                StartY = EndY;
            }
        }
        if (Mathf.Abs(force) > 0.00001f)
        {
            if (force > 0)
            {
                isBackward = true;
            }
            else
            {
                isBackward = false;
            }
            // While force is nonzero, a new PlayFrame coroutine starts every frame for each row,
            // with the row's ShopKartica passed along.
            StartCoroutine(transform.FindChild("Holder kupovina red_0").animation.PlayFrame(karticaScrol, force, 200f,transform.FindChild("Holder kupovina red_0").GetComponent<ShopKartica>()));
            StartCoroutine(transform.FindChild("Holder kupovina red_1").animation.PlayFrame(karticaScrol, force, 200f,transform.FindChild("Holder kupovina red_1").GetComponent<ShopKartica>()));
            StartCoroutine(transform.FindChild("Holder kupovina red_2").animation.PlayFrame(karticaScrol, force, 200f,transform.FindChild("Holder kupovina red_2").GetComponent<ShopKartica>()));
            StartCoroutine(transform.FindChild("Holder kupovina red_3").animation.PlayFrame(karticaScrol, force, 200f,transform.FindChild("Holder kupovina red_3").GetComponent<ShopKartica>()));
            StartCoroutine(transform.FindChild("Holder kupovina red_4").animation.PlayFrame(karticaScrol, force, 200f,transform.FindChild("Holder kupovina red_4").GetComponent<ShopKartica>()));
            // Decay is 0.92 per frame while the button is held and 0.95 after release, so a flick
            // keeps coasting; a force of 1 left alone falls to about 0.1 after 45 frames.
            if (Input.GetMouseButton(0))
            {
                force *= 0.92f;
            }
            else
            {
                force *= 0.95f;

            }
        }
        else
        {
            force = 0;
        }

    }
    /// <summary>
    /// Mask 1 tests only layer 0, up to 500 units away, and the method returns null when nothing is
    /// hit.
    /// </summary>
    private GameObject RaycastFunction(Vector3 vector)
    {
        int mask = 1;
        Ray ray = kamera.camera.ScreenPointToRay(vector);
        RaycastHit seen;
        if (Physics.Raycast(ray, out seen, 500f, mask))
        {
            return seen.collider.gameObject;
        }
        else
        {
            return null;
        }

    }


}
