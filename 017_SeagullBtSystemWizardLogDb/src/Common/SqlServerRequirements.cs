namespace Seagull.BtSystem.Wizard.LogDb.Common
{
    using System.Collections.Generic;

    /// <summary>
    ///     Encapsulates the SQL Server / .Net requirements for a particular SQL Server version.
    /// </summary>
    public class SqlServerRequirements : ProductVersionInfo
    {
        /// <summary>
        ///     Gets or sets the supported operating systems for this SQL Server version.
        /// </summary>
        public List<OSVersions> SupportedOses { get; set; }

        /// <summary>
        ///     Gets or sets the required .Net framework version to run this SQL Server version.
        /// </summary>
        public DotNetVersions RequiredDotNetVersion { get; set; }

        /// <summary>
        ///     Gets the service pack required for the .Net framework identified in
        ///     RequiredDotNetVersion.
        /// </summary>
        public int RequiredDotNetServicePack
        {
            get
            {
                // The service pack is derived from the version member: plain versions give 0, SP1
                // members give 1 and SP2 members give 2. For example, Net35SP1 gives 1 and Net40
                // gives 0. Any member not listed reaches default and reports 2, so new members
                // need their own case.
                switch(this.RequiredDotNetVersion)
                {
                    case DotNetVersions.Net10:
                    case DotNetVersions.Net11:
                    case DotNetVersions.Net20:
                    case DotNetVersions.Net30:
                    case DotNetVersions.Net35:
                    case DotNetVersions.Net40:
                    case DotNetVersions.Net45:
                        return 0;

                    case DotNetVersions.Net20SP1:
                    case DotNetVersions.Net30SP1:
                    case DotNetVersions.Net35SP1:
                        return 1;

                    case DotNetVersions.Net20SP2:
                    case DotNetVersions.Net35SP2:
                    default:
                        return 2;
                }
            }
        }

        /// <summary>
        ///     Initializes a new instance of the SqlServerRequirements class.
        /// </summary>
        /// <param name="sqlServerVersion">
        ///     The version of SQL Server.
        /// </param>
        /// <param name="verMajor">
        ///     Major component of the version number of BT.Net.
        /// </param>
        /// <param name="verMinor">
        ///     Minor component of the version number of BT.Net.
        /// </param>
        /// <param name="verServicePack">
        ///     Patch component of the version number of BT.Net.
        /// </param>
        /// <param name="requiredDotNet">
        ///     The required .Net Framework version to run this SQL Server version.
        /// </param>
        /// <param name="supportedOses">
        ///     The collection of supported operating systems for this SQL Server version.
        /// </param>
        public SqlServerRequirements(SqlServerVersions sqlServerVersion, int verMajor, int verMinor, int verServicePack,
                                     DotNetVersions requiredDotNet, List<OSVersions> supportedOses) :
            base((int)sqlServerVersion, verMajor, verMinor, verServicePack)
        {
            // The SQL Server version reaches ProductVersionInfo as its integer enum value. The
            // other constructors leave RequiredDotNetVersion at its default and SupportedOses
            // null.
            this.RequiredDotNetVersion = requiredDotNet;
            this.SupportedOses = supportedOses;
        }

        /// <summary>
        ///     Initializes a new instance of the SqlServerRequirements class.
        /// </summary>
        /// <param name="verMajor">
        ///     Major component of the version number of BT.Net.
        /// </param>
        /// <param name="verMinor">
        ///     Minor component of the version number of BT.Net.
        /// </param>
        /// <param name="productName">
        ///     Name of the product.
        /// </param>
        public SqlServerRequirements(int verMajor, int verMinor, string productName) :
            base(verMajor, verMinor, productName)
        {
        }

        /// <summary>
        ///     Initilizes a new instance of the SqlServerRequirements class.
        /// </summary>
        public SqlServerRequirements()
        {
        }
    }
}
