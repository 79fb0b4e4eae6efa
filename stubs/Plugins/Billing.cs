// Stands in for the Android native plug-in's Google Play billing (AndroidInAppPurchaseManager and its results).
// There is no store here: it answers unpaid. Connecting reports billing unavailable, a purchase fails as billing
// unavailable, a consume fails, nothing is owned. Only a test's own call may make a purchase succeed or an item owned.
using System;
using System.Collections.Generic;

public class GooglePurchaseTemplate
{
	public string SKU;
	public GooglePurchaseTemplate(string sku) { SKU = sku; }
}

public class BillingResult
{
	public const int OK = 0, BILLING_UNAVAILABLE = 3;
	public readonly int response;
	public readonly string message;
	public readonly GooglePurchaseTemplate purchase;
	public BillingResult(int response, string message, GooglePurchaseTemplate purchase = null) { this.response = response; this.message = message; this.purchase = purchase; }
	public bool isSuccess { get { return response == OK; } }
}

public class AndroidInventory
{
	public bool IsProductPurchased(string sku) { return AndroidInAppPurchaseManager.testOwned.Contains(sku); }
}

public class AndroidInAppPurchaseManager : SA_Singleton<AndroidInAppPurchaseManager>
{
	// Test-only, default off: purchases succeed (the SKU becomes owned); SKUs owned.
	public static bool testPurchaseSucceeds;
	public static HashSet<string> testOwned = new HashSet<string>();

	public static event Action<BillingResult> ActionBillingSetupFinished, ActionRetrieveProducsFinished, ActionProductPurchased, ActionProductConsumed;

	public readonly AndroidInventory inventory = new AndroidInventory();

	public void addProduct(string sku) { }

	/// <summary>
	/// The public key is ignored and setup always reports BILLING_UNAVAILABLE, while the plug-in
	/// connects to Google Play and checks purchases with that key.
	/// </summary>
	public void loadStore(string base64EncodedPublicKey)
	{
		Console.WriteLine("[Billing] store connection: billing unavailable here");
		ActionBillingSetupFinished?.Invoke(new BillingResult(BillingResult.BILLING_UNAVAILABLE, "Billing unavailable"));
	}

	public void retrieveProducDetails()
	{
		Console.WriteLine("[Billing] product details: billing unavailable here");
		ActionRetrieveProducsFinished?.Invoke(new BillingResult(BillingResult.BILLING_UNAVAILABLE, "Billing unavailable"));
	}

	public void purchase(string sku)
	{
		BillingResult r;
		if (!testPurchaseSucceeds)
			r = new BillingResult(BillingResult.BILLING_UNAVAILABLE, "Billing unavailable", new GooglePurchaseTemplate(sku));
		else {
			testOwned.Add(sku);
			r = new BillingResult(BillingResult.OK, "OK", new GooglePurchaseTemplate(sku));
		}
		Console.WriteLine("[Billing] purchase " + sku + ": " + (r.isSuccess ? "bought (test)" : r.message));
		ActionProductPurchased?.Invoke(r);
	}

	public void consume(string sku)
	{
		BillingResult r;
		if (testOwned.Remove(sku))
			r = new BillingResult(BillingResult.OK, "OK", new GooglePurchaseTemplate(sku));
		else
			r = new BillingResult(BillingResult.BILLING_UNAVAILABLE, "Billing unavailable", new GooglePurchaseTemplate(sku));
		Console.WriteLine("[Billing] consume " + sku + ": " + (r.isSuccess ? "consumed (test)" : r.message));
		ActionProductConsumed?.Invoke(r);
	}
}
