using System;
using System.Text.RegularExpressions;

namespace Seagull.BtSystem.Wizard.LogDb
{
	/// <summary>
	/// Splits a script into blocks one line at a time. The line counter carries over from block to
	/// block until Reset, so StartLine is the 1-based position in the whole script.
	/// </summary>
	class SQLScriptParser
	{
		private static readonly string cnsMessage = "message";
		//Any statements matching this pattern have to be nopped since the server doesn't support the command.
		private static readonly Regex cnDefaultNoOps = new Regex(
			@"(^begin tran|(^|\s+)commit|^IF\s+\@\@ERROR\<\>0\s+|^drop database)", RegexOptions.IgnoreCase);
		/// <summary>
		/// NoOp, Use and Message expressions may be set to null to turn that check off. Procedure
		/// and End expressions are matched directly, so they must not be null.
		/// </summary>
		private Regex m_rgxNoOps = cnDefaultNoOps;

		//Anything that matches this pattern ends a block.
		private static readonly Regex cnDefaultBlockEnd = new Regex(@"(^GO$)", RegexOptions.IgnoreCase);
		private Regex m_rgxBlockEnd = cnDefaultBlockEnd;

		//Anything that matches this pattern is a procedure and needs special handling for different providers.
		private static readonly Regex cnDefaultCreateProc = new Regex("create proc", RegexOptions.IgnoreCase);
		private Regex m_rgxProcedure = cnDefaultCreateProc;

		//Anything that matches this pattern tells the system that the script requires selecting a database first.
		private static readonly Regex cnDefaultUse = new Regex(@"^use\s+\[\s*\$\(dbname\)\s*\]", RegexOptions.IgnoreCase);
		private Regex m_rgxUse = cnDefaultUse;

		//When fetching messages, we use this regular expression
		private static readonly Regex cnDefaultMessage = new Regex(string.Format("RESOURCE:\\s*(?<{0}>{1})", cnsMessage, @"IDS_\w+"), RegexOptions.IgnoreCase);
		private Regex m_rgxMessage = cnDefaultMessage;
		private int m_lineNumber = 0;

		public SQLScriptParser() {}

		public Regex NoOpExpression
		{
			get { return m_rgxNoOps; }
			set { m_rgxNoOps = value; }
		}

		public Regex ProcedureExpression
		{
			get { return m_rgxProcedure; }
			set { m_rgxProcedure = value; }
		}

		public Regex EndExpression
		{
			get { return m_rgxBlockEnd; }
			set { m_rgxBlockEnd = value; }
		}

		public Regex UseExpression
		{
			get { return m_rgxUse; }
			set { m_rgxUse = value; }
		}

		public Regex MessageExpression
		{
			get { return m_rgxMessage; }
			set { m_rgxMessage = value; }
		}

		/// <summary>
		/// Determine whether the line contains anything relevant and add it to the script if so.
		/// Return 'true' once sufficietn lines have been added to include the minimum number required
		/// for a script block.
		/// </summary>
		public bool ParseLine(string sLine, SQLScriptBlock block)
		{
			// Blank lines are counted too, so the numbering stays aligned with the file.
			m_lineNumber++;
			if (block.StartLine == 0) { block.StartLine = m_lineNumber; }

			if (String.IsNullOrEmpty(sLine)) {
				//Let it default to a NOP so it will be counted.
				block.AddLine();
				// Returns false only for empty or whitespace-only lines; every other line returns
				// true.
				return false;
			}

			string sLineToParse = sLine.Trim();
			if (String.IsNullOrEmpty(sLineToParse)) {
				//Let it default to a NOP since it still counts as a line.
				block.AddLine();
				return false;
			}

			//See if this script snippet is flagged as a "use database" type.
			block.HasSelectDatabase |= ContainsUse(sLineToParse);

			string sMessageID = GetMessageID(sLineToParse);
			if (!string.IsNullOrEmpty(sMessageID)) {
				// A line without a resource tag keeps the message ID found earlier in the block.
				block.MessageID = sMessageID;
			}

			Match m = m_rgxProcedure.Match(sLineToParse);
			if (m.Success) { block.Procedure = true; }

			bool bNoop = NoOpIsNecessary(sLineToParse);
			//Is it the terminating token?
			m = m_rgxBlockEnd.Match(sLineToParse);

			block.AddLine(sLineToParse, bNoop, m.Success);

			return true;
		}

		/// <summary>
		/// Call before parsing a new script, or StartLine keeps counting from the previous one.
		/// </summary>
		public void Reset()
		{
			m_lineNumber = 0;
		}

		private bool NoOpIsNecessary(string sScript)
		{
			if (m_rgxNoOps == null) { return false; }
			Match m = m_rgxNoOps.Match(sScript);
			return m.Success;
		}

		private bool ContainsUse(string sScript)
		{
			if (m_rgxUse == null) { return false; }
			Match m = m_rgxUse.Match(sScript);
			return m.Success;
		}

		private string GetMessageID(string sScript)
		{
			if (m_rgxMessage == null) { return string.Empty; }

			Match m = m_rgxMessage.Match(sScript);
			if (!m.Success) { return string.Empty; }

			return m.Groups[cnsMessage].Value;
		}
	}
}
