/*
 * Adds async writes to the read-only contract; the upsert and update methods take an isDirty flag
 * that defaults to true, and SetDirtyFalse has overloads for one entity or many.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using QuaveRel.Mobile.Domain.Contracts;

namespace QuaveRel.Mobile.Persistence.Repositories.Contracts.Base
{
	public interface IRepository<T> : IReadOnlyLocalRepository<T> where T : class, ILocalEntity, new()
	{
		Task InsertOrReplaceEntityAsync (T entity, bool isDirty = true);

		Task UpdateEntity (T entity, bool isDirty = true);

		Task SetDirtyFalse (IEnumerable<T> entities);

		Task SetDirtyFalse (T entity);

		Task DeleteEntity (T entity);

		Task DeleteAll ();

		Task DeleteAll (IEnumerable<T> entities);

		Task UpdateOtherEntity<TOther>(TOther entity, bool isDirty = true) where TOther : ILocalEntity;
	}
}
