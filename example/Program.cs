/*
 * A caller of the libraries, wired as the app wires them, with the stand-ins of stubs/ for the
 * device's billing, the back end and the watch list. Runs each part once on the command line's
 * database file and phone numbers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using QuaveRel.Mobile.Core.Helpers;
using QuaveRel.Mobile.Core.Providers.Contracts;
using QuaveRel.Mobile.Core.Resources;
using QuaveRel.Mobile.Core.Services.Implementations;
using QuaveRel.Mobile.Domain;
using QuaveRel.Mobile.Domain.Enums;
using QuaveRel.Mobile.Logging;
using QuaveRel.Mobile.Persistence;
using QuaveRel.Mobile.Persistence.Repositories.Implementations;
using QuaveRel.Mobile.Persistence.Repositories.Implementations.Base;
using SQLite.Net;
using Stubs.StandIns;
using XLabs.Ioc;
using Xamarin.Auth;

namespace QuaveRel.Mobile.Example
{
    public static class Program
    {
        /// <summary>
        /// Returns 1 with usage text when no arguments are given, and 0 once every part has run.
        /// </summary>
        public static async Task<int> Main(string[] args)
        {
            if (args.Length == 0)
            {
                Console.WriteLine("Usage: dotnet run --project example -- <database file> <phone number>...");
                return 1;
            }

            var logger = new Logger();
            logger.AddLogWriter(new ConsoleLogWriter());

            // Contact checks, against the watch list that the app registers.
            var watchList = new WatchList();
            // The contact checks reach the watch list through the Resolver, as the tests do, so it
            // is registered before the first check.
            Resolver.Register<IContactOverviewProvider>(watchList);
            // args[0] is the database file and the rest are numbers, so with one argument the loop
            // does nothing.
            var numbers = args.Skip(1).ToArray();
            foreach (var number in numbers)
            {
                var international = ContactHelper.IsInternationalPhoneNumber(number);
                var duplicate = await ContactHelper.IsContactDuplicate(number);
                Console.WriteLine($"{number}: international {international}, already watched {duplicate}");
                // Only an international number that is not yet watched gets added. GetWatches
                // returns this same list, so a number given twice, as in +31612345678
                // +31612345678, is reported as already watched the second time.
                if (international && !duplicate)
                {
                    watchList.Watches.Add(new WatchOverview { Number = number, IsActive = true });
                    logger.Info("Watching " + number);
                }
            }
            // True when two or more numbers were given, whether or not they were watched; one
            // number gives false.
            Console.WriteLine($"A contact with these numbers has more than one: {ContactHelper.ContactHasMultiplePhoneNumbers(new PhoneContact { PhoneNumbers = numbers })}");

            // The local database: one Settings row more on each run.
            using (var connection = new SQLiteConnectionWithLock(args[0]))
            {
                var dataProvider = new DataProvider(connection);
                // Awaited before the repository is built, so the provider's start-up work is done
                // before the first query.
                await dataProvider.Initialize();
                var settings = new Repository<Settings>(dataProvider);
                // A fresh Guid on each run means the new row never shares a key with an earlier
                // one, so the count below rises by one per run on the same file.
                await settings.RunInTransactionAsync(transaction => transaction.AddEntity(new Settings { Id = Guid.NewGuid() }));
                logger.Info("Added a Settings row", new Dictionary<string, string> { { "database", args[0] } });
                // Both queries start only after the transaction's task is awaited, so they see the
                // new row.
                Console.WriteLine($"Settings rows: {(await settings.AllAsync()).Count}, dirty: {(await settings.GetDirtyEntitiesAsync()).Count}");
            }

            // Credentials in the device's account store.
            var credentialRepository = new CredentialRepository(AccountStore.Create());
            credentialRepository.SaveCredentials(new Credentials { UserId = "user-1", IsLoggedIn = true, EmailAddress = "user@example.com", AuthenticationToken = "token-1", Password = "secret" });
            var credentials = credentialRepository.GetCurrentCredentials();
            Console.WriteLine($"Credentials read back: {credentials.UserId}, {credentials.EmailAddress}, logged in {credentials.IsLoggedIn}");
            credentialRepository.ClearCredentials();
            logger.Info("Cleared the credentials");

            // The store, on the unpaid device billing and the back end's stand-in.
            var storeService = new StoreService(new DeviceBilling(), new BackEndConnector());
            // DeviceBilling holds no purchases, so this succeeds with no subscription and prints
            // none, as the tests show for an empty purchase list.
            var current = await storeService.GetCurrentSubscription();
            Console.WriteLine("Current subscription: " + (current.Succeeded ? current.Entity?.Name ?? "none" : current.ErrorMessage));
            // DeviceBilling's purchase comes back null, so the outcome depends on how StoreService
            // treats a missing purchase; a failure is logged below.
            var bought = await storeService.BuySubscription("subscription_one_contact");
            Console.WriteLine("Buying a subscription: " + (bought.Succeeded ? "bought" : bought.ErrorMessage));
            if (!bought.Succeeded)
            {
                // Warning is above the console writer's Info minimum, so this prints as [Warning]
                // Subscription not bought reason=...
                logger.Warning("Subscription not bought", new Dictionary<string, string> { { "reason", bought.ErrorMessage } });
            }

            Console.WriteLine("Title: " + Strings.Title);
            return 0;
        }

        private class ConsoleLogWriter : ILogWriter
        {
            /// <summary>
            /// With Info as the minimum, Debug events never reach this writer.
            /// </summary>
            public LogLevel MinimumLevel => LogLevel.Info;

            public void Log(LogLevel level, string eventName, Dictionary<string, string> properties, Dictionary<string, double> measurements)
            {
                // Measurements are not printed, and a null properties map prints nothing after the
                // name. A map of database to app.db prints as [Info] Added a Settings row
                // database=app.db.
                var details = properties == null ? "" : " " + string.Join(", ", properties.Select(p => p.Key + "=" + p.Value));
                Console.WriteLine($"[{level}] {eventName}{details}");
            }
        }
    }
}
