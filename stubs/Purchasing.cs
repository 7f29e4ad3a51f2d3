// Stand-in for the Unity IAP billing service (UnityEngine.Purchasing): only what Purchaser calls.
// It answers unpaid: every purchase fails as declined and nothing is owned, unless a test's own
// call sets BillingStandIn.Pays. A product's price is the one BillingStandIn.Prices names.
using System;
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
	public enum ProductType { Consumable, NonConsumable }
	public enum PurchaseProcessingResult { Complete }
	public enum PurchaseFailureReason { PaymentDeclined }

	public interface IStoreListener
	{
		void OnInitialized(IStoreController controller, IExtensionProvider extensions);
		PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
		void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason);
	}

	public interface IStoreController
	{
		ProductCollection products { get; }
		void InitiatePurchase(Product product);
	}

	public interface IStoreExtension { }

	public interface IAppleExtensions : IStoreExtension
	{
		void RestoreTransactions(Action<bool> callback);
	}

	public interface IExtensionProvider
	{
		T GetExtension<T>() where T : IStoreExtension;
	}

	public class ProductDefinition
	{
		public string id;
		public ProductType type;
	}

	public class ProductMetadata
	{
		public string localizedPriceString;
	}

	public class Product
	{
		public ProductDefinition definition;
		public ProductMetadata metadata;
	}

	public class ProductCollection
	{
		internal readonly List<Product> all = new List<Product>();

		public Product WithID(string id)
		{
			return all.Find(p => p.definition.id == id);
		}
	}

	public class PurchaseEventArgs
	{
		public Product purchasedProduct;
	}

	public class StandardPurchasingModule
	{
		public static StandardPurchasingModule Instance() { return new StandardPurchasingModule(); }
	}

	public class ConfigurationBuilder
	{
		internal readonly ProductCollection products = new ProductCollection();

		public static ConfigurationBuilder Instance(StandardPurchasingModule module) { return new ConfigurationBuilder(); }

		public ConfigurationBuilder AddProduct(string id, ProductType type)
		{
			string price;
			// An id with no entry in Prices gets an empty price string; the real store supplies
			// localized prices itself.
			BillingStandIn.Prices.TryGetValue(id, out price);
			products.all.Add(new Product { definition = new ProductDefinition { id = id, type = type }, metadata = new ProductMetadata { localizedPriceString = price ?? "" } });
			return this;
		}
	}

	public static class UnityPurchasing
	{
		public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
		{
			var store = new BillingStandIn.Store { listener = listener, products = builder.products };
			// OnInitialized runs at once, inside Initialize, whereas Unity IAP calls it later,
			// once the store answers.
			listener.OnInitialized(store, store);
		}
	}

	/// <summary>The stand-in's own set-up: the catalogue's prices and the switch to pay.</summary>
	public static class BillingStandIn
	{
		/// <summary>Only a test's own call sets this.</summary>
		public static bool Pays;
		public static readonly Dictionary<string, string> Prices = new Dictionary<string, string>();
		static readonly HashSet<string> owned = new HashSet<string>();

		public static void Reset()
		{
			Pays = false;
			owned.Clear();
		}

		internal class Store : IStoreController, IExtensionProvider, IAppleExtensions
		{
			internal IStoreListener listener;
			public ProductCollection products { get; internal set; }

			public void InitiatePurchase(Product product)
			{
				if (!Pays)
				{
					listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
					return;
				}
				if (product.definition.type == ProductType.NonConsumable)
					owned.Add(product.definition.id);
				listener.ProcessPurchase(new PurchaseEventArgs { purchasedProduct = product });
			}

			public T GetExtension<T>() where T : IStoreExtension
			{
				return (T)(object)this;
			}

			public void RestoreTransactions(Action<bool> callback)
			{
				// Replays every owned product on any platform, then always reports success.
				foreach (var product in products.all)
					if (owned.Contains(product.definition.id))
						listener.ProcessPurchase(new PurchaseEventArgs { purchasedProduct = product });
				callback(true);
			}
		}
	}
}
