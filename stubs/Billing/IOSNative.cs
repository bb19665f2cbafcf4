// Stand-in for the Stans Assets types that InAppPurchaseController's StoreKit handlers name
// (SA.Common.Pattern.Singleton, SA.Common.Models.Result, SA.IOSNative.StoreKit). The iOS store is
// never connected here: PaymentManager lists no products.
using System.Collections.Generic;
using UnityEngine;

namespace SA.Common.Pattern {
	// one component per type, made on first use and kept across scenes
	public abstract partial class Singleton<T> : MonoBehaviour where T : MonoBehaviour {
		static T instance;
		public static T Instance {
			get {
				if (instance == null) {
					instance = new GameObject(typeof(T).Name).AddComponent<T>();
					DontDestroyOnLoad(instance.gameObject);
				}
				return instance;
			}
		}
	}
}

namespace SA.Common.Models {
	public partial class Error {
		public int Code { get; set; }
		public string Message { get; set; }
	}
	public partial class Result {
		public Error Error { get; set; }
		public bool IsSucceeded { get { return Error == null; } }
	}
}

namespace SA.IOSNative.StoreKit {
	public enum PurchaseState { Purchased, Restored, Deferred, Failed }
	public partial class Product {
		public string Id { get; set; }
		public string DisplayName { get; set; }
		public float Price { get; set; }
		public string LocalizedPrice { get; set; }
	}
	public partial class PurchaseResult {
		public PurchaseState State { get; set; }
		public string ProductIdentifier { get; set; }
		public string Receipt { get; set; }
	}
	public partial class PaymentManager : SA.Common.Pattern.Singleton<PaymentManager> {
		public List<Product> Products = new List<Product>();
	}
}
