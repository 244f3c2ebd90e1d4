using System.Collections.Generic;
using QuaveRel.Mobile.Domain.Enums;

namespace QuaveRel.Mobile.Logging {
    /// <summary>
    /// Writes the events at or above its minimum level somewhere.
    /// </summary>
    public interface ILogWriter {
        LogLevel MinimumLevel { get; }

        void Log(LogLevel level, string eventName, Dictionary<string, string> properties, Dictionary<string, double> measurements);
    }
}
