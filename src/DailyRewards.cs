/*
 * Keeps a daily-reward streak of one to five days under the PlayerPrefs key DailyRewadsLevel.
 * ShowDailyRewards advances or restarts it, EndEvent plays the clip for that day, and
 * GetDailyRewards pays the matching coins.
 */
using UnityEngine;
using System;

public class DailyRewards : MonoBehaviour {

	int[] arrWinCoins = {30,60,90,120,300};

	public void ShowDailyRewards(DateTime notyfDate)
	{
		Debug.Log ("??????????????????????????????????????  ShowDailyRewards");
		int days = 0;
		if(PlayerPrefs.HasKey("DailyRewadsLevel"))
		{
			days = PlayerPrefs.GetInt("DailyRewadsLevel");
			Debug.Log ("??????????????????????????????????????  1. Show: "+days);
		}

		// A missing or zero level becomes day 1, and day 5 wraps to day 1. Otherwise the streak
		// restarts when server time passes notyfDate plus durationMultiPlicator seconds, so level
		// 3 within that window becomes 4.
		if(days==0)
		{
		} 
		else if(days==5)
		{
			days=0;
		}
		else
		{
			DateTime serverTime = DateTime.Parse(Parser.serverDateTime);
			if(notyfDate.AddSeconds(1*Parser.durationMultiPlicator)<serverTime)
				days=0;
		}

		days++;
		Debug.Log ("??????????????????????????????????????  2. Show: "+days);
		PlayerPrefs.SetInt ("DailyRewadsLevel",days);
		PlayerPrefs.Save ();

		SoundManager.PlayPopout ();
		animation.PlayFromStart ("In app desni");
	}

	public void GetDailyRewards()
	{
		int days = PlayerPrefs.GetInt("DailyRewadsLevel");
		// The level must be 1 to 5, since days-1 indexes the five-entry table.
		Debug.Log ("GetDailyRewards "+ arrWinCoins[days-1]);
		MyPlayer.AddMoney(arrWinCoins[days-1]);
		animation.PlayFromStart ("in app desni odlazi");
	}

	public void EndEvent()
	{
		if(animation["In app desni"].speed==1)
		{
			int days = PlayerPrefs.GetInt("DailyRewadsLevel");
			transform.FindChild ("day1").animation.PlayFromStart("Day"+days+" dugme");
		}
	}
}
