/*
 * The answer to a request for one watch.
 */
namespace QuaveRel.Mobile.Domain.Messages.Responses
{
    public class WatchResponse
    {
    }
}
