/*
 * Holds a client's view of the data service and of the system database it reaches, plus a
 * converter between this machine's clock and the server's. ConnectionInformation and
 * ServiceInformation are plain mutable records: UpdateValues sets every field at once, CopyVitals
 * copies another instance through it, and Clear returns a connection to its initial values.
 * RemoteTimeHelper keeps two offsets taken from one Update call and applies them in every
 * conversion.
 */
using System;
using System.Data.Common;
using System.Net;
using Seagull.BtSystem.Network;

namespace Seagull.BtSystem.Client
{
    /// <summary>The system database as a client sees it through the data service.</summary>
    public class ConnectionInformation
    {
        public const string LOCALHOST = "localhost";

        public string DataSource = string.Empty;
        public string InitialCatalog = string.Empty;
        public bool? IsSetup;
        public float? Version;
        public ConnectionStatus Status = ConnectionStatus.NotConnected;

        public bool IsConnected { get { return Status == ConnectionStatus.Connected; } }

        /// <summary>True when the database server is not this machine.</summary>
        public bool IsRemote
        {
            get
            {
                // Only the host part is kept: 'tcp:srv01\SQLEXPRESS,1433' splits to 'tcp:srv01',
                // so the instance name and port never decide. A null or empty DataSource gives ''
                // and so counts as not remote.
                string server = (DataSource ?? string.Empty).Split('\\', ',')[0].Trim();
                if (server.StartsWith("tcp:", StringComparison.OrdinalIgnoreCase))
                    server = server.Substring(4);
                // Peer.IsLocalName decides which names count as this machine.
                return server.Length > 0 && !Peer.IsLocalName(server);
            }
        }

        public void UpdateValues(string dataSource, string initialCatalog, bool? isSetup, float? version, ConnectionStatus status)
        {
            DataSource = dataSource; InitialCatalog = initialCatalog; IsSetup = isSetup; Version = version; Status = status;
        }

        public void CopyVitals(ConnectionInformation other)
        {
            UpdateValues(other.DataSource, other.InitialCatalog, other.IsSetup, other.Version, other.Status);
        }

        public void Clear()
        {
            UpdateValues(string.Empty, string.Empty, null, null, ConnectionStatus.NotConnected);
        }
    }

    /// <summary>The data service as a client sees it.</summary>
    public class ServiceInformation
    {
        public string Name = string.Empty;
        public string Version = string.Empty;
        public ServiceStatus Status = ServiceStatus.Stopped;
        public string Account = string.Empty;

        public void UpdateValues(string name, string version, ServiceStatus status, string account)
        {
            Name = name; Version = version; Status = status; Account = account;
        }

        public void CopyVitals(ServiceInformation other)
        {
            UpdateValues(other.Name, other.Version, other.Status, other.Account);
        }
    }

    /// <summary>
    /// Converts between this machine's clock and the server's, from one reading of the server's
    /// local and UTC time.
    /// </summary>
    public class RemoteTimeHelper
    {
        private TimeSpan m_skew;        // server UTC - local UTC
        private TimeSpan m_zoneOffset;  // server local - server UTC

        public void Update(DateTime serverNow, DateTime serverUtcNow)
        {
            // The offsets are fixed at this reading, and before the first Update both are zero.
            // For example, server UTC 12:00:30 against local UTC 12:00:00 gives a skew of +30 s,
            // and a server local time of 14:00:30 gives a zone offset of +2 h.
            m_skew = serverUtcNow - DateTime.UtcNow;
            m_zoneOffset = serverNow - serverUtcNow;
        }

        public DateTime ToLocalUTC(DateTime remoteUTC) { return remoteUTC - m_skew; }

        public DateTime ToLocalTime(DateTime remoteTime)
        {
            // The path is server local, then server UTC, then local UTC, then this machine's zone.
            // With the offsets above, remote 15:00:30 becomes 13:00:30 server UTC, then 13:00:00
            // local UTC, then local time.
            return DateTime.SpecifyKind(remoteTime - m_zoneOffset - m_skew, DateTimeKind.Utc).ToLocalTime();
        }

        public DateTime ToRemoteTime(DateTime localTime)
        {
            // This is the reverse path, and the result is Unspecified because it is another zone's
            // clock reading: local UTC 13:00:00 becomes 13:00:30 server UTC, then 15:00:30 server
            // local.
            return DateTime.SpecifyKind(localTime.ToUniversalTime() + m_skew + m_zoneOffset, DateTimeKind.Unspecified);
        }
    }
}
