/*
 * Contract for platform services: database connection, file access, screen density, culture, a
 * device identifier and timers.
 */
using System;
using System.Globalization;
using SQLite.Net;

namespace QuaveRel.Mobile.Core.Services.Contracts
{
    public interface IEnvironmentService
    {
        ILocalFileService LocalFileService { get; }

        SQLiteConnectionWithLock GetConnection();
        double ScreenDensity();
        CultureInfo GetCurrentCultureInfo();
        /// <summary>
        /// The returned Guid is the id that CancelTimer takes.
        /// </summary>
        Guid StartTimer(Func<bool> action, TimeSpan delay);
        void CancelTimer(Guid timerId);
		string GetUniqueIdentifier();
    }
}
