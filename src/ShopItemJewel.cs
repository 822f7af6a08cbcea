/*
 * Shows a JewelItem as a ring preview and runs a two-click purchase flow. setShopItem binds the
 * item, shows either its price or the bought sprite, and builds a ring under itemHolder from the
 * item's mesh, its three materials and its first rhinestone. clikOnMe opens the buy holder on the
 * first click of a priced item, using the shared ShopKarticeManager.pressedShopItem, and buys
 * through Parser.buyItem on the second click. Once the price is zero, the jewel goes to the ring
 * interface picked by Parser.lastCirkonPresed. Refresh rebinds the same data.
 */
using UnityEngine;

public class ShopItemJewel : ShopItem 
{
	private JewelItem dataItem;

	public override void clikOnMe()
	{
		// Empty slots, after clearItem or when the card has no item for this position, ignore
		// clicks.
		if(dataItem == null)
		   return;

		SoundManager.PlayClick();

		// A priced item reaches this branch only while isInBuyMode is set; a free or bought item
		// reaches it on the first click.
		if(isInBuyMode || dataItem.price == 0)
		{
			// Cliknuo je na item na holderu sa kojim je krenuo u kupovinu, da li otkljucava 
			if(dataItem.price != 0 && Parser.buyItem(dataItem.idJewel, dataItem.price))
			{
				// The flash effect is moved to this thumbnail, 10 units lower on z, before it
				// emits.
				GameObject.Find("Bljesak Gem kupovina").transform.position = new Vector3(gameObject.transform.position.x, gameObject.transform.position.y, gameObject.transform.position.z-10.0f);
				GameObject.Find("Bljesak Gem kupovina").particleSystem.Emit(1);
				GameObject.Find("Bljesak Gem kupovina").transform.GetChild(0).particleSystem.Emit(100);

				//Animacije
				GameObject.Find("Kreditna kartica").animation.PlayFromStart("Kreditna kartica placa");

				itemHolder.animation.PlayFromStart("Kupljen item");

				// ovde se doogadja efekat kupljen, tj namesti dataItem.price na 0
				dataItem.price = 0;
				cena.text = string.Empty;
				GetComponent<SpriteRenderer>().sprite = spriteKupljen;
			}
			// Buy mode ends whether or not the purchase succeeded, so a failed buy also closes the
			// holder and clears the shared selection.
			ShopKarticeManager.pressedShopItem = null;
			isInBuyMode = false;
			transform.FindChild("BUY holder").animation.SetOnStart("Buy izlazi");

			// ako se desio item upade
			if(dataItem.price == 0)
			{
				// Parser.lastCirkonPresed selects the target object by name; for example, 2
				// selects RingInterface_2.
				GameObject.Find("RingInterface_"+Parser.lastCirkonPresed.ToString()).GetComponent<Jewel>().SetJewel(dataItem);
				GameObject.Find("Interfejs kamera").GetComponent<Interfejs>().ShowHolderJewelComand();
				base.clikOnMe();
				Debug.Log("!!!!!!!!!!!!!!!!!!!!!!!!!!! Cliknuo sam na thumb Jewel!");
			}

		}
		else
		{
			// If this slot is already the pressed one, nothing happens; otherwise any other slot's
			// holder is closed first, so only one is open at a time.
			if(ShopKarticeManager.pressedShopItem == null)
				ShowBuyHolder();
			else if(ShopKarticeManager.pressedShopItem != this)
			{
				ShopKarticeManager.pressedShopItem.HideBuyHolder();
				ShowBuyHolder();
			}	
		}
	}


	public override void setShopItem(object item)
	{
		base.setShopItem(item);
		// clearItem runs after the base call and resets dataItem and the sprite before the new
		// item is read.
		clearItem();

		// The cast throws InvalidCastException if the card passes an item of another type.
		dataItem = (JewelItem)item;

		if(dataItem.price == 0)
		{
			cena.text = string.Empty;
			GetComponent<SpriteRenderer>().sprite = spriteKupljen;
		}
		else
		{
			cena.text = dataItem.price.ToString();
			GetComponent<SpriteRenderer>().sprite = spriteCena;
		}

		// Kreiramo novi ring za pozadinu

		GameObject ring = (GameObject)Instantiate(GameObject.Find("RingInstanca"));
		// A new copy of the scene object RingInstanca becomes the background preview, with a fixed
		// local offset and a scale of 0.65.
		ring.transform.parent = itemHolder.transform;
		ring.transform.localPosition = new Vector3(0.068828f, 0.6355476f, -0.8609229f);
		ring.transform.localScale = new Vector3(0.65f, 0.65f, 0.65f);

		//Namestanje materiala na pozadinski ring

		Material mat1 = (Material)Resources.Load("Material/" + dataItem.materialDragulj0);
		Material mat2 = (Material)Resources.Load("Material/" + dataItem.materialDragulj1);
		Material mat3 = (Material)Resources.Load("Material/" + dataItem.materialDragulj2);
		// The materials are loaded by name from Resources/Material and fill the ring mesh's three
		// material slots in order.
		Material[] matArray=new Material[3]{mat1, mat2, mat3};

		// Namestanje meshh-a na pozadinski ring
		ring.transform.FindChild("RingWithStone").GetComponent<MeshFilter>().mesh = ringsMesh.FindChild(dataItem.mesh).GetComponent<MeshFilter>().mesh;
		ring.transform.FindChild("RingWithStone").GetComponent<MeshRenderer>().materials = matArray;

		// Ukljucujem cirkon u pozadinski ring
		if(dataItem.listCirkon.Count>0)
		{
			// The preview shows only the first rhinestone; with an empty list, the rhinestone
			// renderer is hidden.
			CirkonItem ci = dataItem.listCirkon[0];
			ring.transform.FindChild("Rhinestone").GetComponent<MeshFilter>().mesh = GameObject.Find("RhinestonesMesh").transform.FindChild(ci.mesh).GetComponent<MeshFilter>().mesh;
			ring.transform.FindChild("Rhinestone").renderer.material.SetColor("_BaseColor", ci.baseColor);
			ring.transform.FindChild("Rhinestone").renderer.enabled=true;
		}
		else // Ne postoji ni jedan cirkon za ubacivanje u item
		{
			ring.transform.FindChild("Rhinestone").renderer.enabled=false;
		}
	}

	public override void clearItem()
	{
		// Nulling dataItem first makes clikOnMe and Refresh treat the slot as empty.
		dataItem = null;
		base.clearItem();

		Debug.Log("!!!!!!!!!!!!!!!!!!!!!!!!!!! Brisemo item!");
		GetComponent<SpriteRenderer>().sprite = spriteCena;

	}

	public override void Refresh()
	{
		Debug.Log("!!!!!!!!!!!!!!!!!!!!!!!!!!! Refresujemo item cirkon!");
		if(dataItem!=null)
		{
			// The argument still holds the reference after setShopItem's clearItem nulls the
			// field, so the same item is rebuilt.
			setShopItem(dataItem);
		}
	}
}
