/*
 * Contract for the app's back end; the app hands in the connector that talks to it.
 */
using System.Threading.Tasks;
using QuaveRel.Mobile.Domain;
using QuaveRel.Mobile.Domain.Messages.Responses;

namespace QuaveRel.Mobile.Connectivity.Connectors.Contracts
{
    public interface IApiConnector
    {
        Task<ServiceResponse> SavePurchaseInformation(Purchase purchase);
    }
}
