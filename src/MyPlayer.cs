using UnityEngine;

/// <summary>
/// The player: the account ("guest" until a Facebook login), the coins and what changed since the
/// last cloud save, kept in PlayerPrefs.
/// </summary>
public static class MyPlayer
{
	public static string myUser = "guest";
	public static int myMoney = 0;
	/// <summary>"clear", or the ids bought since the last cloud save joined by '#'.</summary>
	public static string myDataUpdateParseList = "clear";
	public static string myDataUpdateAt = string.Empty;

	/// <summary>The saved values from the first use on, so a reward paid before the menu loads the player adds to them.</summary>
	static MyPlayer()
	{
		SetPlayer();
	}

	public static void SetPlayer()
	{
		myUser = PlayerPrefs.GetString("MyUser", "guest");
		myMoney = PlayerPrefs.GetInt("MyMoney", 0);
		myDataUpdateParseList = PlayerPrefs.GetString("MyDataUpdateParse", "clear");
		myDataUpdateAt = PlayerPrefs.GetString("MyDataUpdateAt", string.Empty);
	}

	public static void SetMyUser()
	{
		PlayerPrefs.SetString("MyUser", myUser);
		PlayerPrefs.Save();
	}

	public static void SetMyMoney(int add)
	{
		myMoney += add;
		PlayerPrefs.SetInt("MyMoney", myMoney);
		PlayerPrefs.Save();
	}

	public static void SetMyDataUpdateAt()
	{
		PlayerPrefs.SetString("MyDataUpdateAt", myDataUpdateAt);
		PlayerPrefs.Save();
	}

	public static void SetMyDataUpdateParse()
	{
		PlayerPrefs.SetString("MyDataUpdateParse", myDataUpdateParseList);
		PlayerPrefs.Save();
	}

	/// <summary>The rewards' path: daily, login, like and install.</summary>
	public static void AddMoney(int money)
	{
		SetMyMoney(money);
		SoundManager.PlayAddMoney();
	}
}
