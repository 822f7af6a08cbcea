/*
 * Drives the design scene through scripted taps, drags and waits, then checks the game state that
 * results: skin colour, nail shape, painted texture pixels, undo, reset, copying between fingers,
 * shop polish and patterns, and camera zoom. The small static helpers read each nail's paint and
 * glitter textures and holder child counts from the objects Parser.getSakaObject returns, so
 * assertions count pixels instead of comparing images. Most tests start from NewDesign and reach
 * painting through Paint, while others open saved card 0, which already carries decorations. Later
 * asserts in a test rely on the state built by its earlier steps, so step order matters.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class PaintingTest : Game
{
	/// <summary>The painting step, the camera on the index finger.</summary>
	void Paint()
	{
		NewDesign();
		// Two Next taps move from the skin step, state 0, through the shape step, state 1, to
		// painting, state 2; the 1.5 second waits let each transition finish before the next input
		// arrives.
		Play("tap Next", "wait 1.5", "tap Next", "wait 1.5");
	}

	static Texture2D Tex(int nail) { return Parser.getSakaObject(nail).GetComponent<NokatBase>().texFarbanje; }
	static Texture2D Mask(int nail) { return Parser.getSakaObject(nail).GetComponent<NokatBase>().texMaskaSljokice; }
	/// <summary>
	/// Only pixels with alpha above 0.5 are counted, so faint stroke edges are ignored; a cleared
	/// texture whose pixels all have alpha 0 counts 0, which is what the Undo and Reset asserts
	/// expect.
	/// </summary>
	static int Painted(Texture2D t) { return t.GetPixels().Count(p => p.a > 0.5f); }
	/// <summary>
	/// Counts the children of the named holder object under a nail, such as its cirkon or sticker
	/// objects.
	/// </summary>
	static int Children(int nail, string holder) { return Parser.getSakaObject(nail).transform.FindChild(holder).childCount; }

	[Fact]
	public void SkinColourColoursTheHand()
	{
		NewDesign();
		Play("tap BojaKoze_3");
		Assert.Equal(3, SakaBase.sakaItem.bojaKozeIndex);
		// Object 0 is the hand itself, so its material colour must equal palette entry 3 of
		// getSakaColor.
		Assert.Equal(Parser.getSakaColor(3), Parser.getSakaObject(0).renderer.material.GetColor("_Color"));
	}

	[Fact]
	public void NailShapeGoesOnAllNails()
	{
		NewDesign();
		Play("tap Next", "wait 1.5", "tap NoktiShape_New3");
		Assert.Equal("New3", SakaBase.sakaItem.noktiShape);
		// Indices 1 to 5 are the five nails; index 0, the hand, has no nail shape to check.
		for (int i = 1; i <= 5; i++)
		{
			Assert.Equal("New3", Parser.getSakaObject(i).GetComponent<MeshCollider>().sharedMesh.name);
			// The first child of each nail holds one object per shape; only the chosen shape is
			// active and the default New1 is switched off.
			Assert.True(Parser.getSakaObject(i).transform.GetChild(0).FindChild("New3").gameObject.activeSelf);
			Assert.False(Parser.getSakaObject(i).transform.GetChild(0).FindChild("New1").gameObject.activeSelf);
		}
	}

	[Fact]
	public void ANewShapeAsksFirstWhenNailsAreDecorated()
	{
		// Opening saved card 0 gives a design with shape New2 and a cirkon on nail 2, so this
		// shape change hits decorated nails.
		Play("tap LogInNO", "tap Dugme Load", "wait 2", "tap KARTICA LOAD 0", "wait 1", "tap Textura Dugmici_11", "wait 4", "tap Next", "wait 1.5");
		Play("tap NoktiShape_New1", "wait 0.5");
		// The shape stays New2 until the dialog is confirmed; closing it keeps both the shape and
		// the cirkon, and only ShapeChangeOK applies New1 and removes the cirkon.
		Assert.Equal("New2", SakaBase.sakaItem.noktiShape);
		Assert.True(OnScreen("ShapeChangeOK"));
		Play("tap ShapeChangeClose");
		Assert.Equal("New2", SakaBase.sakaItem.noktiShape);
		Assert.True(GameObject.Find("Farbanje").GetComponent<StikerManager>().HaveCirkonStiker());
		Play("tap NoktiShape_New1", "wait 0.5", "tap ShapeChangeOK");
		Assert.Equal("New1", SakaBase.sakaItem.noktiShape);
		Assert.False(GameObject.Find("Farbanje").GetComponent<StikerManager>().HaveCirkonStiker());
	}

	[Fact]
	public void ADragPaintsTheNailAndUndoTakesItBack()
	{
		Paint();
		Play("drag 2IndexEdgeNAIL_OBJ 0.2 0.5 0.8 0.5");
		Assert.True(Painted(Tex(2)) > 100);
		// The default polish paints pure red at full alpha, and because it is not glitter, the
		// glitter mask stays empty.
		Color32 c = Tex(2).GetPixels().First(p => p.a >= 1);
		Assert.Equal("255 0 0 255", c.r + " " + c.g + " " + c.b + " " + c.a);
		Assert.Equal(0, Painted(Mask(2)));
		Assert.True(OnScreen("Undo"));
		Play("tap Undo");
		// Undo after a single stroke leaves no painted pixels at all.
		Assert.Equal(0, Painted(Tex(2)));
		// A design left on another tab: the next new design still starts in painting.
		Play("tap Tekst cirkoni", "wait 2", "tap Hand", "wait 1.5", "tap Previous", "wait 1.5", "tap Previous", "wait 1.5", "tap Previous", "wait 3");
		// Painting must still work after three Previous taps from the decoration tab back to the
		// menu and a fresh new design.
		Paint();
		Play("drag 2IndexEdgeNAIL_OBJ 0.2 0.5 0.8 0.5");
		Assert.True(Painted(Tex(2)) > 100);
	}

	[Fact]
	public void UndoAfterTwoStrokesKeepsTheFirst()
	{
		Paint();
		Play("drag 2IndexEdgeNAIL_OBJ 0.2 0.3 0.8 0.3");
		int first = Painted(Tex(2));
		Play("drag 2IndexEdgeNAIL_OBJ 0.2 0.7 0.8 0.7");
		// The second stroke must add pixels; Undo then brings the count back exactly to the first
		// stroke's count, and Undo stays on screen because one stroke remains.
		Assert.True(Painted(Tex(2)) > first);
		Play("tap Undo");
		Assert.Equal(first, Painted(Tex(2)));
		Assert.True(OnScreen("Undo"));
	}

	[Fact]
	public void BrushesPaintTheirSizes()
	{
		Paint();
		// Each brush paints a dab with a drag whose start and end match, is measured, then undone,
		// so each count covers only that brush; the first three and the last three must each grow
		// in order, and the two groups are not compared.
		int[] sizes = new[] { "Cetkice_1", "Cetkice_2", "Cetkice_4", "tackica 3", "tackica 2", "tackica 1" }.Select(brush =>
		{
			Play("tap " + brush, "drag 2IndexEdgeNAIL_OBJ 0.5 0.5 0.5 0.5");
			int n = Painted(Tex(2));
			Play("tap Undo");
			return n;
		}).ToArray();
		for (int i = 1; i < 3; i++)
			Assert.True(sizes[i] > sizes[i - 1], string.Join(",", sizes));
		for (int i = 4; i < 6; i++)
			Assert.True(sizes[i] > sizes[i - 1], string.Join(",", sizes));
		// Cetkice_14 is only required to paint something.
		Play("tap Cetkice_14", "drag 2IndexEdgeNAIL_OBJ 0.5 0.5 0.5 0.5");
		Assert.True(Painted(Tex(2)) > 0);
	}

	[Fact]
	public void ResetClearsTheCurrentNailAndResetAllEveryNail()
	{
		Play("tap LogInNO", "tap Dugme Load", "wait 2", "tap KARTICA LOAD 0", "wait 1", "tap Textura Dugmici_11", "wait 4");
		Play("tap Next", "wait 1.5", "tap Next", "wait 1.5");
		// Reset acts on the current nail, 2, only: its paint and cirkon go, while the paint on
		// nail 4, the sticker on nail 3 and the ring on finger 2 stay until ResetAll from the hand
		// view clears them.
		Assert.True(Painted(Tex(2)) > 0 && Painted(Tex(4)) > 0);
		Play("tap Reset");
		Assert.Equal(0, Painted(Tex(2)));
		Assert.Equal(0, Children(2, "CirkonHolder"));
		Assert.True(Painted(Tex(4)) > 0);
		Assert.Equal(1, Children(3, "StikerHolder"));
		Assert.NotNull(GameObject.Find("RingInstanca_2").GetComponent<Jewel>().GetJewel());
		Play("tap Hand", "wait 1.5", "tap ResetAll");
		Assert.Equal(0, Painted(Tex(4)));
		Assert.Equal(0, Children(3, "StikerHolder"));
		Assert.Null(GameObject.Find("RingInstanca_2").GetComponent<Jewel>().GetJewel());
	}

	[Fact]
	public void AnOwnedPolishRecoloursBottleBrushesAndPaint()
	{
		Paint();
		Play("tap OPI", "wait 1.5");
		// Several shop items share a name, so the slot is picked by name together with its row
		// parent.
		ShopItem slot = Object.FindObjectsOfType(typeof(ShopItemLak)).Cast<ShopItem>().First(i => i.name == "Predmet za kupovinu2" && i.transform.parent.name == "Holder kupovina red_3");
		player.Tap(slot.gameObject);
		Play("wait 3");
		Color plava = new Color(0.1f, 0.3f, 0.9f, 1);
		// The colours are compared as Color32 so that float rounding in the material does not fail
		// the check; bottle, brush sprite and painted pixels must all take the bought colour.
		Assert.Equal((Color32)plava, (Color32)GameObject.Find("Lak holder").transform.FindChild("OPI/OPILak").renderer.material.GetColor("_BaseColor"));
		Assert.Equal((Color32)plava, (Color32)GameObject.Find("Cetkice_4").transform.FindChild("Cetkice_6").GetComponent<SpriteRenderer>().color);
		Play("drag 2IndexEdgeNAIL_OBJ 0.2 0.5 0.8 0.5");
		Assert.Equal((Color32)plava, (Color32)Tex(2).GetPixels().First(p => p.a >= 1));
		Assert.Equal(0, Painted(Mask(2)));
	}

	[Fact]
	public void AGlitterPolishMarksTheGlitterMask()
	{
		Paint();
		Play("tap OPI", "wait 1.5");
		player.Tap(Object.FindObjectsOfType(typeof(ShopItemLak)).Cast<ShopItem>().First(i => i.name == "Predmet za kupovinu3" && i.transform.parent.name == "Holder kupovina red_3").gameObject);
		Play("wait 3", "drag 2IndexEdgeNAIL_OBJ 0.2 0.5 0.8 0.5");
		// Glitter polish marks the mask wherever paint landed: the mask's count above half alpha
		// equals the paint's count of any alpha above 0.
		Assert.Equal(Tex(2).GetPixels().Count(p => p.a > 0), Painted(Mask(2)));
		Assert.True(Painted(Mask(2)) > 100);
	}

	/// <summary>A 4x4 atlas whose cell (x, y) is white where its left half is, clear elsewhere.</summary>
	static Texture2D Atlas()
	{
		// Cells are 16 pixels wide, and x % 16 < 8 makes the left half of each cell white; for
		// example x 5 and x 21 are white and x 12 is clear, so any cell covers exactly half its
		// area.
		Texture2D atlas = new Texture2D(64, 64);
		for (int y = 0; y < 64; y++)
			for (int x = 0; x < 64; x++)
				atlas.SetPixel(x, y, x % 16 < 8 ? Color.white : new Color(0, 0, 0, 0));
		return atlas;
	}

	[Fact]
	public void APatternFromTheShopFillsTheShelfAndGoesOnTheNail()
	{
		Paint();
		// The shelf texture is replaced before the shop opens, so whatever cell the pattern uses
		// paints exactly half of the square nail texture.
		GameObject.Find("drugaPolica za kupovinu nova_5").transform.FindChild("Quad").renderer.material.SetTexture("_node_2", Atlas());
		Play("tap drugaPolica za kupovinu nova_5", "wait 0.5", "tap Change", "wait 1.5");
		Assert.Equal("PATERNS", ModeManager.mode);
		ShopItem slot = Object.FindObjectsOfType(typeof(ShopItemPatern)).Cast<ShopItem>().First(i => i.name == "Predmet za kupovinu3" && i.transform.parent.name == "Holder kupovina red_3");
		player.Tap(slot.gameObject);
		Assert.Equal(2, GameObject.Find("drugaPolica za kupovinu nova_5").GetComponent<Patern>().dataItem.texOffsetX);
		Assert.Equal(NokatBase.velicinaTeksture * NokatBase.velicinaTeksture / 2, Painted(Tex(2)));
		// After Undo, placing the same pattern again from the shelf with Place must give the same
		// half coverage.
		Play("tap Undo", "wait 3", "tap drugaPolica za kupovinu nova_5", "wait 0.5", "tap Place");
		Assert.Equal(NokatBase.velicinaTeksture * NokatBase.velicinaTeksture / 2, Painted(Tex(2)));
	}

	[Fact]
	public void CopyTakesPaintDecorationsAndRingToAnotherFinger()
	{
		Play("tap LogInNO", "tap Dugme Load", "wait 2", "tap KARTICA LOAD 0", "wait 1", "tap Textura Dugmici_11", "wait 4");
		Play("tap Next", "wait 1.5", "tap Next", "wait 1.5", "tap Hand", "wait 1.5", "tap Copy", "wait 1");
		Assert.True(OnScreen("Copy dugme_4"));
		// In copy mode a tap picks the source and the next tap picks the target; tapping button 4
		// twice cancels, so copyActiveState returns to 0 and finger 3 gets no ring.
		Play("tap Copy dugme_4", "tap Copy dugme_4");
		Assert.Equal(0, Interfejs.copyActiveState);
		Assert.Null(GameObject.Find("RingInstanca_3").GetComponent<Jewel>().GetJewel());
		Play("tap Copy dugme_2", "tap Copy dugme_5");
		Assert.Equal(1, Children(5, "CirkonHolder"));
		// The copy keeps the pixel count but gives nail 5 its own texture object instead of
		// sharing nail 2's texture.
		Assert.Equal(Painted(Tex(2)), Painted(Tex(5)));
		Assert.NotSame(Tex(2), Tex(5));
		Play("tap Copy dugme_4", "tap Copy dugme_3");
		Assert.Equal("ring1", GameObject.Find("RingInstanca_1").GetComponent<Jewel>().GetJewel().idJewel);
		Play("tap Copy dugme_1", "tap Copy dugme_2", "wait 0.1");
		// Copying from finger 1, which is bare, onto finger 2 clears its paint and cirkon.
		Assert.Equal(0, Painted(Tex(2)));
		Assert.Equal(0, Children(2, "CirkonHolder"));
		Play("tap Copy", "wait 1");
		// A second Copy tap leaves copy mode, sets state -1 and hides the buttons; tapping the
		// nail then zooms back in so painting works again.
		Assert.Equal(-1, Interfejs.copyActiveState);
		Assert.False(OnScreen("Copy dugme_4"));
		Play("tap 2IndexEdgeNAIL_OBJ", "wait 1", "drag 2IndexEdgeNAIL_OBJ 0.2 0.5 0.8 0.5");
		Assert.True(Painted(Tex(2)) > 0);
	}

	[Fact]
	public void CameraZoomsBetweenHandAndFingerAndTheHandTurns()
	{
		Paint();
		// On the painting step the camera targets finger 2, the index finger.
		Assert.Equal(2, GameObject.Find("Main Camera").GetComponent<AnimationSaka>().Target);
		Play("tap HandRight", "wait 1");
		Assert.True(Parser.isZoomOut);
		Assert.True(OnScreen("Copy"));
		Play("tap 4RingEdgeNAIL_OBJ", "wait 1");
		// Tapping the ring nail while zoomed out records finger 4 and makes that nail
		// StikerManager's current nail.
		Assert.Equal(4, Parser.lastPrstPresed);
		Assert.Equal(Parser.getSakaObject(4).transform, StikerManager.currentNail);
		Assert.True(OnScreen("Hand"));
		Play("key Escape", "wait 1");
		Assert.True(Parser.isZoomOut);
		float before = Parser.getSakaObject(0).transform.eulerAngles.y;
		Play("drag HandLoRezNailsHiRezLinked06 1 0.2 0.3 0.8 0.3");
		// Dragging over the hand mesh turns the hand about its y axis.
		Assert.NotEqual(before, Parser.getSakaObject(0).transform.eulerAngles.y);
	}
}
