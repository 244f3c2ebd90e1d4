/*
 * Stand-in for Xamarin.Auth's Account and AccountStore, which no registry serves: the device's
 * account storage kept in memory for this process, so every store that Create() gives sees the same
 * accounts.
 */
using System.Collections.Generic;
using System.Linq;

namespace Xamarin.Auth
{
    public class Account
    {
        public Dictionary<string, string> Properties { get; } = new Dictionary<string, string>();
    }

    public class AccountStore
    {
        private static readonly Dictionary<string, List<Account>> AccountsByService = new Dictionary<string, List<Account>>();

        public static AccountStore Create()
        {
            return new AccountStore();
        }

        public IEnumerable<Account> FindAccountsForService(string serviceId)
        {
            lock (AccountsByService)
            {
                List<Account> accounts;
                return AccountsByService.TryGetValue(serviceId, out accounts) ? accounts.ToList() : new List<Account>();
            }
        }

        public void Save(Account account, string serviceId)
        {
            lock (AccountsByService)
            {
                if (!AccountsByService.ContainsKey(serviceId))
                {
                    AccountsByService[serviceId] = new List<Account>();
                }

                // Saving the same account twice adds a second entry here, whereas Xamarin.Auth's
                // store keeps one account per username and service and replaces the old one.
                AccountsByService[serviceId].Add(account);
            }
        }

        public void Delete(Account account, string serviceId)
        {
            lock (AccountsByService)
            {
                List<Account> accounts;
                if (AccountsByService.TryGetValue(serviceId, out accounts))
                {
                    accounts.Remove(account);
                }
            }
        }
    }
}
