// Stand-in for Unity IAP's UnityEngine.Purchasing.Security: the receipt validator refuses every receipt; the tangles hold no key.
using System;

namespace UnityEngine.Purchasing.Security
{
	public class IAPSecurityException : Exception
	{
		public IAPSecurityException (string _message) : base (_message) { }
	}

	public interface IPurchaseReceipt
	{
		string productID { get; }
		DateTime purchaseDate { get; }
		string transactionID { get; }
	}

	public enum GooglePurchaseState { }

	public class GooglePlayReceipt : IPurchaseReceipt
	{
		/// <summary>
		/// These get-only properties are never set here, so they always read null or their default;
		/// in Unity IAP they are filled from the parsed receipt.
		/// </summary>
		public string productID { get; }
		public DateTime purchaseDate { get; }
		public string transactionID { get; }
		public GooglePurchaseState purchaseState { get; }
	}

	public class AppleInAppPurchaseReceipt : IPurchaseReceipt
	{
		public string productID { get; }
		public DateTime purchaseDate { get; }
		public string transactionID { get; }
		public string originalTransactionIdentifier { get; }
		public DateTime subscriptionExpirationDate { get; }
		public DateTime cancellationDate { get; }
		public int quantity { get; }
	}

	public class CrossPlatformValidator
	{
		public CrossPlatformValidator (byte[] _googlePublicKey, byte[] _appleRootCert, string _appBundleId) { }

		public IPurchaseReceipt[] Validate (string _receipt)
		{
			throw new IAPSecurityException ("receipt refused");
		}
	}

	public class GooglePlayTangle
	{
		public static byte[] Data () { return new byte[0]; }
	}

	public class AppleTangle
	{
		public static byte[] Data () { return new byte[0]; }
	}
}
