/*
 * Tests the SQL Server naming and update helpers of the data-access layer. One test checks the
 * default provider properties through SqlConnectionStringBuilder, one how SqlDSNameHelper splits
 * and normalises server names, and one which update scripts are registered for version 151.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using Seagull.BtSystem.BtStringResources;
using Seagull.BtSystem.DataAccess.SqlClient;
using Xunit;

namespace Seagull.BtSystem.DataAccess.Tests
{
    public class NamesTests
    {
        [Fact]
        public void DefaultConnectionIsThisMachinesInstanceWithWindowsLogin()
        {
            DbProviderPropertiesSQL properties = new DbProviderPropertiesSQL();
            SqlConnectionStringBuilder builder = new SqlConnectionStringBuilder(properties.ConnectionString);
            // The default data source is this machine's name, a backslash, then the instance name.
            Assert.Equal(Environment.MachineName + "\\" + properties.InstanceName, builder.DataSource);
            Assert.Equal(BtStrings.IDS_BARTENDER, properties.DatabaseName);
            Assert.True(builder.IntegratedSecurity);
            Assert.Equal(60, builder.ConnectTimeout);
            // Asking for another database changes the initial catalog.
            Assert.Equal("Other", new SqlConnectionStringBuilder(properties.ConnectionStringForDatabase("Other")).InitialCatalog);
        }

        [Fact]
        public void ServerNamesSplitOnTheBackslash()
        {
            // Surrounding spaces are trimmed before the name is split on the backslash.
            SqlDSNameHelper named = new SqlDSNameHelper(" SRV\\INST ");
            Assert.Equal("SRV", named.ServerName);
            Assert.Equal("INST", named.InstanceName);
            Assert.Equal("SRV\\INST", named.FullName);
            Assert.False(named.IsLocal);

            // (local) is read as this machine, and the instance name MSSQLServer reads as empty.
            SqlDSNameHelper local = new SqlDSNameHelper("(local)\\MSSQLServer");
            Assert.True(local.IsLocal);
            Assert.Equal(string.Empty, local.InstanceName);
            Assert.Equal(Environment.MachineName, local.ServerName);
            Assert.Equal("(local)", local.FullGenericLocalName);

            // With no argument the generic local name uses IDS_BARTENDER as its instance.
            Assert.Equal("(local)\\" + BtStrings.IDS_BARTENDER, new SqlDSNameHelper().FullGenericLocalName);
        }

        [Fact]
        public void TheVersion151UpdatesAreTaggedWithTheirVersion()
        {
            SqlDbUpdateScripts scripts = new SqlDbUpdateScripts();
            List<DbUpdateSql> updates;
            // Version151 has exactly two updates, each tagged with that version; 150 has none.
            Assert.True(scripts.TryGetUpdates(SqlDbUpdateScripts.Version151, out updates));
            Assert.Equal(2, updates.Count);
            Assert.All(updates, u => Assert.Equal(SqlDbUpdateScripts.Version151, u.VersionId));
            Assert.False(scripts.TryGetUpdates(150, out updates));
        }
    }
}
