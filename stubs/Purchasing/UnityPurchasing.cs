// Stand-in for Unity IAP (UnityEngine.Purchasing): the configured products with prices from the GAME_PRICES
// setting ("id=0.99 €;id2=1.99 €"); every purchase is answered unpaid (PaymentDeclined). Only a test's own
// call to UnityPurchasing.TestCompletePurchase makes one succeed. No store, no network.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Purchasing
{
	public enum ProductType
	{
		Consumable,
		NonConsumable,
		Subscription
	}

	public enum PurchaseProcessingResult
	{
		Complete,
		Pending
	}

	public enum PurchaseFailureReason
	{
		PurchasingUnavailable,
		ExistingPurchasePending,
		ProductUnavailable,
		SignatureInvalid,
		UserCancelled,
		PaymentDeclined,
		DuplicateTransaction,
		Unknown
	}

	public enum InitializationFailureReason
	{
		PurchasingUnavailable,
		NoProductsAvailable,
		AppNotKnown
	}

	public interface IPurchasingModule
	{
	}

	public interface IExtensionProvider
	{
	}

	public interface IStoreListener
	{
		void OnInitialized(IStoreController controller, IExtensionProvider extensions);
		void OnInitializeFailed(InitializationFailureReason error);
		PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
		void OnPurchaseFailed(Product i, PurchaseFailureReason p);
	}

	public interface IStoreController
	{
		ProductCollection products { get; }
		void InitiatePurchase(Product product);
		void InitiatePurchase(string productId);
		void ConfirmPendingPurchase(Product product);
	}

	public class ProductDefinition
	{
		public string id { get; private set; }
		public string storeSpecificId { get; private set; }
		public ProductType type { get; private set; }

		public ProductDefinition(string id, ProductType type)
		{
			this.id = id;
			storeSpecificId = id;
			this.type = type;
		}
	}

	public class ProductMetadata
	{
		public string localizedPriceString { get; private set; }
		public string localizedTitle { get; private set; }
		public string localizedDescription { get; private set; }
		public string isoCurrencyCode { get; private set; }
		public decimal localizedPrice { get; private set; }

		public ProductMetadata(string priceString, string title, string description, string currencyCode, decimal price)
		{
			localizedPriceString = priceString;
			localizedTitle = title;
			localizedDescription = description;
			isoCurrencyCode = currencyCode;
			localizedPrice = price;
		}
	}

	public class Product
	{
		public ProductDefinition definition { get; private set; }
		public ProductMetadata metadata { get; private set; }
		public bool availableToPurchase { get; internal set; }
		public string transactionID { get; internal set; }
		public string receipt { get; internal set; }
		public bool hasReceipt { get { return !string.IsNullOrEmpty(receipt); } }

		public Product(ProductDefinition definition, ProductMetadata metadata)
		{
			this.definition = definition;
			this.metadata = metadata;
			availableToPurchase = true;
		}
	}

	public class ProductCollection
	{
		readonly List<Product> list;

		public ProductCollection(List<Product> products)
		{
			list = products;
		}

		public Product[] all { get { return list.ToArray(); } }

		public Product WithID(string id)
		{
			return list.FirstOrDefault(p => p.definition.id == id);
		}

		public Product WithStoreSpecificID(string id)
		{
			return list.FirstOrDefault(p => p.definition.storeSpecificId == id);
		}
	}

	public class PurchaseEventArgs
	{
		public Product purchasedProduct { get; private set; }

		public PurchaseEventArgs(Product purchasedProduct)
		{
			this.purchasedProduct = purchasedProduct;
		}
	}

	public class StandardPurchasingModule : IPurchasingModule
	{
		static readonly StandardPurchasingModule instance = new StandardPurchasingModule();

		public static StandardPurchasingModule Instance()
		{
			return instance;
		}
	}

	public class ConfigurationBuilder
	{
		internal readonly List<ProductDefinition> products = new List<ProductDefinition>();

		public static ConfigurationBuilder Instance(IPurchasingModule first, params IPurchasingModule[] rest)
		{
			// This stub ignores the modules passed in, unlike Unity IAP, which builds its store
			// configuration from them.
			return new ConfigurationBuilder();
		}

		public ConfigurationBuilder AddProduct(string id, ProductType type)
		{
			if (!products.Any(p => p.id == id))
				products.Add(new ProductDefinition(id, type));
			return this;
		}
	}

	public static class UnityPurchasing
	{
		/// <summary>The price shown for a product that GAME_PRICES does not name.</summary>
		public const string DefaultPrice = "0.99 €";

		/// <summary>Prices by product id; null reads GAME_PRICES at the next Initialize. Tests may set it.</summary>
		public static Dictionary<string, string> Prices;

		/// <summary>Every purchase started (product ids), newest last.</summary>
		public static readonly List<string> Attempts = new List<string>();

		static IStoreListener listener;
		static Controller controller;

		public static void Initialize(IStoreListener storeListener, ConfigurationBuilder builder)
		{
			Dictionary<string, string> prices = Prices ?? ReadPrices(Environment.GetEnvironmentVariable("GAME_PRICES"));
			List<Product> products = new List<Product>();
			foreach (ProductDefinition d in builder.products)
			{
				string price;
				if (!prices.TryGetValue(d.id, out price))
					price = DefaultPrice;
				// This stub uses the product id as both title and description, where Unity IAP
				// fills them from the store's listing.
				products.Add(new Product(d, new ProductMetadata(price, d.id, d.id, CurrencyOf(price), AmountOf(price))));
			}
			listener = storeListener;
			controller = new Controller(new ProductCollection(products));
			// This stub calls the listener before Initialize returns. In Unity IAP, initialisation
			// is asynchronous and the callback comes later, once the store has answered.
			if (products.Count == 0)
				storeListener.OnInitializeFailed(InitializationFailureReason.NoProductsAvailable);
			else
				storeListener.OnInitialized(controller, new Extensions());
		}

		/// <summary>
		/// Test-only: completes a purchase of the product as if the store had been paid, calling the
		/// listener's ProcessPurchase. Returns its answer, or null when the store was not initialised or the
		/// product is unknown. Nothing in the game or the host calls this.
		/// </summary>
		public static PurchaseProcessingResult? TestCompletePurchase(string productId)
		{
			if (controller == null || listener == null)
				return null;
			Product p = controller.products.WithID(productId);
			if (p == null)
				return null;
			p.transactionID = "test-" + Guid.NewGuid().ToString("N");
			p.receipt = "{\"Store\":\"fake\",\"TransactionID\":\"" + p.transactionID + "\"}";
			return listener.ProcessPurchase(new PurchaseEventArgs(p));
		}

		/// <summary>"id=0.99 €;id2=1.99 €" as a dictionary.</summary>
		public static Dictionary<string, string> ReadPrices(string setting)
		{
			Dictionary<string, string> d = new Dictionary<string, string>();
			if (string.IsNullOrEmpty(setting))
				return d;
			foreach (string item in setting.Split(';'))
			{
				int eq = item.IndexOf('=');
				if (eq > 0)
					d[item.Substring(0, eq).Trim()] = item.Substring(eq + 1).Trim();
			}
			return d;
		}

		static decimal AmountOf(string price)
		{
			string digits = new string(price.Where(c => char.IsDigit(c) || c == '.' || c == ',').ToArray()).Replace(',', '.');
			decimal v;
			return decimal.TryParse(digits, System.Globalization.NumberStyles.Number, System.Globalization.CultureInfo.InvariantCulture, out v) ? v : 0m;
		}

		static string CurrencyOf(string price)
		{
			if (price.Contains("€"))
				return "EUR";
			if (price.Contains("$"))
				return "USD";
			if (price.Contains("£"))
				return "GBP";
			return "";
		}

		class Extensions : IExtensionProvider
		{
		}

		class Controller : IStoreController
		{
			readonly ProductCollection collection;

			public Controller(ProductCollection collection)
			{
				this.collection = collection;
			}

			public ProductCollection products { get { return collection; } }

			public void InitiatePurchase(Product product)
			{
				if (product == null)
					return;
				Attempts.Add(product.definition.id);
				Debug.Log("Purchasing: " + product.definition.id + " declined (no payment in the stand-in)");
				if (listener != null)
					listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
			}

			public void InitiatePurchase(string productId)
			{
				Product p = collection.WithID(productId);
				if (p == null)
				{
					Attempts.Add(productId);
					if (listener != null)
						listener.OnPurchaseFailed(new Product(new ProductDefinition(productId, ProductType.Consumable), new ProductMetadata("", "", "", "", 0m)), PurchaseFailureReason.ProductUnavailable);
					return;
				}
				InitiatePurchase(p);
			}

			/// <summary>
			/// The body is empty in this stub. In Unity IAP this call finishes a purchase that
			/// ProcessPurchase left Pending.
			/// </summary>
			public void ConfirmPendingPurchase(Product product)
			{
			}
		}
	}
}
