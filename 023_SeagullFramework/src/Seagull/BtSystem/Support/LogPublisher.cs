using System;
using System.Diagnostics;
using System.IO;
using Seagull.BtSystem.UI;

namespace Seagull.BtSystem.Support
{
    /// <summary>
    /// A program's log: one trace source whose listeners (message boxes, files...) each get the
    /// entries their own filter lets through. Entries carry a message number as their id.
    /// </summary>
    public static class LogPublisher
    {
        private static TraceSource m_source;

        /// <param name="name">The program's name, the source's name.</param>
        /// <param name="levels">What the source passes on at all.</param>
        /// <param name="bDefaultListener">Keep the debugger's default listener.</param>
        /// <param name="bAutoFlush">Flush the listeners after each entry.</param>
        public static void Initialize(string name, SourceLevels levels, bool bDefaultListener, bool bAutoFlush)
        {
            Close();
            m_source = new TraceSource(name, levels);
            if (!bDefaultListener)
                m_source.Listeners.Clear();
            Trace.AutoFlush = bAutoFlush;
        }

        private static TraceSource Source
        {
            get { return m_source ?? (m_source = new TraceSource(AppDomain.CurrentDomain.FriendlyName, SourceLevels.All)); }
        }

        public static void AddListener(TraceListener listener)
        {
            Source.Listeners.Add(listener);
        }

        /// <summary>Adds a listener that writes every entry, one a line, to the file (appended to when bAppend).</summary>
        public static void AddFileListener(string name, string fileName, bool bAppend)
        {
            TextWriterTraceListener listener = new TextWriterTraceListener(new StreamWriter(fileName, bAppend) { AutoFlush = true }, name);
            listener.TraceOutputOptions = TraceOptions.DateTime;
            AddListener(listener);
        }

        public static TraceListener FindListener(string name)
        {
            return m_source == null ? null : m_source.Listeners[name];
        }

        /// <summary>Lets only entries of those levels through the listener of that name.</summary>
        public static void FilterListener(string name, SourceLevels levels)
        {
            TraceListener listener = FindListener(name);
            if (listener != null)
                listener.Filter = new EventTypeFilter(levels);
        }

        public static void Error(int msgNumber, string format, params object[] args)
        {
            Write(TraceEventType.Error, msgNumber, format, args);
        }

        /// <summary>Message msgNumber in its own words (SeagullMessage's text), with the value put in.</summary>
        public static void Error(int msgNumber, string value)
        {
            Error(msgNumber, SeagullMessage.GetFormat((SeagullMessage.MsgNum)msgNumber), value);
        }

        public static void Information(int msgNumber, string format, params object[] args)
        {
            Write(TraceEventType.Information, msgNumber, format, args);
        }

        private static void Write(TraceEventType type, int msgNumber, string format, object[] args)
        {
            if (args == null || args.Length == 0)
                Source.TraceEvent(type, msgNumber, format);
            else
                Source.TraceEvent(type, msgNumber, format, args);
        }

        public static void Flush()
        {
            if (m_source != null)
                m_source.Flush();
        }

        public static void Close()
        {
            if (m_source != null)
                m_source.Close();
            m_source = null;
        }
    }
}
