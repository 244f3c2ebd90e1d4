/*
 * Synchronous counterpart of the repository contracts, handed to the action given to
 * RunInTransactionAsync; it reads and writes T, while its generic T2 and ILocalEntity overloads
 * let the same action reach other entity types.
 */
using System;
using System.Linq.Expressions;
using System.Collections;
using System.Collections.Generic;
using QuaveRel.Mobile.Domain.Contracts;

namespace QuaveRel.Mobile.Persistence.Repositories.Contracts.Base
{
	public interface ITransactionRepository<T> where T : class, ILocalEntity, new()
	{


		void AddEntity (T entity);

		void UpdateEntity (T entity);

		void SetDirtyFalse (IEnumerable<T> entities);

		void SetDirtyFalse (T entity);

		void DeleteEntity (T entity);

		T FindEntity (Guid id);

		IList<T> All ();

		IList<T> FindEntitiesBy(Expression<Func<T, bool>> clause);

		IList<T> GetDirtyEntities();

		T FindFirstEntityBy(Expression<Func<T, bool>> whereClause);

		void AddOtherEntity(ILocalEntity entity);

		void DeleteAll();

		/// <summary>
		/// Any T2 meeting the same constraints as T can be fetched by id here.
		/// </summary>
		T2 FindEntity<T2>(Guid id) where T2 : class, ILocalEntity, new();

		IList<T2> FindEntitiesBy<T2>(Expression<Func<T2, bool>> clause) where T2 : class, ILocalEntity, new();

		T2 FindFirstEntityBy<T2>(Expression<Func<T2, bool>> whereClause) where T2 : class, ILocalEntity, new();

		void UpdateOtherEntity(ILocalEntity entity);
	}
}
