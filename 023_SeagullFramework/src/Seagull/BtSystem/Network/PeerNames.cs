using System;
using System.Net;

namespace Seagull.BtSystem.Network
{
    public partial class Peer
    {
        /// <summary>The fully qualified DNS name, or the name when DNS does not know it.</summary>
        public string GetFullName()
        {
            try
            {
                return Dns.GetHostEntry(IsLocalName(Name) ? Dns.GetHostName() : Name).HostName;
            }
            catch (Exception)
            {
                return Name;
            }
        }

        /// <summary>True for localhost, ".", "(local)", a loopback address and this machine's names.</summary>
        public static bool IsLocalName(string name)
        {
            if (string.IsNullOrEmpty(name))
                return false;
            string host = name.Split('.')[0];
            IPAddress address;
            return name == "." || name.Equals("(local)", StringComparison.OrdinalIgnoreCase)
                || name.Equals("localhost", StringComparison.OrdinalIgnoreCase)
                || (IPAddress.TryParse(name, out address) && IPAddress.IsLoopback(address))
                || host.Equals(Environment.MachineName, StringComparison.OrdinalIgnoreCase)
                || host.Equals(Dns.GetHostName().Split('.')[0], StringComparison.OrdinalIgnoreCase);
        }
    }
}
