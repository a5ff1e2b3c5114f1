/*
 * Checks that Log writes through Trace listeners as one WriteLine per message, with a timestamp
 * and a level tag. Output is filtered by LoggingLevel and by DisableXtuLogging, and a throwing
 * listener must not break a call. The test changes process-wide state and restores the listener
 * list and the level in finally.
 */
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using BravaRex.Common;
using Xunit;

namespace BravaRex.Tests
{
    public class LogTests
    {
        private sealed class CapturingListener : TraceListener
        {
            public List<string> Lines { get; } = new List<string>();

            /// <summary>
            /// Write is ignored, so each recorded line comes from one WriteLine call.
            /// </summary>
            public override void Write(string message)
            {
            }

            public override void WriteLine(string message)
            {
                Lines.Add(message);
            }
        }

        private sealed class FailingListener : TraceListener
        {
            public override void Write(string message) => throw new IOException("disk full");

            public override void WriteLine(string message) => throw new IOException("disk full");
        }

        [Fact]
        public void Messages_ReachTraceListeners_GatedByLevelAndTheDisableSwitch()
        {
            var listener = new CapturingListener();
            Trace.Listeners.Add(listener);
            uint level = Log.LoggingLevel;
            try
            {
                var failing = new FailingListener();
                // Placed first so its exception comes before the capturing listener; LogError must
                // still return, and the Single check below shows the lost message never arrived.
                Trace.Listeners.Insert(0, failing);
                Log.LoggingLevel = 1;
                Log.LogError("lost");
                Trace.Listeners.Remove(failing);

                Log.LoggingLevel = 4;
                Log.LogInformation("verbose {0}", 1);
                Assert.Matches(@"^\d{4}/\d\d/\d\d-\d\d:\d\d:[\d.]+\|INFO\] verbose 1$", listener.Lines.Single());

                Log.LoggingLevel = 3;
                Log.LogInformation("hidden");
                // With no arguments the text is written as given, so "{0}" stays in the output.
                Log.LogImportant("shown {0}");
                Assert.EndsWith("|IMP] shown {0}", listener.Lines.Last());
                Assert.Equal(2, listener.Lines.Count);

                Log.LoggingLevel = 0;
                Log.LogError("hidden");
                Log.LogCritical("critical");
                Assert.EndsWith("|!CRI] critical", listener.Lines.Last());
                Assert.Equal(3, listener.Lines.Count);

                // Disabling silences even critical messages, and enabling again leaves
                // LoggingLevel as it was.
                Log.DisableXtuLogging(true);
                Assert.True(Log.IsXtuLoggingDisabled());
                Log.LogCritical("silenced");
                Assert.Equal(3, listener.Lines.Count);

                Log.DisableXtuLogging(false);
                Assert.False(Log.IsXtuLoggingDisabled());
                Assert.Equal(3u, Log.LoggingLevel);
                Log.LogCritical("back");
                Assert.EndsWith("|!CRI] back", listener.Lines.Last());
            }
            finally
            {
                Trace.Listeners.Remove(listener);
                Log.LoggingLevel = level;
            }
        }
    }
}
