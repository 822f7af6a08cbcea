// Stand-in for the Facebook SDK (sign-in, Graph API, canvas payments): a local account whose id
// is a setting signs in and is granted the scopes it asks for; photos posted are kept; billing
// answers unpaid unless a test's own call sets it.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using Facebook;
using UnityEngine;

public delegate void FacebookDelegate(FBResult result);
public delegate void InitDelegate();
public delegate void HideUnityDelegate(bool isGameShown);

public class FBResult
{
	public string Error;
	public string Text;
}

public static class FB
{
	/// <summary>Setting: the id of the local account that signs in.</summary>
	public static string AccountId = "100001";
	/// <summary>Setting for tests: the pages the account likes (none unless a test adds one).</summary>
	public static readonly List<string> LikedPages = new List<string>();
	/// <summary>The photos posted to "me/photos": image and message.</summary>
	public static readonly List<(byte[] photo, string message)> Photos = new List<(byte[], string)>();
	static readonly HashSet<string> granted = new HashSet<string>();

	public static bool IsLoggedIn { get; private set; }
	public static string UserId { get; private set; } = "";

	public static void Init(InitDelegate onInitComplete, HideUnityDelegate onHideUnity) { onInitComplete(); }

	public static void Login(string scope, FacebookDelegate callback)
	{
		IsLoggedIn = true;
		UserId = AccountId;
		foreach (string s in scope.Split(',')) granted.Add(s.Trim());
		callback(new FBResult { Text = "{\"access_token\":\"local\",\"user_id\":\"" + UserId + "\"}" });
	}

	public static void Logout()
	{
		IsLoggedIn = false;
		UserId = "";
		granted.Clear();
	}

	public static void API(string query, HttpMethod method, FacebookDelegate callback, WWWForm formData = null)
	{
		FBResult r = new FBResult();
		if (!IsLoggedIn) r.Error = "not logged in";
		else if (query == "/me/permissions")
			r.Text = JsonSerializer.Serialize(new { data = granted.Select(p => new { permission = p, status = "granted" }) });
		else if (query == "me/photos" && method == HttpMethod.POST)
		{
			Photos.Add((formData.files["photo"], formData.fields["message"]));
			r.Text = "{\"id\":\"" + Photos.Count + "\"}";
		}
		else if (query == "/" + UserId + "/likes")
			r.Text = JsonSerializer.Serialize(new { data = LikedPages.Select(id => new { id }), paging = new { cursors = new { } } });
		else r.Error = "unknown query " + query;
		callback(r);
	}

	public static class Canvas
	{
		/// <summary>Billing: unpaid; only a test's own call may set another status.</summary>
		public static string PaymentStatus = "failed";

		public static void Pay(string product, string action, int quantity, int? quantityMin, int? quantityMax,
			string requestId, string pricepointId, string testCurrency, FacebookDelegate callback)
		{
			callback(new FBResult { Text = "{\"status\":\"" + PaymentStatus + "\",\"request_id\":\"" + requestId + "\"}" });
		}
	}
}

namespace Facebook
{
	public enum HttpMethod { GET, POST }
}

namespace Facebook.MiniJSON
{
	public static class Json
	{
		public static object Deserialize(string json)
		{
			using (JsonDocument doc = JsonDocument.Parse(json)) return Convert(doc.RootElement);
		}

		static object Convert(JsonElement e)
		{
			switch (e.ValueKind)
			{
				case JsonValueKind.Object: return e.EnumerateObject().ToDictionary(p => p.Name, p => Convert(p.Value));
				case JsonValueKind.Array: return e.EnumerateArray().Select(Convert).ToList();
				case JsonValueKind.String: return e.GetString();
				case JsonValueKind.Number: return e.TryGetInt64(out long l) ? l : (object)e.GetDouble();
				case JsonValueKind.True: return true;
				case JsonValueKind.False: return false;
				default: return null;
			}
		}
	}
}
