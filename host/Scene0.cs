/*
 * Builds the main-menu scene: an orthographic interface camera holding InterfejsMain, the
 * perspective main camera, the loading intro, the menu and settings buttons, twenty flag choices
 * and the album, then the language and sound managers and the shared loading, server, pop-up and
 * reward pieces. Each interface group is placed from X, and the buttons that a clip pops in are
 * made shrunk with Hidden.
 */
using UnityEngine;
using static Host.Build;

namespace Host
{
	/// <summary>
	/// Scene 0, the main menu: the objects InterfejsMain, the album, the language and sound managers,
	/// the server and the pop-ups find, with the clips they play. The interface camera looks at
	/// x -108.92; the album stands 20 to the right, where the camera goes to show it.
	/// </summary>
	static class Scene0
	{
		const float X = -108.92f;

		public static void Build()
		{
			GameObject kamera = O("Interfejs kamera", null, X, 0, 0);
			Kamera(kamera, true);
			// Over one second the camera moves from X to X + 20, the x at which Album places Load
			// Album.
			kamera.A(C("Meni ide ka load interfejs", 1).Move("", "x", X, X + 20));
			kamera.Add<InterfejsMain>();

			GameObject mainCamera = O("Main Camera", null, 0, 0, -10);
			Kamera(mainCamera, false);
			mainCamera.A(C("Meni ide ka load", 1).Move("", "x", 0, 5));

			Shared.Loading();
			GameObject intro = O("intro paket", null, X, 0, 10);
			GameObject introLoading = O("LOADING", intro);
			// EndEvent is keyed at 1.5, the clip's full length.
			introLoading.A(C("Intro privanex", 1.5f).Event(1.5f, "EndEvent"));
			introLoading.Add<AnimLoadingIntro>();
			O("Loading_1", introLoading).Add<SpriteRenderer>();
			O("Holder lakova meni", null, X, -3, 26).A(C("Lak iz menija nestaje"), C("Lakovi meni idle", 2));

			Meni();
			Zastave();
			Album();

			O("LanguageManager").Add<LanguageManager>();
			GameObject sound = O("SoundManager");
			sound.Add<SoundManager>();
			foreach (string s in new[] { "SoundClick", "SoundShutter", "SoundBuy", "SoundPopout", "SoundAddMoney" })
				O(s, sound).Add<AudioSource>();
			Shared.Server();
			Shared.Popups(X, new Vector3(X, 19.1f, 27.22f), 17);
			Shared.DailyRewards(X);
		}

		static void Meni()
		{
			GameObject meni = O("MENI prvi", null, X, 0, 25);
			// The first clip pops only New, Load and Rate, so Dugme inventori, never hidden, stays
			// at full size from the start; the second pops the four settings buttons that the loop
			// below builds hidden.
			meni.A(C("Meni izlazi").Event(0, "StartEvent").Pop("Dugme New").Pop("Dugme Load").Pop("Dugme Rate").Shows("Dugme Load"),
				C("Settings izlazi").Event(0, "StartEventSettings").Pop("Dugme Sound").Pop("Dugme Back").Pop("Dugme RemoveAds").Pop("Dugme Restore"));
			meni.Add<AnimMeniInterfejs>();
			T("New Text", B("Dugme New", meni, -4, 2, 0, 3, 1.2f));
			T("New Text", B("Dugme Load", meni, -4, 0, 0, 3, 1.2f));
			T("New Text", B("Dugme Rate", meni, -4, -2, 0, 3, 1.2f));
			T("New Text", B("Dugme inventori", meni, -6.2f, -4.2f, 0, 1.6f, 1));
			foreach (string name in new[] { "Dugme Sound", "Dugme Back", "Dugme RemoveAds", "Dugme Restore" })
			{
				int i = System.Array.IndexOf(new[] { "Dugme Sound", "Dugme Back", "Dugme RemoveAds", "Dugme Restore" }, name);
				// Sound, Back and RemoveAds stack at x 0 with y 1.5, -0.5 and -2.5; Restore, index
				// 3, keeps RemoveAds' y through Math.Min but moves to x 3.2.
				GameObject dugme = B(name, meni, i < 3 ? 0 : 3.2f, 1.5f - 2 * System.Math.Min(i, 2), 0, 3, 1.2f);
				T("New Text", dugme);
				dugme.Hidden();
			}
			B("Izabrana zastava", meni, 5.8f, 4, 0, 1.4f, 1);
		}

		static void Zastave()
		{
			GameObject zastave = O("Zastave", null, X, 0, 22);
			for (int i = 1; i <= 20; i++)
			{
				// Five flags to a row, by integer division: flag 7 gives (7 - 1) % 5 = 1, so x
				// -2.25, and (7 - 1) / 5 = 1, so y 0.9.
				GameObject zastava = B("Izabrana zastava" + i, zastave, -4.5f + (i - 1) % 5 * 2.25f, 2.7f - (i - 1) / 5 * 1.8f, 0, 1.5f, 1.2f);
				zastava.A(C("Zastava izlazi", 0.3f).Pop().Shows(""));
				// Each flag starts unrendered and shrunk; its clip both pops it and switches its
				// renderer on.
				zastava.renderer.enabled = false;
				zastava.Hidden();
			}
		}

		static void Album()
		{
			GameObject album = O("Load Album", null, X + 20, 0, 25);
			album.Add<LoadKarticeManager>().kamera = GameObject.Find("Interfejs kamera");
			for (int r = 0; r < 4; r++)
			{
				GameObject red = O("LOAD_red_" + r, album);
				// The rows travel up the clip, which the album plays with -force; phase 90/220 stands in the middle of the screen.
				red.A(C("Load scroll", 220f / 30).Curve("", "localPosition.y", 0, -0.409f * 20, 220f / 30, (1 - 0.409f) * 20));
				red.Add<LoadKartica>();
				for (int k = 0; k < 2; k++)
				{
					GameObject kartica = B("KARTICA LOAD " + k, red, k == 0 ? -2.2f : 2.2f, 0, 0, 4, 3.6f);
					// Both clips pop the same question panel and differ only in which of Load? and
					// Delete? they show and hide.
					kartica.A(C("Selektovana slika load", 0.3f).Pop("Textura Dugmici_18").Shows("Textura Dugmici_18/Load?").Hides("Textura Dugmici_18/Delete?"),
						C("slika load delete", 0.3f).Pop("Textura Dugmici_18").Shows("Textura Dugmici_18/Delete?").Hides("Textura Dugmici_18/Load?"));
					O("ThumbLoad", kartica, 0, 0.3f, -0.1f).Add<MeshRenderer>();
					T("New Text", kartica, 0, -1.4f, -0.1f);
					B("Delete", kartica, 1.6f, 1.4f, -0.3f, 0.6f, 0.6f);
					GameObject pitanje = O("Textura Dugmici_18", kartica, 0, 0, -0.5f);
					T("Load?", pitanje, 0, 0.6f);
					T("Delete?", pitanje, 0, 0.6f);
					B("Textura Dugmici_11", pitanje, -0.8f, -0.6f, -0.1f, 1.2f, 0.8f);
					B("Textura Dugmici_12", pitanje, 0.8f, -0.6f, -0.1f, 1.2f, 0.8f);
					pitanje.Hidden();
					kartica.Add<LoadItem>();
				}
			}
			GameObject back = B("BackToMain", null, X + 26, 4, 24, 1.6f, 1);
			back.A(C("Back to menu", 0.3f).Pop());
		}
	}
}
