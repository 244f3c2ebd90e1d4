/*
 * Stand-in for SQLite.Net.Async-PCL, which no registry serves: runs each call off the caller's
 * thread on the shared locked connection that the factory gives, under that connection's lock.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Threading;
using System.Threading.Tasks;

namespace SQLite.Net.Async
{
    public class SQLiteAsyncConnection
    {
        private readonly Func<SQLiteConnectionWithLock> _connectionFactory;

        /// <summary>
        /// This stub takes only the factory and runs every call through Task.Run, whereas the
        /// library's constructor also accepts an optional task scheduler and task creation options.
        /// </summary>
        public SQLiteAsyncConnection(Func<SQLiteConnectionWithLock> connectionFactory)
        {
            _connectionFactory = connectionFactory;
        }

        internal Task<TResult> RunAsync<TResult>(Func<SQLiteConnection, TResult> work, CancellationToken token = default(CancellationToken))
        {
            return Task.Run(() =>
            {
                var connection = _connectionFactory();
                lock (connection)
                {
                    return work(connection);
                }
            }, token);
        }

        public Task RunInTransactionAsync(Action<SQLiteConnection> action, CancellationToken token = default(CancellationToken))
        {
            return RunAsync(connection =>
            {
                connection.RunInTransaction(() => action(connection));
                return true;
            }, token);
        }

        public Task<int> InsertOrReplaceAsync(object entity)
        {
            return RunAsync(connection => connection.InsertOrReplace(entity));
        }

        public Task<int> UpdateAsync(object entity)
        {
            return RunAsync(connection => connection.Update(entity));
        }

        public Task<int> DeleteAsync(object entity)
        {
            return RunAsync(connection => connection.Delete(entity));
        }

        public Task<int> DeleteAllAsync<T>()
        {
            return RunAsync(connection => connection.DeleteAll<T>());
        }

        public Task<T> GetAsync<T>(Expression<Func<T, bool>> predicate) where T : new()
        {
            return RunAsync(connection => connection.Get(predicate));
        }

        public AsyncTableQuery<T> Table<T>() where T : new()
        {
            return new AsyncTableQuery<T>(this, connection => connection.Table<T>());
        }
    }

    /// <summary>
    /// A query that is built up first and run on the connection only when its result is asked for.
    /// </summary>
    public class AsyncTableQuery<T> where T : new()
    {
        private readonly SQLiteAsyncConnection _connection;
        private readonly Func<SQLiteConnection, TableQuery<T>> _query;

        internal AsyncTableQuery(SQLiteAsyncConnection connection, Func<SQLiteConnection, TableQuery<T>> query)
        {
            _connection = connection;
            _query = query;
        }

        /// <summary>
        /// Only Where, OrderBy and OrderByDescending can be chained in this stub. The library's
        /// AsyncTableQuery also offers Skip, Take and ThenBy, with CountAsync among its results.
        /// </summary>
        public AsyncTableQuery<T> Where(Expression<Func<T, bool>> predicate)
        {
            return new AsyncTableQuery<T>(_connection, connection => _query(connection).Where(predicate));
        }

        public AsyncTableQuery<T> OrderBy<TValue>(Expression<Func<T, TValue>> orderExpr)
        {
            return new AsyncTableQuery<T>(_connection, connection => _query(connection).OrderBy(orderExpr));
        }

        public AsyncTableQuery<T> OrderByDescending<TValue>(Expression<Func<T, TValue>> orderExpr)
        {
            return new AsyncTableQuery<T>(_connection, connection => _query(connection).OrderByDescending(orderExpr));
        }

        public Task<List<T>> ToListAsync()
        {
            return _connection.RunAsync(connection => _query(connection).ToList());
        }

        public Task<T> FirstOrDefaultAsync()
        {
            return _connection.RunAsync(connection => _query(connection).FirstOrDefault());
        }
    }
}
