/*
 * Sends each log entry to every registered writer whose minimum level allows it. The four level
 * methods all pass through to the private Log. The exception overload first enriches a copy of the
 * properties with the stack trace and the nested inner exceptions, then builds a combined event
 * name. Writers only receive entries logged after they are added through AddLogWriter.
 */
using System;
using System.Collections.Generic;
using QuaveRel.Mobile.Domain.Enums;
using QuaveRel.Mobile.Logging;

namespace QuaveRel.Mobile.Logging {
    public class Logger : ILogger {
        /// <summary>
        /// Writers are called in the order they were added. Duplicates are not rejected, so a
        /// writer added twice gets each entry twice.
        /// </summary>
        private readonly List<ILogWriter> _writers = new List<ILogWriter>();

        public void AddLogWriter(ILogWriter writer) {
            _writers.Add(writer);
        }

        public void Debug(string eventName, Dictionary<string, string> properties = null, Dictionary<string, double> measurements = null) {
            this.Log(LogLevel.Debug, eventName, properties, measurements);
        }

        public void Info(string eventName, Dictionary<string, string> properties = null, Dictionary<string, double> measurements = null) {
            this.Log(LogLevel.Info, eventName, properties, measurements);
        }

        public void Warning(string eventName, Dictionary<string, string> properties = null, Dictionary<string, double> measurements = null) {
            this.Log(LogLevel.Warning, eventName, properties, measurements);
        }

        public void Error(string eventName, Dictionary<string, string> properties = null, Dictionary<string, double> measurements = null) {
            this.Log(LogLevel.Error, eventName, properties, measurements);
        }

        public void Error(Exception ex, string eventName, Dictionary<string, string> properties = null, Dictionary<string, double> measurements = null) {
            // Works on a copy, so the caller's dictionary is left as it was and may be passed again;
            // these keys replace any it already holds. A null ex throws here.
            properties = properties == null ? new Dictionary<string, string>() : new Dictionary<string, string>(properties);
            properties["stacktrace"] = ex.StackTrace;

            // Numbering is one-based and runs from the outermost inner exception inward. For
            // example, A wrapping B gives innerexception.1.* for A and innerexception.2.* for B.
            Exception innerException = ex.InnerException;
            int count = 1;
            while (innerException != null) {
                properties[string.Format("innerexception.{0}.message", count)] = innerException.Message;
                properties[string.Format("innerexception.{0}.type", count)] = innerException.GetType().Name;
                innerException = innerException.InnerException;
                count++;
            }

            // The stack trace ends up both in the properties and in the event name, for example
            // "Save | Exception: Timeout | Stacktrace: ...".
            this.Log(LogLevel.Error,
                string.Format(
                    "{0} | Exception: {1} | Stacktrace: {2}",
                    eventName,
                    ex.Message,
                    ex.StackTrace),
                properties,
                measurements);
        }

        private void Log(LogLevel level, string eventName, Dictionary<string, string> properties = null, Dictionary<string, double> measurements = null) {
            foreach (ILogWriter writer in _writers) {
                // Compares the enums' underlying numeric values, so a writer gets only the levels
                // at or above its MinimumLevel.
                if (writer.MinimumLevel <= level) {
                    // A throwing writer is swallowed here, so it neither stops the later writers
                    // nor reaches the caller.
                    try {
                        writer.Log(level, eventName, properties, measurements);
                    } catch (Exception) {
                        // Ignore, nothing to do here
                    }
                }
            }
        }
    }
}
