using System;

namespace Seagull.BtSystem.DataAccess
{
    /// <summary>
    /// A failed database operation, with the table and the SQL it ran. ConnectionBroken marks a
    /// connection that could not be used.
    /// </summary>
    public class EntityException : Exception
    {
        public EntityException(string message, Exception inner)
            : base(message, inner)
        {
        }

        public EntityException(string tableName, string sql, string message, Exception inner)
            : base(message, inner)
        {
            TableName = tableName;
            Sql = sql;
        }

        public string TableName { get; private set; }

        public string Sql { get; private set; }

        public bool ConnectionBroken { get; set; }
    }

    /// <summary>
    /// The database lacks the schema this library works with, or has another version of it.
    /// </summary>
    public class DbSchemaVersionException : EntityException
    {
        public DbSchemaVersionException(string message, Exception inner)
            : base(message, inner)
        {
        }
    }
}
