/*
 * Async read-only queries over locally stored entities of type T, found by Guid id or by
 * expression predicates, plus a hook that runs a caller's action against the synchronous
 * ITransactionRepository<T>.
 */
using System;
using System.Linq.Expressions;
using System.Collections;
using System.Collections.Generic;
using System.Threading.Tasks;
using QuaveRel.Mobile.Domain.Contracts;

namespace QuaveRel.Mobile.Persistence.Repositories.Contracts.Base
{
	public interface IReadOnlyLocalRepository<T> where T : class, ILocalEntity, new()
	{
		Task<T> FindEntityAsync (Guid id);

		Task<IList<T>> FindEntitiesByAsync(Expression<Func<T, bool>> clause);

		Task<IList<T>> AllAsync ();

		Task<IList<T>> GetDirtyEntitiesAsync();

		Task<T> FindFirstEntityByAsync(Expression<Func<T, bool>> whereClause);

		Task RunInTransactionAsync(Action<ITransactionRepository<T>> action);

		Task<T> FindEntityOrDefaultAsync (Guid id);

		/// <summary>
		/// Because descending defaults to false, results come back in ascending order unless the
		/// caller asks otherwise.
		/// </summary>
		Task<IList<T>> AllOrderByAsync<TValue> (Expression<Func<T, TValue>> orderExpr, bool descending=false);
	}
}
