/*
 * Plain stand-in for the device's in-app billing: it connects, holds no purchases and lets no
 * purchase go through, so the user is always unpaid.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Plugin.InAppBilling.Abstractions;
using QuaveRel.Mobile.Core.Services.Contracts;

namespace Stubs.StandIns
{
    public class DeviceBilling : IInAppBillingComplete
    {
        public Task<bool> ConnectAsync()
        {
            return Task.FromResult(true);
        }

        public Task DisconnectAsync()
        {
            return Task.CompletedTask;
        }

        /// <summary>
        /// Gives null for any product and ignores its arguments, whereas real device billing
        /// returns the completed purchase.
        /// </summary>
        public Task<InAppBillingPurchase> PurchaseAsync(string productId, ItemType itemType, string payload, IInAppBillingVerifyPurchase verifyPurchase)
        {
            return Task.FromResult<InAppBillingPurchase>(null);
        }

        public Task<InAppBillingPurchase> PurchaseAsync(string productId, ItemType itemType, string payload, IInAppBillingVerifyPurchase verifyPurchase, List<string> skusToReplace)
        {
            return Task.FromResult<InAppBillingPurchase>(null);
        }

        public Task<IEnumerable<InAppBillingPurchase>> GetPurchasesAsync(ItemType itemType, IInAppBillingVerifyPurchase verifyPurchase)
        {
            return Task.FromResult(Enumerable.Empty<InAppBillingPurchase>());
        }

        public void Dispose()
        {
        }
    }
}
