/*
 * Shows a LakItem as a preview object and runs the same two-click buy flow as the other shop
 * thumbnails. setShopItem keeps the preview already under itemHolder when its first child is a
 * clone of "LAK za instancu"; otherwise it clears the slot and instantiates a new one. It then
 * loads the lacquer and cap materials, sets the main color, and takes the meshes from Parser. Once
 * the item is free or bought, a click hands it and the preview's three materials to
 * farbanjeManager and applies its color and type.
 */
using UnityEngine;

public class ShopItemLak : ShopItem 
{
	private LakItem dataItem;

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
			if(dataItem.price != 0 && Parser.buyItem(dataItem.idLak, dataItem.price))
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

				// The materials come from the preview that setShopItem placed as child 0 of
				// itemHolder, so that preview must exist before a free item is clicked.
				farbanjeManager.ChangeMeshBocica(dataItem, itemHolder.transform.GetChild(0).FindChild("DalreRoLak").renderer.material, itemHolder.transform.GetChild(0).FindChild("DalreRoStaklo").renderer.material,itemHolder.transform.GetChild(0).FindChild("poklopac").renderer.material);
				farbanjeManager.ChangeColor(dataItem.mainColor, dataItem.type);
				base.clikOnMe();
				Debug.Log("!!!!!!!!!!!!!!!!!!!!!!!!!!! Cliknuo sam na thumb Lakovi!");
			}
		}
		else
		{
			// Opening this slot's holder first closes any other slot's open holder; clicking the
			// already-pressed slot here does nothing.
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

		GameObject LakZaInstancu;

		// Unity names instances with a "(Clone)" suffix, so an existing copy is kept and only
		// restyled. In that case clearItem is skipped and dataItem is simply overwritten.
		if(itemHolder.transform.childCount!=0 && itemHolder.transform.GetChild(0).name == "LAK za instancu(Clone)")
		{	
			LakZaInstancu = itemHolder.transform.GetChild(0).gameObject;
		}
		else
		{
			clearItem();
			LakZaInstancu = (GameObject)Instantiate(GameObject.Find("LAK za instancu"));
			LakZaInstancu.transform.parent = itemHolder.transform;
			// A new preview gets a fixed local offset and a scale of 0.75.
			LakZaInstancu.transform.localPosition = new Vector3(0.0f, .9f, -.5f);
			LakZaInstancu.transform.localScale = new Vector3(0.75f,0.75f,0.75f);
		}


		dataItem = (LakItem)item;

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

		//Farbanje bocice
		LakZaInstancu.transform.FindChild("DalreRoLak").renderer.material=(Material)Resources.Load("Material/"+"Lak_"+dataItem.type);

		// Only the exact type "regular" gets the regular cap material; every other value, null
		// included, gets the glitter one.
		if(dataItem.type == "regular")
		{
			LakZaInstancu.transform.FindChild("poklopac").renderer.material=(Material)Resources.Load("Material/"+"lorealpoklopac_regular_11");
		}
		else 
		{
			LakZaInstancu.transform.FindChild("poklopac").renderer.material=(Material)Resources.Load("Material/"+"lorealpoklopac_glitter");
		}
		
		// The color is set after the material is replaced, because a color set on the old material
		// would be lost.
		LakZaInstancu.transform.FindChild("DalreRoLak").renderer.material.SetColor("_BaseColor", dataItem.mainColor);

		//pridruzivanje mesh
		LakZaInstancu.transform.FindChild("DalreRoLak").GetComponent<MeshFilter>().mesh = Parser.GetMeshLak(dataItem.meshBocica);
		LakZaInstancu.transform.FindChild("DalreRoStaklo").GetComponent<MeshFilter>().mesh = Parser.GetMeshStaklo(dataItem.meshBocica);
		// meshPoklopac is stored as text; int.Parse throws FormatException if it is not an
		// integer.
		LakZaInstancu.transform.FindChild("poklopac").GetComponent<MeshFilter>().mesh = Parser.getMeshPoklopca(int.Parse(dataItem.meshPoklopac));
		
	}

	public override void clearItem()
	{
		// Nulling dataItem makes clikOnMe and Refresh treat the slot as empty.
		dataItem = null;
		base.clearItem();

		GetComponent<SpriteRenderer>().sprite = spriteCena;
	}

	public override void Refresh()
	{
		Debug.Log("!!!!!!!!!!!!!!!!!!!!!!!!!!! Refresujemo item cirkon!");
		if(dataItem!=null)
		{
			// The preview is reused, so a refresh restyles it in place rather than instantiating a
			// new one.
			setShopItem(dataItem);
		}
	}
}
