/*
 * Synchronous repository over one SQLiteConnection for rows of T, with overloads that reach other
 * ILocalEntity types. Every add and update sets IsDirty to true before writing, SetDirtyFalse
 * writes it back as false, and GetDirtyEntities selects the rows still flagged, so the flag marks
 * local changes. The connection is its only state, and each call goes straight to it.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Linq.Expressions;
using SQLite.Net;
using QuaveRel.Mobile.Domain.Contracts;
using QuaveRel.Mobile.Persistence.Repositories.Contracts.Base;

namespace QuaveRel.Mobile.Persistence.Repositories.Implementations.Base
{
	public class TransactionRepository<T> : ITransactionRepository<T> where T : class, ILocalEntity, new()
	{
		readonly SQLiteConnection _connection;

		public TransactionRepository (SQLiteConnection connection)
		{
			_connection = connection;
		}

		/// <summary>
		/// Builds a fresh TableQuery on each access, so no filter carries over between calls.
		/// </summary>
		TableQuery<T> Entities
		{
			get
			{
				return _connection.Table<T>();
			}
		}

		/// <summary>
		/// Returns null when nothing matches, whereas FindEntity throws.
		/// </summary>
		public T FindFirstEntityBy(Expression<Func<T, bool>> whereClause)
		{
			return Entities.Where(whereClause).FirstOrDefault();
		}

		public T2 FindFirstEntityBy<T2>(Expression<Func<T2, bool>> whereClause) where T2: class, ILocalEntity, new()
		{
			return _connection.Table<T2>().Where(whereClause).FirstOrDefault();
		}

		public void AddEntity (T entity)
		{
			if (entity == null) {
				throw new ArgumentNullException ();
			}
			entity.IsDirty = true;
			_connection.InsertOrReplace (entity);
		}

		/// <summary>
		/// Uses the object overload of InsertOrReplace, so a row of any entity type, not only T,
		/// can be written.
		/// </summary>
		public void AddOtherEntity (ILocalEntity entity)
		{
			if (entity == null) {
				throw new ArgumentNullException ();
			}
			entity.IsDirty = true;
			_connection.InsertOrReplace (entity);
		}

		public void DeleteAll()
		{
			_connection.DeleteAll<T> ();
		}

		public void UpdateEntity (T entity)
		{
			if (entity == null) {
				throw new ArgumentNullException ();
			}
			entity.IsDirty = true;
			_connection.Update (entity);	
		}

		public void UpdateOtherEntity(ILocalEntity entity)
		{
			if (entity == null) {
				throw new ArgumentNullException ();
			}
			entity.IsDirty = true;
			_connection.Update (entity);	
		}

		public void SetDirtyFalse (IEnumerable<T> entities)
		{
			foreach (var entity in entities) {
				SetDirtyFalse (entity);
			}
		}

		/// <summary>
		/// The count returned by Update is ignored, so an entity with no stored row changes
		/// nothing.
		/// </summary>
		public void SetDirtyFalse (T entity)
		{
			entity.IsDirty = false;
			_connection.Update (entity);	
		}

		public void DeleteEntity (T entity)
		{
			if (entity == null) {
				throw new ArgumentNullException ();
			}
			_connection.Delete (entity);	
		}
					
		/// <summary>
		/// Get throws when no row has this id; FindFirstEntityBy gives null instead.
		/// </summary>
		public T FindEntity (Guid id)
		{
			return _connection.Get<T> (p => p.Id.Equals (id));
		}

		public T2 FindEntity<T2>(Guid id) where T2: class, ILocalEntity, new()
		{
			return _connection.Get<T2>(p => p.Id.Equals(id));
		}

		public IList<T> All()
		{
			return Entities.ToList();
		}

		public IList<T> FindEntitiesBy(Expression<Func<T, bool>> clause)
		{
			return Entities.Where(clause).ToList();
		}

		public IList<T2> FindEntitiesBy<T2>(Expression<Func<T2, bool>> clause) where T2 : class, ILocalEntity, new()
		{
			return _connection.Table<T2>().Where(clause).ToList();
		}

		public IList<T> GetDirtyEntities()
		{
			return Entities.Where(p => p.IsDirty).ToList();
		}
	}
}
