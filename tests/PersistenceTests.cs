/*
 * Persistence: the local database on a temporary SQLite file, its repositories and transactions,
 * and the credential storage.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using QuaveRel.Mobile.Domain;
using QuaveRel.Mobile.Persistence;
using QuaveRel.Mobile.Persistence.Repositories.Implementations;
using QuaveRel.Mobile.Persistence.Repositories.Implementations.Base;
using SQLite.Net;
using Xamarin.Auth;
using Xunit;

namespace QuaveRel.Mobile.Tests
{
    /// <summary>
    /// Runs the SQLite-backed repository layer and the credential store against real storage.
    /// RepositoryTests builds a fresh connection and DataProvider on a temporary file for each
    /// test. It finishes initialization before wrapping that provider in a
    /// Repository&lt;Settings&gt;, and Dispose closes the connection before deleting the file. The
    /// tests seed rows through the Add helper, then check writes, dirty-flag bookkeeping, reads,
    /// ordering, and whether a transaction's changes are kept or dropped together.
    /// CredentialRepositoryTests saves credentials twice through the platform account store and
    /// checks that only the latest set remains and that clearing removes it.
    /// </summary>
    public class RepositoryTests : IDisposable
    {
        /// <summary>
        /// xUnit creates a new instance for each test, so every test gets its own empty database
        /// file.
        /// </summary>
        private readonly string _file = Path.GetTempFileName();
        private readonly SQLiteConnectionWithLock _connection;
        private readonly DataProvider _dataProvider;
        private readonly Repository<Settings> _repository;

        public RepositoryTests()
        {
            _connection = new SQLiteConnectionWithLock(_file);
            _dataProvider = new DataProvider(_connection);
            // A constructor cannot await, so it blocks here; the repository is only built after
            // initialization has completed.
            _dataProvider.Initialize().Wait();
            _repository = new Repository<Settings>(_dataProvider);
        }

        public void Dispose()
        {
            // Closing the connection first releases the file, so the delete that follows can
            // succeed.
            _connection.Dispose();
            File.Delete(_file);
        }

        /// <summary>
        /// Inserts one Settings row per flag, in order, passing each row's IsDirty as the dirty
        /// argument. For example, Add(true, false) yields one dirty row and then one clean row.
        /// </summary>
        private async Task<Settings[]> Add(params bool[] dirtyFlags)
        {
            var rows = dirtyFlags.Select(dirty => new Settings { Id = Guid.NewGuid(), IsDirty = dirty }).ToArray();
            foreach (var row in rows)
            {
                await _repository.InsertOrReplaceEntityAsync(row, row.IsDirty);
            }
            return rows;
        }

        [Fact]
        public async Task DataProvider_InitializesAndDeletesTheLocalData()
        {
            await _repository.InsertOrReplaceEntityAsync(new Settings { Id = Guid.NewGuid() });
            Assert.Single(await _repository.AllAsync());

            await _dataProvider.DeleteLocalData();

            Assert.Empty(await _repository.AllAsync());
        }

        [Fact]
        public async Task Repository_WritesTheEntities()
        {
            var rows = await Add(false, false, false, false);
            // All four rows start clean, so the assertion expects the one-argument overload to
            // mark only rows[0] dirty.
            await _repository.InsertOrReplaceEntityAsync(rows[0]);
            Assert.Equal(new[] { rows[0].Id }, (await _repository.GetDirtyEntitiesAsync()).Select(s => s.Id));

            await _repository.UpdateEntity(rows[1]);
            await _repository.UpdateOtherEntity(rows[2]);
            // Rows 0, 1 and 2 are now dirty, and rows[3] is the only clean one.
            Assert.Equal(3, (await _repository.GetDirtyEntitiesAsync()).Count);
            await _repository.SetDirtyFalse(rows.Take(2));
            await _repository.SetDirtyFalse(rows[2]);
            Assert.Empty(await _repository.GetDirtyEntitiesAsync());

            await _repository.DeleteEntity(rows[0]);
            await _repository.DeleteAll(new[] { rows[1], rows[2] });
            // Rows 0–2 were deleted one at a time and as a pair, so only rows[3] should be left.
            Assert.Equal(rows[3].Id, Assert.Single(await _repository.AllAsync()).Id);
            await _repository.DeleteAll();
            Assert.Empty(await _repository.AllAsync());
        }

        [Fact]
        public async Task Repository_ReadsTheEntities()
        {
            var rows = await Add(true, false, true);
            // absent is a new Guid that was never inserted, so it tests the not-found path of each
            // lookup.
            var (second, absent) = (rows[1].Id, Guid.NewGuid());

            Assert.Equal(rows[1].Id, (await _repository.FindEntityAsync(rows[1].Id)).Id);
            // FindEntityAsync throws on a missing id, while the OrDefault and FindFirst variants
            // return null.
            await Assert.ThrowsAsync<InvalidOperationException>(() => _repository.FindEntityAsync(absent));
            Assert.Equal(rows[1].Id, (await _repository.FindEntityOrDefaultAsync(rows[1].Id)).Id);
            Assert.Null(await _repository.FindEntityOrDefaultAsync(absent));
            // Only rows[1] was inserted clean, so the clean-row query must return exactly that
            // row.
            Assert.Equal(rows[1].Id, Assert.Single(await _repository.FindEntitiesByAsync(s => !s.IsDirty)).Id);
            Assert.Equal(second, (await _repository.FindFirstEntityByAsync(s => s.Id == second)).Id);
            Assert.Null(await _repository.FindFirstEntityByAsync(s => s.Id == absent));
            Assert.Equal(2, (await _repository.GetDirtyEntitiesAsync()).Count);

            // The expected order is the ordinal order of the id strings, and the true flag must
            // return exactly the reverse.
            var ascending = rows.Select(s => s.Id.ToString()).OrderBy(id => id, StringComparer.Ordinal).ToArray();
            Assert.Equal(ascending, (await _repository.AllOrderByAsync(s => s.Id)).Select(s => s.Id.ToString()));
            Assert.Equal(ascending.Reverse(), (await _repository.AllOrderByAsync(s => s.Id, true)).Select(s => s.Id.ToString()));
        }

        [Fact]
        public async Task RunInTransaction_CommitsOrRollsBackWhole()
        {
            var kept = await Add(false);

            await _repository.RunInTransactionAsync(transaction =>
            {
                transaction.AddEntity(new Settings { Id = Guid.NewGuid() });
                // kept[0] was already clean, so the committed transaction only adds one row,
                // giving two rows in total.
                transaction.SetDirtyFalse(transaction.FindEntity(kept[0].Id));
            });
            Assert.Equal(2, (await _repository.AllAsync()).Count);

            // The lambda throws after DeleteAll and AddEntity, and the exception reaches the
            // caller. The counts that follow show that neither change was kept.
            await Assert.ThrowsAsync<InvalidOperationException>(() => _repository.RunInTransactionAsync(transaction =>
            {
                transaction.DeleteAll();
                transaction.AddEntity(new Settings { Id = Guid.NewGuid() });
                throw new InvalidOperationException("abort");
            }));
            Assert.Equal(2, (await _repository.AllAsync()).Count);
            // kept[0] is clean, so the single dirty row must be the one added by the committed
            // transaction.
            Assert.Single(await _repository.GetDirtyEntitiesAsync());
        }
    }

    public class CredentialRepositoryTests
    {
        [Fact]
        public void Credentials_AreSavedReadAndCleared()
        {
            var repository = new CredentialRepository(AccountStore.Create());
            repository.SaveCredentials(new Credentials { UserId = "old" });
            repository.SaveCredentials(new Credentials { UserId = "user-1", IsLoggedIn = true, EmailAddress = "user@example.com", AuthenticationToken = "token-1", Password = "secret" });

            var read = repository.GetCurrentCredentials();
            Assert.Equal(("user-1", true, "user@example.com", "token-1", "secret"), (read.UserId, read.IsLoggedIn, read.EmailAddress, read.AuthenticationToken, read.Password));
            // Two saves leave a single account under the service name, so the second save replaced
            // the first.
            Assert.Single(AccountStore.Create().FindAccountsForService("cabletracks_app"));

            repository.ClearCredentials();
            Assert.Null(repository.GetCurrentCredentials());
        }
    }
}
