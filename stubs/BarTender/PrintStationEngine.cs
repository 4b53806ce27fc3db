// Stand-in for the members of the label engine SDK that the print station (part 022) uses besides those
// of the other parts: the engine's open documents, task priorities and the engine's version. Not the
// engine's own code.
using System;
using System.Collections;
using System.Collections.Generic;
using Seagull.BarTender.Print;

namespace Seagull.BarTender.Print
{
    /// <summary>The documents open on one engine, in the order they were opened.</summary>
    public partial class Documents : IEnumerable<LabelFormatDocument>
    {
        internal readonly List<LabelFormatDocument> _open = new List<LabelFormatDocument>();

        /// <summary>Open as Open(fileName); messages gets what the engine reports while opening (nothing here).</summary>
        public LabelFormatDocument Open(string fileName, out Messages messages)
        {
            messages = new Messages();
            return Open(fileName);
        }

        /// <summary>The format's open document: the format itself when it is one.</summary>
        public LabelFormatDocument Open(LabelFormat format, out Messages messages)
        {
            messages = new Messages();
            return format as LabelFormatDocument ?? Open(format.FileName);
        }

        private LabelFormatDocument Find(string fileName)
        {
            string fullName = System.IO.Path.GetFullPath(fileName);
            return _open.Find(d => string.Equals(d.FileName, fullName, StringComparison.OrdinalIgnoreCase));
        }

        public IEnumerator<LabelFormatDocument> GetEnumerator()
        {
            return new List<LabelFormatDocument>(_open).GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    public partial class LabelFormatDocument
    {
        internal Documents _documents;
    }
}

namespace Seagull.BarTender.PrintServer.Tasks
{
    /// <summary>Waiting tasks of higher priority run first.</summary>
    public enum TaskPriority
    {
        Lowest = -2,
        BelowNormal = -1,
        Normal = 0,
        AboveNormal = 1,
        Highest = 2
    }

    public abstract partial class Task
    {
        public TaskPriority Priority { get; set; }
    }
}

namespace Seagull.BarTender.PrintServer
{
    public partial class TaskManager
    {
        /// <summary>The engine's version: that of this stand-in.</summary>
        public string EngineVersion
        {
            get { return typeof(TaskManager).Assembly.GetName().Version.ToString(); }
        }
    }
}
