/*
 * Tests the polish shop. OpenPolishShop stores the coin count in PlayerPrefs before Restart, so
 * the game starts with that much money, then walks to painting and opens the OPI shelf. Slot finds
 * a visible item by its price text, and Bottle reads the colour shown on the bottle. Buying takes
 * two taps: the first opens the buy panel and the second spends the coins.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class ShopTest : Game
{
	/// <summary>The polish shop open on the painting step.</summary>
	void OpenPolishShop(int coins)
	{
		PlayerPrefs.SetInt("MyMoney", coins);
		Restart();
		NewDesign();
		Play("tap Next", "wait 1.5", "tap Next", "wait 1.5", "tap OPI", "wait 1.5");
	}

	static ShopItem Slot(string price)
	{
		return Object.FindObjectsOfType(typeof(ShopItemLak)).Cast<ShopItem>()
			.First(i => i.transform.FindChild("BUY holder/Cena").GetComponent<TextMesh>().text == price && Host.Player.Look().Contains(i.gameObject));
	}

	static Color Bottle()
	{
		return GameObject.Find("Lak holder").transform.FindChild("OPI/OPILak").renderer.material.GetColor("_BaseColor");
	}

	[Fact]
	public void ShopShowsTheCategoryThreeARow()
	{
		OpenPolishShop(0);
		Assert.NotNull(GameObject.Find("MaskaScroll"));
		// The category has 7 items laid out three to a row, and six of them are on screen.
		Assert.Equal(7, ModeManager.listCurrentModeItems.Count);
		ShopKartica red = GameObject.Find("Holder kupovina red_3").GetComponent<ShopKartica>();
		Assert.Equal(0, red.MyCurrentCardNum);
		Assert.Equal(6, Host.Player.Look().Count(g => g.name.StartsWith("Predmet za kupovinu")));
	}

	[Fact]
	public void APricedItemOpensItsBuyPanelAndIsBoughtWithCoins()
	{
		OpenPolishShop(150);
		ShopItem lak6 = Slot("100");
		player.Tap(lak6.gameObject);
		Assert.True(lak6.isInBuyMode);
		Assert.Equal(150, MyPlayer.myMoney);
		player.Tap(lak6.gameObject);
		// 150 coins minus a price of 100 leaves 50; the purchase is stored under the key
		// lak6_guest and recorded in myDataUpdateParseList.
		Assert.Equal(50, MyPlayer.myMoney);
		Assert.True(PlayerPrefs.HasKey("lak6_guest"));
		Assert.Equal("lak6", MyPlayer.myDataUpdateParseList);
		Assert.Equal(1f, Bottle().g);
		Play("wait 3");
		Assert.Null(GameObject.Find("MaskaScroll"));
	}

	[Fact]
	public void TooFewCoinsBuyNothing()
	{
		OpenPolishShop(99);
		ShopItem lak6 = Slot("100");
		Color before = Bottle();
		player.Tap(lak6.gameObject);
		player.Tap(lak6.gameObject);
		// 99 coins is below the price of 100, so both taps do nothing: no buy mode, no key and no
		// colour change.
		Assert.Equal(99, MyPlayer.myMoney);
		Assert.False(PlayerPrefs.HasKey("lak6_guest"));
		Assert.Equal("100", lak6.transform.FindChild("BUY holder/Cena").GetComponent<TextMesh>().text);
		Assert.Equal(before, Bottle());
		Assert.False(lak6.isInBuyMode);
	}

	[Fact]
	public void AnOwnedItemCostsNothingAndAppliesAtOnce()
	{
		// The key is set before Restart, so lak6 starts owned, shows an empty price and applies on
		// a single tap.
		PlayerPrefs.SetInt("lak6_guest", 1);
		OpenPolishShop(0);
		ShopItem lak6 = Slot("");
		player.Tap(lak6.gameObject);
		Assert.Equal(1f, Bottle().g);
		Assert.Equal(0, MyPlayer.myMoney);
	}

	[Fact]
	public void MaskOrEscapeClosesTheShop()
	{
		OpenPolishShop(0);
		player.Tap(Slot("100").gameObject);
		Play("tap MaskaScroll", "wait 2");
		Assert.Null(GameObject.Find("MaskaScroll"));
		// Closing the shop also clears the pressed item.
		Assert.Null(ShopKarticeManager.pressedShopItem);
		Play("tap OPI", "wait 1.5");
		Assert.NotNull(GameObject.Find("MaskaScroll"));
		Play("key Escape", "wait 2");
		Assert.Null(GameObject.Find("MaskaScroll"));
	}

	[Fact]
	public void DragScrollsTheRowsRound()
	{
		OpenPolishShop(0);
		Play("drag Predmet za kupovinu2 0.5 0.1 0.5 4", "wait 3");
		int[] cards = Enumerable.Range(0, 5).Select(r => GameObject.Find("Holder kupovina red_" + r).GetComponent<ShopKartica>().MyCurrentCardNum).ToArray();
		// Before the drag the five rows show cards 0,1,2,0,1, since three cards repeat down the
		// rows.
		Assert.NotEqual(new[] { 0, 1, 2, 0, 1 }, cards);
	}

	[Fact]
	public void ARowPastTheClipsEndTakesTheCardThatManyRowsBefore()
	{
		OpenPolishShop(0);
		ShopKarticeManager shop = GameObject.Find("Polica za kupovinu pozadina").GetComponent<ShopKarticeManager>();
		Animation red4 = GameObject.Find("Holder kupovina red_4").animation, red0 = GameObject.Find("Holder kupovina red_0").animation;
		// Playing the scroll clip directly past its end on row 4, and before its start on row 0,
		// must leave both rows on card 2.
		shop.StartCoroutine(red4.PlayFrame("SCROLL shopa", 50, 200, red4.GetComponent<ShopKartica>()));
		Assert.Equal(0.05f, red4["SCROLL shopa"].normalizedTime, 3);
		Assert.Equal(2, red4.GetComponent<ShopKartica>().MyCurrentCardNum);
		shop.StartCoroutine(red0.PlayFrame("SCROLL shopa", -50, 200, red0.GetComponent<ShopKartica>()));
		Assert.Equal(0.75f, red0["SCROLL shopa"].normalizedTime, 3);
		Assert.Equal(2, red0.GetComponent<ShopKartica>().MyCurrentCardNum);
	}
}
