/*
 * Runs the in-app purchase flow as one instance that survives scene loads, with Google Play
 * billing as the active path. Start connects to billing. The connection handler asks for product
 * details, and the details handler rebuilds the static purList and consumes any product still
 * owned. PurchaseItem starts a purchase. A successful purchase event consumes the SKU and sends
 * the order to WebManageController. Its callback, CreateAppPurchaseDataSuccess, credits paid
 * magatama through PlayerDataController and refreshes the UI. The _isPurchase flag is set when an
 * order goes to the server and cleared by that callback; while it is set, new purchases and
 * purchase events are ignored.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using SA.Common.Pattern;
using SA.IOSNative.StoreKit;

// InAppPurchase(課金)物理コントローラ
public class InAppPurchaseController : MonoBehaviour
{
	// インスタンス
	private static InAppPurchaseController instance = null;

	// Product List

	[SerializeField]
	public class PurchaseDataClass { public string productId; public string displayName; public float price; public string localPrice; public int magCount; }

	/// <summary>
	/// Static, so every instance shares one list. Each successful product retrieval clears it and
	/// refills it. Retrieval never sets magCount; only SetPurCountData writes it.
	/// </summary>
	[SerializeField]
	public static List<PurchaseDataClass> purList = new List<PurchaseDataClass>();

	// 課金処理中フラグ
	private bool _isPurchase;
	// 商品情報取得済みフラグ
	private bool _isRetrieve;

	public GameObject canvasPopup;
	public GameObject canvasUI;
	public PopupPurchaseView popupView;
	
	// Awake
	void Awake()
	{
		// インスタンスがnullの場合
		if( null == instance )
		{
			// InAppPurchaseControllerインスタンス作成
			instance = this;
			// 別シーンに移動しても抹消しないように設定
			DontDestroyOnLoad( gameObject );
		}
		else
		{
			// 既に作成されている場合は削除する
			Destroy( gameObject );
		}
	}

	// InAppPurchaseControllerのインスタンス取得関数
	public static InAppPurchaseController GetInstance()
	{
		// Returns null until an Awake has run. Only the first Awake stores itself here; later
		// copies destroy their own GameObject.
		return instance;
	}

	// --------------------------------------------------
	// Name	：get purchase data
	// Desc	：商品IDに一致する課金商品データを取得する
	// --------------------------------------------------
	public PurchaseDataClass GetPurData( string str )
	{
		// Linear search that returns the first entry whose productId equals str, or null if no
		// entry matches, including when the list has not been filled yet.
		foreach( PurchaseDataClass pd in purList ){
			if( pd.productId.Equals( str ) ){
				return pd;
			}
		}
		return null;
	}

	// ---------------------------------------
	// 商品IDに一致する課金商品の個数を設定する
	// ---------------------------------------
	
	public void SetPurCountData( string pId , int cnt )
	{
		// Unlike GetPurData, this does not stop at the first match: every entry with this id gets
		// cnt. An unknown id changes nothing.
		foreach( PurchaseDataClass pd in purList ){
			if( pd.productId.Equals( pId ) ){
				pd.magCount = cnt;
			}
		}
	}

	// apple lib

	// --------------------------------------------------
	// Name	：
	// Desc	：
	// --------------------------------------------------
	void Start()
	{
		_isPurchase = false;

		// Both objects must exist in the scene when Start runs, because Find returns null when
		// nothing matches and the .gameObject access would then throw.
		canvasPopup = GameObject.Find( "CanvasMainPopup" ).gameObject;
		canvasUI = GameObject.Find( "CanvasUI" ).gameObject;

		//Listen for events
		AndroidInAppPurchaseManager.ActionProductPurchased += OnProductPurchased;
		// The handlers are attached before Connect so that the setup-finished event raised by the
		// connection is caught.
		AndroidInAppPurchaseManager.ActionProductConsumed  += OnProductConsumed;
		AndroidInAppPurchaseManager.ActionBillingSetupFinished += OnBillingConnected;

		//Conneting to Google Play
		AndroidInAppPurchaseManager.Client.Connect();
	}

	// init store kit
	private static void OnStoreKitInitComplete (SA.Common.Models.Result result) {

		if(result.IsSucceeded) {
			// On success the list is rebuilt from the StoreKit product catalogue, in the same
			// shape as the Google Play path; on failure purList is left as it was.
			Debug.Log ("Inited successfully, Available products count: " + Singleton<PaymentManager>.Instance.Products.Count);
			purList.Clear();
			foreach( Product pro in Singleton<PaymentManager>.Instance.Products){
				PurchaseDataClass p = new PurchaseDataClass();
				p.productId = pro.Id;
				p.displayName = pro.DisplayName;
				p.price = pro.Price;
				p.localPrice = pro.LocalizedPrice;
				purList.Add(p);
			}
		} else {
			Debug.Log ("StoreKit Init Failed. " +
			           " Error code: " + result.Error.Code +
			           "\n" +
			           "Error description:" + result.Error.Message);
		}
	}
	
	// Store kit transacction update
	private void OnTransactionComplete (PurchaseResult response) {

		Debug.Log ("transaction Comp");
		switch(response.State) {

		case PurchaseState.Purchased:					//Handle content delivery here
		case PurchaseState.Restored:
			// Guard so that repeated Purchased or Restored events, arriving while a server request
			// is still pending, do not send the receipt again.
			if( _isPurchase == false ){
				WebManageController.GetInstance().CreateAppPurchaseData(response.ProductIdentifier,response.Receipt,CreateAppPurchaseDataSuccess);
				_isPurchase = true;
			}
			break;
		// Deferred, Failed and any other state do nothing and leave _isPurchase unchanged.
		case PurchaseState.Deferred:					//iOS 8 introduces Ask to Buy, which defers purchases
			break;
		case PurchaseState.Failed:
			break;
		default:
			break;
		}
	}


	// lib Listeners

	private void OnProductPurchased(BillingResult result) {
		if(result.IsSuccess) {

			// The SKU is consumed before the server call, and the flag is raised so that later
			// events and PurchaseItem calls wait for CreateAppPurchaseDataSuccess.
			if(_isPurchase == false ){
				GooglePurchaseTemplate google_purchase = result.Purchase;
				AndroidInAppPurchaseManager.Client.Consume(google_purchase.SKU);
				WebManageController.GetInstance().CreateGooglePurchaseData(google_purchase.SKU,google_purchase.OrderId,google_purchase.Signature,google_purchase.OriginalJson,CreateAppPurchaseDataSuccess);
				_isPurchase = true;
			}
		}
		
		Debug.Log ("Purchased Responce: " + result.Response.ToString() + " " + result.Message);
	}
	
	private void OnProductConsumed(BillingResult result) {
		Debug.Log ("Cousume Responce: " + result.Response.ToString() + " " + result.Message);
	}
	
	private void OnBillingConnected(BillingResult result) {
		// Unsubscribes itself, so this handler runs once per subscription. Product details are
		// requested only when the connection succeeded.
		AndroidInAppPurchaseManager.ActionBillingSetupFinished -= OnBillingConnected;
		
		if(result.IsSuccess) {
			AndroidInAppPurchaseManager.Client.RetrieveProducDetails();
			AndroidInAppPurchaseManager.ActionRetrieveProducsFinished += OnRetrieveProductsFinised;
		}
		
		Debug.Log ("Connection Responce: " + result.Response.ToString() + " " + result.Message);
	}
	
	private void OnRetrieveProductsFinised(BillingResult result) {
		// One-shot handler as well: it removes itself before processing.
		AndroidInAppPurchaseManager.ActionRetrieveProducsFinished -= OnRetrieveProductsFinised;
		
		
		if(result.IsSuccess) {
			
			//Store information
			purList.Clear();
			foreach( GoogleProductTemplate p in AndroidInAppPurchaseManager.Client.Inventory.Products){
				Debug.Log(p.Title);
				// 課金商品データ保存
				PurchaseDataClass pcd = new PurchaseDataClass();
				pcd.productId = p.SKU;
				pcd.displayName = p.Title;
				pcd.price = p.Price;
				pcd.localPrice = p.LocalizedPrice;
				purList.Add( pcd );


				Debug.Log( "title:"+p.Title+" product:"+p.SKU+" local price:"+p.LocalizedPrice+" price :"+p.Price.ToString("F1") );
				
				// Google Play will not sell a consumable the user still owns, so any product left
				// owned from an earlier purchase is consumed here to make it buyable again.
				if(AndroidInAppPurchaseManager.Client.Inventory.IsProductPurchased(p.SKU)) {
					AndroidInAppPurchaseManager.Client.Consume(p.SKU);
				}
			}
		}
		
		
		// Set whether or not retrieval succeeded.
		_isRetrieve = true;
		Debug.Log ("Connection Response: " + result.Response.ToString() + " " + result.Message);
	}
	
	// 課金処理
	public void PurchaseItem(string productId) {

		// The popup is looked up before the in-progress check, so even an ignored call leaves
		// popupView set for the callback to refresh.
		popupView = canvasPopup.transform.Find("PopupPurchase").gameObject.GetComponent<PopupPurchaseView>();

		if(	_isPurchase == true ){
			return;
		}

		// Only requests the purchase; the result arrives later through OnProductPurchased.
		AndroidInAppPurchaseManager.Client.Purchase(productId);
	}

	public void CreateAppPurchaseDataSuccess( IDictionary response ){
		Debug.Log("CreateAppPurchaseDataSuccess");
		// 課金が正常に行われたならば
		if( (string)response["status"] == "OK" ) {
			_isPurchase = false;
			PlayerDataController.GetInstance().PlusMagCount(2,int.Parse( response["plus"].ToString() )  );
			
			if( PlayerDataController.GetInstance().GetMagCount(2) != int.Parse( response["magatama"].ToString() ) ){
				PlayerDataController.GetInstance().SetMagCount(2,int.Parse( response["magatama"].ToString() ) );
			}

			canvasUI.GetComponent<UIManageView>().InitMagCount();
			
			// 購入ポップアップの所持数表示を更新する
			if( popupView != null ){
				popupView.DispMagCount();
			}
			canvasUI.GetComponent<UIManageView>().DispIAPSuccessPopup( int.Parse(response["plus"].ToString())  );
		}else{
			// The flag is cleared on failure too, so the player can try again.
			_isPurchase = false;
			Debug.Log("NGNGNGNGN!!!");
			return;
		}


	}
}
