/*
 * Plays the painting step of a new design and checks its decorations: the tabs swap the palettes
 * and the shop's category, and rhinestones, stickers and rings are placed, edited and removed
 * through taps, drags and keys. Each test opens its tab through Tab, then reads the result back
 * from the scene objects and the game's static state. Holder finds a named child of the object
 * Parser.getSakaObject gives for a number. Piece takes that holder's last child, so after a place
 * or a copy it is the newest piece.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class DecorationsTest : Game
{
	/// <summary>The painting step with that tab open.</summary>
	void Tab(string tab)
	{
		NewDesign();
		Play("tap Next", "wait 1.5", "tap Next", "wait 1.5", "tap " + tab, "wait 2");
	}

	static Transform Holder(int nail, string holder) { return Parser.getSakaObject(nail).transform.FindChild(holder); }
	static GameObject Piece(int nail, string holder) { return Holder(nail, holder).GetChild(Holder(nail, holder).childCount - 1).gameObject; }
	static Vector3 CommandHolder() { return GameObject.Find("StikerComandHolder").transform.position; }

	[Fact]
	public void TabsSwapThePalettesAndTheShopsCategory()
	{
		Tab("Tekst cirkoni");
		Assert.Equal("CIRKONI", ModeManager.mode);
		Assert.True(OnScreen("Rhinestone_0"));
		Assert.False(OnScreen("Cetkice_4"));
		Play("tap Tekst stikeri", "wait 2");
		Assert.True(OnScreen("StikerInterface_0"));
		Assert.False(OnScreen("Rhinestone_0"));
		Play("tap StikerInterface_1", "wait 0.5", "tap Change", "wait 1.5");
		Assert.IsType<StikerItem>(ModeManager.listCurrentModeItems[0]);
		Assert.Contains(Object.FindObjectsOfType(typeof(Stiker)).Cast<Stiker>(), s => s.transform.parent != null && s.transform.parent.name == "ItemHolder");
		Play("key Escape", "wait 2", "tap Tekst lakovi", "wait 2");
		Assert.True(OnScreen("Cetkice_4"));
		Assert.True(OnScreen("OPI"));
	}

	[Fact]
	public void ARhinestoneIsPlacedSelectedMovedTurnedScaledCopiedAndRemoved()
	{
		Tab("Tekst cirkoni");
		Play("tap Rhinestone_1", "wait 0.5", "tap Place", "wait 0.5");
		Assert.Equal(1, Holder(2, "CirkonHolder").childCount);
		GameObject cirkon = Piece(2, "CirkonHolder");
		Assert.Equal("cirkon1", GameObject.Find("Rhinestone_1").GetComponent<Cirkon>().dataItem.idCirkon);
		Assert.Equal("Cirkon1", cirkon.GetComponent<Cirkon>().dataItem.mesh);
		Play("key Escape", "tap 2IndexEdgeNAIL_OBJ", "wait 1");
		GameObject.Find("Interfejs kamera").GetComponent<Interfejs>().SetStikerComandHolder(new Vector3(-500, -500, 0));
		player.Tap(cirkon);
		Assert.True(OnScreen("StikerRotation"));
		Vector3 before = cirkon.transform.position;
		player.Drag(cirkon.name, 0.5f, 0.5f, 0.5f, -1.5f);
		Assert.True(cirkon.transform.position.y < before.y - 0.1f);
		RaycastHit hit;
		// Casting from one unit in front of the moved piece onto layer 9 only checks that the
		// piece still lies over object 2 after the drag.
		Assert.True(Physics.Raycast(new Ray(cirkon.transform.position - Vector3.forward, Vector3.forward), out hit, 5, 1 << 9));
		Assert.Equal(Parser.getSakaObject(2), hit.collider.gameObject);
		Play("drag StikerRotation 0.5 0.5 3 0.5");
		float z = cirkon.transform.eulerAngles.z;
		// eulerAngles wraps into 0 to 360, so a turn of at least 5 degrees either way lands
		// between 5 and 355; a turn of -10 reads as 350.
		Assert.True(z > 5 && z < 355, z.ToString());
		Vector3 scale = cirkon.transform.localScale;
		Play("drag StikerZoom 0.5 0.5 3 0.5");
		Assert.True(cirkon.transform.localScale.x > scale.x);
		Play("tap StikerCopy");
		Assert.Equal(2, Holder(2, "CirkonHolder").childCount);
		// The copy keeps the enlarged scale, compared to three decimal places.
		Assert.Equal(cirkon.transform.localScale.x, Piece(2, "CirkonHolder").transform.localScale.x, 3);
		Play("tap StikerRemove", "wait 0.1");
		Assert.Equal(1, Holder(2, "CirkonHolder").childCount);
	}

	[Fact]
	public void AStickerFromTheShopGoesOnTheNail()
	{
		Tab("Tekst stikeri");
		Play("tap StikerInterface_2", "wait 0.5", "tap Change", "wait 1.5");
		ShopItem slot = Object.FindObjectsOfType(typeof(ShopItemStiker)).Cast<ShopItem>().First(i => i.name == "Predmet za kupovinu2" && i.transform.parent.name == "Holder kupovina red_3");
		player.Tap(slot.gameObject);
		Assert.Equal(1, Holder(2, "StikerHolder").childCount);
		// Buying the second slot of row 3 gives the placed sticker the same texture offset as the
		// second sticker of the palette.
		Assert.Equal(1, Piece(2, "StikerHolder").GetComponent<Stiker>().dataItem.texOffsetX);
		Assert.Equal(1, GameObject.Find("StikerInterface_2").GetComponent<Stiker>().dataItem.texOffsetX);
	}

	[Fact]
	public void APressOnACommandButtonDoesNotMoveThePieceAndTheTurnIsKept()
	{
		Tab("Tekst stikeri");
		Play("tap StikerInterface_0", "wait 0.5", "tap Place", "wait 0.5");
		GameObject stiker = Piece(2, "StikerHolder");
		Vector3 before = stiker.transform.position;
		Play("drag StikerRotation 0.5 0.5 -4 -4");
		// The drag starts on the rotate button, so the piece must stay put while it turns. The
		// angle is kept in Stikerovanje's static field for the next piece.
		Assert.Equal(before, stiker.transform.position);
		float turn = stiker.transform.eulerAngles.z;
		Assert.Equal(turn, Stikerovanje.lastRotationPosZ, 3);
		Assert.True(OnScreen("StikerRotation"));
		Play("tap StikerCopy");
		Assert.Equal(2, Holder(2, "StikerHolder").childCount);
		// The copy takes the turn both on its transform and on its LastRotation component, to one
		// decimal place.
		Assert.Equal(turn, Piece(2, "StikerHolder").transform.eulerAngles.z, 1);
		Assert.Equal(turn, Piece(2, "StikerHolder").GetComponent<LastRotation>().lastRotationPosZ, 1);
	}

	[Fact]
	public void ARingGoesOnTheChosenFingerAndIsRemoved()
	{
		Tab("Tekst nakit");
		Assert.True(Parser.isZoomOut);
		Play("tap RingInterface_2", "wait 0.5", "tap Place", "wait 0.5");
		Assert.True(OnScreen("Dugme da bira prst_1"));
		Play("tap Dugme da bira prst_1", "wait 0.5");
		Jewel ring = GameObject.Find("RingInstanca_1").GetComponent<Jewel>();
		Assert.Equal("ring2", ring.GetJewel().idJewel);
		Assert.Equal("ring2", Parser.getSakaObject(3).GetComponent<NokatBase>().GetNokatItem(false).jewel.idJewel);
		// With the jewel command holder moved, JewelRemove stays hidden until the ring itself is
		// tapped.
		GameObject.Find("Interfejs kamera").GetComponent<Interfejs>().SetJewelEditComandHolder(new Vector3(500, 500, 0));
		Assert.False(OnScreen("JewelRemove"));
		Play("tap RingInstanca_1");
		Assert.True(OnScreen("JewelRemove"));
		Play("tap JewelRemove");
		Assert.Null(ring.GetJewel());
		Assert.Null(Parser.getSakaObject(3).GetComponent<NokatBase>().GetNokatItem(false).jewel);
		Assert.False(OnScreen("RingInstanca_1"));
	}
}
