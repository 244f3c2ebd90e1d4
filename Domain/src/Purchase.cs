/*
 * A store purchase as the back end keeps it.
 */
using System;
using Plugin.InAppBilling.Abstractions;

namespace QuaveRel.Mobile.Domain
{
    /// <summary>
    /// Read-only after construction: each value is set once here, so changing a purchase means
    /// building a new one.
    /// </summary>
    public class Purchase
    {
        public Purchase(string purchaseToken, string productId, PurchaseState state, DateTime transactionDate)
        {
            PurchaseToken = purchaseToken;
            ProductId = productId;
            State = state;
            TransactionDate = transactionDate;
        }

        public string PurchaseToken { get; }
        public string ProductId { get; }
        public PurchaseState State { get; }
        /// <summary>
        /// StoreService fills this from the billing purchase's TransactionDateUtc, as CoreTests
        /// checks.
        /// </summary>
        public DateTime TransactionDate { get; }
    }
}
