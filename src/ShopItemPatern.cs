/*
 * Shows a PaternItem as a textured quad and runs the shared two-click buy flow. setShopItem
 * instantiates a copy of the scene's PaternInstanca under itemHolder, tints it with mainColor, and
 * points its texture at one cell chosen by texOffsetX and texOffsetY. Once the item is free or
 * bought, a click applies it to one of two shelf objects chosen by Parser.lastCirkonPresed and
 * tells the FarbanjeManager on "Farbanje" which of them to use.
 */
using UnityEngine;

public class ShopItemPatern : ShopItem 
{
	private PaternItem dataItem;

	public override void clikOnMe()
	{
		if(dataItem == null)
		   return;


		SoundManager.PlayClick();

		// A priced item reaches this branch only while isInBuyMode is set; a free or bought item
		// reaches it directly.
		if(isInBuyMode || dataItem.price == 0)
		{
			// Cliknuo je na item na holderu sa kojim je krenuo u kupovinu
			if(dataItem.price != 0 && Parser.buyItem(dataItem.idPatern, dataItem.price))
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

				// The value 3 selects "Polica za kupovinu nova_5" and any other value selects
				// "drugaPolica za kupovinu nova_5"; the same test below must stay in step with
				// this one.
				if(Parser.lastCirkonPresed==3)
					GameObject.Find("Polica za kupovinu nova_5").GetComponent<Patern>().SetPatern(dataItem);
				else
					GameObject.Find("drugaPolica za kupovinu nova_5").GetComponent<Patern>().SetPatern(dataItem);

				if(Parser.isZoomOut)
					GameObject.Find("Main Camera").GetComponent<AnimationSaka>().Target = Parser.lastPrstPresed;

				FarbanjeManager fbManagerRef = GameObject.Find("Farbanje").GetComponent<FarbanjeManager>();

				if(Parser.lastCirkonPresed==3)
					fbManagerRef.SetPatern("Polica za kupovinu nova_5");
				else
					fbManagerRef.SetPatern("drugaPolica za kupovinu nova_5");

				base.clikOnMe();
				Debug.Log("!!!!!!!!!!!!!!!!!!!!!!!!!!! Cliknuo sam na thumb patern!");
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

		dataItem = (PaternItem)item;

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

		GameObject patternGo = (GameObject)Instantiate(GameObject.Find("PaternInstanca"));
		patternGo.transform.parent = itemHolder.transform;
		// The copy keeps its prefab scale and only gets a fixed local offset.
		patternGo.transform.localPosition = new Vector3(0.0f, 0.4f, 0f);

		patternGo.transform.FindChild("Quad").renderer.material.SetColor("_node_7", dataItem.mainColor);
		patternGo.transform.FindChild("Quad").renderer.material.SetTextureScale("_node_2", new Vector2(0.1f, 0.1f));
		// With a scale of 0.1, each offset step is a quarter of the texture, plus a margin of
		// 0.075. For example, texOffsetX 2 gives u = 0.25*2 + 0.075 = 0.575, so the quad shows u
		// from 0.575 to 0.675.
		patternGo.transform.FindChild("Quad").renderer.material.SetTextureOffset("_node_2", new Vector2((0.25f * dataItem.texOffsetX + 0.075f),(0.25f * dataItem.texOffsetY + 0.075f)));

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
			// The argument keeps the reference after setShopItem nulls the field, so the quad is
			// rebuilt from the same data.
			setShopItem(dataItem);
		}
	}
}
