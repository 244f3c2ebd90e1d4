/*
 * The catalogue of subscriptions that the store sells, looked up by product id.
 */
using System.Collections.Generic;
using System.Linq;
using QuaveRel.Mobile.Domain;

namespace QuaveRel.Mobile.Core.Providers.Implementations
{
    public static class InAppSubscriptionsProvider
    {
        private static readonly List<InAppSubscription> Subscriptions = new List<InAppSubscription>
        {
            new InAppSubscription { Name = "One contact", ProductId = "subscription_one_contact", MaxNumberOfContacts = 1 },
            new InAppSubscription { Name = "Five contacts", ProductId = "subscription_five_contacts", MaxNumberOfContacts = 5 }
        };

        /// <summary>
        /// Gives null for a product id that the catalogue does not hold.
        /// </summary>
        public static InAppSubscription GetInAppSubscription(string productId)
        {
            return Subscriptions.FirstOrDefault(s => s.ProductId == productId);
        }
    }
}
