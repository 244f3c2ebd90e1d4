/*
 * Contract for fetching one watch by its Guid, optionally forcing an update.
 */
using System;
using System.Threading.Tasks;
using QuaveRel.Mobile.Domain.Messages.Responses;

namespace QuaveRel.Mobile.Core.Providers.Contracts
{
	public interface IWatchProvider
	{
		Task<WatchResponse> GetWatch(Guid id, bool forceUpdate = false);
	}
}
