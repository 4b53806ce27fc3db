using System;

namespace Seagull.BtSystem.Support
{
    public static partial class Utils
    {
        /// <summary>This computer's (NetBIOS) name.</summary>
        public static string LocalMachineName { get { return Environment.MachineName; } }
    }
}
