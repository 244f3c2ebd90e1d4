/*
 * Core: the contact checks, the store service on a billing fake that answers paid, and the strings.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Plugin.InAppBilling.Abstractions;
using QuaveRel.Mobile.Connectivity.Connectors.Contracts;
using QuaveRel.Mobile.Core.Helpers;
using QuaveRel.Mobile.Core.Providers.Contracts;
using QuaveRel.Mobile.Core.Resources;
using QuaveRel.Mobile.Core.Services.Contracts;
using QuaveRel.Mobile.Core.Services.Implementations;
using QuaveRel.Mobile.Domain;
using QuaveRel.Mobile.Domain.Messages.Responses;
using Stubs.StandIns;
using XLabs.Ioc;
using Xunit;

namespace QuaveRel.Mobile.Tests
{
    /// <summary>
    /// These static helpers are called directly; only the duplicate check needs a watch list
    /// registered.
    /// </summary>
    public class ContactHelperTests
    {
        [Fact]
        public void ContactHasMultiplePhoneNumbers_CountsTheNumbers()
        {
            // One number gives false and two give true, so the check is for more than one entry.
            Assert.False(ContactHelper.ContactHasMultiplePhoneNumbers(new PhoneContact { PhoneNumbers = new[] { "+31612345678" } }));
            Assert.True(ContactHelper.ContactHasMultiplePhoneNumbers(new PhoneContact { PhoneNumbers = new[] { "+31612345678", "+31687654321" } }));
        }

        [Fact]
        public void IsInternationalPhoneNumber_NeedsAPlusOrDoubleZero()
        {
            Assert.True(ContactHelper.IsInternationalPhoneNumber("+31612345678"));
            // A 00 prefix counts like a plus, even with spaces in the number, while a single
            // leading zero, the national form, does not.
            Assert.True(ContactHelper.IsInternationalPhoneNumber("0031 6 1234 5678"));
            Assert.False(ContactHelper.IsInternationalPhoneNumber("0612345678"));
        }

        [Fact]
        public async Task IsContactDuplicate_ComparesWithTheActiveWatches()
        {
            var watchList = new WatchList();
            watchList.Watches.Add(new WatchOverview { Number = "+31612345678", IsActive = true });
            watchList.Watches.Add(new WatchOverview { Number = "0044712345678", IsActive = true });
            watchList.Watches.Add(new WatchOverview { Number = "+31687654321", IsActive = false });
            // The Resolver is process-wide, so this registration replaces any watch list
            // registered earlier in the same run.
            Resolver.Register<IContactOverviewProvider>(watchList);

            // Matches the active +31612345678 even though it is written with spaces and 00; the
            // next line likewise matches 0044712345678 written with a plus.
            Assert.True(await ContactHelper.IsContactDuplicate("0031 6 1234 5678"));
            Assert.True(await ContactHelper.IsContactDuplicate("+44712345678"));
            // The stored +31687654321 is inactive, so it does not count as a duplicate.
            Assert.False(await ContactHelper.IsContactDuplicate("+31687654321"));
            Assert.True(await ContactHelper.IsContactDuplicate("1"));
        }
    }

    /// <summary>
    /// xUnit builds a new instance for each test, so every test starts with a fresh billing and
    /// back end and may change them freely.
    /// </summary>
    public class StoreServiceTests
    {
        private readonly PaidBilling _billing = new PaidBilling();
        private readonly BackEndConnector _backEnd = new BackEndConnector();

        [Fact]
        public async Task BuySubscription_SavesTheMappedPurchase()
        {
            var response = await new StoreService(_billing, _backEnd).BuySubscription("subscription_one_contact");

            Assert.True(response.Succeeded);
            // Exactly one purchase reaches the back end, with the token, product, state and date
            // taken from the billing purchase.
            var purchase = Assert.Single(_backEnd.Purchases);
            Assert.Equal(("token", "subscription_one_contact", PurchaseState.Purchased, PaidBilling.Date),
                (purchase.PurchaseToken, purchase.ProductId, purchase.State, purchase.TransactionDate));
            // Billing is disconnected after a successful purchase too.
            Assert.True(_billing.Disconnected);
        }

        [Fact]
        public async Task BuySubscription_GivesTheBackEndsError()
        {
            var response = await new StoreService(_billing, new FailingBackEnd()).BuySubscription("subscription_one_contact");

            // The back end's own message comes back unchanged as the response's error.
            Assert.Equal("Back end refused", response.ErrorMessage);
        }

        [Fact]
        public async Task BuySubscription_FailedConnectGivesItsMessageAndDisconnects()
        {
            _billing.Connects = false;

            var response = await new StoreService(_billing, _backEnd).BuySubscription("subscription_one_contact");

            // A refused connect fails with this text, still disconnects and sends nothing to the
            // back end.
            Assert.Equal("Failed to connect to the billing service.", response.ErrorMessage);
            Assert.True(_billing.Disconnected);
            Assert.Empty(_backEnd.Purchases);
        }

        [Fact]
        public async Task ChangeSubscription_ReplacesTheCurrentOne()
        {
            // The user already owns the one-contact subscription.
            _billing.Owned.Add(new InAppBillingPurchase { ProductId = "subscription_one_contact" });

            var response = await new StoreService(_billing, _backEnd).ChangeSubscription("subscription_five_contacts");

            Assert.True(response.Succeeded);
            // The owned product ids go to the billing as the ones to replace, and the new product
            // is what gets saved.
            Assert.Equal(new[] { "subscription_one_contact" }, _billing.Replaced);
            Assert.Equal("subscription_five_contacts", Assert.Single(_backEnd.Purchases).ProductId);
        }

        [Fact]
        public async Task GetCurrentSubscription_NamesItFromTheCatalogue()
        {
            var service = new StoreService(_billing, _backEnd);
            var none = await service.GetCurrentSubscription();
            Assert.True(none.Succeeded);
            // Owning no purchase is a success with a null Entity, not a failure.
            Assert.Null(none.Entity);

            _billing.Owned.Add(new InAppBillingPurchase { ProductId = "subscription_five_contacts", AutoRenewing = true });
            var known = (await service.GetCurrentSubscription()).Entity;
            // Name and contact limit come from the catalogue, and AutoRenewing comes from the
            // owned purchase.
            Assert.Equal(("Five contacts", 5, true), (known.Name, known.MaxNumberOfContacts, known.AutoRenewing));

            // Changed in place; GetPurchasesAsync sees the change because it hands out the live
            // Owned list.
            _billing.Owned[0].ProductId = "abc";
            var unknown = (await service.GetCurrentSubscription()).Entity;
            // An id the catalogue lacks still gives a subscription, named by its id and with a
            // limit of 0.
            Assert.Equal(("abc", 0), (unknown.Name, unknown.MaxNumberOfContacts));
        }

        [Fact]
        public void Strings_ReadTheirTexts()
        {
            Assert.Equal("WatchBlock Wear", Strings.Title);
        }

        /// <summary>
        /// The device's billing for a paying user: every purchase goes through.
        /// </summary>
        private class PaidBilling : IInAppBillingComplete
        {
            /// <summary>
            /// A fixed UTC instant, so the saved TransactionDate can be compared exactly.
            /// </summary>
            public static readonly DateTime Date = new DateTime(2026, 12, 1, 0, 0, 0, DateTimeKind.Utc);
            /// <summary>
            /// Tests set this to false to make the connect fail.
            /// </summary>
            public bool Connects = true;
            public bool Disconnected;
            /// <summary>
            /// Stays null until the replacing PurchaseAsync overload is called.
            /// </summary>
            public List<string> Replaced;
            public readonly List<InAppBillingPurchase> Owned = new List<InAppBillingPurchase>();

            public Task<bool> ConnectAsync() => Task.FromResult(Connects);

            public Task DisconnectAsync()
            {
                // Set here so tests can check that the service disconnects on both the success and
                // the failure paths.
                Disconnected = true;
                return Task.CompletedTask;
            }

            public Task<InAppBillingPurchase> PurchaseAsync(string productId, ItemType itemType, string payload, IInAppBillingVerifyPurchase verifyPurchase) =>
                Task.FromResult(new InAppBillingPurchase { PurchaseToken = "token", ProductId = productId, State = PurchaseState.Purchased, TransactionDateUtc = Date });

            public Task<InAppBillingPurchase> PurchaseAsync(string productId, ItemType itemType, string payload, IInAppBillingVerifyPurchase verifyPurchase, List<string> skusToReplace)
            {
                Replaced = skusToReplace;
                // Records the ids to replace, then gives the same purchase as a plain buy would.
                return PurchaseAsync(productId, itemType, payload, verifyPurchase);
            }

            /// <summary>
            /// Not a copy: later changes to Owned show up in the next call.
            /// </summary>
            public Task<IEnumerable<InAppBillingPurchase>> GetPurchasesAsync(ItemType itemType, IInAppBillingVerifyPurchase verifyPurchase) =>
                Task.FromResult(Owned.AsEnumerable());

            public void Dispose()
            {
            }
        }

        private class FailingBackEnd : IApiConnector
        {
            /// <summary>
            /// Always refuses, to check that the back end's message is passed through.
            /// </summary>
            public Task<ServiceResponse> SavePurchaseInformation(Purchase purchase) => Task.FromResult(new ServiceResponse("Back end refused"));
        }
    }
}
