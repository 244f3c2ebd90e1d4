/*
 * The answer to a request for the user's details.
 */
namespace QuaveRel.Mobile.Domain.Messages.Responses
{
    public class UserInfoResponse
    {
    }
}
