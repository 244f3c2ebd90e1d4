/*
 * Wraps one shared locked SQLite connection and hands out async wrappers over it. Initialize
 * creates the Settings table, which must exist before Settings rows are read or written.
 * DeleteLocalData empties that table inside a transaction but keeps its schema.
 */
using System.Threading;
using System.Threading.Tasks;
using QuaveRel.Mobile.Domain;
using SQLite.Net;
using SQLite.Net.Async;

namespace QuaveRel.Mobile.Persistence
{
    public class DataProvider : IDataProvider
    {
        private readonly SQLiteConnectionWithLock _connection;

        public DataProvider(SQLiteConnectionWithLock connection)
        {
            _connection = connection;
        }

        /// <summary>
        /// Each call builds a new async wrapper, but every wrapper returns the same underlying
        /// connection, so all callers share its lock.
        /// </summary>
        public SQLiteAsyncConnection GetConnection()
        {
            return new SQLiteAsyncConnection(() => _connection);
        }

        public async Task DeleteLocalData(CancellationToken token = default(CancellationToken))
        {
            await GetConnection().RunInTransactionAsync(conn =>
            {
                conn.DeleteAll<Settings>();
            }, token);
        }

        public async Task Initialize(CancellationToken token = default(CancellationToken))
        {
            await GetConnection().RunInTransactionAsync(conn =>
            {
                conn.CreateTable<Settings>();
            }, token);
        }
    }
}
