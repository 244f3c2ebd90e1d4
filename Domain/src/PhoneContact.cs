/*
 * A contact from the device's address book with its phone numbers.
 */
namespace QuaveRel.Mobile.Domain
{
    public class PhoneContact
    {
        public string[] PhoneNumbers { get; set; }
    }
}
