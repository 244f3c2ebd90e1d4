/*
 * Plain stand-in for the app's watch list, which it loads from the back end: it returns the
 * watches it holds.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using QuaveRel.Mobile.Core.Providers.Contracts;
using QuaveRel.Mobile.Domain;

namespace Stubs.StandIns
{
    public class WatchList : IContactOverviewProvider
    {
        public List<WatchOverview> Watches { get; } = new List<WatchOverview>();

        public Task<List<WatchOverview>> GetWatches(bool forcedUpdate = false)
        {
            return Task.FromResult(Watches);
        }
    }
}
