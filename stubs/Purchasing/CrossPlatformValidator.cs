// Stand-in for Unity IAP's receipt check (UnityEngine.Purchasing.Security.CrossPlatformValidator and receipt types): with no store key here it cannot verify any receipt, so it always refuses.
using System;

namespace UnityEngine.Purchasing.Security
{
    public class IAPSecurityException : Exception
    {
        public IAPSecurityException(string message) : base(message)
        {
        }
    }

    public interface IPurchaseReceipt
    {
    }

    public class GooglePlayReceipt : IPurchaseReceipt
    {
    }

    public class AppleInAppPurchaseReceipt : IPurchaseReceipt
    {
        public string originalTransactionIdentifier { get; }
        public DateTime subscriptionExpirationDate { get; }
        public DateTime cancellationDate { get; }
        public int quantity { get; }
    }

    public class CrossPlatformValidator
    {
        public CrossPlatformValidator(byte[] googlePublicKey, byte[] appleRootCert, string appBundleId)
        {
        }

        // Never returns: no receipt can be verified without the stores' keys, which this project does not hold.
        public IPurchaseReceipt[] Validate(string unityIAPReceipt)
        {
            throw new IAPSecurityException("Receipt not verified: no store key is available to check it.");
        }
    }
}
