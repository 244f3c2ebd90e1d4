/*
 * Contract for fetching the user's details, with an option to force an update.
 */
using System.Threading.Tasks;
using QuaveRel.Mobile.Domain.Messages.Responses;

namespace QuaveRel.Mobile.Core.Providers.Contracts
{
    public interface IUserDetailsProvider
    {
        Task<UserInfoResponse> GetUserDetails(bool forcedUpdate = false);
    }
}
