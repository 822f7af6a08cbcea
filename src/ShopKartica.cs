/*
 * Runs one card of a scrolling shop with three thumbnail slots, and reads countKartice and
 * thumbCount from the ShopKarticeManager on its parent. Setting MyCurrentCardNum wraps the value
 * into 0..countKartice-1. When the value changes, the slots are filled from
 * ModeManager.listCurrentModeItems starting at index card*thumbCount, and slots past the end of
 * the list are cleared. SetTypeThumb picks the ShopItem subclass for the current category before
 * the slots are used, and SetStartNum seeds the card number from the object's name. Update closes
 * this card's open buy holder when the card leaves a vertical band.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ShopKartica : MonoBehaviour {

	/// <summary>
	/// Set in Awake from the parent; the setter and SetStartNum both rely on it.
	/// </summary>
	private ShopKarticeManager shopKarticaManager;

	public ShopItem shopItem0;
	public ShopItem shopItem1;
	public ShopItem shopItem2;

	/// <summary>
	/// -1 means no card has been assigned yet.
	/// </summary>
	private int myCurrentCardNum=-1;
	public int MyCurrentCardNum{
		get
		{
			return myCurrentCardNum;
		}
		set
		{
			int oldValue = myCurrentCardNum;
			myCurrentCardNum = value;
			// countKartice must be positive here. Negative values wrap by adding it until the
			// result is non-negative; with 5 cards, -1 becomes 4 and -7 becomes 3.
			if(myCurrentCardNum < 0)
			{
				while(myCurrentCardNum < 0)
				{
					//neka formula da bi pretvorilo u pozitivan broj
					myCurrentCardNum = shopKarticaManager.countKartice + myCurrentCardNum;
				}
			}
			else if(myCurrentCardNum >= shopKarticaManager.countKartice)
			{
				// Values at or above the count wrap by modulo; with 5 cards, 7 becomes 2.
				myCurrentCardNum = myCurrentCardNum % shopKarticaManager.countKartice;
			}

			//zbog ovog if se moze uvideti da ne treba ici u infinity: 
			if(oldValue != myCurrentCardNum || isSetStartNum)
			{
				// With thumbCount 3, card 2 shows items 6, 7 and 8; a list of 7 items fills slot 0
				// and clears slots 1 and 2.
				if(myCurrentCardNum*shopKarticaManager.thumbCount < ModeManager.listCurrentModeItems.Count)
				{
					shopItem0.setShopItem(ModeManager.listCurrentModeItems[myCurrentCardNum*shopKarticaManager.thumbCount]);
				}
				else
					shopItem0.clearItem();
				
				if(myCurrentCardNum*shopKarticaManager.thumbCount+1 < ModeManager.listCurrentModeItems.Count)
				{
					shopItem1.setShopItem(ModeManager.listCurrentModeItems[myCurrentCardNum * shopKarticaManager.thumbCount + 1]);
				}
				else
					shopItem1.clearItem();
				
				if(myCurrentCardNum*shopKarticaManager.thumbCount+2 < ModeManager.listCurrentModeItems.Count)
				{
					shopItem2.setShopItem(ModeManager.listCurrentModeItems[myCurrentCardNum * shopKarticaManager.thumbCount + 2]);
				}
				else
					shopItem2.clearItem();

				// Reset so that later sets reload only when the number really changes.
				isSetStartNum=false;
			}
		}
	}
	
	// Use this for initialization
	void Awake () 
	{
		shopKarticaManager=transform.parent.GetComponent<ShopKarticeManager>();
	}
	
	/// <summary>
	/// The slots are the child objects "Predmet za kupovinu1" to "Predmet za kupovinu3". An unknown
	/// category leaves all three null, which Update checks for.
	/// </summary>
	public void SetTypeThumb(string category)
	{
		shopItem0 = null;
		shopItem1 = null;
		shopItem2 = null;
		Debug.Log("category = " + category);
		switch(category)
		{
		case "CIRKONI":
			shopItem0=transform.FindChild("Predmet za kupovinu1").GetComponent<ShopItemCirkon>();
			shopItem1=transform.FindChild("Predmet za kupovinu2").GetComponent<ShopItemCirkon>();
			shopItem2=transform.FindChild("Predmet za kupovinu3").GetComponent<ShopItemCirkon>();
			break;
		case "JEWELS":
			shopItem0=transform.FindChild("Predmet za kupovinu1").GetComponent<ShopItemJewel>();
			shopItem1=transform.FindChild("Predmet za kupovinu2").GetComponent<ShopItemJewel>();
			shopItem2=transform.FindChild("Predmet za kupovinu3").GetComponent<ShopItemJewel>();
			break;
		case "LAKOVI":
			shopItem0=transform.FindChild("Predmet za kupovinu1").GetComponent<ShopItemLak>();
			shopItem1=transform.FindChild("Predmet za kupovinu2").GetComponent<ShopItemLak>();
			shopItem2=transform.FindChild("Predmet za kupovinu3").GetComponent<ShopItemLak>();
			break;
		case "STICKERS":
			shopItem0=transform.FindChild("Predmet za kupovinu1").GetComponent<ShopItemStiker>();
			shopItem1=transform.FindChild("Predmet za kupovinu2").GetComponent<ShopItemStiker>();
			shopItem2=transform.FindChild("Predmet za kupovinu3").GetComponent<ShopItemStiker>();
			break;
		case "PATERNS":
			shopItem0=transform.FindChild("Predmet za kupovinu1").GetComponent<ShopItemPatern>();
			shopItem1=transform.FindChild("Predmet za kupovinu2").GetComponent<ShopItemPatern>();
			shopItem2=transform.FindChild("Predmet za kupovinu3").GetComponent<ShopItemPatern>();
			break;
		}


	}

	public void SetLanguage()
	{
		// If SetTypeThumb has not run yet, the slot type is taken from ModeManager.mode.
		if(shopItem0 == null)
		{
			SetTypeThumb(ModeManager.mode);
		}

		shopItem0.StartCoroutine("SetLanguage");
		shopItem1.StartCoroutine("SetLanguage");
		shopItem2.StartCoroutine("SetLanguage");
	}

	public void ClearThumb()
	{
		shopItem0.clearItem();
		shopItem1.clearItem();
		shopItem2.clearItem();
	}

	public void RefreshThumb()
	{
		shopItem0.Refresh();
		shopItem1.Refresh();
		shopItem2.Refresh();
	}

	void Start () 
	{
	}

	bool isSetStartNum=false;
	/// <summary>
	/// Waits, then polls each frame until Awake has set the manager, because the setter needs
	/// countKartice and thumbCount.
	/// </summary>
	public IEnumerator SetStartNum (float wait) 
	{
		yield return new WaitForSeconds(wait);
		while(shopKarticaManager == null)
		{
			yield return 0;
		}
		// Resetting to -1 and raising isSetStartNum makes the setter reload the slots even if the
		// parsed number equals the previous one.
		myCurrentCardNum = -1;
		isSetStartNum=true;
		// The card number is the text between the first and second underscore; for example, a name
		// like X_3 gives 3. int.Parse throws if the name has no such number.
		string[] imena=gameObject.name.Split(new string[]{ "_" }, System.StringSplitOptions.None);
		MyCurrentCardNum = int.Parse(imena[1]);
	}
	
	// Update is called once per frame
	void Update () 
	{
		// Runs only while a slot on any card is pressed and all three of this card's slots exist.
		if(shopItem0 != null && shopItem1 != null && shopItem2 != null && ShopKarticeManager.pressedShopItem != null)
		{
			// Sluzi kao provera, tj. sklanja buy holder ako se krecemo i neki item je sa prikazanim buy holderom
			if((transform.localPosition.y > 3f || transform.localPosition.y < -2.3f))
			{
				if(ShopKarticeManager.pressedShopItem == shopItem0 || ShopKarticeManager.pressedShopItem == shopItem1 || ShopKarticeManager.pressedShopItem == shopItem2)
				{
					ShopKarticeManager.pressedShopItem.HideBuyHolder();
					ShopKarticeManager.pressedShopItem = null;
				}
			}
		}
	}
}
