/*
 * Plain stand-in for the app's back end: it keeps each purchase it is given and answers success.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using QuaveRel.Mobile.Connectivity.Connectors.Contracts;
using QuaveRel.Mobile.Domain;
using QuaveRel.Mobile.Domain.Messages.Responses;

namespace Stubs.StandIns
{
    public class BackEndConnector : IApiConnector
    {
        public List<Purchase> Purchases { get; } = new List<Purchase>();

        public Task<ServiceResponse> SavePurchaseInformation(Purchase purchase)
        {
            Purchases.Add(purchase);
            return Task.FromResult(new ServiceResponse());
        }
    }
}
