/*
 * Plays the main menu and the photo step and checks what they show, save and log: the sound switch
 * and the chosen language surviving a Restart, settings and Escape, the store link, poses and
 * backgrounds, and writing and sharing a photo. Text walks a slash-separated path, finding the
 * first name with GameObject.Find and each later one as a child, and returns that object's
 * TextMesh text; a wrong name ends in a null reference. PhotoStep reaches the photo step by
 * tapping Next twice, then Hand, then Next.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuAndShareTest : Game
{
	static string Text(string path)
	{
		string[] p = path.Split('/');
		Transform t = GameObject.Find(p[0]).transform;
		foreach (string child in p.Skip(1))
			t = t.FindChild(child);
		return t.GetComponent<TextMesh>().text;
	}

	[Fact]
	public void SoundSwitchesAndTheChoiceOutlivesARestart()
	{
		Play("tap LogInNO", "tap Dugme inventori", "wait 1");
		Assert.Equal("Sound on", Text("MENI prvi/Dugme Sound/New Text"));
		Play("tap Dugme Sound");
		Assert.False(SoundManager.soundOn);
		Assert.Equal("Sound off", Text("MENI prvi/Dugme Sound/New Text"));
		// Restart runs the game again on the same data, so the switch must come from what was
		// saved.
		Restart();
		Assert.False(SoundManager.soundOn);
		Assert.Equal("Sound off", Text("MENI prvi/Dugme Sound/New Text"));
		// While the loading picture shows, a tap neither switches nor shrinks the button.
		Play("tap LogInNO", "tap Dugme inventori", "wait 1");
		// Showing the loading picture by hand puts the menu in its loading state for the next tap.
		GameObject.Find("Loading_0").GetComponent<SpriteRenderer>().enabled = true;
		Vector3 size = GameObject.Find("Dugme Sound").transform.localScale;
		Play("tap Dugme Sound");
		Assert.False(SoundManager.soundOn);
		Assert.Equal(size, GameObject.Find("Dugme Sound").transform.localScale);
	}

	[Fact]
	public void AFlagPicksTheLanguageForMenuAlbumAndDesignAndItIsKept()
	{
		Play("tap LogInNO", "wait 0.5");
		Assert.Equal("Load?", Text("LOAD_red_0/KARTICA LOAD 0/Textura Dugmici_18/Load?"));
		Play("tap Izabrana zastava", "wait 1");
		Assert.True(OnScreen("Izabrana zastava3"));
		// The third flag gives German, as the texts checked below show.
		Play("tap Izabrana zastava3", "wait 1");
		Assert.False(OnScreen("Izabrana zastava3"));
		Assert.Equal("Neu", Text("MENI prvi/Dugme New/New Text"));
		Assert.Equal("Anmelden", Text("MENI prvi/Dugme Back/New Text"));
		Assert.Equal("Löschen?", Text("LOAD_red_0/KARTICA LOAD 0/Textura Dugmici_18/Delete?"));
		Assert.Equal("Izabrana zastava3", GameObject.Find("Izabrana zastava").GetComponent<SpriteRenderer>().sprite.name);
		Restart();
		Assert.Equal("Neu", Text("MENI prvi/Dugme New/New Text"));
		NewDesign();
		Assert.Equal("Strasssteine", Text("Tekst cirkoni"));
		Assert.Equal("Kaufen?", Text("Holder kupovina red_0/Predmet za kupovinu1/BUY holder/BUY ?/Text"));
	}

	[Fact]
	public void SettingsOpenAndCloseAndEscapeOnTheMenuShowsTheExitAd()
	{
		Play("tap LogInNO", "tap Dugme inventori", "wait 1");
		Assert.True(OnScreen("Dugme Sound"));
		Assert.False(OnScreen("Dugme New"));
		Assert.Equal("Back", Text("MENI prvi/Dugme inventori/New Text"));
		Play("tap Dugme inventori", "wait 1");
		Assert.True(OnScreen("Dugme New"));
		Assert.Equal("Settings", Text("MENI prvi/Dugme inventori/New Text"));
		// The first Escape after picking a flag only returns to the menu; only a second Escape, on
		// the menu itself, logs the exit action.
		Play("tap Dugme inventori", "wait 1", "tap Izabrana zastava", "wait 1", "tap Izabrana zastava3", "wait 1", "key Escape", "wait 1");
		Assert.True(OnScreen("Dugme New"));
		Assert.False(Logged("StartCMSAction Exit"));
		Play("key Escape");
		Assert.True(Logged("StartCMSAction Exit"));
	}

	[Fact]
	public void RateOpensTheStore()
	{
		Play("tap LogInNO", "tap Dugme Rate");
		Assert.True(Logged("Application.OpenURL https://play.google.com/store/apps/details?id=com.Fashion.Nails.Girls.Game"));
	}

	/// <summary>The photo step of a new design.</summary>
	void PhotoStep()
	{
		NewDesign();
		Play("tap Next", "wait 1.5", "tap Next", "wait 1.5", "tap Hand", "wait 1.5", "tap Next", "wait 1.5");
	}

	[Fact]
	public void PosesAndBackgroundsSwitch()
	{
		PhotoStep();
		Animator hand = Parser.getSakaObject(0).GetComponent<Animator>();
		Play("tap POZE", "wait 1", "tap Poza3");
		Assert.Equal(3, hand.GetInteger("flagPoza"));
		Play("tap POZADINE", "wait 1.5");
		Assert.False(OnScreen("Poza3"));
		Play("tap pozadina4");
		Material sphere = GameObject.Find("WorldSphere").renderer.material;
		Assert.Equal("back_WhiteSatin", sphere.GetTexture("_node_2").name);
		Assert.Equal(new Color(18f / 255f, 47f / 255f, 71f / 255f, 1), sphere.GetColor("_node_41"));
	}

	[Fact]
	public void APhotoIsWrittenAndSharedToFacebook()
	{
		PhotoStep();
		Play("tap PHOTO", "wait 1");
		Assert.True(File.Exists(Path.Combine(data, "SaveForShare.png")));
		// plays counts AudioSource.Play calls, so exactly one shutter sound was started.
		Assert.Equal(1, GameObject.Find("SoundShutter").audio.plays);
		Assert.True(OnScreen("share3"));
		Play("tap share3", "type My new nails", "done", "wait 1");
		Assert.Equal("My new nails", FB.Photos.Last().message.Trim());
		Assert.True(FB.IsLoggedIn);
		Play("tap PHOTO MODE SHARE", "wait 1");
		Assert.False(OnScreen("share3"));
	}

	[Fact]
	public void TwitterAndInstagramGoThroughThePhonesActivity()
	{
		PhotoStep();
		Play("tap PHOTO", "wait 1", "tap share2", "done");
		Assert.True(Logged("currentActivity.ShareToTwitter(" + data + "/SaveForShare.png, Look at my nails!"));
		Play("tap share1", "done");
		Assert.True(Logged("currentActivity.ShareToInstagram(" + data + "/SaveForShare.png, Look at my nails! @sampleshare"));
	}

	[Fact]
	public void TheShareTextWrapsAndEscapeClosesTheKeyboardFirst()
	{
		PhotoStep();
		Play("tap PHOTO", "wait 1", "tap share3", "type " + string.Join(" ", Enumerable.Repeat("nails", 30)), "wait 0.2");
		string text = Text("TextEditor/New Text");
		Assert.True(text.Split('\n').Length > 2);
		// Thirty repeats of nails joined by spaces make 179 characters, which is 26.85 units at
		// 0.15 a character, so the text must wrap. Each line may hold at most 69 characters to
		// stay within 10.45.
		Assert.True(text.Split('\n').All(l => l.Length * 0.3f / 2 <= 8.45f + 2));
		// Escape closes the keyboard first and posts nothing, leaving the share button shown.
		Play("key Escape");
		Assert.True(OnScreen("share3"));
		Assert.Empty(FB.Photos);
	}
}
