/*
 * Synchronous contract to save, read back and clear the current Credentials object.
 */
using QuaveRel.Mobile.Domain;

namespace QuaveRel.Mobile.Persistence.Repositories.Contracts
{
    public interface ICredentialRepository
    {
        void SaveCredentials(Credentials credentials);

        Credentials GetCurrentCredentials();

        void ClearCredentials();
    }
}
