using System;
using System.IO;
using System.Linq;
using Maestro.Clustering;
using Xunit;

namespace Maestro.Clustering.Tests
{
    /// <summary>
    /// Runs the library against the cluster stand-in, which reads the cluster each test writes.
    /// </summary>
    public class ClusterTests : IDisposable
    {
        /// <summary>
        /// A GUID in the name gives each test instance its own file.
        /// </summary>
        readonly string _file = Path.Combine(Path.GetTempPath(), "cluster-" + Guid.NewGuid().ToString("N") + ".xml");
        readonly Cluster _cluster;

        public ClusterTests()
        {
            // NODE1 is up and owns the group; Name depends on IP, the disks carry partitions S:
            // and T:, and Fax and Share start offline.
            File.WriteAllText(_file, @"<cluster name='PRINTCLUSTER'>
  <node name='NODE1' id='1' state='ClusterNodeUp' />
  <node name='NODE2' id='2' state='ClusterNodeDown' />
  <group name='Print Group' owner='NODE1'>
    <resource name='IP' type='IP Address' state='ClusterResourceOnline'>
      <private name='Address' value='192.0.2.20' /><private name='SubnetMask' value='255.255.255.0' />
    </resource>
    <resource name='Name' type='Network Name' state='ClusterResourceOnline'><dependency name='IP' /></resource>
    <resource name='Disk S' type='Physical Disk' state='ClusterResourceOnline'><partition device='S:' fileSystem='NTFS' label='Spool' /></resource>
    <resource name='Disk T' type='Physical Disk' state='ClusterResourceOnline'><partition device='T:' fileSystem='NTFS' label='Storage' /></resource>
    <resource name='Old Spooler' type='Print Spooler' state='ClusterResourceOnline' />
    <resource name='Fax' type='Generic Service' state='ClusterResourceOffline' />
    <resource name='Share' type='File Share' state='ClusterResourceOffline' />
  </group>
</cluster>");
            // The variable is process-wide, so each test's constructor sets it again to that
            // test's file before the Cluster is built.
            Environment.SetEnvironmentVariable("CLUSTER_STANDIN_FILE", _file);
            _cluster = new Cluster();
        }

        public void Dispose()
        {
            _cluster.Dispose();
            File.Delete(_file);
        }

        /// <summary>
        /// Looked up again on every use rather than cached.
        /// </summary>
        ClusterResourceGroup Group { get { return _cluster.FindGroup("Print Group"); } }

        static string[] Names(System.Collections.Generic.IEnumerable<ClusterResource> resources)
        {
            // Sorted so comparisons do not depend on the order the library returns.
            return resources.Select(r => r.Name).OrderBy(n => n).ToArray();
        }

        [Fact]
        public void Open_ByNameOrLocal_AndFailsAsUnsupported()
        {
            // Cluster names match case-insensitively: printcluster opens PRINTCLUSTER.
            using (Cluster named = new Cluster("printcluster"))
                Assert.Equal("PRINTCLUSTER", named.Name);
            // An unknown cluster name fails as unsupported.
            Assert.Equal(ExceptionReason.ClusteringUnsupported, Assert.Throws<ClusterException>(() => new Cluster("OTHER")).Reason);
            Environment.SetEnvironmentVariable("CLUSTER_STANDIN_FILE", _file + ".missing");
            // With the file missing, even the local cluster fails as unsupported.
            Assert.Equal(ExceptionReason.ClusteringUnsupported, Assert.Throws<ClusterException>(() => new Cluster()).Reason);
        }

        [Fact]
        public void Nodes_AreListedAndPausedAndResumed()
        {
            Assert.Equal(new[] { "NODE1:1:Active", "NODE2:2:Inactive" }, _cluster.Nodes.Select(n => n.Name + ":" + n.NodeID + ":" + n.State));
            ClusterNode node = _cluster.Nodes[0];
            node.Pause();
            Assert.Equal(ClusterNodeState.Paused, node.State);
            node.Resume();
            Assert.Equal(ClusterNodeState.Active, node.State);
            // The group's owner resolves to the same node object already in Nodes.
            Assert.Same(node, Group.OwnerNode);
        }

        [Fact]
        public void Resources_GetTheWrapperOfTheirType()
        {
            // The wrapper follows the resource type, from a cluster or a group lookup alike; File
            // Share gets exactly the base class.
            Assert.IsType<ClusterIPResource>(_cluster.FindResource("IP"));
            Assert.IsType<ClusterNameResource>(Group.FindResource("Name"));
            Assert.IsType<PrintSpoolerResource>(Group.FindResource("Old Spooler"));
            Assert.IsType<GenericServiceResource>(Group.FindResource("Fax"));
            Assert.IsType<ClusterResource>(Group.FindResource("Share"));
            // Resource names are case-sensitive, unlike the cluster name.
            Assert.Null(_cluster.FindResource("ip"));
            // The IP wrapper's Address shows the Address private property from the file.
            Assert.Equal("192.0.2.20", ((ClusterIPResource)Group.FindResource("IP")).Address);
            // The first physical disk is Disk S, and its one partition carries the file's device,
            // file system and label.
            DiskPartition partition = Group.PhysicalDiskResources[0].Partitions.Single();
            Assert.Equal("S: NTFS Spool", partition.DeviceName + " " + partition.FileSystem + " " + partition.VolumeLabel);
        }

        [Fact]
        public void Properties_AreKeptByTheClusterAndMissingOnesReadAsTheDefault()
        {
            // Values set here are read back below, partly through a fresh lookup and a typed
            // wrapper.
            ClusterProperties properties = Group.FindResource("Fax").PrivateProperties;
            properties.SetString("ServiceName", "Fax");
            // 3000000000 is above int.MaxValue, so this checks unsigned values keep their full
            // range.
            properties.SetUInt("Flags", 3000000000);
            properties.SetInt("Count", -5);
            Assert.Equal("Fax", ((GenericServiceResource)Group.FindResource("Fax")).ServiceName);
            Assert.Equal(3000000000, properties.GetUInt("Flags", 0));
            Assert.Equal(-5, properties.GetInt("Count", 0));
            // ServiceName holds a string, so reading it as an int gives the default 7.
            Assert.Equal(7, properties.GetInt("ServiceName", 7));
            Assert.Equal("none", properties.GetString("Missing", "none"));
            // Setting a read-only property leaves it unset, so it reads back as the null default.
            Group.FindResource("Fax").PrivateROProperties.SetString("ReadOnly", "x");
            Assert.Null(Group.FindResource("Fax").PrivateROProperties.GetString("ReadOnly", null));
        }

        [Fact]
        public void PrintSpooler_IsCreatedWithItsSettingsAndDependencies()
        {
            // The lower-case s: path still picks the disk whose partition is S:.
            PrintSpoolerResource spooler = Group.CreatePrintSpoolerResource(@"s:\Spool");
            Assert.Equal(@"s:\Spool", spooler.DefaultSpoolDirectory);
            // The new spooler gets a JobCompletionTimeout of 160000, while the existing spooler
            // has none and reads as the default -1.
            Assert.Equal(160000, spooler.PrivateProperties.GetInt("JobCompletionTimeout", -1));
            Assert.Equal(-1, Group.FindResource("Old Spooler").PrivateProperties.GetInt("JobCompletionTimeout", -1));
            // Dependencies are the disk holding the spool directory plus the group's IP and
            // network name.
            Assert.Equal(new[] { "Disk S", "IP", "Name" }, Names(spooler.Dependencies));
        }

        [Fact]
        public void PrintService_IsCreatedWithItsSettingsAndDependencies()
        {
            // The created resource also becomes the group's MaestroServiceResource.
            MaestroServiceResource service = Group.CreateMaestroServiceResource(@"T:\Storage");
            Assert.Same(service, Group.MaestroServiceResource);
            Assert.Equal("Maestro", service.ServiceName);
            Assert.True(service.UseNetworkName);
            Assert.Equal(@"T:\Storage", service.StorageDirectory);
            // ClusterGUID is a GUID string in the braced B format.
            Assert.True(Guid.TryParseExact(service.ClusterGUID, "B", out Guid guid));
            // The service depends on the storage disk, IP, name and the existing spooler.
            Assert.Equal(new[] { "Disk T", "IP", "Name", "Old Spooler" }, Names(service.Dependencies));
            // From the disk's side the link shows as a dependent named Printer Maestro, the
            // created resource.
            Assert.Equal(new[] { "Printer Maestro" }, Names(Group.FindResource("Disk T").Dependents));
        }

        [Fact]
        public void Dependencies_AreAddedAndRemovedByNameAndUnknownNamesAreNotFound()
        {
            ClusterResource fax = Group.FindResource("Fax");
            // AddDependent makes Share depend on Fax, the reverse direction of AddDependency.
            fax.AddDependency("IP");
            fax.AddDependent("Share");
            Assert.Equal(new[] { "IP" }, Names(fax.Dependencies));
            Assert.Equal(new[] { "Share" }, Names(fax.Dependents));
            fax.RemoveDependency("IP");
            fax.RemoveDependent("Share");
            Assert.Empty(fax.Dependencies);
            Assert.Empty(fax.Dependents);
            // Adding an unknown name and removing a dependency already removed both fail as
            // ResourceNotFound.
            Assert.Equal(ExceptionReason.ResourceNotFound, Assert.Throws<ClusterException>(() => fax.AddDependency("Nothing")).Reason);
            Assert.Equal(ExceptionReason.ResourceNotFound, Assert.Throws<ClusterException>(() => fax.RemoveDependency("IP")).Reason);
        }

        [Fact]
        public void DiskDependencies_FollowThePathsByDriveLetter()
        {
            ClusterResource fax = Group.FindResource("Fax");
            fax.AddDependency("Disk S");
            fax.AddDependency("IP");
            // Drive letters match case-insensitively; null and empty paths are skipped, and two
            // paths on T: give one dependency. Disk S is dropped while the non-disk IP dependency
            // stays.
            fax.UpdateDiskDependencies(new[] { @"t:\data", null, @"T:\more", "" });
            Assert.Equal(new[] { "Disk T", "IP" }, Names(fax.Dependencies));
            // A path on a drive no disk holds drops every disk dependency and adds none.
            fax.UpdateDiskDependencies(new[] { @"X:\nowhere" });
            Assert.Equal(new[] { "IP" }, Names(fax.Dependencies));
        }

        [Fact]
        public void Resources_GoOfflineAndOnlineAndAreDeleted()
        {
            ClusterResource name = Group.FindResource("Name");
            // Taking IP offline also takes Name offline, since Name depends on it; bringing Name
            // online brings IP back too.
            Group.FindResource("IP").Offline(10);
            Assert.Equal(ClusterResourceState.Offline, name.State);
            name.Online(10);
            Assert.Equal(ClusterResourceState.Online, Group.FindResource("IP").State);

            // After the delete neither the group nor the cluster finds Share, and six of the seven
            // resources remain.
            Group.DeleteResource("Share");
            Assert.Null(Group.FindResource("Share"));
            Assert.Null(_cluster.FindResource("Share"));
            Assert.Equal(6, _cluster.Resources.Count);
        }
    }
}
