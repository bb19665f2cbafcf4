/*
 * Fills one in-app purchase entry's Title and Price texts from purchase data, and on tap starts
 * the store purchase for its product id, creating an account first when the player has none.
 */
using UnityEngine;
using UnityEngine.UI;

using System.Diagnostics;

public class PurchaseMagatamaView : MonoBehaviour {
	[SerializeField] string _productId;
	[SerializeField] int _count;
	public GameObject rootObj;

	[SerializeField]
	GameObject _magTitle;
	[SerializeField]
	GameObject _priceCount;

	public string productId {
		get {
			return _productId;
		}
		set{
			_productId = value;
		}
	}
	void Start () {

	}
	
	/// <summary>
	/// Stores obj as rootObj, looks up the Title and Price children by name, then copies magCount,
	/// localPrice and displayName from purClass.
	/// </summary>
	public void InitPurchaseInfo(InAppPurchaseController.PurchaseDataClass purClass, GameObject obj){
		rootObj = obj;
		_magTitle = transform.FindChild ("Title").gameObject;
		_priceCount = transform.FindChild ("Price").gameObject;
		UnityEngine.Debug.Log ("product_:" + purClass.productId);
		if (purClass != null) {
			_count = purClass.magCount;
			_priceCount.GetComponent<Text> ().text = purClass.localPrice;
			_magTitle.GetComponent<Text> ().text = purClass.displayName;
		}
	}
	public void ClickBuyItem(){
		UnityEngine.Debug.Log ("buy :" + _count);
		// A userId of 0 means there is no account yet; this tap only requests one and returns, so
		// no purchase is attempted until a later tap.
		if (PlayerDataController.GetInstance ().userId == 0) {
            WebManageController.GetInstance().CreateAccount(WebManageController.GetInstance().CreateAccountSuccess);
			return;
		}else{
            InAppPurchaseController.GetInstance().PurchaseItem(_productId);
		}

	}
}
