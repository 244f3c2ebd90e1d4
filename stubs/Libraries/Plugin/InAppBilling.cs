/*
 * Stand-in for the contracts of Plugin.InAppBilling, which no registry serves: what the app's
 * billing service calls on the device's store. The device's billing itself is handed in by the app.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Plugin.InAppBilling.Abstractions
{
    public enum ItemType
    {
        Subscription
    }

    public enum PurchaseState
    {
        Purchased
    }

    public class InAppBillingPurchase
    {
        public string PurchaseToken { get; set; }
        public string ProductId { get; set; }
        public PurchaseState State { get; set; }
        public DateTime TransactionDateUtc { get; set; }
        public bool AutoRenewing { get; set; }
    }

    /// <summary>
    /// Checks a purchase's signature; the app may register one with the Resolver.
    /// </summary>
    public interface IInAppBillingVerifyPurchase
    {
    }

    public interface IInAppBilling
    {
        Task<bool> ConnectAsync();
        Task DisconnectAsync();
        Task<InAppBillingPurchase> PurchaseAsync(string productId, ItemType itemType, string payload, IInAppBillingVerifyPurchase verifyPurchase);
        Task<IEnumerable<InAppBillingPurchase>> GetPurchasesAsync(ItemType itemType, IInAppBillingVerifyPurchase verifyPurchase);
    }
}
