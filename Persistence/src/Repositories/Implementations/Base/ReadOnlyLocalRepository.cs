/*
 * Provides the query side of a local repository for entity types that carry an Id and an IsDirty
 * flag, building every query from a fresh async connection got from the data provider. Lookups by
 * Id, filters, ordering and the dirty-row query all go through the Entities table query.
 * RunInTransactionAsync lets callers run several writes through a TransactionRepository bound to
 * one transaction.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;
using QuaveRel.Mobile.Domain.Contracts;
using QuaveRel.Mobile.Persistence.Repositories.Contracts.Base;

namespace QuaveRel.Mobile.Persistence.Repositories.Implementations.Base
{
    public abstract class ReadOnlyLocalRepository<T> : IReadOnlyLocalRepository<T> where T : class, ILocalEntity, new()
    {
        protected ReadOnlyLocalRepository(IDataProvider dataProvider)
        {
            DataProvider = dataProvider;
        }

        protected IDataProvider DataProvider { get; }

        protected SQLite.Net.Async.AsyncTableQuery<T> Entities
        {
            get { return DataProvider.GetConnection().Table<T>(); }
        }

        /// <summary>
        /// GetAsync throws when no row matches the Id, whereas FindEntityOrDefaultAsync yields null
        /// instead.
        /// </summary>
        public Task<T> FindEntityAsync(Guid id)
        {
            return DataProvider.GetConnection().GetAsync<T>(p => p.Id.Equals(id));
        }

        public async Task<T> FindEntityOrDefaultAsync(Guid id)
        {
            // Loads the filtered list and takes its first item, so null means no row has that Id.
            var entities = await FindEntitiesByAsync(p => p.Id.Equals(id));
            return entities.FirstOrDefault();
        }

        public async Task<IList<T>> FindEntitiesByAsync(Expression<Func<T, bool>> clause)
        {
            return await Entities.Where(clause).ToListAsync().ConfigureAwait(false);
        }


        public async Task<IList<T>> AllAsync()
        {
            return await Entities.ToListAsync().ConfigureAwait(false);
        }

        public async Task<IList<T>> AllOrderByAsync<TValue>(Expression<Func<T, TValue>> orderExpr,
            bool descending = false)
        {
            return await (descending ? Entities.OrderByDescending(orderExpr) : Entities.OrderBy(orderExpr))
                .ToListAsync().ConfigureAwait(false);
        }

        /// <summary>
        /// Returns rows flagged as changed locally, for example those saved through Repository with
        /// the default isDirty of true.
        /// </summary>
        public async Task<IList<T>> GetDirtyEntitiesAsync()
        {
            return await Entities.Where(p => p.IsDirty).ToListAsync().ConfigureAwait(false);
        }

        public Task<T> FindFirstEntityByAsync(Expression<Func<T, bool>> whereClause)
        {
            return Entities.Where(whereClause).FirstOrDefaultAsync();
        }
        
        public Task RunInTransactionAsync(Action<ITransactionRepository<T>> action)
        {
            return DataProvider.GetConnection().RunInTransactionAsync(conn =>
            {
                // The transaction repository wraps the connection passed into the callback, so the
                // action's work commits or rolls back as one unit; the action runs synchronously
                // inside the transaction.
                var tran = new TransactionRepository<T>(conn);
                action(tran);
            });
        }
    }
}
