/*
 * Tests a serial-port monitor by feeding it text without a real device. Feed builds one monitor
 * and reaches its private port and handler by reflection. For each read it writes the text to a
 * temporary file, opens that file with libc, puts a fresh Mono serial stream holding the
 * descriptor into the port, marks the port open and calls the handler, so each string arrives as
 * one DataReceived burst. Triggers are gathered under a lock because the idle test's trigger comes
 * from a timer thread. Each test then checks the strings the monitor raised across all its reads.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Ports;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Threading;
using Commander.Managed;
using Xunit;

namespace Commander.Managed.Tests
{
    /// <summary>
    /// Mono's SerialPort cannot open a pseudo-terminal and never raises DataReceived, so each test
    /// hands the monitor's own port a Mono serial stream over a file holding the received characters,
    /// then runs the monitor's own DataReceived handler, which reads them with ReadExisting.
    /// </summary>
    public class SerialPortMonitorTests
    {
        /// <summary>
        /// Selects private instance members, which every reflection lookup below asks for.
        /// </summary>
        const BindingFlags Private = BindingFlags.NonPublic | BindingFlags.Instance;

        /// <summary>
        /// POSIX open returns a file descriptor, or -1 on failure; flags 0 opens the file
        /// read-only.
        /// </summary>
        [DllImport("libc", SetLastError = true)]
        static extern int open(string path, int flags);

        // Keeps the monitor alive, as the host's pool does, while its idle timer runs.
        SerialPortMonitor _monitor;

        /// <summary>
        /// Returns the trigger list itself, not a copy, so for an idle monitor it can still grow
        /// after the call returns.
        /// </summary>
        List<string> Feed(SerialPortMonitorType type, params string[] reads)
        {
            SerialPortMonitor monitor = _monitor = new SerialPortMonitor(IntPtr.Zero);
            monitor.MonitorType = type;
            List<string> triggers = new List<string>();
            // The lock matters for idle monitors, whose trigger is added on the timer thread while
            // the test reads the list.
            monitor.OnTrigger += delegate (object sender, SerialPortMonitorTriggerEventArgs args) { lock (triggers) triggers.Add(args.theString); };
            SerialPort port = (SerialPort)typeof(SerialPortMonitor).GetField("_port", Private).GetValue(monitor);
            MethodInfo handler = typeof(SerialPortMonitor).GetMethod("OnSerialDataReceived", Private);
            // For idle monitoring a timer is put in place that runs the monitor's private OnTimer;
            // built from a callback alone it has no due time, so it stays stopped until something
            // calls Change on it.
            if (type.type == SerialPortMonitorType.MonitorType.ConnectionBecomesIdle)
                typeof(SerialPortMonitor).GetField("_timer", Private).SetValue(monitor,
                    new System.Threading.Timer(state => typeof(SerialPortMonitor).GetMethod("OnTimer", Private).Invoke(monitor, new object[] { null })));
            foreach (string read in reads)
            {
                // Each read gets its own file, so each handler call sees exactly that read's text.
                string file = Path.GetTempFileName();
                File.WriteAllText(file, read);
                Type streamType = typeof(SerialPort).Assembly.GetType("System.IO.Ports.SerialPortStream");
                // GetUninitializedObject runs no constructor, so the stream starts with default
                // fields and only those set below hold values.
                object stream = FormatterServices.GetUninitializedObject(streamType);
                streamType.GetField("fd", Private).SetValue(stream, open(file, 0));
                // A read timeout of -1 means no timeout.
                streamType.GetField("read_timeout", Private).SetValue(stream, -1);
                typeof(SerialPort).GetField("stream", Private).SetValue(port, stream);
                // The port has to look open for its read methods to run.
                typeof(SerialPort).GetField("is_open", Private).SetValue(port, true);
                // The handler gets the port as sender and null event arguments.
                handler.Invoke(monitor, new object[] { port, null });
                File.Delete(file);
            }
            return triggers;
        }

        [Fact]
        public void Count_TriggersEveryNCharactersAndKeepsTheRest()
        {
            // With a count of 4, ten characters give ABCD and EFGH and leave IJ buffered; the next
            // read adds KL to make IJKL, so leftovers carry across reads.
            List<string> triggers = Feed(new SerialPortMonitorType(SerialPortMonitorType.MonitorType.NumberOfCharactersReceived, 4), "ABCDEFGHIJ", "KL");
            Assert.Equal(new[] { "ABCD", "EFGH", "IJKL" }, triggers);
        }

        [Fact]
        public void Delimiter_IsKeptOrStripped()
        {
            // The CR LF delimiter is split across the two reads, and the trailing X never
            // completes a sequence, so it raises nothing.
            Assert.Equal(new[] { "OK\r\n", "GO\r\n" },
                Feed(new SerialPortMonitorType(SerialPortMonitorType.MonitorType.SequenceOfCharacterReceivedIncluded, "\r\n"), "OK\r", "\nGO\r\nX"));
            // Same input, but the excluded variant drops the delimiter from each trigger.
            Assert.Equal(new[] { "OK", "GO" },
                Feed(new SerialPortMonitorType(SerialPortMonitorType.MonitorType.SequenceOfCharacterReceivedExcluded, "\r\n"), "OK\r", "\nGO\r\nX"));
        }

        [Fact]
        public void PerCharacter_TriggersOnEachCharacter()
        {
            // The default-constructed type triggers per character: abc gives three one-letter
            // triggers.
            Assert.Equal(new[] { "a", "b", "c" }, Feed(new SerialPortMonitorType(), "abc"));
        }

        [Fact]
        public void Idle_TriggersOnceWithEverythingAfterTheTimeout()
        {
            // Timeout 1000; both reads land before the timer can fire, so the single trigger
            // should hold 1234.
            List<string> triggers = Feed(new SerialPortMonitorType(SerialPortMonitorType.MonitorType.ConnectionBecomesIdle, 1000), "12", "34");
            // Nothing may fire at once, only after the connection has been quiet.
            lock (triggers) Assert.Empty(triggers);
            // Polls for up to about ten seconds, in 100 rounds of 100 ms.
            for (int wait = 0; wait < 100 && triggers.Count == 0; wait++)
                Thread.Sleep(100);
            // The extra wait gives a second trigger time to appear, so the check below shows there
            // was exactly one.
            Thread.Sleep(300);
            lock (triggers) Assert.Equal(new[] { "1234" }, triggers);
        }
    }
}
