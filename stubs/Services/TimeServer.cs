// Stand-in for the time server GiftLogic asks (https://time.example/servertime): answers the
// machine's time, or the time a test sets, as a quoted date with fractions of a second.
using System;
using UnityEngine;

public static class TimeServer
{
	/// <summary>Setting for tests: the time to answer; null answers the machine's time.</summary>
	public static DateTime? Now;

	public static void Register()
	{
		WWW.RegisterServer("time.example", url => "\"" + (Now ?? DateTime.Now).ToString("yyyy-MM-ddTHH:mm:ss.fff") + "\"");
	}
}
