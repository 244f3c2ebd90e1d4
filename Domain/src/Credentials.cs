/*
 * The current user's login details.
 */
namespace QuaveRel.Mobile.Domain
{
    /// <summary>
    /// Plain settable values; Program saves one through CredentialRepository and reads UserId,
    /// EmailAddress and IsLoggedIn back.
    /// </summary>
    public class Credentials
    {
        public string UserId { get; set; }
        public bool IsLoggedIn { get; set; }
        public string EmailAddress { get; set; }
        public string AuthenticationToken { get; set; }
        public string Password { get; set; }
    }
}
