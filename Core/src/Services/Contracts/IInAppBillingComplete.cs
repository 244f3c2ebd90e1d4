/*
 * Extends the plugin's billing contract with a purchase overload that takes a list of SKUs to
 * replace, and adds Dispose.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Plugin.InAppBilling.Abstractions;

namespace QuaveRel.Mobile.Core.Services.Contracts
{
	public interface IInAppBillingComplete : IInAppBilling, IDisposable
	{
		Task<InAppBillingPurchase> PurchaseAsync(string productId, ItemType itemType, string payload, IInAppBillingVerifyPurchase verifyPurchase, List<string> skusToReplace);
	}
}
