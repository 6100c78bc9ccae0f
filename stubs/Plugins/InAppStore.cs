// Stand-in for the in-app store (Google Play / App Store billing) behind GestorDeCompras: it lists the
// products the game registers with their prices in the store's currency and takes purchase requests.
// No payment is ever made here: every purchase answers unpaid, unless a test itself pays the next one.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class InAppStore
{
	static readonly Dictionary<string, float> prices = new Dictionary<string, float>();
	static bool payNext;
	/// <summary>Every product asked for, in order, for the host to read.</summary>
	public static readonly List<string> requested = new List<string>();
	static InAppStore() { Host.Resets += () => { prices.Clear(); requested.Clear(); payNext = false; }; }

	/// <summary>Registers the game's products with their base prices (US dollars).</summary>
	public static void Initialize(string[] productIds, float[] basePrices)
	{
		for (int i = 0; i < productIds.Length && i < basePrices.Length; i++)
			if (!string.IsNullOrEmpty(productIds[i])) prices[productIds[i]] = basePrices[i];
	}

	/// <summary>The product's price as the store shows it ("" for a product it does not list).</summary>
	public static string GetPrice(string productId)
	{
		float p;
		return prices.TryGetValue(productId, out p) ? "$" + p.ToString("0.00", System.Globalization.CultureInfo.InvariantCulture) : "";
	}

	/// <summary>Asks the store to buy a product; the answer says whether it was paid.</summary>
	public static void Purchase(string productId, Action<bool> done)
	{
		requested.Add(productId);
		bool paid = payNext && prices.ContainsKey(productId);
		payNext = false;
		Debug.Log("in-app store: " + productId + (paid ? " paid" : " not paid"));
		if (done != null) done(paid);
	}

	/// <summary>Host (tests only): the next purchase is paid.</summary>
	public static void PayNext() { payNext = true; }
}
