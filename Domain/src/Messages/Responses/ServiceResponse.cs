/*
 * The answer of a service call: built with no message it succeeded, built with one it failed.
 */
namespace QuaveRel.Mobile.Domain.Messages.Responses
{
    public class ServiceResponse
    {
        public ServiceResponse()
        {
            Succeeded = true;
        }

        public ServiceResponse(string errorMessage)
        {
            ErrorMessage = errorMessage;
        }

        public bool Succeeded { get; }
        public string ErrorMessage { get; }
    }
}
