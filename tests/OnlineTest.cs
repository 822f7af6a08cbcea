/*
 * Plays the online parts of the game: the coins holder, the daily reward, and logging in with an
 * account kept in the Parse cloud store. It also covers rewards for a page like, an install link,
 * a video and bought coins. Days are set through TimeServer.Now and StartOn, which restarts the
 * game as a new process on that day. Results come from MyPlayer's static fields, PlayerPrefs, the
 * log and the Parse store. The store's saves end on other threads, so Settle waits for them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Parse;
using UnityEngine;
using Xunit;

public class OnlineTest : Game
{
	/// <summary>The first start's day: the game under test starts on it.</summary>
	readonly DateTime day0 = DateTime.Now;

	/// <summary>The cloud store's tasks end on worker threads: let them, and the frames after them, run.</summary>
	void Settle(Func<bool> done)
	{
		// Runs up to 100 rounds of 20 ms real sleep and 0.1 s of game frames, about 2 s and 10
		// game seconds in all, before the final assert fails the test.
		for (int i = 0; i < 100 && !done(); i++)
		{
			Thread.Sleep(20);
			Play("wait 0.1");
		}
		Assert.True(done());
	}

	static ParseObject Account(string id)
	{
		// Blocks on the query; no match gives null, and more than one account with the id throws.
		return ParseObject.GetQuery("NailArtUser").WhereEqualTo("facebookID", id).FindAsync().Result.SingleOrDefault();
	}

	void StartOn(DateTime day)
	{
		TimeServer.Now = day;
		Restart();
		Play("wait 0.5");
	}

	[Fact]
	public void MoneyOpensTheCoinsHolderWithTheLoginButton()
	{
		NewDesign();
		Play("tap Money", "wait 1");
		Assert.True(OnScreen("Log in"));
		Assert.True(OnScreen("Visit"));
		Play("tap MaskaInAppInterface", "wait 1");
		Assert.False(OnScreen("Log in"));
		Assert.Null(GameObject.Find("MaskaInAppInterface"));
	}

	[Fact]
	public void TheDailyRewardPaysByStreakAndAMissedDayStartsAgain()
	{
		Assert.False(OnScreen("day1"));
		// Each start is d days and d minutes after the first one; LogInNO and day1 then collect
		// the reward, and the coin change is recorded.
		int[] paid = new[] { 1, 2, 3, 4, 5, 6, 8 }.Select(d =>
		{
			StartOn(day0.AddDays(d).AddMinutes(d));
			int before = MyPlayer.myMoney;
			Play("tap LogInNO", "wait 1", "tap day1", "wait 1");
			return MyPlayer.myMoney - before;
		}).ToArray();
		// Five days in a row pay 30, 60, 90, 120 and 300. The sixth starts over at 30, and day 8,
		// after a missed day 7, pays 30 again.
		Assert.Equal(new[] { 30, 60, 90, 120, 300, 30, 30 }, paid);
		Assert.True(Logged("currentActivity.SendNotification(" + LanguageManager.dailyAwards + ", 86400"));
		// A second start on day 8 shows no reward.
		StartOn(day0.AddDays(8).AddHours(1));
		Assert.False(OnScreen("day1"));
	}

	[Fact]
	public void TheDailyRewardShowsOnResume()
	{
		Play("pause");
		TimeServer.Now = day0.AddDays(1).AddMinutes(1);
		Play("resume", "wait 1");
		Assert.True(OnScreen("day1"));
	}

	[Fact]
	public void LoginPaysOnceAndMakesAnAccountFromTheGuest()
	{
		FB.AccountId = "guest-to-account";
		PlayerPrefs.SetInt("MyMoney", 150);
		Restart();
		NewDesign();
		Play("tap Next", "wait 1.5", "tap Next", "wait 1.5", "tap OPI", "wait 1.5");
		player.Tap(UnityEngine.Object.FindObjectsOfType(typeof(ShopItemLak)).Cast<ShopItem>().First(i => i.name == "Predmet za kupovinu1" && i.transform.parent.name == "Holder kupovina red_2").gameObject);
		Play("tap Predmet za kupovinu1", "wait 3", "tap Money", "wait 1", "tap Log in", "wait 4");
		Assert.True(FB.IsLoggedIn);
		Assert.Equal(250, MyPlayer.myMoney);
		Settle(() => Account("guest-to-account") != null);
		ParseObject account = Account("guest-to-account");
		Assert.Equal(250, account.Get<int>("coins"));
		Assert.Equal(new[] { "lak6" }, account.Get<IList<string>>("listItem"));
		Assert.Equal("guest-to-account", MyPlayer.myUser);
		Settle(() => MyPlayer.myDataUpdateParseList == "clear");
		Play("tap AlertClose", "tap MaskaInAppInterface", "wait 1", "tap OPI", "wait 1.5");
		player.Tap(UnityEngine.Object.FindObjectsOfType(typeof(ShopItemLak)).Cast<ShopItem>().First(i => i.name == "Predmet za kupovinu1" && i.transform.parent.name == "Holder kupovina red_2").gameObject);
		Play("tap Predmet za kupovinu1", "wait 3");
		// The item bought earlier is already owned, so tapping its buy slot again leaves the coins
		// at 250.
		Assert.Equal(250, MyPlayer.myMoney);
		Play("tap Tekst cirkoni", "wait 2", "tap Rhinestone_0", "wait 0.5", "tap Change", "wait 1.5", "tap Predmet za kupovinu1", "tap Predmet za kupovinu1", "wait 3");
		Play("tap Hand", "wait 1.5", "tap Next", "wait 1.5", "tap Next", "wait 1", "tap FinishSaveClose", "wait 3");
		Assert.Equal(0, Engine.LoadedScene);
		Assert.Equal(LanguageManager.logOut, GameObject.Find("MENI prvi").transform.FindChild("Dugme Back").GetChild(0).GetComponent<TextMesh>().text);
		// Buying the rhinestone takes the account from 250 to 160 coins and adds cirkon6 to its
		// items.
		Settle(() => Account("guest-to-account").Get<int>("coins") == 160);
		Assert.Equal(new[] { "lak6", "cirkon6" }, Account("guest-to-account").Get<IList<string>>("listItem"));
		Settle(() => MyPlayer.myDataUpdateParseList == "clear");
		FB.Logout();
		// Logging in again after logging out reads the 160 coins back from the account.
		Play("tap LogInYES", "wait 4");
		Settle(() => MyPlayer.myMoney == 160);
	}

	[Fact]
	public async Task AKnownAccountGetsItsCoinsAndItemsBackAndLogsOut()
	{
		ParseObject known = new ParseObject("NailArtUser");
		known["facebookID"] = "known";
		known["coins"] = 777;
		known["listItem"] = new List<string> { "cirkon5" };
		known["dressedItem"] = "";
		known["lastDailyRewards"] = day0;
		known["lastStartTime"] = day0;
		known["dailyRewadsLevel"] = 2;
		await known.SaveAsync();
		FB.AccountId = "known";
		StartOn(day0);
		Play("tap LogInYES", "wait 4");
		Settle(() => MyPlayer.myMoney == 777);
		// The owned item is stored under its id joined to the account id, and its shop price reads
		// 0.
		Settle(() => PlayerPrefs.HasKey("cirkon5_known"));
		Assert.Equal("known", MyPlayer.myUser);
		Assert.Equal(0, ((CirkonItem)Parser.GetCategoryShop("CIRKONI")[5]).price);
		Assert.Equal(LanguageManager.logOut, GameObject.Find("MENI prvi").transform.FindChild("Dugme Back").GetChild(0).GetComponent<TextMesh>().text);
		Play("tap Dugme inventori", "wait 1", "tap Dugme Back");
		Assert.False(FB.IsLoggedIn);
		Assert.Equal(LanguageManager.logIn, GameObject.Find("MENI prvi").transform.FindChild("Dugme Back").GetChild(0).GetComponent<TextMesh>().text);
	}

	[Fact]
	public void LoginNoClosesThePopup()
	{
		Assert.True(OnScreen("LogInNO"));
		Play("tap LogInNO");
		Assert.False(OnScreen("LogInNO"));
		Assert.False(FB.IsLoggedIn);
	}

	[Fact]
	public void ALikeOfThePagePaysOnceAndHidesVisit()
	{
		FB.AccountId = "liker";
		NewDesign();
		Play("tap Money", "wait 1", "tap Visit");
		Thread.Sleep(1100);
		Play("wait 0.2");
		Assert.True(Logged("Application.OpenURL https://www.facebook.com/pages/Example-Page/000000000000000"));
		int before = MyPlayer.myMoney;
		Play("pause");
		FB.LikedPages.Add("000000000000000");
		Play("resume");
		// The like is found on resume and pays 120 once; a second pause and resume pays nothing.
		Assert.Equal(before + 120, MyPlayer.myMoney);
		Assert.False(OnScreen("Visit"));
		Play("pause", "resume");
		Assert.Equal(before + 120, MyPlayer.myMoney);
	}

	[Fact]
	public void TheInstallLinkPaysOnceOnResume()
	{
		NewDesign();
		Play("tap Money", "wait 1", "tap Download");
		Assert.True(Logged("Application.OpenURL https://play.google.com/store/apps/details?id=com.example.install"));
		Play("pause", "resume");
		Assert.Equal(300, MyPlayer.myMoney);
		Play("tap Download", "pause", "resume");
		Assert.Equal(300, MyPlayer.myMoney);
		// Started again instead of resumed: the reward adds to the saved coins, once.
		PlayerPrefs.DeleteKey("https://play.google.com/store/apps/details?id=com.example.install");
		Play("tap Download");
		Restart();
		Assert.Equal(600, MyPlayer.myMoney);
		Assert.False(Logged("Exception"));
		Restart();
		Assert.Equal(600, PlayerPrefs.GetInt("MyMoney"));
	}

	[Fact]
	public void WatchVideoAsksTheAdServiceForAReward()
	{
		NewDesign();
		Play("tap Money", "wait 1", "tap Watch video");
		Assert.True(Logged("ZenvirixCMS.IsActionLoaded Reward: false"));
	}

	[Fact]
	public void BuyingCoinsIsNotPaidSoNothingIsCredited()
	{
		FB.AccountId = "buyer";
		Play("tap LogInYES", "wait 4");
		int before = MyPlayer.myMoney;
		GameObject.Find("Server").GetComponent<FacebookManager>().BuyInApp("large");
		Play("wait 6");
		// The bought coins never arrive: the product dialog logs a failed status, and the money is
		// unchanged.
		Assert.True(Logged("izaso u product dialog: $${\"status\":\"failed\""));
		Assert.Equal(before, MyPlayer.myMoney);
	}
}
