namespace Seagull.BtSystem.Wizard.LogDb
{
    using System.Collections.Generic;
    using System.Text;

    /// <summary>
    /// Keeps an array of text lines associated with one SQL statement.
    /// </summary>
    /// <remarks>A SQL statement may contain more than one text line.
    /// For all lines, the relative position and the number of lines
    /// are recorded along with the statement.</remarks>
    internal class SQLScriptBlock
    {
        /// <summary>
        /// Variable substitions to be done for this statement
        /// </summary>
        public Dictionary<string, string> Replacements
        {
            get { return m_replacements; }
            set { m_replacements = value; }
        }
        /// <summary>
        /// Get and sets a message associated which this statement.
        /// </summary>
        public string MessageID
        {
            get { return m_sMessageID; }
            set { m_sMessageID = value; }
        }

        /// <summary>
        /// Gets the starting index of this statement.
        /// </summary>
        public int StartLine
        {
            get { return m_startLine; }
            set { m_startLine = value; }
        }
        /// <summary>
        /// Gets an index the last line of this statement.
        /// </summary>
        public int EndLine
        {
            // For example, StartLine 10 with 3 lines gives 12. With no lines, EndLine is StartLine
            // - 1.
            get { return m_startLine + m_lineCount - 1; }
        }
        /// <summary>
        /// Gets the number of lines for this statement.
        /// </summary>
        public int LineCount
        {
            get { return m_lineCount; }
        }
        /// <summary>
        /// Returns a value indicating if this statement will be
        /// executed on the server.
        /// </summary>
        /// <remarks>Normally, all lines of a statement are submitted to
        /// a server. Lines marked as no operation are printed instead of
        /// being executed. The flag is true if at least one line is not
        /// marked as no operation.</remarks>
        public bool Enabled
        {
            get { return m_bEnabled; }
        }
        public bool Complete
        {
            get { return m_bComplete; }
        }

        public bool Procedure
        {
            get { return m_bProcedure; }
            set { m_bProcedure = value; }
        }

        public bool HasSelectDatabase
        {
            get { return m_bHasSelectDatabase; }
            set { m_bHasSelectDatabase = value; }
        }
        #region Public implementation.
        /// <summary>
        /// Gets the SQL statement as one string.
        /// </summary>
        public override string ToString()
        {
            // If replacement specs are there, invoke them now:
            if (m_replacements != null)
            {
                foreach (KeyValuePair<string, string> entry in m_replacements)
                {
                    // Replacement happens in place on the builder, so the first call changes the
                    // stored text and later calls find the keys already replaced. Dictionary order
                    // is unspecified, so overlapping keys may give order-dependent results.
                    m_builder = m_builder.Replace(entry.Key, entry.Value);
                }
            }
            return m_builder.ToString();
        }
        /// <summary>
        /// Adds a line to this statement.
        /// </summary>
        /// <param name="sLine">the text to be added</param>
        /// <param name="bNoOp">if true, the line contains a [no operation] and will be commented out.
        /// This rule does not apply to a stored procedure; here, all lines must be sent to the server.
        /// </param>
        /// <param name="bIsEnd">If true, the added line is the last one of the statement.
        /// In this case, sLine is expected to be empty, and it will not be added.</param>
        public void AddLine(string sLine, bool bNoOp, bool bIsEnd)
        {
            if (bIsEnd == false)
            {
                // Inside a procedure every line is sent as is, so no-op lines are not wrapped.
                if ((m_bProcedure == false) && (bNoOp != false))
                {
                    // A no-op line becomes PRINT 'line', so the server prints it instead of
                    // executing it.
                    AddCommentedLine(sLine);
                }
                else
                {
                    m_builder.AppendLine(sLine);
                }
            }
            // The end marker still counts as a line even though no text is added, so EndLine
            // covers it.
            m_lineCount++;
            // Once any real line is added, Enabled stays true until Reset.
            m_bEnabled = m_bEnabled || ((bNoOp == false) && (bIsEnd == false));
            // Complete reflects only the most recent call.
            m_bComplete = bIsEnd;
        }

        /// <summary>
        /// Adds an empty line at the end of the command
        /// </summary>
        public void AddLine()
        {
            // Counts the line but leaves Enabled and Complete unchanged.
            m_builder.AppendLine();
            m_lineCount++;
        }

        /// <summary>
        /// Gets a message string if this statement suceeded, and if there
        /// is an associated message string
        /// </summary>
        /// <returns>the message text</returns>
        public string GetMessage()
        {
            if (string.IsNullOrEmpty(m_sMessageID))
            {
                return string.Empty;
            }

            // Read the translation based on ID.
            string sMsg = Resources.ResourceManager.GetString(m_sMessageID, Resources.Culture);
            // A missing or empty resource yields an empty message, not an error.
            if (string.IsNullOrEmpty(sMsg))
            {
                return string.Empty;
            }

            StringBuilder builder = new StringBuilder(sMsg);
            // Per message replacements:
            foreach (KeyValuePair<string, string> entry in m_replacements)
            {
                // The message uses the same replacements as the statement, but applies them to a
                // separate builder.
                builder = builder.Replace(entry.Key, entry.Value);
            }
            return builder.ToString();
        }
        /// <summary>
        /// Resets all properties and clears this object.
        /// </summary>
        public void Reset()
        {
            // Reset keeps the Replacements dictionary and its entries; only the statement text and
            // flags are cleared.
            m_builder.Remove(0, m_builder.Length);
            m_sMessageID = string.Empty;
            m_startLine = 0;
            m_lineCount = 0;
            m_bProcedure = false;
            m_bComplete = false;
            m_bEnabled = false;
            m_bHasSelectDatabase = false;
        }
        #endregion

        #region internals
        private void AddCommentedLine(string sLine)
        {
            m_builder.Append(cnsCommentPrefix);
            m_builder.Append(sLine.Replace("'", "''"));
            m_builder.AppendLine(cnsCommentPostfix);
        }
        #endregion

        #region Member variables
        private Dictionary<string, string> m_replacements = new Dictionary<string, string>();
        /// <summary>Statement holder as a SringBuilder.</summary>
        private StringBuilder m_builder = new StringBuilder();
        private string m_sMessageID = string.Empty;
        private int m_startLine = 0;
        private int m_lineCount = 0;
        private bool m_bProcedure = false;
        private bool m_bComplete = false;
        private bool m_bEnabled = false;
        private bool m_bHasSelectDatabase = false;
        #endregion

        /// <summary>
        /// Contstant: string for SQL comment notation.
        /// </summary>
        private static readonly string cnsCommentPrefix = "PRINT '";
        /// <summary>
        /// Contstant: string for SQL comment notation.
        /// </summary>
        private static readonly string cnsCommentPostfix = "'";
    }
}
