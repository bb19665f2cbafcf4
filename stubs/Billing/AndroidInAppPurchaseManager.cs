// Stand-in for Stans Assets Android Native's Google Play billing (AndroidInAppPurchaseManager and
// its templates). The store's listing is Billing/products.json. Answers come on the next frame, as
// the Java side's would. Every purchase is answered unpaid (not success); only a test's own call to
// PayForNextPurchase makes the next one paid.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using UnityEngine;

public partial class BillingResult {
	public const int BILLING_RESPONSE_RESULT_OK = 0;
	public const int BILLING_RESPONSE_RESULT_USER_CANCELED = 1;
	public const int BILLING_RESPONSE_RESULT_ITEM_NOT_OWNED = 8;
	public int Response { get; private set; }
	public string Message { get; private set; }
	public GooglePurchaseTemplate Purchase { get; private set; }
	public bool IsSuccess { get { return Response == BILLING_RESPONSE_RESULT_OK; } }
	public BillingResult(int response, string message, GooglePurchaseTemplate purchase = null) {
		Response = response; Message = message; Purchase = purchase;
	}
}

public partial class GooglePurchaseTemplate {
	public string SKU, OrderId, Signature, OriginalJson;
}

public partial class GoogleProductTemplate {
	public string SKU { get; set; }
	public string Title { get; set; }
	public float Price { get; set; }
	public string LocalizedPrice { get; set; }
}

public partial class AndroidInventory {
	public List<GoogleProductTemplate> Products = new List<GoogleProductTemplate>();
	public List<GooglePurchaseTemplate> Purchases = new List<GooglePurchaseTemplate>();
	public bool IsProductPurchased(string sku) { return Purchases.Exists(p => p.SKU == sku); }
}

public partial class AndroidInAppPurchaseManager : SA.Common.Pattern.Singleton<AndroidInAppPurchaseManager> {
	public static event Action<BillingResult> ActionProductPurchased, ActionProductConsumed, ActionBillingSetupFinished, ActionRetrieveProducsFinished;
	static bool payNext;

	public AndroidInventory Inventory = new AndroidInventory();
	readonly Queue<Action> answers = new Queue<Action>();

	public static AndroidInAppPurchaseManager Client { get { return Instance; } }

	static AndroidInAppPurchaseManager() {
		// a fresh start for the tests: no listeners of the dropped scene are called
		EngineLoop.ResetHook += () => { ActionProductPurchased = ActionProductConsumed = ActionBillingSetupFinished = ActionRetrieveProducsFinished = null; payNext = false; };
	}

	// a test's own call: the next purchase is paid
	public static void PayForNextPurchase() { payNext = true; }

	void Update() {
		while (answers.Count > 0) answers.Dequeue()();
	}
	void Answer(Func<Action<BillingResult>> handler, BillingResult result) {
		answers.Enqueue(() => handler()?.Invoke(result));
	}

	public void Connect() {
		Debug.Output("[billing] connect");
		Answer(() => ActionBillingSetupFinished, new BillingResult(BillingResult.BILLING_RESPONSE_RESULT_OK, "Setup successful."));
	}

	public void RetrieveProducDetails() {
		Inventory.Products = JsonSerializer.Deserialize<List<GoogleProductTemplate>>(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Billing", "products.json")));
		Answer(() => ActionRetrieveProducsFinished, new BillingResult(BillingResult.BILLING_RESPONSE_RESULT_OK, "Inventory retrieved."));
	}

	public void Purchase(string sku) {
		if (!payNext) {
			Debug.Output("[billing] purchase " + sku + ": not paid");
			Answer(() => ActionProductPurchased, new BillingResult(BillingResult.BILLING_RESPONSE_RESULT_USER_CANCELED, "Purchase not paid."));
			return;
		}
		payNext = false;
		// The order id here is "GPA." plus a fresh GUID, and the signature is the fixed text
		// "test". Google Play instead signs the purchase JSON so that it can be checked against
		// the app's public key.
		GooglePurchaseTemplate p = new GooglePurchaseTemplate { SKU = sku, OrderId = "GPA." + Guid.NewGuid().ToString("N"), Signature = "test" };
		p.OriginalJson = "{\"orderId\":\"" + p.OrderId + "\",\"productId\":\"" + sku + "\"}";
		Inventory.Purchases.Add(p);
		Debug.Output("[billing] purchase " + sku + ": paid");
		Answer(() => ActionProductPurchased, new BillingResult(BillingResult.BILLING_RESPONSE_RESULT_OK, "Purchase paid.", p));
	}

	public void Consume(string sku) {
		bool owned = Inventory.Purchases.RemoveAll(p => p.SKU == sku) > 0;
		Debug.Output("[billing] consume " + sku);
		Answer(() => ActionProductConsumed, owned ? new BillingResult(BillingResult.BILLING_RESPONSE_RESULT_OK, "Consumed.")
			: new BillingResult(BillingResult.BILLING_RESPONSE_RESULT_ITEM_NOT_OWNED, "Item not owned."));
	}
}
