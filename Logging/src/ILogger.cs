/*
 * Contract of the logger: writers are added first, then each level method passes its event on to
 * them. An event has a name, optional string properties and optional numeric measurements, and
 * both maps stay null when left out.
 */
using System;
using System.Collections.Generic;

namespace QuaveRel.Mobile.Logging {
    /// <summary>
    /// Logs events at four levels and hands each to the writers added.
    /// </summary>
    public interface ILogger {
        void AddLogWriter(ILogWriter writer);

        void Debug(string eventName, Dictionary<string, string> properties = null, Dictionary<string, double> measurements = null);

        void Info(string eventName, Dictionary<string, string> properties = null, Dictionary<string, double> measurements = null);

        void Warning(string eventName, Dictionary<string, string> properties = null, Dictionary<string, double> measurements = null);

        void Error(string eventName, Dictionary<string, string> properties = null, Dictionary<string, double> measurements = null);

        /// <summary>
        /// Logger adds the exception's message, stack trace and inner exceptions to the event, as
        /// LoggingTests shows.
        /// </summary>
        void Error(Exception ex, string eventName, Dictionary<string, string> properties = null, Dictionary<string, double> measurements = null);
    }
}
