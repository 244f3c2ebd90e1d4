/*
 * Stores one set of login credentials as a Xamarin.Auth account under a fixed service id, turning
 * each field into a string property. SaveCredentials deletes the stored accounts for that service
 * before saving, so a save replaces earlier entries. GetCurrentCredentials reads the first account
 * found and rebuilds the fields from its properties. ClearCredentials removes the accounts for the
 * service.
 */
using System;
using System.Linq;
using QuaveRel.Mobile.Domain;
using QuaveRel.Mobile.Persistence.Repositories.Contracts;
using Xamarin.Auth;

namespace QuaveRel.Mobile.Persistence.Repositories.Implementations
{
    public class CredentialRepository : ICredentialRepository
    {
        private static string ServiceId = "cabletracks_app";

        private readonly AccountStore _accountStore;

        public CredentialRepository(AccountStore accountStore)
        {
            _accountStore = accountStore;
        }

        public void SaveCredentials(Credentials credentials)
        {
            if (credentials == null)
            {
                throw new ArgumentNullException(nameof(credentials));
            }

            var account = new Account();
            // Null user id, token and password are stored as empty strings, so reading them back
            // yields "" rather than null. The email address is stored as given.
            account.Properties.Add("userid", credentials.UserId ?? string.Empty);
            // bool.ToString gives "True" or "False", which bool.Parse in GetCurrentCredentials
            // reads back.
            account.Properties.Add("isloggedin", credentials.IsLoggedIn.ToString());
            account.Properties.Add("emailaddress", credentials.EmailAddress);
            account.Properties.Add("authenticationtoken", credentials.AuthenticationToken ?? string.Empty);
            account.Properties.Add("password", credentials.Password ?? string.Empty);
            
            DeleteAll(_accountStore);

            _accountStore.Save(account, ServiceId);
        }

        public Credentials GetCurrentCredentials()
        {
            var account = _accountStore.FindAccountsForService(ServiceId).ToList().FirstOrDefault();

            if (account == null)
            {
                return null;
            }

            // The indexer needs every key written by SaveCredentials; an account lacking any of
            // them throws.
            return new Credentials
            {
                UserId = account.Properties["userid"],
                EmailAddress = account.Properties["emailaddress"],
                AuthenticationToken = account.Properties["authenticationtoken"],
                Password = account.Properties["password"],
                IsLoggedIn = bool.Parse(account.Properties["isloggedin"])
            };
        }

        public void ClearCredentials()
        {
            // Skips deletion when the injected store has no account for the service. Otherwise
            // deletion runs against a store from AccountStore.Create().
            if(GetCurrentCredentials() == null)
            {
                return;
            }

            var store = AccountStore.Create();

            DeleteAll(store);
        }

        private void DeleteAll(AccountStore store)
        {
            foreach (var account in store.FindAccountsForService(ServiceId))
            {
                store.Delete(account, ServiceId);
            }
        }
    }
}
