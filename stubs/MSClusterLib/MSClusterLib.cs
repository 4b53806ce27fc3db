// Stand-in for MSClusterLib, the interop assembly of the Failover Cluster automation library
// (msclus.dll), which exists only on Windows Server with the cluster service. It keeps one cluster
// in memory, read when it is opened from a plain XML description (the file named by the
// environment variable CLUSTER_STANDIN_FILE, or cluster.xml beside the program), and does the
// cluster's bookkeeping for the members part 004 calls: nodes and their state, groups, resources
// with their type, state, dependencies and disk partitions, and property sets that keep what
// SaveChanges commits. Nothing is written back to the file.
//
//   <cluster name="PRINTCLUSTER">
//     <node name="NODE1" id="1" state="ClusterNodeUp" />
//     <group name="Print Group" owner="NODE1">
//       <resource name="Print IP" type="IP Address" state="ClusterResourceOnline">
//         <private name="Address" value="10.0.0.5" />          (format="dword" for numbers)
//         <dependency name="..." />
//         <partition device="S:" fileSystem="NTFS" label="Spool" />
//       </resource>
//     </group>
//   </cluster>
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;

namespace MSClusterLib
{
    public enum CLUSTER_NODE_STATE { ClusterNodeStateUnknown = -1, ClusterNodeUp, ClusterNodeDown, ClusterNodePaused, ClusterNodeJoining }

    public enum CLUSTER_RESOURCE_STATE
    {
        ClusterResourceStateUnknown = -1, ClusterResourceInherited, ClusterResourceInitializing, ClusterResourceOnline,
        ClusterResourceOffline, ClusterResourceFailed,
        ClusterResourcePending = 128, ClusterResourceOnlinePending, ClusterResourceOfflinePending
    }

    public enum CLUSTER_PROPERTY_FORMAT { CLUSPROP_FORMAT_UNKNOWN, CLUSPROP_FORMAT_BINARY, CLUSPROP_FORMAT_DWORD, CLUSPROP_FORMAT_SZ }

    public enum CLUSTER_RESOURCE_CREATE_FLAGS { CLUSTER_RESOURCE_DEFAULT_MONITOR, CLUSTER_RESOURCE_SEPARATE_MONITOR }

    /// <summary>A read-only view over a list of cluster objects.</summary>
    public class ClusCollection<T> : IEnumerable
    {
        internal List<T> Items = new List<T>();

        public int Count { get { return Items.Count; } }

        public IEnumerator GetEnumerator()
        {
            return Items.ToList().GetEnumerator();
        }
    }

    public class Cluster
    {
        private string _name;
        internal readonly ClusNodes NodeList = new ClusNodes();
        internal readonly ClusResGroups GroupList = new ClusResGroups();
        private readonly ClusResources _resources;
        private readonly ClusProperties[] _properties = { new ClusProperties(false), new ClusProperties(true), new ClusProperties(false), new ClusProperties(true) };

        public Cluster()
        {
            _resources = new ClusResources(this);
        }

