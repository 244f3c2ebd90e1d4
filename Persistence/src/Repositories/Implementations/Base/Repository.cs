/*
 * Adds writes to the read-only repository: insert-or-replace, update, delete and clearing of the
 * dirty flag, each on a fresh async connection. Every save stamps IsDirty onto the entity before
 * writing. The flag defaults to true, so the row shows up in GetDirtyEntitiesAsync until
 * SetDirtyFalse clears it.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using QuaveRel.Mobile.Domain.Contracts;
using QuaveRel.Mobile.Persistence.Repositories.Contracts.Base;

namespace QuaveRel.Mobile.Persistence.Repositories.Implementations.Base
{
    public class Repository<T> : ReadOnlyLocalRepository<T>, IRepository<T> where T : class, ILocalEntity, new()
    {
        public Repository(IDataProvider dataProvider) : base(dataProvider)
        {
        }

        public Task InsertOrReplaceEntityAsync(T entity, bool isDirty = true)
        {
            if (entity == null)
            {
                throw new ArgumentNullException();
            }

            // The flag is set on the caller's object before the write, so the object keeps the new
            // value even if the write fails.
            entity.IsDirty = isDirty;
            return DataProvider.GetConnection().InsertOrReplaceAsync(entity);
        }

        public Task UpdateEntity(T entity, bool isDirty = true)
        {
            if (entity == null)
            {
                throw new ArgumentNullException();
            }

            entity.IsDirty = isDirty;
            return DataProvider.GetConnection().UpdateAsync(entity);
        }

        /// <summary>
        /// Works like UpdateEntity but for any ILocalEntity type, not just T, using this
        /// repository's connection.
        /// </summary>
        public Task UpdateOtherEntity<TOther>(TOther entity, bool isDirty = true) where TOther: ILocalEntity
        {
            if (entity == null)
            {
                throw new ArgumentNullException();
            }

            entity.IsDirty = isDirty;
            return DataProvider.GetConnection().UpdateAsync(entity);
        }

        public async Task SetDirtyFalse(IEnumerable<T> entities)
        {
            // Updates run one after another, each as its own write rather than in one transaction,
            // so a failure part way leaves earlier rows already cleared. An empty sequence does
            // nothing.
            foreach (var t in entities)
                await SetDirtyFalse(t).ConfigureAwait(false);
        }

        public Task SetDirtyFalse(T entity)
        {
            entity.IsDirty = false;

            return DataProvider.GetConnection().UpdateAsync(entity);
        }

        public Task DeleteEntity(T entity)
        {
            if (entity == null)
            {
                throw new ArgumentNullException();
            }

            return DataProvider.GetConnection().DeleteAsync(entity);
        }

        public Task DeleteAll()
        {
            return DataProvider.GetConnection().DeleteAllAsync<T>();
        }

        public Task DeleteAll(IEnumerable<T> entities)
        {
            // All deletes share one transaction, so if one throws, none of them are kept. The
            // sequence is enumerated inside the callback.
            return DataProvider.GetConnection().RunInTransactionAsync(connection =>
            {
                foreach (var entity in entities)
                {
                    connection.Delete(entity);
                }
            });
        }
    }
}
