/*
 * Base behaviour for a shop thumbnail. Awake caches its child holders and shared scene objects.
 * setShopItem and clearItem reset the buy panel and remove the shown model, and subclasses
 * override clikOnMe to buy or apply an item. ShowBuyHolder records the item in
 * ShopKarticeManager.pressedShopItem, which subclasses use to keep one buy panel open at a time.
 */
using UnityEngine;
using System.Collections;
using System;

public class ShopItem : MonoBehaviour {

    protected TextMesh cena;
    protected GameObject buyHolder;
    protected GameObject itemHolder;
    protected FarbanjeManager farbanjeManager;
    protected Transform rhinstoneMesh;
    protected Transform ringsMesh;

    public bool isInBuyMode;

    protected Sprite spriteCena;
    protected Sprite spriteKupljen;

    public virtual void clikOnMe() {
        Debug.Log("!!!!!!!!!!!!!!!!!!!!!!!!!!! Cliknuo sam na thumb!");

        // The base click closes the whole shop half a second later.
        Invoke("HideScroll", 0.5f);
    }

    void HideScroll() {
        GameObject.Find("Ceo SHOP").animation.PlayFromEnd("SHOP izlazi");
    }
	public virtual void setShopItem(System.Object item) {
        buyHolder.animation.SetOnStart("Buy izlazi");
        isInBuyMode = false;
    }

    public virtual void clearItem() {
        cena.text = string.Empty;
        // Every child of the item holder is destroyed, removing whatever model a subclass added.
        foreach (Transform child in itemHolder.transform) {
            Destroy(child.gameObject);
        }
    }

    public void ShowBuyHolder() {
        Debug.Log("ShowBuyHolder : " + gameObject.name);
        isInBuyMode = true;
        ShopKarticeManager.pressedShopItem = this;

        transform.FindChild("BUY holder").animation.PlayFromStart("Buy izlazi");
    }

    public void HideBuyHolder() {
        Debug.Log("HideBuyHolder : " + gameObject.name);
        isInBuyMode = false;

        transform.FindChild("BUY holder").animation.PlayFromEnd("Buy izlazi");
    }

	// Use this for initialization
	void Awake () {
        itemHolder = transform.FindChild("ItemHolder").gameObject;
        buyHolder = transform.FindChild("BUY holder").gameObject;
        cena = buyHolder.transform.FindChild("Cena").GetComponent<TextMesh>();


        farbanjeManager = GameObject.Find("Farbanje").GetComponent<FarbanjeManager>();
        rhinstoneMesh = GameObject.Find("RhinestonesMesh").transform;
        ringsMesh = GameObject.Find("RingsMesh").transform;

        // The priced and bought backgrounds are taken from two scene sprites so subclasses can
        // swap them.
        spriteCena = GameObject.Find("Predmet za kupovinu Cena").GetComponent<SpriteRenderer>().sprite;
        spriteKupljen = GameObject.Find("Predmet za kupovinu Kupljen").GetComponent<SpriteRenderer>().sprite;
    }

    /// <summary>
    /// Puts the clip at its start while the text is updated, then after one frame puts it at its
    /// end.
    /// </summary>
    IEnumerator SetLanguage() {
        buyHolder.animation.SetOnStart("Buy izlazi");
        
        GameObject.Find("LanguageManager").GetComponent<LanguageManager>().SetBuyItemShop(buyHolder.transform.FindChild("BUY ?").GetChild(0).gameObject);

        yield return null;
        buyHolder.animation.SetOnEnd("Buy izlazi");
    }

    public virtual void Refresh() {
        Debug.Log("!!!!!!!!!!!!!!!!!!!!!!!!!!! Refresujemo item!");

    }
}
