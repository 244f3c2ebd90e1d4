/*
 * Wraps the in-app billing plugin to buy, change and read the user's store subscription, and sends
 * each new purchase to the back end through the API connector. Every public method opens a billing
 * connection, works on subscription-type items only, and disconnects in a finally block, so no
 * connection is left open on any return path. Failures never propagate: each one is turned into a
 * response that carries a user-facing message, and success is a response built with no message.
 * The purchase verifier is not injected but resolved from the XLabs Resolver on each call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using QuaveRel.Mobile.Connectivity.Connectors.Contracts;
using QuaveRel.Mobile.Core.Providers.Contracts;
using QuaveRel.Mobile.Core.Providers.Implementations;
using QuaveRel.Mobile.Core.Services.Contracts;
using QuaveRel.Mobile.Domain;
using QuaveRel.Mobile.Domain.Messages.Responses;
using XLabs.Ioc;

namespace QuaveRel.Mobile.Core.Services.Implementations
{
    public class StoreService : IStoreService
    {
        private readonly IInAppBillingComplete _inAppBilling;
        private readonly IApiConnector _apiConnector;

        /// <summary>
        /// Both dependencies are stored as given; the methods use them without a null check, so a
        /// null one only shows up as the generic error message when the method is called.
        /// </summary>
        public StoreService(IInAppBillingComplete inAppBilling, IApiConnector apiConnector)
        {
            _inAppBilling = inAppBilling;
            _apiConnector = apiConnector;
        }

        /// <summary>
        /// Runs connect, then purchase, then mapping to the domain Purchase, then saving on the
        /// back end, and stops at the first step that fails.
        /// </summary>
        public async Task<ServiceResponse> BuySubscription(string productId)
        {
            try
            {
                var result = await _inAppBilling.ConnectAsync();
                if (!result)
                {
                    return new ServiceResponse("Failed to connect to the billing service.");
                }

                var purchase = await _inAppBilling.PurchaseAsync(productId, Plugin.InAppBilling.Abstractions.ItemType.Subscription, "apppayload", Resolver.Resolve<Plugin.InAppBilling.Abstractions.IInAppBillingVerifyPurchase>());
                // A null purchase from the store is treated as a failed buy; no back-end call is
                // made.
                if (purchase == null)
                {
                    return new ServiceResponse("Failed to buy the subscription.");
                }

                var finalPurchase = new Purchase(purchase.PurchaseToken, purchase.ProductId, purchase.State, purchase.TransactionDateUtc);

                // By this point the store purchase has already gone through, so a back-end failure
                // returns its own error message while the subscription still exists in the store.
                var saveResult = await _apiConnector.SavePurchaseInformation(finalPurchase);
                if (!saveResult.Succeeded)
                {
                    return new ServiceResponse(saveResult.ErrorMessage);
                }

                return new ServiceResponse();
            }
            catch (Exception)
            {
                return new ServiceResponse("We couldn't buy the subscription. Please try again");
            }
            finally
            {
                // This also runs after a failed ConnectAsync and after an exception, so
                // DisconnectAsync is called even when no connection was made.
                await _inAppBilling.DisconnectAsync();
            }
        }

        /// <summary>
        /// Upgrades an existing subscription to another, notice: only a subscription can be upgraded with another subscription.
        /// </summary>
        public async Task<ServiceResponse> ChangeSubscription(string productId)
        {
            try
            {
                var result = await _inAppBilling.ConnectAsync();
                if (!result)
                {
                    return new ServiceResponse("Failed to connect to the billing service.");
                }

                var purchases = await _inAppBilling.GetPurchasesAsync(Plugin.InAppBilling.Abstractions.ItemType.Subscription, Resolver.Resolve<Plugin.InAppBilling.Abstractions.IInAppBillingVerifyPurchase>());
                // The first subscription returned is taken as the one to replace; a null or empty
                // list both give null and end with an error.
                var originalPurchase = purchases?.FirstOrDefault();
                if (originalPurchase == null)
                {
                    return new ServiceResponse("Could not find the original subscription to up- or downgrade from.");
                }

                // The original product id is passed as the list of subscriptions being replaced,
                // so the store swaps the old plan for the new one.
                var newPurchase = await _inAppBilling.PurchaseAsync(productId, Plugin.InAppBilling.Abstractions.ItemType.Subscription, "payload", Resolver.Resolve<Plugin.InAppBilling.Abstractions.IInAppBillingVerifyPurchase>(), new List<string> { originalPurchase.ProductId });
                if (newPurchase == null)
                {
                    return new ServiceResponse("Failed to up- or downgrade the subscription.");
                }

                var finalPurchase = new Purchase(newPurchase.PurchaseToken, newPurchase.ProductId, newPurchase.State, newPurchase.TransactionDateUtc);

                await _apiConnector.SavePurchaseInformation(finalPurchase);

                return new ServiceResponse();
            }
            catch (Exception)
            {
                return new ServiceResponse("We couldn't change your subscription. Please try again.");
            }
            finally
            {
                await _inAppBilling.DisconnectAsync();
            }
        }

        public async Task<EntityResponse<InAppSubscription>> GetCurrentSubscription()
        {
            try
            {
                var result = await _inAppBilling.ConnectAsync();
                if (!result)
                {
                    return new EntityResponse<InAppSubscription>("Failed to connect to the billing service.");
                }

                var subscriptions = await _inAppBilling.GetPurchasesAsync(Plugin.InAppBilling.Abstractions.ItemType.Subscription, Resolver.Resolve<Plugin.InAppBilling.Abstractions.IInAppBillingVerifyPurchase>());
                var currentSubscription = subscriptions?.FirstOrDefault();
                if (currentSubscription == null)
                {
                    return new EntityResponse<InAppSubscription>(); //Ok, since this just means the user has no subscription.
                }

                // The provider is looked up twice by product id. An id it does not know falls back
                // to the product id as Name and 0 as MaxNumberOfContacts; for example, an unknown
                // "abc" gives Name "abc" with 0 contacts.
                var finalResult = new InAppSubscription
                {
                    Name = InAppSubscriptionsProvider.GetInAppSubscription(currentSubscription.ProductId)?.Name ?? currentSubscription.ProductId,
                    ProductId = currentSubscription.ProductId,
                    AutoRenewing = currentSubscription.AutoRenewing,
                    MaxNumberOfContacts = InAppSubscriptionsProvider.GetInAppSubscription(currentSubscription.ProductId)?.MaxNumberOfContacts ?? 0
                };

                return new EntityResponse<InAppSubscription>(finalResult);
            }
            catch (Exception)
            {
                return new EntityResponse<InAppSubscription>("We couldn't retrieve your subscription. Please try again.");
            }
            finally
            {
                // This runs on every path, including the no-subscription early return.
                await _inAppBilling.DisconnectAsync();
            }
        }
    }
}
