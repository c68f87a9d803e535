// Stand-in for the in-app purchase service: it lists the products it is given and answers every
// purchase as unpaid. Only a test's own call makes a PurchaseEventArgs.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Purchasing
{
	public enum ProductType { Consumable, NonConsumable }
	public enum PurchaseProcessingResult { Complete, Pending }
	public enum InitializationFailureReason { PurchasingUnavailable }
	public enum PurchaseFailureReason { PaymentDeclined }

	public interface IPurchasingModule { }
	public interface IExtensionProvider { }

	public interface IStoreController
	{
		ProductCollection products { get; }
		void InitiatePurchase (Product product);
	}

	public interface IStoreListener
	{
		void OnInitialized (IStoreController controller, IExtensionProvider extensions);
		void OnInitializeFailed (InitializationFailureReason error);
		PurchaseProcessingResult ProcessPurchase (PurchaseEventArgs e);
		void OnPurchaseFailed (Product product, PurchaseFailureReason failureReason);
	}

	public class ProductDefinition
	{
		public string id { get; }
		public string storeSpecificId { get { return id; } }
		public ProductDefinition (string id) { this.id = id; }
	}

	public class Product
	{
		public ProductDefinition definition { get; }
		public bool availableToPurchase { get { return true; } }
		public Product (string id) { definition = new ProductDefinition (id); }
	}

	public class ProductCollection
	{
		internal readonly List<Product> all = new List<Product> ();
		public Product WithID (string id) { return all.FirstOrDefault (p => p.definition.id == id); }
	}

	public class PurchaseEventArgs
	{
		public Product purchasedProduct { get; }
		public PurchaseEventArgs (Product purchasedProduct) { this.purchasedProduct = purchasedProduct; }
	}

	public class StandardPurchasingModule : IPurchasingModule
	{
		public static StandardPurchasingModule Instance () { return new StandardPurchasingModule (); }
	}

	public class ConfigurationBuilder
	{
		internal readonly ProductCollection products = new ProductCollection ();
		public static ConfigurationBuilder Instance (IPurchasingModule module) { return new ConfigurationBuilder (); }
		public ConfigurationBuilder AddProduct (string id, ProductType type)
		{
			products.all.Add (new Product (id));
			return this;
		}
	}

	public static class UnityPurchasing
	{
		public static void Initialize (IStoreListener listener, ConfigurationBuilder builder)
		{
			listener.OnInitialized (new Store (listener, builder.products), new Store (listener, builder.products));
		}

		sealed class Store : IStoreController, IExtensionProvider
		{
			readonly IStoreListener listener;
			public ProductCollection products { get; }
			public Store (IStoreListener listener, ProductCollection products) { this.listener = listener; this.products = products; }
			public void InitiatePurchase (Product product) { listener.OnPurchaseFailed (product, PurchaseFailureReason.PaymentDeclined); }
		}
	}
}
