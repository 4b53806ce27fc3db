// Stand-in for SQL Server (see README.md): the provider factory the suite's data access gets in place of
// SqlClient's. It hands out connections and commands over MySqlConnector that reach the local MariaDB.
using System.Data.Common;
using MySqlConnector;

namespace SqlServerStandIn
{
    public sealed class SqlServerFactory : DbProviderFactory
    {
        public static readonly SqlServerFactory Instance = new SqlServerFactory();

        private SqlServerFactory()
        {
        }

        public override DbConnection CreateConnection()
        {
            return new SqlServerConnection();
        }

        public override DbCommand CreateCommand()
        {
            return new SqlServerCommand(new MySqlCommand(), null);
        }

        public override DbDataAdapter CreateDataAdapter()
        {
            return new SqlServerDataAdapter();
        }

        public override DbParameter CreateParameter()
        {
            return new MySqlParameter();
        }

        public override DbConnectionStringBuilder CreateConnectionStringBuilder()
        {
            return new DbConnectionStringBuilder();
        }
    }

    /// <summary>Fills tables through any command of this provider.</summary>
    public sealed class SqlServerDataAdapter : DbDataAdapter
    {
    }
}
