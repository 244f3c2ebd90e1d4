/*
 * Contract for reading the device's contacts as an array of PhoneContact.
 */
using QuaveRel.Mobile.Domain;

namespace QuaveRel.Mobile.Core.Services.Contracts
{
    public interface IContactsService
    {
        #region Public Methods and Operators

        PhoneContact[] GetMobileContacts();

        #endregion
    }
}