        /// <summary>
        /// Reads the cluster description. An empty name opens the local cluster; any other name
        /// must be the cluster's or one of its nodes'. Throws when there is no cluster.
        /// </summary>
        public void Open(string clusterName)
        {
            string file = Environment.GetEnvironmentVariable("CLUSTER_STANDIN_FILE");
            if (string.IsNullOrEmpty(file))
                file = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "cluster.xml");
            if (!File.Exists(file))
                throw new IOException("The cluster service is not available on this computer.");
            XmlDocument document = new XmlDocument();
            document.Load(file);
            XmlElement root = document.DocumentElement;
            _name = root.GetAttribute("name");
            foreach (XmlElement node in root.SelectNodes("node"))
                NodeList.Items.Add(new ClusNode(node.GetAttribute("name"), node.GetAttribute("id"),
                    (CLUSTER_NODE_STATE)Enum.Parse(typeof(CLUSTER_NODE_STATE), node.GetAttribute("state"))));
            if (clusterName.Length > 0 && !string.Equals(clusterName, _name, StringComparison.OrdinalIgnoreCase)
                && !NodeList.Items.Any(n => string.Equals(n.Name, clusterName, StringComparison.OrdinalIgnoreCase)))
                throw new IOException("The cluster '" + clusterName + "' cannot be found.");
            foreach (XmlElement groupElement in root.SelectNodes("group"))
            {
                ClusResGroup group = new ClusResGroup(this, groupElement.GetAttribute("name"),
                    NodeList.Items.First(n => n.Name == groupElement.GetAttribute("owner")));
                GroupList.Items.Add(group);
                foreach (XmlElement element in groupElement.SelectNodes("resource"))
                {
                    ClusResource resource = group.Resources.CreateItem(element.GetAttribute("name"), element.GetAttribute("type"), 0);
                    resource.StateValue = (CLUSTER_RESOURCE_STATE)Enum.Parse(typeof(CLUSTER_RESOURCE_STATE), element.GetAttribute("state"));
                    foreach (XmlElement property in element.SelectNodes("private"))
                        resource.PrivateProperties.Store[property.GetAttribute("name")] = property.GetAttribute("format") == "dword"
                            ? (object)int.Parse(property.GetAttribute("value")) : property.GetAttribute("value");
                    foreach (XmlElement partition in element.SelectNodes("partition"))
                        resource.Disk.Partitions.Items.Add(new ClusPartition(partition.GetAttribute("device"),
                            partition.GetAttribute("fileSystem"), partition.GetAttribute("label")));
                }
                foreach (XmlElement element in groupElement.SelectNodes("resource"))
                    foreach (XmlElement dependency in element.SelectNodes("dependency"))
                        group.Resources[element.GetAttribute("name")].Dependencies.AddItem(group.Resources[dependency.GetAttribute("name")]);
            }
            _resources.Refresh();
        }

