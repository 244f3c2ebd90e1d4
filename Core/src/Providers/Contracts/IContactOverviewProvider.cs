/*
 * Contract for loading the user's watch list, which the duplicate check reads.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using QuaveRel.Mobile.Domain;

namespace QuaveRel.Mobile.Core.Providers.Contracts
{
    public interface IContactOverviewProvider
    {
	    Task<List<WatchOverview>> GetWatches(bool forcedUpdate = false);
    }
}
