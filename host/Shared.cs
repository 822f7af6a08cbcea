/*
 * Each method assembles one named group of scene objects through calls to the statically imported
 * Host.Build helpers, passing an object a call returns into the later calls for the parts under
 * it. The methods share no fields: Loading, Server, Popups and DailyRewards each take only their
 * own arguments. Server puts its four manager components on one object, while the other three
 * methods nest buttons, texts and clips under a package, pop-up or holder object.
 */
using UnityEngine;
using static Host.Build;

namespace Host
{
	/// <summary>Objects both scenes hold: the loading package, the server, the pop-ups, the daily reward.</summary>
	static class Shared
	{
		public static void Loading(float x = -108.92f)
		{
			GameObject paket = O("Loading paket", null, x, 0, 5);
			GameObject loading = O("LOADING", paket);
			loading.Add<Animator>();
			O("Loading_0", loading).Add<SpriteRenderer>().enabled = false;
			GameObject odvojen = O("Loading odvojen", paket);
			// The AnimLoadingCircle added on the next line sits on this same object, beside these
			// two clips.
			odvojen.A(C("Loading vrti dolazi").Event(0.5f, "EndEvent"), C("Loading vrti", 1));
			odvojen.Add<AnimLoadingCircle>();
		}

		/// <summary>The server object of the first scene; FacebookManager keeps it across scenes.</summary>
		public static void Server()
		{
			GameObject server = O("Server");
			server.Add<FacebookManager>();
			server.Add<ParseManager>();
			server.Add<GiftLogic>();
			// All four components sit on this one object, so whatever keeps the object across
			// scenes keeps the other three components with it.
			server.Add<DoOnMainThread>();
		}

		public static void Popups(float x, Vector3 loginHidden, float alertZ)
		{
			GameObject login = O("Popup  Log in", null, loginHidden.x, loginHidden.y, loginHidden.z);
			login.A(C("Popup reset", 0.3f).Curve("", "localScale.x", 0, 0.5f, 0.3f, 1).Curve("", "localScale.y", 0, 0.5f, 0.3f, 1));
			T("New Text", login, 0, 0.5f);
			B("LogInYES", login, -1.5f, -1.5f, -0.5f, 2, 1);
			B("LogInNO", login, 1.5f, -1.5f, -0.5f, 2, 1);

			GameObject alert = O("PopupAlert", null, x, 0, alertZ);
			alert.A(C("Popup reset", 0.3f).Pop());
			alert.Add<AlertMessage>();
			T("New Text", alert, 0, 0.5f);
			B("AlertClose", alert, 0, -1.5f, -0.5f, 2, 1);
			alert.Hidden();
		}

		public static void DailyRewards(float x)
		{
			GameObject holder = O("IN App Holder desni", null, x, 12, 16);
			// The first clip's numbers run from 12 to 0 and the second's from 0 to 12, the reverse
			// pair; 12 is also the y given to the holder above.
			holder.A(C("In app desni").Move("", "y", 12, 0).Event(0.5f, "EndEvent"), C("in app desni odlazi").Move("", "y", 0, 12));
			holder.Add<DailyRewards>();
			GameObject day = B("day1", holder, 0, -1.5f, -0.5f, 2, 1);
			// Five passes, d = 1 to 5, give clip names from "Day1 dugme" to "Day5 dugme", and all
			// of them go on the single day1 button.
			for (int d = 1; d <= 5; d++)
				day.A(C("Day" + d + " dugme"));
		}
	}
}
