/*
 * Shop thumbnail for one rhinestone item. setShopItem clears the old model, shows either the price
 * or the bought sprite, and clones a rhinestone template with the item's mesh and color. A first
 * tap on a priced item opens its buy panel. A tap while the panel is open, or on a free item,
 * tries the purchase and applies any item whose price is then zero to the selected rhinestone.
 */
using System;
using UnityEngine;

public class ShopItemCirkon : ShopItem {
    private CirkonItem dataItem;

    public override void clikOnMe() {
        if (dataItem == null) {
            return;
        }

        SoundManager.PlayClick();

        // A price of 0 means the item needs no buy panel and is applied directly.
        if (isInBuyMode || dataItem.price == 0) {
            

            // Only a successful Parser.buyItem plays the effects and marks the item as bought; on
            // failure the price stays and nothing is applied below.
            if (dataItem.price != 0 && Parser.buyItem(dataItem.idCirkon, dataItem.price)) {
                GameObject.Find("Bljesak Gem kupovina").transform.position = new Vector3(gameObject.transform.position.x,
                                                                                         gameObject.transform.position.y,
                                                                                         gameObject.transform.position.z - 10);
                GameObject.Find("Bljesak Gem kupovina").GetComponent<ParticleSystem>().Emit(1);
                GameObject.Find("Bljesak Gem kupovina").transform.GetChild(0).particleSystem.Emit(100);

                GameObject.Find("Kreditna kartica").animation.PlayFromStart("Kreditna kartica placa");
                

                itemHolder.animation.PlayFromStart("Kupljen item");

                // Setting the price to 0 lets the apply step below run in the same tap.
                dataItem.price = 0;
                cena.text = string.Empty;
                GetComponent<SpriteRenderer>().sprite = spriteKupljen;
            }

            ShopKarticeManager.pressedShopItem = null;
            isInBuyMode = false;
            buyHolder.animation.SetOnStart("Buy izlazi");

            // Applies to the rhinestone named by Parser.lastCirkonPresed and registers it with
            // StikerManager before the shop closes.
            if (dataItem.price == 0) {
                GameObject.Find("Rhinestone_" + Parser.lastCirkonPresed).GetComponent<Cirkon>().SetCirkon(dataItem);

                if (Parser.isZoomOut) {
                    GameObject.Find("Main Camera").GetComponent<AnimationSaka>().Target = Parser.lastPrstPresed;
                }

                GameObject.Find("Farbanje").GetComponent<StikerManager>().AddCirkon(GameObject.Find("Rhinestone_" + Parser.lastCirkonPresed).GetComponent<Cirkon>().dataItem);

                base.clikOnMe();
              
                Debug.Log("!!!!!!!!!!!!!!!!!!!!!!!!!!! Cliknuo sam na thumb cirkoni!");
            }
        }
        else if (ShopKarticeManager.pressedShopItem == null) {
            // With no panel open, this one opens.
            ShowBuyHolder();
        }
        else if (ShopKarticeManager.pressedShopItem != this) {
            // If another item's panel is open, it is closed before this one opens.
            ShopKarticeManager.pressedShopItem.HideBuyHolder();
            ShowBuyHolder();
        }
    }

    public override void setShopItem(System.Object item) {
        base.setShopItem(item);
        clearItem();

        // clearItem above nulls dataItem, so the cast parameter is stored afterwards; an object
        // that is not a CirkonItem throws here.
        dataItem = (CirkonItem)item;

        if (dataItem.price == 0) {
            cena.text = string.Empty;
            GetComponent<SpriteRenderer>().sprite = spriteKupljen;
        }
        else {
            cena.text = dataItem.price.ToString();
            GetComponent<SpriteRenderer>().sprite = spriteCena;
        }

        GameObject rinhistones = (GameObject)GameObject.Instantiate(GameObject.Find("RhinestonesInstanca"));
        rinhistones.transform.parent = itemHolder.transform;
        rinhistones.transform.localPosition = new Vector3(0, .4f, 0);

        // The mesh is the child of RhinestonesMesh whose name is dataItem.mesh.
        rinhistones.transform.FindChild("Rhinestone").GetComponent<MeshFilter>().mesh = rhinstoneMesh.FindChild(dataItem.mesh).GetComponent<MeshFilter>().mesh;
        rinhistones.transform.FindChild("Rhinestone").renderer.material.SetColor("_BaseColor", dataItem.baseColor);
    }

    public override void clearItem() {
        dataItem = null;
        base.clearItem();
        Debug.Log("!!!!!!!!!!!!!!!!!!!!!!!!!!! Brisemo item!");
        GetComponent<SpriteRenderer>().sprite = spriteCena;
    }

    public override void Refresh() {
        Debug.Log("!!!!!!!!!!!!!!!!!!!!!!!!!!! Refresujemo item cirkon!");

        // Rebuilds the thumbnail from its own data; this works because the parameter keeps the
        // reference after clearItem nulls the field.
        if (dataItem != null) {
            setShopItem(dataItem);
        }
    }
}
