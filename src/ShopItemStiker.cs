/*
 * Shows a StikerItem on a copy of the scene's StikerInstanca under itemHolder, and runs the shared
 * two-click buy flow. Once the item is free or bought, a click sets it on the StikerInterface_N
 * object chosen by Parser.lastCirkonPresed, may retarget the main camera, and passes that
 * interface's dataItem to the StikerManager on "Farbanje".
 */
using UnityEngine;

public class ShopItemStiker : ShopItem 
{
	private StikerItem dataItem;

	public override void clikOnMe()
	{
		// Empty slots ignore clicks.
		if(dataItem == null)
		   return;

		SoundManager.PlayClick();

		// A priced item reaches this branch only while isInBuyMode is set; a free or bought item
		// reaches it directly.
		if(isInBuyMode || dataItem.price == 0)
		{
			// Cliknuo je na item na holderu sa kojim je krenuo u kupovinu
			if(dataItem.price != 0 && Parser.buyItem(dataItem.idStiker, dataItem.price))
			{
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
			// Buy mode and the shared selection are reset even when buyItem fails.
			ShopKarticeManager.pressedShopItem = null;
			isInBuyMode = false;
			transform.FindChild("BUY holder").animation.SetOnStart("Buy izlazi");

			// ako se desio item upade
			if(dataItem.price == 0)
			{
				GameObject.Find("StikerInterface_"+Parser.lastCirkonPresed.ToString()).GetComponent<Stiker>().SetStiker(dataItem);

				if(Parser.isZoomOut)
					GameObject.Find("Main Camera").GetComponent<AnimationSaka>().Target = Parser.lastPrstPresed;

				StikerManager stManagerRef = GameObject.Find("Farbanje").GetComponent<StikerManager>();

				// The sticker is read back from the interface after SetStiker, so StikerManager
				// receives whatever that component stored.
				stManagerRef.AddSticker(GameObject.Find("StikerInterface_"+Parser.lastCirkonPresed.ToString()).GetComponent<Stiker>().dataItem);

				base.clikOnMe();
				Debug.Log("!!!!!!!!!!!!!!!!!!!!!!!!!!! Cliknuo sam na thumb stiker!");
			}

		}
		else
		{
			// If this slot is already the pressed one, nothing happens; otherwise another open
			// holder is closed first.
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
		// clearItem resets dataItem and the sprite before the new item is bound.
		clearItem();

		dataItem = (StikerItem)item;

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

		GameObject stikerGo = (GameObject)Instantiate(GameObject.Find("StikerInstanca"));
		stikerGo.transform.parent = itemHolder.transform;
		stikerGo.transform.localPosition = new Vector3(0f, 0.33f, -0.3f);
		// The preview gets a fixed offset and a scale of 1.6, and its own Stiker component draws
		// the item.
		stikerGo.transform.localScale = new Vector3(1.6f, 1.6f, 1.6f);
		stikerGo.GetComponent<Stiker>().SetStiker(dataItem);
	}

	public override void clearItem()
	{
		// Nulling dataItem makes clikOnMe and Refresh treat the slot as empty.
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
			// The argument keeps the reference after setShopItem nulls the field, so the sticker
			// is rebuilt from the same data.
			setShopItem(dataItem);
		}
	}
}
