/*
 * Stand-in for SQLite.Net-PCL's synchronous connection, which no registry serves. A thin layer over
 * the served package sqlite-net-pcl: every call that Persistence makes is sqlite-net's own, and only
 * Table<T>() is wrapped so that it gives this namespace's TableQuery<T>.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq.Expressions;

namespace SQLite.Net
{
    public class SQLiteConnection : SQLite.SQLiteConnection
    {
        public SQLiteConnection(string databasePath) : base(databasePath)
        {
        }

        public new TableQuery<T> Table<T>() where T : new()
        {
            return new TableQuery<T>(base.Table<T>());
        }
    }

    /// <summary>
    /// The one connection that the app shares; whoever works on it takes the lock on it first.
    /// </summary>
    public class SQLiteConnectionWithLock : SQLiteConnection
    {
        public SQLiteConnectionWithLock(string databasePath) : base(databasePath)
        {
        }
    }

    public class TableQuery<T> : IEnumerable<T>
    {
        private readonly SQLite.TableQuery<T> _query;

        internal TableQuery(SQLite.TableQuery<T> query)
        {
            _query = query;
        }

        public TableQuery<T> Where(Expression<Func<T, bool>> predicate)
        {
            return new TableQuery<T>(_query.Where(predicate));
        }

        public TableQuery<T> OrderBy<TValue>(Expression<Func<T, TValue>> orderExpr)
        {
            return new TableQuery<T>(_query.OrderBy(orderExpr));
        }

        public TableQuery<T> OrderByDescending<TValue>(Expression<Func<T, TValue>> orderExpr)
        {
            return new TableQuery<T>(_query.OrderByDescending(orderExpr));
        }

        public T FirstOrDefault()
        {
            return _query.FirstOrDefault();
        }

        public IEnumerator<T> GetEnumerator()
        {
            return _query.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
