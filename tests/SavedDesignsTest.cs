/*
 * Covers save storage: SavedItems.xml under the data folder lists saves by indexName, and each
 * save also has its own design XML, thumbnail and texture files, which the load album shows and
 * deletes. Tests either drive the whole interface, where SaveADesign walks every step and confirms
 * the save, or write SavedItems.xml directly and call Restart so the game reads it again. A fresh
 * run holds samples 0 and 1, so the first new save is number 2.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class SavedDesignsTest : Game
{
	static LoadItem Card(string number)
	{
		// Matches a card by the "N. " prefix of its caption, limited to objects in
		// Host.Player.Look(), because several LoadItem objects may carry the same caption.
		return Object.FindObjectsOfType(typeof(LoadItem)).Cast<LoadItem>()
			.Where(c => c.transform.FindChild("New Text").GetComponent<TextMesh>().text.StartsWith(number + ". "))
			.First(c => Host.Player.Look().Contains(c.gameObject));
	}

	static string[] SavedNumbers(string data)
	{
		// Splits on the indexName attribute text and keeps everything up to the next quote; for
		// example, indexName="7" gives "7". Skip(1) drops the text before the first entry, and the
		// numbers come out in file order.
		return File.ReadAllText(Path.Combine(data, "Save/XML/SavedItems.xml")).Split("indexName=\"").Skip(1).Select(s => s.Split('"')[0]).ToArray();
	}

	/// <summary>A new design with paint on the index nail, saved.</summary>
	void SaveADesign()
	{
		NewDesign();
		// Paints one stroke on the index nail, then goes through the remaining steps to
		// FinishSaveOK; the 4 second wait lets the game return to the menu scene.
		Play("tap Next", "wait 1.5", "tap Next", "wait 1.5", "drag 2IndexEdgeNAIL_OBJ 0.3 0.5 0.7 0.5",
			"tap Hand", "wait 1.5", "tap Next", "wait 1.5", "tap Next", "wait 1", "tap FinishSaveOK", "wait 4");
	}

	[Fact]
	public void FirstStartWritesTheSamplesAndASecondStartReadsThem()
	{
		Assert.True(Directory.Exists(Path.Combine(data, "Save/Textures")));
		// A first start writes samples 0 and 1 and logs its first-run message.
		Assert.Equal(new[] { "0", "1" }, SavedNumbers(data));
		Assert.True(Logged("Statujem PRVI put."));
		File.WriteAllText(Path.Combine(data, "Save/XML/SavedItems.xml"), "<SavedItems><SaveItem indexName=\"7\" userName=\"guest\" date=\"2020-01-02T00:00:00\" /></SavedItems>");
		// After SavedItems.xml is rewritten with the single entry 7, Restart must build
		// listSaveItem from that file, and the second-run message appears once the player goes
		// back to the menu.
		Restart();
		Assert.Equal(7, Parser.listSaveItem.Single().indexName);
		NewDesign();
		Play("tap Previous", "wait 3");
		Assert.True(Logged("Startujem DRUGI put."));
	}

	[Fact]
	public void AlbumShowsTheSavesAndGoesBack()
	{
		Play("tap LogInNO", "tap Dugme Load", "wait 2");
		Assert.True(GameObject.Find("Main Camera").transform.localPosition.x > 0.1f);
		LoadItem sample = Card("0");
		Assert.Equal("0. 06/01/2015", sample.transform.FindChild("New Text").GetComponent<TextMesh>().text);
		Assert.NotNull(sample.transform.FindChild("ThumbLoad").renderer.material.GetTexture("_node_2"));
		Play("tap BackToMain", "wait 1.5");
		Assert.True(GameObject.Find("Main Camera").transform.localPosition.x < 0.1f);
		Play("tap Dugme Load", "wait 2", "key Escape", "wait 1.5");
		Assert.True(GameObject.Find("Main Camera").transform.localPosition.x < 0.1f);
	}

	[Fact]
	public void DragScrollsTheRowsRound()
	{
		// Ten saves make five cards on the four rows.
		File.WriteAllText(Path.Combine(data, "Save/XML/SavedItems.xml"), "<SavedItems>" + string.Concat(Enumerable.Range(0, 10).Select(i => "<SaveItem indexName=\"" + i + "\" userName=\"guest\" date=\"2015-06-01T00:00:00\" />")) + "</SavedItems>");
		Restart();
		Play("tap LogInNO", "tap Dugme Load", "wait 2");
		Transform red = GameObject.Find("LOAD_red_2").transform;
		float y = red.localPosition.y;
		Play("drag KARTICA LOAD 0 0.5 0.8 0.5 0.3");
		// Even a short drag moves the row down while it is under way.
		Assert.True(red.localPosition.y < y);
		Play("drag KARTICA LOAD 0 0.5 0.2 0.5 3", "wait 3");
		// Top to bottom, each row holds the card before the one above it.
		int[] cards = Enumerable.Range(0, 4).Select(r => GameObject.Find("LOAD_red_" + r)).OrderByDescending(r => r.transform.localPosition.y).Select(r => r.GetComponent<LoadKartica>().MyCurrentCardNum).ToArray();
		// Rows are read from top to bottom, and the long drag must have moved them off the start
		// order 3,2,1,0; for example, if the top row holds 2, the rows below hold 1, 0 and 4,
		// since (0 + 4) % 5 is 4.
		Assert.NotEqual(new[] { 3, 2, 1, 0 }, cards);
		for (int i = 1; i < 4; i++)
			Assert.Equal((cards[i - 1] + 4) % 5, cards[i]);
	}

	[Fact]
	public void LoadingASampleOpensItsDesign()
	{
		Play("tap LogInNO", "tap Dugme Load", "wait 2");
		player.Tap(Card("0").gameObject);
		Play("wait 1", "tap Textura Dugmici_12", "wait 1");
		// Textura Dugmici_12 cancels the load and clears the pressed card, while Dugmici_11
		// confirms it and opens scene 1.
		Assert.Null(InterfejsMain.pressedLoadItem);
		player.Tap(Card("0").gameObject);
		Play("wait 1", "tap Textura Dugmici_11", "wait 3");
		Assert.Equal(1, Engine.LoadedScene);
		Assert.Equal("New2", SakaBase.sakaItem.noktiShape);
		Assert.Equal(1, SakaBase.sakaItem.bojaKozeIndex);
		Assert.Equal(1, Parser.getSakaObject(2).transform.FindChild("CirkonHolder").childCount);
		Assert.Equal(1, Parser.getSakaObject(3).transform.FindChild("StikerHolder").childCount);
		Assert.Equal("ring1", GameObject.Find("RingInstanca_2").GetComponent<Jewel>().GetJewel().idJewel);
		Color paint = Parser.getSakaObject(2).GetComponent<NokatBase>().texFarbanje.GetPixel(64, 64);
		// The sample's paint at pixel (64, 64) has a red channel of 200.
		Assert.Equal(200, ((Color32)paint).r);
	}

	[Fact]
	public void SavingWritesTheDesignAndTheAlbumShowsIt()
	{
		SaveADesign();
		Assert.Equal(0, Engine.LoadedScene);
		// Save number 2 writes its design XML, thumbnail and two texture files.
		foreach (string f in new[] { "Save/XML/SakaSave2.xml", "thumbScreenShoot2.png", "Save/Textures/TexCrtanje2_2.png", "Save/Textures/TexMaskaSljokice5_2.png" })
			Assert.True(File.Exists(Path.Combine(data, f)), f);
		Assert.Equal(new[] { "0", "1", "2" }, SavedNumbers(data));
		Play("tap LogInNO", "tap Dugme Load", "wait 2");
		player.Tap(Card("2").gameObject);
		Play("wait 1", "tap Textura Dugmici_11", "wait 3");
		Texture2D paint = Parser.getSakaObject(2).GetComponent<NokatBase>().texFarbanje;
		Assert.Contains(paint.GetPixels(), p => p.a > 0.9f);
	}

	[Fact]
	public void FinishSaveCloseReturnsWithoutSaving()
	{
		NewDesign();
		// FinishSaveClose returns to the menu and adds no entry.
		Play("tap Next", "wait 1.5", "tap Next", "wait 1.5", "tap Hand", "wait 1.5", "tap Next", "wait 1.5", "tap Next", "wait 1", "tap FinishSaveClose", "wait 3");
		Assert.Equal(0, Engine.LoadedScene);
		Assert.Equal(new[] { "0", "1" }, SavedNumbers(data));
	}

	[Fact]
	public void DeletingASaveRemovesItsFilesAndEntry()
	{
		SaveADesign();
		Play("tap LogInNO", "tap Dugme Load", "wait 2");
		player.Tap(Card("2").transform.FindChild("Delete").gameObject);
		// Delete is a child of the card and still needs confirming; afterwards the Textures folder
		// is empty again, so the sample saves keep no files there.
		Play("wait 1", "tap Textura Dugmici_11", "wait 2");
		Assert.Equal(new[] { "0", "1" }, SavedNumbers(data));
		Assert.False(File.Exists(Path.Combine(data, "Save/XML/SakaSave2.xml")));
		Assert.False(File.Exists(Path.Combine(data, "thumbScreenShoot2.png")));
		Assert.Empty(Directory.GetFiles(Path.Combine(data, "Save/Textures")));
		Assert.Equal(2, Parser.listSaveItem.Count);
		player.Tap(Card("0").transform.FindChild("Delete").gameObject);
		Play("wait 1", "tap Textura Dugmici_11", "wait 2");
		Assert.Equal(new[] { "1" }, SavedNumbers(data));
		// A sample save can be deleted as well, and no exception is logged.
		Assert.False(Logged("Exception"));
	}

	[Fact]
	public void ANewSaveTakesTheNextNumberEvenAfterADelete()
	{
		SaveADesign();
		Play("tap LogInNO", "tap Dugme Load", "wait 2");
		player.Tap(Card("2").transform.FindChild("Delete").gameObject);
		Play("wait 1", "tap Textura Dugmici_11", "wait 2", "tap BackToMain", "wait 1");
		SaveADesign();
		// Save numbers are not reused: after 2 is deleted, the next save takes 3.
		Assert.Equal(new[] { "0", "1", "3" }, SavedNumbers(data));
	}

	[Fact]
	public void DesignXmlComesBackWhole()
	{
		SakaItem saka = new SakaItem { bojaKozeIndex = 4, noktiShape = "New3" };
		NokatItem nokat = new NokatItem(2);
		nokat.listCirkoni.Add(new CirkonItem { idCirkon = "c", mesh = "Cirkon1", baseColor = new Color(0.25f, 0.5f, 1, 1), localPosition = new Vector3(0.1f, -0.2f, 0.3f), localScale = Vector3.one });
		nokat.listStikeri.Add(new StikerItem { idStiker = "s", texOffsetX = 3, texOffsetY = 5, localRotation = new Vector3(0, 0, 45) });
		nokat.jewel = new JewelItem { idJewel = "r", mesh = "Ring0", materialDragulj2 = "DraguljPlavi" };
		nokat.jewel.listCirkon.Add(new CirkonItem { mesh = "Cirkon2" });
		saka.listNokti.Add(nokat);
		// SaveXMLsakaDesign names its file after saveIndex, so index 9 writes SakaSave9.xml.
		Parser.saveIndex = 9;
		Parser.SaveXMLsakaDesign(saka);
		SakaItem back = Parser.ReadXMLsakaDesign(File.ReadAllText(Path.Combine(data, "Save/XML/SakaSave9.xml")));
		Assert.Equal("New3", back.noktiShape);
		Assert.Equal(4, back.bojaKozeIndex);
		NokatItem n = back.listNokti.Single();
		Assert.Equal(2, n.indexNokat);
		Assert.Equal(new Vector3(0.1f, -0.2f, 0.3f), n.listCirkoni.Single().localPosition);
		Assert.Equal(0.5f, n.listCirkoni.Single().baseColor.g);
		Assert.Equal(5, n.listStikeri.Single().texOffsetY);
		Assert.Equal("DraguljPlavi", n.jewel.materialDragulj2);
		Assert.Equal("Cirkon2", n.jewel.listCirkon.Single().mesh);
		// Reading returns null when the root element is wrong or when listNokti holds an
		// unexpected element.
		Assert.Null(Parser.ReadXMLsakaDesign("<SavedItems />"));
		Assert.Null(Parser.ReadXMLsakaDesign("<SakaItem><listNokti><Interfejs /></listNokti></SakaItem>"));
	}
}
