/*
 * Contract that hands out the async SQLite connection and can initialize or delete local data,
 * each step cancellable.
 */
using System.Threading.Tasks;
using System.Threading;
using SQLite.Net.Async;

namespace QuaveRel.Mobile.Persistence
{
	public interface IDataProvider
	{
		SQLiteAsyncConnection GetConnection ();
		Task DeleteLocalData (CancellationToken token = default(CancellationToken));
		Task Initialize (CancellationToken token = default (CancellationToken));
	}
}
