/*
 * Logging: the logger hands each event to the writers whose minimum level it reaches.
 */
using System;
using System.Collections.Generic;
using QuaveRel.Mobile.Domain.Enums;
using QuaveRel.Mobile.Logging;
using Xunit;

namespace QuaveRel.Mobile.Tests
{
    /// <summary>
    /// xUnit builds a new instance per test, so each test starts with a logger that holds both
    /// recording writers and no events.
    /// </summary>
    public class LoggerTests
    {
        private readonly Logger _logger = new Logger();
        /// <summary>
        /// Debug is the lowest level, so this writer receives every event.
        /// </summary>
        private readonly RecordingWriter _all = new RecordingWriter(LogLevel.Debug);
        /// <summary>
        /// With a Warning minimum, this writer receives only Warning and Error, since LogLevel
        /// rises from Debug to Error.
        /// </summary>
        private readonly RecordingWriter _warnings = new RecordingWriter(LogLevel.Warning);

        public LoggerTests()
        {
            _logger.AddLogWriter(_all);
            _logger.AddLogWriter(_warnings);
        }

        [Fact]
        public void Log_ReachesTheWritersAtOrBelowItsLevel()
        {
            _logger.Debug("debug");
            _logger.Info("info");
            _logger.Warning("warning", new Dictionary<string, string> { { "key", "value" } });
            _logger.Error("error");

            Assert.Equal(new[] { "debug", "info", "warning", "error" }, _all.Events.ConvertAll(e => e.EventName));
            // Debug and Info fall below the Warning minimum and never reach this writer.
            Assert.Equal(new[] { (LogLevel.Warning, "warning"), (LogLevel.Error, "error") }, _warnings.Events.ConvertAll(e => (e.Level, e.EventName)));
            // The caller's properties reach the writer by key.
            Assert.Equal("value", _warnings.Events[0].Properties["key"]);
        }

        [Fact]
        public void Log_GoesOnPastAWriterThatThrows()
        {
            var logger = new Logger();
            // The throwing writer is added first, so the event that reaches _all shows the logger
            // goes on to later writers.
            logger.AddLogWriter(new RecordingWriter(LogLevel.Debug) { Throws = true });
            logger.AddLogWriter(_all);

            logger.Info("info");

            Assert.Single(_all.Events);
        }

        [Fact]
        public void ErrorWithException_PassesTheStackTraceAndInnerExceptions()
        {
            Exception exception;
            try
            {
                // Thrown and caught so that StackTrace is filled in; an exception that was never
                // thrown has a null stack trace.
                throw new InvalidOperationException("outer", new ArgumentException("middle", new FormatException("inner")));
            }
            catch (Exception e)
            {
                exception = e;
            }

            var properties = new Dictionary<string, string> { { "screen", "home" } };
            _logger.Error(exception, "failed", properties);
            // Logged twice with the same map. The check below shows the caller's map keeps only
            // its own key, so the logger adds its keys elsewhere.
            _logger.Error(exception, "failed", properties);

            Assert.Equal(new[] { "screen" }, properties.Keys);
            // Events[1] is the second Error call; the Warning writer receives Error events too.
            var logged = _warnings.Events[1];
            Assert.Equal("home", logged.Properties["screen"]);
            Assert.StartsWith("failed | Exception: outer | Stacktrace: ", logged.EventName);
            Assert.Equal(exception.StackTrace, logged.Properties["stacktrace"]);
            // Inner exceptions are numbered from 1 going inwards: the middle one is 1 and the
            // innermost is 2.
            Assert.Equal(("middle", "ArgumentException"), (logged.Properties["innerexception.1.message"], logged.Properties["innerexception.1.type"]));
            Assert.Equal(("inner", "FormatException"), (logged.Properties["innerexception.2.message"], logged.Properties["innerexception.2.type"]));
        }

        private class RecordingWriter : ILogWriter
        {
            public RecordingWriter(LogLevel minimumLevel)
            {
                MinimumLevel = minimumLevel;
            }

            public LogLevel MinimumLevel { get; }
            public bool Throws { get; set; }
            public List<(LogLevel Level, string EventName, Dictionary<string, string> Properties)> Events { get; } = new List<(LogLevel, string, Dictionary<string, string>)>();

            public void Log(LogLevel level, string eventName, Dictionary<string, string> properties, Dictionary<string, double> measurements)
            {
                // Throws before recording, so a failing writer keeps no event.
                if (Throws)
                {
                    throw new InvalidOperationException("writer failed");
                }

                Events.Add((level, eventName, properties));
            }
        }
    }
}
