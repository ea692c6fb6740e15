// Stands in for the Facebook SDK for Unity (its FB, FBResult and FacebookDelegate): sign-in
// state and the feed dialog the game calls. The signed-in account will come from the stand-in's
// accounts file; until the leaderboard and share issues fill it, each member throws.
using System;
using System.Collections.Generic;

public delegate void FacebookDelegate(FBResult result);

public sealed class FB
{
	public static bool IsLoggedIn
	{
		get { throw new NotImplementedException(); }
	}

	/// <summary>
	/// Opens the feed dialog to share a link; callback gets the dialog's result.
	/// </summary>
	public static void Feed(string toId, string link, string linkName, string linkCaption, string linkDescription, string picture, string mediaSource, string actionName, string actionLink, string reference, Dictionary<string, string[]> properties, FacebookDelegate callback)
	{
		throw new NotImplementedException();
	}
}

/// <summary>
/// A Facebook call's result: the response text, or the error.
/// </summary>
public class FBResult
{
	public string Text
	{
		get { throw new NotImplementedException(); }
	}

	public string Error
	{
		get { throw new NotImplementedException(); }
	}
}
