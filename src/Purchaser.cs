/*
 * Registers four products with Unity IAP at Start. Once OnInitialized hands over the controller,
 * it stores each product's localized price as Price1 to Price4 in PlayerPrefs and copies them into
 * the labels. The Buy methods pass a product id to InitiatePurchase, and the store answers later
 * through ProcessPurchase or OnPurchaseFailed. ProcessPurchase adds coins for a consumable or sets
 * removeads for either unlock, then refreshes the coin display, which it finds by object name.
 * Until initialization finishes, purchases and restores are refused with a log line.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Purchasing;

namespace CompleteProject
{
	/// <summary>
	/// Sells 40 and 100 coins and the unlock (full price or discounted), and restores the unlock.
	/// </summary>
	public class Purchaser : MonoBehaviour, IStoreListener
	{
		IStoreController m_StoreController;
		IExtensionProvider m_StoreExtensionProvider;

		/// <summary>
		/// OnInitialized reads the products in this same order when it fills Price1 to Price4.
		/// </summary>
		public static string kProductIDConsumable40 = "coins40";
		public static string kProductIDConsumable100 = "coins100";
		public static string kProductIDNonConsumableUnlimited = "unlimited";
		public static string kProductIDNonConsumableDiscount = "unlimiteddiscount";

		/// <summary>Shows Price1 to Price4 in the order of the products above.</summary>
		public Text[] pricelabels = new Text[4];

		void Start()
		{
			var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
			builder.AddProduct(kProductIDConsumable40, ProductType.Consumable);
			builder.AddProduct(kProductIDConsumable100, ProductType.Consumable);
			builder.AddProduct(kProductIDNonConsumableUnlimited, ProductType.NonConsumable);
			builder.AddProduct(kProductIDNonConsumableDiscount, ProductType.NonConsumable);
			UnityPurchasing.Initialize(this, builder);
		}

		bool IsInitialized()
		{
			// Both fields are set together in OnInitialized, so either one being null means
			// initialization has not happened yet.
			return m_StoreController != null && m_StoreExtensionProvider != null;
		}

		public void BuyConsumable40() { BuyProductID(kProductIDConsumable40); }
		public void BuyConsumable100() { BuyProductID(kProductIDConsumable100); }
		public void BuyNonConsumableUnlimited() { BuyProductID(kProductIDNonConsumableUnlimited); }
		public void BuyNonConsumableDiscount() { BuyProductID(kProductIDNonConsumableDiscount); }

		void BuyProductID(string productId)
		{
			if (!IsInitialized())
			{
				Debug.Log("BuyProductID FAIL. Not initialized.");
				return;
			}
			// The outcome does not come back from this call; it arrives later through
			// ProcessPurchase or OnPurchaseFailed.
			m_StoreController.InitiatePurchase(m_StoreController.products.WithID(productId));
		}

		public void RestorePurchases()
		{
			if (!IsInitialized())
			{
				Debug.Log("RestorePurchases FAIL. Not initialized.");
				return;
			}
			// Restored products come back through ProcessPurchase, which sets removeads again; the
			// callback here only logs.
			m_StoreExtensionProvider.GetExtension<IAppleExtensions>().RestoreTransactions(result =>
				Debug.Log("RestorePurchases continuing: " + result));
		}

		public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
		{
			m_StoreController = controller;
			m_StoreExtensionProvider = extensions;
			string[] ids = { kProductIDConsumable40, kProductIDConsumable100, kProductIDNonConsumableUnlimited, kProductIDNonConsumableDiscount };
			for (int i = 0; i < ids.Length; i++)
			{
				// Prices are kept in PlayerPrefs so that UpdatePrice can refill the labels from
				// them later without asking the store.
				PlayerPrefs.SetString("Price" + (i + 1), controller.products.WithID(ids[i]).metadata.localizedPriceString);
			}
			UpdatePrice();
		}

		public void UpdatePrice()
		{
			for (int i = 0; i < pricelabels.Length; i++)
			{
				// Label i shows Price(i+1); a key that is not set gives empty text.
				pricelabels[i].text = PlayerPrefs.GetString("Price" + (i + 1));
			}
		}

		public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
		{
			string id = args.purchasedProduct.definition.id;
			if (id == kProductIDConsumable40 || id == kProductIDConsumable100)
			{
				// Coins counts from 0 when unset. A 40-coin purchase on top of 100 gives 140.
				PlayerPrefs.SetInt("Coins", PlayerPrefs.GetInt("Coins") + (id == kProductIDConsumable40 ? 40 : 100));
			}
			else
			{
				// The full-price unlock and the discounted unlock set the same flag.
				PlayerPrefs.SetInt("removeads", 1);
			}

			// The display follows the flag, not the product just bought, so after the unlock even
			// a coin purchase blanks the counters and shows the infinity icon.
			if (PlayerPrefs.GetInt("removeads") == 1)
			{
				GameObject.Find("CoinNumber").GetComponent<Text>().text = string.Empty;
				GameObject.Find("CoinNumber3").GetComponent<Text>().text = string.Empty;
				GameObject.Find("infinitycoin").GetComponent<Image>().enabled = true;
			}
			else
			{
				// Only CoinNumber is refreshed here; CoinNumber3 keeps its text.
				GameObject.Find("CoinNumber").GetComponent<Text>().text = PlayerPrefs.GetInt("Coins").ToString();
			}
			// Complete tells the store the purchase has been granted and need not be delivered
			// again.
			return PurchaseProcessingResult.Complete;
		}

		public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
		{
			Debug.Log("OnPurchaseFailed: " + product.definition.id + ", " + failureReason);
		}
	}
}
