/*
 * Contract for buying or changing a subscription by product id and reading the current one.
 */
using System.Threading.Tasks;
using QuaveRel.Mobile.Domain;
using QuaveRel.Mobile.Domain.Messages.Responses;

namespace QuaveRel.Mobile.Core.Services.Contracts
{
	public interface IStoreService
	{
		Task<ServiceResponse> BuySubscription(string productId);
		Task<ServiceResponse> ChangeSubscription(string productId);
		Task<EntityResponse<InAppSubscription>> GetCurrentSubscription();
	}
}
