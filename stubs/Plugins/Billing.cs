// Stands in for the app store's billing (in-app purchases). No store is reached: a purchase is
// answered unpaid unless a test's own call has set Paid. A paid product stays owned, and comes
// back on a restore, until it is consumed.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class Billing
{
	/// <summary>Whether the store takes the payment; only a test sets it.</summary>
	public static bool Paid;
	static readonly List<string> owned = new List<string>();

	public static void Purchase(string productId, Action<string, bool> done)
	{
		Debug.Log("Billing: " + productId + (Paid ? " paid" : " not paid"));
		if (Paid) owned.Add(productId);
		done(productId, Paid);
	}

	/// <summary>Answers each product owned and not consumed.</summary>
	public static void Restore(Action<string, bool> done)
	{
		foreach (string id in owned.ToArray()) done(id, true);
	}

	public static void Consume(string productId) { owned.Remove(productId); }
}
