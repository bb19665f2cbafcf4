using System;
using System.Collections;
using System.Collections.Generic;
using System.Text.Json;
using UnityEngine;
using UnityEngine.Networking;

// ゲームサーバ通信コントローラ
public class WebManageController : MonoBehaviour
{
	// インスタンス
	private static WebManageController instance = null;

	// 通信結果のコールバック
	public delegate void ResponseCallBack( IDictionary response );

	// 課金商品ごとのマガ玉数（サーバから取得）
	public Dictionary<string,int> productDic = new Dictionary<string,int>();

	// 接続先（設定 GAME_SERVER_URL、なければ本番）
	private string _baseUrl;

	// Awake
	void Awake()
	{
		// インスタンスがnullの場合
		if( null == instance )
		{
			// WebManageControllerインスタンス作成
			instance = this;
			// 別シーンに移動しても抹消しないように設定
			DontDestroyOnLoad( gameObject );
		}
		else
		{
			// 既に作成されている場合は削除する
			Destroy( gameObject );
		}
		// The environment variable wins over Define.BASE_URL. A trailing slash is added when
		// missing so an api path such as "user/create" can be appended directly.
		_baseUrl = Environment.GetEnvironmentVariable( "GAME_SERVER_URL" ) ?? Define.BASE_URL;
		if( !_baseUrl.EndsWith( "/" ) ){
			_baseUrl += "/";
		}
	}

	void Start()
	{
		// 課金商品のマガ玉数を取得
		StartCoroutine( Send( "product/list", null, GetProductListSuccess ) );
	}

	// WebManageControllerのインスタンス取得関数
	public static WebManageController GetInstance()
	{
		return instance;
	}

	// ---------------------------------------
	// アカウント作成
	// ---------------------------------------
	public void CreateAccount( ResponseCallBack cb )
	{
		StartCoroutine( Send( "user/create", new Dictionary<string,string>(), cb ) );
	}

	public void CreateAccountSuccess( IDictionary response )
	{
		// A missing "status" key reads as null through IDictionary and is treated like any non-OK
		// reply, leaving the stored account untouched.
		if( (string)response["status"] != "OK" ){
			return;
		}
		// Numbers arrive as long or double from ToObject, so they go through ToString and
		// int.Parse. A value outside int range or with a fraction throws.
		PlayerDataController.GetInstance().userId = int.Parse( response["user_id"].ToString() );
		PlayerDataController.GetInstance().loginHash = (string)response["login_hash"];
		// The new id and hash are written to the persistent save before any later request uses
		// them through UserForm.
		SaveLoadController.GetInstance().NoDeleteDataSave();
	}

	// ---------------------------------------
	// 商品ごとのマガ玉数
	// ---------------------------------------
	private void GetProductListSuccess( IDictionary response )
	{
		if( (string)response["status"] != "OK" ){
			return;
		}
		// "products" must be a JSON object. If it is absent, the cast gives null and the loop
		// throws.
		foreach( DictionaryEntry entry in (IDictionary)response["products"] ){
			// A repeated key overwrites the earlier count. Entries are only added or replaced,
			// never removed.
			productDic[(string)entry.Key] = int.Parse( entry.Value.ToString() );
		}
	}

	// ---------------------------------------
	// 有料マガ玉数の同期
	// ---------------------------------------
	public void SetMagatamaCount( string payCount, ResponseCallBack cb )
	{
		// UserForm already holds user_id and login_hash, and Add throws on a duplicate key, so
		// extra fields need other names.
		Dictionary<string,string> form = UserForm();
		form.Add( "magatama", payCount );
		StartCoroutine( Send( "user/magatama", form, cb ) );
	}

	// ---------------------------------------
	// 購入記録（レシート検証）
	// ---------------------------------------
	public void CreateGooglePurchaseData( string sku, string orderId, string signature, string originalJson, ResponseCallBack cb )
	{
		Dictionary<string,string> form = UserForm();
		form.Add( "product_id", sku );
		form.Add( "order_id", orderId );
		form.Add( "signature", signature );
		form.Add( "original_json", originalJson );
		StartCoroutine( Send( "purchase/google", form, cb ) );
	}

	public void CreateAppPurchaseData( string productId, string receipt, ResponseCallBack cb )
	{
		Dictionary<string,string> form = UserForm();
		form.Add( "product_id", productId );
		form.Add( "receipt", receipt );
		StartCoroutine( Send( "purchase/apple", form, cb ) );
	}

	// ユーザー認証情報
	private Dictionary<string,string> UserForm()
	{
		// A null hash is sent as an empty string, so the form never carries a null value.
		return new Dictionary<string,string>(){
			{ "user_id", PlayerDataController.GetInstance().userId.ToString() },
			{ "login_hash", PlayerDataController.GetInstance().loginHash ?? "" }
		};
	}

	// 通信（formがnullならGET）
	private IEnumerator Send( string api, Dictionary<string,string> form, ResponseCallBack cb )
	{
		// A null form means GET. Any dictionary, even an empty one as in CreateAccount, means
		// POST.
		using( UnityWebRequest www = ( null == form ) ? UnityWebRequest.Get( _baseUrl + api ) : UnityWebRequest.Post( _baseUrl + api, form ) ){
			yield return www.SendWebRequest();

			// On failure the callback is never invoked, so callers get no signal that the request
			// ended.
			if( www.isNetworkError || www.isHttpError ){
				Debug.Log( "server error " + api + " : " + www.error );
				yield break;
			}
			Debug.Log( "server " + api + " : " + www.downloadHandler.text );
			if( null != cb ){
				// Only an object root yields a dictionary. Arrays, booleans and null become null,
				// and callbacks that index the response would then throw.
				cb( (IDictionary)ToObject( JsonDocument.Parse( www.downloadHandler.text ).RootElement ) );
			}
		}
	}

	// JSONを Dictionary / string / long / double に変換
	private static object ToObject( JsonElement e )
	{
		switch( e.ValueKind ){
		case JsonValueKind.Object:
			Dictionary<string,object> dic = new Dictionary<string,object>();
			foreach( JsonProperty p in e.EnumerateObject() ){
				dic[p.Name] = ToObject( p.Value );
			}
			return dic;
		case JsonValueKind.String:
			return e.GetString();
		case JsonValueKind.Number:
			long l;
			// Integers that fit in long stay long; anything else becomes double. For example 5
			// gives 5L and 2.5 gives 2.5.
			return e.TryGetInt64( out l ) ? (object)l : e.GetDouble();
		default:
			return null;
		}
	}
}
