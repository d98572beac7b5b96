// Stand-in for the store plug-in (purchase manager, product settings, results, restore): not the
// plug-in. There is no store here: Init answers that billing is not connected, every purchase
// answers unpaid, and a restore restores nothing. Only a test's own call, AnswerNextPaid, can make
// the next purchase answer paid.
using System;
using System.Collections.Generic;
using System.IO;
using UnionAssets.FLE;

namespace UnionAssets.FLE
{
	public class CEvent
	{
		public object data;

		public CEvent(object data) { this.data = data; }
	}
}

public class SA_Singleton<T> where T : new()
{
	static T single;

	public static T instance { get { if (single == null) single = new T(); return single; } }
}

public class UM_InAppProduct
{
	public string id;
}

public class UM_PurchaseResult
{
	public bool isSuccess;
	public UM_InAppProduct product;
}

public class UM_BillingConnectionResult
{
	public bool isSuccess;
}

/// <summary>The store's products, one id a line in Resources/UltimateMobileSettings.txt beside the program.</summary>
public class UltimateMobileSettings
{
	static UltimateMobileSettings settings;

	public List<UM_InAppProduct> InAppProducts = new List<UM_InAppProduct>();

	public static UltimateMobileSettings Instance
	{
		get
		{
			if (settings == null)
			{
				settings = new UltimateMobileSettings();
				foreach (string line in File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "Resources", "UltimateMobileSettings.txt")))
					if (line.Trim().Length > 0)
						settings.InAppProducts.Add(new UM_InAppProduct { id = line.Trim() });
			}
			return settings;
		}
	}
}

public class UM_InAppPurchaseManager : SA_Singleton<UM_InAppPurchaseManager>
{
	readonly Dictionary<string, List<Action<CEvent>>> listeners = new Dictionary<string, List<Action<CEvent>>>();
	bool nextPaid;

	public void addEventListener(string eventName, Action<CEvent> handler)
	{
		if (!listeners.ContainsKey(eventName))
			listeners[eventName] = new List<Action<CEvent>>();
		listeners[eventName].Add(handler);
	}

	public void Init()
	{
		Dispatch("on_billing_connect_finished", new UM_BillingConnectionResult { isSuccess = false });
	}

	/// <summary>Answers at once: unpaid, unless a test asked for the next one to be paid.</summary>
	public void Purchase(string productId)
	{
		UM_PurchaseResult result = new UM_PurchaseResult { isSuccess = nextPaid };
		nextPaid = false;
		result.product = UltimateMobileSettings.Instance.InAppProducts.Find(p => p.id == productId);
		Console.WriteLine("[store] purchase " + productId + ": " + (result.isSuccess ? "paid" : "not paid"));
		Dispatch("on_purchase_flow_finished", result);
	}

	internal void AnswerNextPaid()
	{
		nextPaid = true;
	}

	void Dispatch(string eventName, object data)
	{
		List<Action<CEvent>> handlers;
		if (listeners.TryGetValue(eventName, out handlers))
			foreach (Action<CEvent> h in handlers.ToArray())
				h(new CEvent(data));
	}
}

public class IOSInAppPurchaseManager : SA_Singleton<IOSInAppPurchaseManager>
{
	public void restorePurchases()
	{
		Console.WriteLine("[store] restore: nothing to restore");
	}
}