        public string Name { get { return _name; } }
        public ClusNodes Nodes { get { return NodeList; } }
        public ClusResources Resources { get { return _resources; } }
        public ClusResGroups ResourceGroups { get { return GroupList; } }
        public ClusProperties CommonProperties { get { return _properties[0]; } }
        public ClusProperties CommonROProperties { get { return _properties[1]; } }
        public ClusProperties PrivateProperties { get { return _properties[2]; } }
        public ClusProperties PrivateROProperties { get { return _properties[3]; } }
    }

    /// <summary>The creatable class of the cluster object.</summary>
    public class ClusterClass : Cluster
    {
    }

    public class ClusNodes : ClusCollection<ClusNode>
    {
    }

    public class ClusNode
    {
        private readonly ClusProperties[] _properties = { new ClusProperties(false), new ClusProperties(true), new ClusProperties(false), new ClusProperties(true) };

        internal ClusNode(string name, string id, CLUSTER_NODE_STATE state)
        {
            Name = name;
            NodeID = id;
            State = state;
        }

        public string Name { get; private set; }
        public string NodeID { get; private set; }
        public CLUSTER_NODE_STATE State { get; private set; }
        public ClusProperties CommonProperties { get { return _properties[0]; } }
        public ClusProperties CommonROProperties { get { return _properties[1]; } }
        public ClusProperties PrivateProperties { get { return _properties[2]; } }
        public ClusProperties PrivateROProperties { get { return _properties[3]; } }

        /// <summary>Only a node that is up can be paused.</summary>
        public void Pause()
        {
            if (State != CLUSTER_NODE_STATE.ClusterNodeUp)
                throw new InvalidOperationException("The node '" + Name + "' is not up.");
            State = CLUSTER_NODE_STATE.ClusterNodePaused;
        }

        /// <summary>Only a paused node can be resumed.</summary>
        public void Resume()
        {
            if (State != CLUSTER_NODE_STATE.ClusterNodePaused)
                throw new InvalidOperationException("The node '" + Name + "' is not paused.");
            State = CLUSTER_NODE_STATE.ClusterNodeUp;
        }
    }

    public class ClusResGroups : ClusCollection<ClusResGroup>
    {
    }

    public class ClusResGroup
    {
        private readonly ClusProperties[] _properties = { new ClusProperties(false), new ClusProperties(true), new ClusProperties(false), new ClusProperties(true) };

        internal ClusResGroup(Cluster cluster, string name, ClusNode owner)
        {
            Name = name;
            OwnerNode = owner;
            Resources = new ClusResGroupResources(cluster, this);
        }

        public string Name { get; private set; }
        public ClusNode OwnerNode { get; private set; }
        public ClusResGroupResources Resources { get; private set; }
        public ClusProperties CommonProperties { get { return _properties[0]; } }
        public ClusProperties CommonROProperties { get { return _properties[1]; } }
        public ClusProperties PrivateProperties { get { return _properties[2]; } }
        public ClusProperties PrivateROProperties { get { return _properties[3]; } }
    }

    /// <summary>
    /// Every resource of the cluster, as seen when the collection was last refreshed.
    /// </summary>
    public class ClusResources : ClusCollection<ClusResource>
    {
        private readonly Cluster _cluster;

        internal ClusResources(Cluster cluster)
        {
            _cluster = cluster;
        }

        public void Refresh()
        {
            Items = _cluster.GroupList.Items.SelectMany(g => g.Resources.Live).ToList();
        }
    }

    /// <summary>
    /// The resources of one group, as seen when the collection was last refreshed, plus those
    /// created through it.
    /// </summary>
    public class ClusResGroupResources : ClusCollection<ClusResource>
    {
        private readonly Cluster _cluster;
        private readonly ClusResGroup _group;
        internal readonly List<ClusResource> Live = new List<ClusResource>();

        internal ClusResGroupResources(Cluster cluster, ClusResGroup group)
        {
            _cluster = cluster;
            _group = group;
        }

        /// <summary>Finds a resource of the group by name; throws when there is none.</summary>
        public ClusResource this[object name]
        {
            get
            {
                ClusResource resource = Live.FirstOrDefault(r => r.Name == (string)name);
                if (resource == null)
                    throw new ArgumentException("The resource '" + name + "' is not in the group '" + _group.Name + "'.");
                return resource;
            }
        }

        /// <summary>Creates an offline resource; names are unique across the cluster.</summary>
        public ClusResource CreateItem(string bstrResourceName, string bstrResourceType, CLUSTER_RESOURCE_CREATE_FLAGS dwFlags)
        {
            if (string.IsNullOrEmpty(bstrResourceName) || string.IsNullOrEmpty(bstrResourceType))
                throw new ArgumentException("A resource needs a name and a type.");
            if (_cluster.GroupList.Items.Any(g => g.Resources.Live.Any(r => r.Name == bstrResourceName)))
                throw new ArgumentException("The resource '" + bstrResourceName + "' already exists.");
            // dwFlags is not used here, while in the cluster library it chooses whether the new
            // resource runs in the default resource monitor or in a separate one.
            ClusResource resource = new ClusResource(bstrResourceName, bstrResourceType, _group);
            Live.Add(resource);
            Items.Add(resource);
            return resource;
        }

        public void Refresh()
        {
            Items = Live.ToList();
        }
    }

    public class ClusResource
    {
        private readonly ClusProperties[] _properties = { new ClusProperties(false), new ClusProperties(true), new ClusProperties(false), new ClusProperties(true) };
        internal CLUSTER_RESOURCE_STATE StateValue = CLUSTER_RESOURCE_STATE.ClusterResourceOffline;

        internal ClusResource(string name, string typeName, ClusResGroup group)
        {
            Name = name;
            TypeName = typeName;
            Group = group;
            Dependencies = new ClusResDependencies(this);
            Dependents = new ClusResDependents(this);
            Disk = new ClusDisk();
        }

        public string Name { get; private set; }
        public string TypeName { get; private set; }
        public ClusResGroup Group { get; private set; }
        public ClusNode OwnerNode { get { return Group.OwnerNode; } }
        public ClusResDependencies Dependencies { get; private set; }
        public ClusResDependents Dependents { get; private set; }
        public ClusDisk Disk { get; private set; }
        public CLUSTER_RESOURCE_STATE State { get { return StateValue; } }
        public ClusProperties CommonProperties { get { return _properties[0]; } }
        public ClusProperties CommonROProperties { get { return _properties[1]; } }
        public ClusProperties PrivateProperties { get { return _properties[2]; } }
        public ClusProperties PrivateROProperties { get { return _properties[3]; } }

        /// <summary>Brings the resources this one depends on online first.</summary>
        public void Online(int nTimeout)
        {
            foreach (ClusResource dependency in Dependencies.Items)
                dependency.Online(nTimeout);
            // The state changes at once, and nTimeout only goes down to the dependencies. In the
            // cluster library, Online waits up to nTimeout seconds and can return while the
            // resource is still pending.
            StateValue = CLUSTER_RESOURCE_STATE.ClusterResourceOnline;
        }

        /// <summary>Takes the resources that depend on this one offline first.</summary>
        public void Offline(int nTimeout)
        {
            foreach (ClusResource dependent in Dependents.Items)
                dependent.Offline(nTimeout);
            // As with Online, the state changes at once and nTimeout is passed down without being
            // used. In the cluster library, Offline can return while the resource is still going
            // offline.
            StateValue = CLUSTER_RESOURCE_STATE.ClusterResourceOffline;
        }

        /// <summary>Removes an offline resource with its dependency links.</summary>
        public void Delete()
        {
            if (StateValue != CLUSTER_RESOURCE_STATE.ClusterResourceOffline && StateValue != CLUSTER_RESOURCE_STATE.ClusterResourceFailed)
                throw new InvalidOperationException("The resource '" + Name + "' must be offline to be deleted.");
            foreach (ClusResource dependency in Dependencies.Items.ToList())
                Dependencies.RemoveItem(dependency.Name);
            foreach (ClusResource dependent in Dependents.Items.ToList())
                Dependents.RemoveItem(dependent.Name);
            Group.Resources.Live.Remove(this);
        }
    }

    /// <summary>
    /// The resources one resource depends on; both ends of a link are kept. A dependency must be
    /// in the same group, and a link exists once.
    /// </summary>
    public class ClusResDependencies : ClusCollection<ClusResource>
    {
        private readonly ClusResource _owner;

        internal ClusResDependencies(ClusResource owner)
        {
            _owner = owner;
        }

        public void AddItem(ClusResource Resource)
        {
            Link(Resource, _owner);
        }

        public void RemoveItem(object varIndex)
        {
            Unlink(Items.FirstOrDefault(r => r.Name == (string)varIndex), _owner);
        }

        internal static void Link(ClusResource provider, ClusResource dependent)
        {
            if (provider == dependent || provider.Group != dependent.Group)
                throw new InvalidOperationException("A resource can depend only on another resource of its group.");
            if (dependent.Dependencies.Items.Contains(provider))
                throw new InvalidOperationException("The dependency already exists.");
            dependent.Dependencies.Items.Add(provider);
            provider.Dependents.Items.Add(dependent);
        }

        internal static void Unlink(ClusResource provider, ClusResource dependent)
        {
            if (provider == null || dependent == null || !dependent.Dependencies.Items.Remove(provider))
                throw new InvalidOperationException("The dependency cannot be found.");
            provider.Dependents.Items.Remove(dependent);
        }
    }

    /// <summary>The resources that depend on one resource.</summary>
    public class ClusResDependents : ClusCollection<ClusResource>
    {
        private readonly ClusResource _owner;

        internal ClusResDependents(ClusResource owner)
        {
            _owner = owner;
        }

        public void AddItem(ClusResource Resource)
        {
            ClusResDependencies.Link(_owner, Resource);
        }

        public void RemoveItem(object varIndex)
        {
            ClusResDependencies.Unlink(_owner, Items.FirstOrDefault(r => r.Name == (string)varIndex));
        }
    }

    public class ClusDisk
    {
        private readonly ClusPartitions _partitions = new ClusPartitions();

        public ClusPartitions Partitions { get { return _partitions; } }
    }

    public class ClusPartitions : ClusCollection<ClusPartition>
    {
    }

    public class ClusPartition
    {
        internal ClusPartition(string deviceName, string fileSystem, string volumeLabel)
        {
            DeviceName = deviceName;
            FileSystem = fileSystem;
            VolumeLabel = volumeLabel;
        }

        public string DeviceName { get; private set; }
        public string FileSystem { get; private set; }
        public string VolumeLabel { get; private set; }
    }

    /// <summary>
    /// A property set: what SaveChanges committed, read through the indexer after Refresh, and
    /// the items created since, which SaveChanges commits. Read-only sets refuse to save.
    /// </summary>
    public class ClusProperties : IEnumerable
    {
        private readonly bool _readOnly;
        internal readonly Dictionary<string, object> Store = new Dictionary<string, object>();
        private readonly Dictionary<string, ClusProperty> _items = new Dictionary<string, ClusProperty>();

        internal ClusProperties(bool readOnly)
        {
            _readOnly = readOnly;
        }

        public ClusProperty this[object varIndex]
        {
            get
            {
                ClusProperty property;
                if (!_items.TryGetValue((string)varIndex, out property))
                    throw new ArgumentException("The property '" + varIndex + "' does not exist.");
                return property;
            }
        }

        public void Refresh()
        {
            _items.Clear();
            foreach (KeyValuePair<string, object> pair in Store)
                _items[pair.Key] = new ClusProperty(pair.Value);
        }

        public ClusProperty CreateItem(string bstrName, object varValue)
        {
            ClusProperty property = new ClusProperty(varValue);
            property.Modified = true;
            _items[bstrName] = property;
            return property;
        }

        /// <summary>Commits the items created since the last save; returns their count.</summary>
        public void SaveChanges(out object pvarStatusCode)
        {
            if (_readOnly)
                throw new InvalidOperationException("The property set is read-only.");
            int count = 0;
            foreach (KeyValuePair<string, ClusProperty> pair in _items.Where(p => p.Value.Modified).ToList())
            {
                Store[pair.Key] = pair.Value.Value;
                pair.Value.Modified = false;
                count++;
            }
            // The status here is the number of committed items. In the cluster library it is a
            // status code, which can say that the new values take effect only after the resource
            // restarts.
            pvarStatusCode = count;
        }

        public IEnumerator GetEnumerator()
        {
            return _items.Values.ToList().GetEnumerator();
        }
    }

    public class ClusProperty
    {
        private object _value;
        internal bool Modified;

        internal ClusProperty(object value)
        {
            _value = value;
        }

        public object Value
        {
            get { return _value; }
            set { _value = value; Modified = true; }
        }

        /// <summary>A DWORD keeps its value as an int and a string format as a string.</summary>
        public CLUSTER_PROPERTY_FORMAT Format
        {
            // The format is worked out from the stored value, so any value that is not an int,
            // binary data included, reads as a string format. In the cluster library, each
            // property keeps the format it was given.
            get { return _value is int ? CLUSTER_PROPERTY_FORMAT.CLUSPROP_FORMAT_DWORD : CLUSTER_PROPERTY_FORMAT.CLUSPROP_FORMAT_SZ; }
            set
            {
                _value = value == CLUSTER_PROPERTY_FORMAT.CLUSPROP_FORMAT_DWORD ? (object)unchecked((int)Convert.ToInt64(_value)) : Convert.ToString(_value);
                Modified = true;
            }
        }
    }
}
