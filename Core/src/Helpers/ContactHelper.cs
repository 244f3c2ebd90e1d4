/*
 * Static checks on contacts and phone numbers, used before a number is watched. IsContactDuplicate
 * reads the watch list through the XLabs Resolver, so an IContactOverviewProvider must be
 * registered first; the other two methods only inspect their argument.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using QuaveRel.Mobile.Core.Providers.Contracts;
using QuaveRel.Mobile.Core.Services.Contracts;
using QuaveRel.Mobile.Domain;
using XLabs.Ioc;

namespace QuaveRel.Mobile.Core.Helpers
{
    public static class ContactHelper
    {
        #region Public Methods and Operators

        /// <summary>
        /// The contact has multiple phone numbers.
        /// </summary>
        /// <param name="contact">
        /// The contact.
        /// </param>
        /// <returns>
        /// The <see cref="bool"/>.
        /// </returns>
        public static bool ContactHasMultiplePhoneNumbers(PhoneContact contact)
        {
	        // Zero or one number gives false; a null contact or a null array throws.
	        return contact.PhoneNumbers.Length > 1;
        }

	    /// <summary>
		/// Check if phonenumber is an international phone number
	    /// </summary>
	    /// <param name="phonenumber"></param>
	    /// <returns></returns>
		public static bool IsInternationalPhoneNumber(string phonenumber)
	    {
		    // Accepts + or 00 (spaces allowed between the zeros), then 10 to 15 digits with
		    // optional spaces and an optional hyphen after each of the first two digits; "+12 3456
		    // 78901" has 11 digits and matches.
		    var match = Regex.Match(phonenumber, @"^\s*(\+|0\s*0)\s*[0-9]{1}\s*-?\s*[0-9]{1}\s*-?\s*[0-9]{1}\s*[0-9]{1}\s*[0-9]{1}\s*[0-9]{1}\s*[0-9]{1}\s*[0-9]{1}\s*[0-9]{1}\s*[0-9]{1}\s*[0-9]?\s*[0-9]?\s*[0-9]?\s*[0-9]?\s*[0-9]?\s*$");
		    return match.Success;
	    }

		public async static Task<bool> IsContactDuplicate(string phonenumber)
		{
			try
			{
				//Resolve the contactOverviewprovider for the watched numbers
				var watches = await Resolver.Resolve<IContactOverviewProvider>().GetWatches();

				//create regex to remove spaces from number to enhance compare parameters
				phonenumber = Regex.Replace(phonenumber, @"\s+", "");

				// A leading + is dropped, otherwise two characters are, so "+12..." and "0012..."
				// compare equal; a number shorter than two characters throws and lands in the
				// catch.
				if (watches.Where(x => x.IsActive).Any(x => (x.Number.StartsWith("+") ? x.Number.Substring(1) : x.Number.Substring(2))
		 == (phonenumber.StartsWith("+") ? phonenumber.Substring(1) : phonenumber.Substring(2))))
					return true;

				return false;
			}
			catch (Exception)
			{
				//Always return true unless we can compare numbers to prevent from registering a duplicate number
				return true;
			}
		}
        #endregion
    }
}
