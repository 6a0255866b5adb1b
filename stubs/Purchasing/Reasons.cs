// Stands in for Unity IAP's result enums (UnityEngine.Purchasing): PurchaseProcessingResult and the failure reasons.
namespace UnityEngine.Purchasing
{
    public enum PurchaseProcessingResult
    {
        Complete
    }

    public enum PurchaseFailureReason
    {
        PaymentDeclined
    }

    public enum InitializationFailureReason
    {
    }
}
