/*
 * Checks step navigation in the design scene: InterfejsAnimacije.state runs from 0 to 3, and each
 * step shows its own buttons. Previous on step 0 returns to menu scene 0, while Previous when
 * zoomed onto a finger stays on the painting step.
 */
using UnityEngine;
using Xunit;

public class StepsTest : Game
{
	[Fact]
	public void NewDesignOpensTheDesignSceneWithANewHand()
	{
		NewDesign();
		Assert.Equal(1, Engine.LoadedScene);
		// A new hand starts with shape New1 and skin index 0.
		Assert.Equal("New1", SakaBase.sakaItem.noktiShape);
		Assert.Equal(0, SakaBase.sakaItem.bojaKozeIndex);
		Assert.Equal("New1", Parser.getSakaObject(3).GetComponent<MeshCollider>().sharedMesh.name);
		Assert.Equal(0, InterfejsAnimacije.state);
		Assert.True(OnScreen("BojaKoze_0"));
	}

	[Fact]
	public void StepsGoForwardAndBackToTheMenu()
	{
		NewDesign();
		Play("tap Next", "wait 1.5");
		Assert.Equal(1, InterfejsAnimacije.state);
		Assert.True(OnScreen("NoktiShape_New3"));
		Assert.False(OnScreen("BojaKoze_0"));
		Play("tap Next", "wait 1.5");
		Assert.Equal(2, InterfejsAnimacije.state);
		Assert.True(InterfejsAnimacije.isInEditMode);
		Assert.True(OnScreen("Cetkice_4"));
		// Step 3 is reached from the hand view, not while zoomed on a finger.
		Play("tap Hand", "wait 1.5", "tap Next", "wait 1.5");
		Assert.Equal(3, InterfejsAnimacije.state);
		Assert.True(OnScreen("PHOTO"));
		Play("tap Previous", "wait 1.5");
		Assert.Equal(2, InterfejsAnimacije.state);
		Play("tap Hand", "wait 1.5", "tap Previous", "wait 1.5", "tap Previous", "wait 1.5");
		Assert.Equal(0, InterfejsAnimacije.state);
		Assert.True(OnScreen("BojaKoze_0"));
		Play("tap Previous", "wait 3");
		Assert.Equal(0, Engine.LoadedScene);
		Assert.True(OnScreen("Dugme New"));
	}

	[Fact]
	public void PreviousWhileOnAFingerStaysOnThePaintingStep()
	{
		NewDesign();
		Play("tap Next", "wait 1.5", "tap Next", "wait 1.5");
		// Reaching painting zooms onto a finger, which is why the following Previous does not
		// leave step 2.
		Assert.False(Parser.isZoomOut);
		Play("tap Previous", "wait 1.5");
		Assert.Equal(2, InterfejsAnimacije.state);
		Assert.True(OnScreen("Next"));
	}
}
