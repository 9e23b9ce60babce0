// Stand-in for Unity IAP's UnityEngine.Purchasing: the store initializes with the added products, none priced, and every purchase fails unpaid.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
	public enum ProductType { Consumable }
	public enum PurchaseProcessingResult { Complete }
	public enum PurchaseFailureReason { PaymentDeclined }
	public enum InitializationFailureReason { PurchasingUnavailable, NoProductsAvailable, AppNotKnown }
	public enum FakeStoreUIMode { StandardUser }
	public enum AndroidStore { NotSpecified, GooglePlay }
	public enum LoginResultState { LoginSucceed }
	public enum FastRegisterError { }

	public interface IStoreListener
	{
		void OnInitialized (IStoreController _controller, IExtensionProvider _extensions);
		void OnInitializeFailed (InitializationFailureReason _error);
		PurchaseProcessingResult ProcessPurchase (PurchaseEventArgs _e);
		void OnPurchaseFailed (Product _product, PurchaseFailureReason _reason);
	}

	public interface IStoreController
	{
		ProductCollection products { get; }
		void InitiatePurchase (Product _product);
	}

	public interface IExtensionProvider
	{
		T GetExtension<T> ();
	}

	public interface IAppleExtensions
	{
		void RegisterPurchaseDeferredListener (Action<Product> _callback);
		void RestoreTransactions (Action<bool> _callback);
	}

	public interface IGooglePlayConfiguration
	{
		void SetPublicKey (string _key);
	}

	public class GooglePlay { public const string Name = "GooglePlay"; }
	public class AppleAppStore { public const string Name = "AppleAppStore"; }

	public class ProductDefinition
	{
		public string id;
		public string storeSpecificId;

		public ProductDefinition (string _id)
		{
			id = storeSpecificId = _id;
		}
	}

	public class ProductMetadata
	{
		public string localizedPriceString, localizedTitle, localizedDescription, isoCurrencyCode;
		public decimal localizedPrice;

		public ProductMetadata (string _priceString, string _title, string _description, string _currencyCode, decimal _price)
		{
			localizedPriceString = _priceString;
			localizedTitle = _title;
			localizedDescription = _description;
			isoCurrencyCode = _currencyCode;
			localizedPrice = _price;
		}
	}

	public class Product
	{
		public ProductDefinition definition;
		public ProductMetadata metadata;
		public bool availableToPurchase = true;
		public string transactionID = "";
		public string receipt = "";

		public Product (ProductDefinition _definition, ProductMetadata _metadata)
		{
			definition = _definition;
			metadata = _metadata;
		}
	}

	public class ProductCollection
	{
		public Product[] all;

		public Product WithID (string _id)
		{
			return Array.Find (all, p => p.definition.id == _id);
		}
	}

	public class PurchaseEventArgs
	{
		public Product purchasedProduct;
	}

	// Store ids per product; this store keeps the general id.
	public class IDs : IEnumerable
	{
		public void Add (string _id, params string[] _stores) { }

		public IEnumerator GetEnumerator ()
		{
			yield break;
		}
	}

	public class StandardPurchasingModule
	{
		public FakeStoreUIMode useFakeStoreUIMode;
		public AndroidStore androidStore = AndroidStore.NotSpecified;

		public static StandardPurchasingModule Instance ()
		{
			// Each call builds a new module, where Unity IAP's Instance() hands back one shared
			// module.
			return new StandardPurchasingModule ();
		}
	}

	public class ConfigurationBuilder : IGooglePlayConfiguration
	{
		internal List<ProductDefinition> products = new List<ProductDefinition> ();

		public static ConfigurationBuilder Instance (StandardPurchasingModule _module)
		{
			return new ConfigurationBuilder ();
		}

		public T Configure<T> ()
		{
			// This only casts the builder itself, so only IGooglePlayConfiguration works and any
			// other T throws InvalidCastException. Unity IAP returns the matching store
			// configuration instead.
			return (T)(object)this;
		}

		// No key is kept.
		public void SetPublicKey (string _key) { }

		public ConfigurationBuilder AddProduct (string _id, ProductType _type, IDs _storeIDs)
		{
			products.Add (new ProductDefinition (_id));
			return this;
		}
	}

	public static class UnityPurchasing
	{
		// Initializes at once; no store is asked, so the price text is empty and the amount 0.
		public static void Initialize (IStoreListener _listener, ConfigurationBuilder _builder)
		{
			Product[] all = new Product[_builder.products.Count];
			for (int i = 0; i < all.Length; i++) {
				string id = _builder.products[i].id;
				all[i] = new Product (_builder.products[i], new ProductMetadata ("", id, id, "", 0));
			}
			Store store = new Store (_listener, new ProductCollection { all = all });
			// The listener is called before Initialize returns, whereas Unity IAP reports
			// initialization later, from its own callback.
			_listener.OnInitialized (store, store);
		}
	}

	class Store : IStoreController, IExtensionProvider, IAppleExtensions
	{
		IStoreListener _listener;
		ProductCollection _products;

		public Store (IStoreListener _l, ProductCollection _p)
		{
			_listener = _l;
			_products = _p;
		}

		public ProductCollection products { get { return _products; } }

		// Nothing is ever paid for: every purchase answers failed, and ProcessPurchase is never called.
		public void InitiatePurchase (Product _product)
		{
			_listener.OnPurchaseFailed (_product, PurchaseFailureReason.PaymentDeclined);
		}

		/// <summary>
		/// Only interfaces this store implements can be asked for; any other T fails the cast.
		/// Unity IAP returns a separate extension object.
		/// </summary>
		public T GetExtension<T> ()
		{
			return (T)(object)this;
		}

		/// <summary>
		/// The callback is dropped and never called. Unity IAP keeps it to report deferred
		/// purchases.
		/// </summary>
		public void RegisterPurchaseDeferredListener (Action<Product> _callback) { }

		// There is nothing to restore.
		public void RestoreTransactions (Action<bool> _callback)
		{
			_callback (true);
		}
	}
}
