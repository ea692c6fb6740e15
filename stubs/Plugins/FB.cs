// Stands in for the Facebook SDK for Unity (FB, FBResult and their delegates): the accounts are a
// small JSON file (path: FB.AccountsFile, from FB_ACCOUNTS, else fb-accounts.json beside the
// program) of {"signedIn": id, "accounts": [{"id", "name", "friends": [ids]}]}. Login signs in the
// account it names; graph calls answer from the file, pictures are blank textures, and the feed,
// app requests and stories answer with new ids. Dialogs hide the game while they show.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Facebook;
using Newtonsoft.Json.Linq;
using UnityEngine;

namespace Facebook
{
	public enum HttpMethod { GET, POST }
}

public delegate void FacebookDelegate(FBResult result);
public delegate void InitDelegate();
public delegate void HideUnityDelegate(bool isUnityShown);

public sealed class FB
{
	public static string AccountsFile = Environment.GetEnvironmentVariable("FB_ACCOUNTS") ?? Path.Combine(AppContext.BaseDirectory, "fb-accounts.json");

	static HideUnityDelegate hideUnity;
	static int lastId;

	public static bool IsLoggedIn
	{
		get { return UserId != null; }
	}

	public static string UserId { get; private set; }

	/// <summary>
	/// Starts signed out and reports at once that the SDK is ready.
	/// </summary>
	public static void Init(InitDelegate onInitComplete, HideUnityDelegate onHideUnity)
	{
		hideUnity = onHideUnity;
		UserId = null;
		onInitComplete();
	}

	public static void Login(string scope, FacebookDelegate callback)
	{
		Dialog(() =>
		{
			string id = (string)Accounts()["signedIn"];
			if (Account(id) == null)
				return new FBResult(null, "No account " + id + " in " + AccountsFile);
			UserId = id;
			return new FBResult(new JObject { ["user_id"] = id }.ToString(Newtonsoft.Json.Formatting.None), null);
		}, callback);
	}

	public static void Logout()
	{
		UserId = null;
	}

	/// <summary>
	/// Graph calls: "/ID" (or "/me") gives id and name, "/ID/friends" the friends as data,
	/// "/ID/picture" a blank texture, and a POST to "/me/NAMESPACE:ACTION" posts a story.
	/// </summary>
	public static void API(string query, HttpMethod method, FacebookDelegate callback)
	{
		callback(Run(() =>
		{
			string[] path = query.Split('?')[0].Trim('/').Split('/');
			JObject account = Account(path[0] == "me" ? UserId : path[0]);
			if (account == null)
				return new FBResult(null, "Unknown object " + path[0]);
			if (method == HttpMethod.POST && path.Length == 2 && path[1].Contains(":"))
				return NewId();
			if (path.Length == 1)
				return new FBResult(Person(account).ToString(Newtonsoft.Json.Formatting.None), null);
			if (path[1] == "friends")
				return new FBResult(new JObject { ["data"] = new JArray(account["friends"].Select(f => Account((string)f)).Where(f => f != null).Select(Person)) }.ToString(Newtonsoft.Json.Formatting.None), null);
			if (path[1] == "picture")
				return new FBResult(string.Empty, null) { Texture = new Texture2D(50, 50) { name = (string)account["id"] + " picture" } };
			return new FBResult(null, "Unsupported query " + query);
		}));
	}

	/// <summary>
	/// Opens the feed dialog to share a link and prints the post; callback gets the dialog's result.
	/// </summary>
	public static void Feed(string toId, string link, string linkName, string linkCaption, string linkDescription, string picture, string mediaSource, string actionName, string actionLink, string reference, Dictionary<string, string[]> properties, FacebookDelegate callback)
	{
		Dialog(() =>
		{
			if (Account(UserId) == null)
				return new FBResult(null, "Not logged in");
			Debug.Log("Facebook post: " + linkName + " / " + linkCaption);
			return NewId();
		}, callback);
	}

	/// <summary>
	/// Sends a request to the given friends, or to all when to is null.
	/// </summary>
	public static void AppRequest(string message, string[] to, List<object> filters, string[] excludeIds, int? maxRecipients, string data, string title, FacebookDelegate callback)
	{
		Dialog(() =>
		{
			JObject account = Account(UserId);
			if (account == null)
				return new FBResult(null, "Not logged in");
			return new FBResult(new JObject { ["request"] = ++lastId + "", ["to"] = new JArray(to ?? account["friends"].Select(f => (string)f).ToArray()) }.ToString(Newtonsoft.Json.Formatting.None), null);
		}, callback);
	}

	static void Dialog(Func<FBResult> show, FacebookDelegate callback)
	{
		if (hideUnity != null) hideUnity(false);
		FBResult result = Run(show);
		if (hideUnity != null) hideUnity(true);
		callback(result);
	}

	static FBResult Run(Func<FBResult> call)
	{
		try { return call(); }
		catch (Exception e) when (e is IOException || e is Newtonsoft.Json.JsonException || e is UnauthorizedAccessException) { return new FBResult(null, e.Message); }
	}

	static FBResult NewId()
	{
		return new FBResult(new JObject { ["id"] = UserId + "_" + ++lastId }.ToString(Newtonsoft.Json.Formatting.None), null);
	}

	static JObject Accounts()
	{
		return JObject.Parse(File.ReadAllText(AccountsFile));
	}

	static JObject Account(string id)
	{
		return id == null ? null : Accounts()["accounts"].OfType<JObject>().FirstOrDefault(a => (string)a["id"] == id);
	}

	static JObject Person(JObject account)
	{
		return new JObject { ["id"] = account["id"], ["name"] = account["name"] };
	}
}

/// <summary>
/// A Facebook call's result: the response text, or the error; a picture as its texture.
/// </summary>
public class FBResult
{
	public FBResult(string text, string error)
	{
		Text = text;
		Error = error;
	}

	public string Text { get; private set; }

	public string Error { get; private set; }

	public Texture2D Texture { get; internal set; }
}
