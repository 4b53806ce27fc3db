// Stand-in for SQL Server (see README.md): a command that keeps the T-SQL it is given and runs its
// MariaDB translation (TSqlTranslator) through MySqlConnector.
using System.Data;
using System.Data.Common;
using MySqlConnector;

namespace SqlServerStandIn
{
    public sealed class SqlServerCommand : DbCommand
    {
        private readonly MySqlCommand m_inner;
        private SqlServerConnection m_connection;
        private string m_text = string.Empty;

        internal SqlServerCommand(MySqlCommand inner, SqlServerConnection connection)
        {
            m_inner = inner;
            m_connection = connection;
        }

        public override string CommandText
        {
            get { return m_text; }
            set { m_text = value ?? string.Empty; }
        }

        public override int CommandTimeout
        {
            get { return m_inner.CommandTimeout; }
            set { m_inner.CommandTimeout = value; }
        }

        public override CommandType CommandType
        {
            get { return m_inner.CommandType; }
            set { m_inner.CommandType = value; }
        }

        public override bool DesignTimeVisible { get; set; }

        public override UpdateRowSource UpdatedRowSource
        {
            get { return m_inner.UpdatedRowSource; }
            set { m_inner.UpdatedRowSource = value; }
        }

        protected override DbConnection DbConnection
        {
            get { return m_connection; }
            set
            {
                m_connection = (SqlServerConnection)value;
                m_inner.Connection = m_connection == null ? null : m_connection.Inner;
            }
        }

        protected override DbParameterCollection DbParameterCollection { get { return m_inner.Parameters; } }

        protected override DbTransaction DbTransaction
        {
            get { return m_inner.Transaction; }
            set { m_inner.Transaction = (MySqlTransaction)value; }
        }

        public override void Cancel()
        {
            m_inner.Cancel();
        }

        /// <summary>
        /// SqlCommand.Prepare creates a prepared statement on the server. Here the call does
        /// nothing, so each Execute call sends the freshly translated text as a plain statement.
        /// </summary>
        public override void Prepare()
        {
        }

        protected override DbParameter CreateDbParameter()
        {
            return m_inner.CreateParameter();
        }

        protected override DbDataReader ExecuteDbDataReader(CommandBehavior behavior)
        {
            Translate();
            return m_inner.ExecuteReader(behavior);
        }

        public override int ExecuteNonQuery()
        {
            if (SqlServerBackup.TryRun(m_text, m_inner.Parameters, m_connection))
            {
                return -1;
            }
            Translate();
            return m_inner.ExecuteNonQuery();
        }

        public override object ExecuteScalar()
        {
            Translate();
            return m_inner.ExecuteScalar();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                m_inner.Dispose();
            }
            base.Dispose(disposing);
        }

        private void Translate()
        {
            m_inner.CommandText = TSqlTranslator.Translate(m_text, m_inner.CommandType);
        }
    }
}
