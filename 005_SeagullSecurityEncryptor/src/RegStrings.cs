/*
 * Holds registry key paths and value names as string constants for looking up registry values.
 */
namespace Seagull.Security.Encryptor
{
    //---------------------------------------------------------------------------
    // class RegStrings
    //
    //  Strings used to look up registry values.
    //---------------------------------------------------------------------------
    internal class RegStrings
    {
        #region Member Constants

        /// <summary>
        /// The path has no hive, so the caller picks the root key to open it under.
        /// </summary>
        internal const string KeySecurityCenter = @"SOFTWARE\Seagull Scientific\Security Center";

        /// <summary>
        /// The two value names after it are grouped with this key.
        /// </summary>
        internal const string KeyBarTenderGeneral = @"SOFTWARE\Seagull Scientific\BarTender\General";
        internal const string AddLabelFormatsDir = "Add Label Formats Directory";
        internal const string FormatInstallDir = "Format Install Directory";

        #endregion
    }
}
