/*
 * Wraps MSClusterLib COM objects for resource groups, resources, disk partitions and property
 * sets, and builds the typed resources a print-service setup needs. Lifetime creates the wrappers:
 * it fills cached lists on first access and picks a resource subclass from the COM type name, so
 * type tests such as "is PhysicalDiskResource" work on any list. A group creates and deletes
 * resources, resources add or remove dependencies by name within their own group, and typed
 * properties read and write private properties through ClusterProperties. Each dependency or
 * membership change made here drops the affected cached list so the next read rebuilds it from
 * COM, and disposing a wrapper releases its COM object.
 */
namespace Maestro.Clustering
{

    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Collections.Specialized;

    using MSClusterLib;


    /// <summary>
    /// Wraps one COM resource group and holds the owning Cluster, which the resource wrappers it
    /// creates use to resolve owner nodes and groups.
    /// </summary>
    public class ClusterResourceGroup : IDisposable
    {
        internal ClusterResourceGroup(Cluster cluster, ClusResGroup clusResGroup)
        {
            _cluster = cluster;
            _comClusResGroup = clusResGroup;
        }


        ~ClusterResourceGroup()
        {
            Dispose(false);
        }


        public void Dispose()
        {
            Dispose(true);

            GC.SuppressFinalize(this);
        }


        /// <summary>
        /// Nested wrappers are disposed before the group's own COM object; on the finalizer path
        /// only the flag is set.
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (!_alreadyDisposed)
            {
                if (disposing)
                {
                    Lifetime.DisposeCollection(ref _resources);
                    Lifetime.DisposeObject(ref _commonProperties);
                    Lifetime.DisposeObject(ref _commonROProperties);
                    Lifetime.DisposeObject(ref _privateProperties);
                    Lifetime.DisposeObject(ref _privateROProperties);
                    Lifetime.DisposeCOMObject(ref _comClusResGroup);
                }

                _alreadyDisposed = true;
            }
        }


        public Cluster Cluster
        {
            get
            {
                return _cluster;
            }
        }


        public ClusterNode OwnerNode
        {
            get
            {
                // Resolved through the cluster's cached node list by node ID, so null comes back
                // if the owner is not among those nodes.
                return Cluster.FindNode(_comClusResGroup.OwnerNode);
            }
        }


        public string Name
        {
            get
            {
                return _comClusResGroup.Name;
            }
        }


        public ReadOnlyCollection<ClusterResource> Resources
        {
            get
            {
                // Built once from the group's COM resource collection; later calls reuse the list
                // until RefreshResources or DeleteResource discards it.
                Lifetime.CreateOnce(ref _resources, Cluster, _comClusResGroup.Resources);

                return _resources.AsReadOnly();
            }
        }


        public ClusterProperties CommonProperties
        {
            get
            {
                Lifetime.CreateOnce(ref _commonProperties, _comClusResGroup.CommonProperties);

                return _commonProperties;
            }
        }


        public ClusterProperties CommonROProperties
        {
            get
            {
                Lifetime.CreateOnce(ref _commonROProperties, _comClusResGroup.CommonROProperties);

                return _commonROProperties;
            }
        }


        public ClusterProperties PrivateProperties
        {
            get
            {
                Lifetime.CreateOnce(ref _privateProperties, _comClusResGroup.PrivateProperties);

                return _privateProperties;
            }
        }


        public ClusterProperties PrivateROProperties
        {
            get
            {
                Lifetime.CreateOnce(ref _privateROProperties, _comClusResGroup.PrivateROProperties);

                return _privateROProperties;
            }
        }


        public ClusterResource CreateResource(string resourceName, string resourceType)
        {
            // The cache must exist before the item is created: built afterwards, its enumeration
            // would already hold the new resource and the Add below would put it in twice. With
            // the cache built first, the new wrapper is appended and later reads see it without a
            // refresh.
            Lifetime.CreateOnce(ref _resources, Cluster, _comClusResGroup.Resources);

            try
            {
                // Any exception, including a rejected name or type, becomes a null return. The
                // Cluster's own cached Resources list is not updated here.
                ClusResource comResource = _comClusResGroup.Resources.CreateItem(resourceName, resourceType, 0);
                if (comResource != null)
                {
                    ClusterResource resource = Lifetime.CreateClusterResource(Cluster, comResource);
                    _resources.Add(resource);
                    return resource;
                }
            }
            catch (Exception)
            {
            }

            return null;
        }


        public PrintSpoolerResource CreatePrintSpoolerResource(string spoolDirectory)
        {
            // The type string "Print Spooler" makes CreateClusterResource return a
            // PrintSpoolerResource, so the cast below fails only when creation itself returned
            // null.
            ClusterResource resource = this.CreateResource("Print Spooler", "Print Spooler");
            if (resource != null)
            {
                PrintSpoolerResource spoolerResource = resource as PrintSpoolerResource;
                if (spoolerResource != null)
                {
                    spoolerResource.DefaultSpoolDirectory = spoolDirectory;
                    // A fixed timeout value is written on every spooler this method creates; both
                    // properties are set before UpdateDependencies is called.
                    spoolerResource.JobCompletionTimeout = 160000;
                    spoolerResource.UpdateDependencies();
                    return spoolerResource;
                }
            }

            return null;
        }


        public MaestroServiceResource CreateMaestroServiceResource(string storageDirectory)
        {
            // Type "Generic Service" with the exact name "Printer Maestro" is the combination
            // CreateClusterResource maps to MaestroServiceResource, so the cast below succeeds
            // whenever creation does.
            ClusterResource resource = this.CreateResource("Printer Maestro", "Generic Service");
            if (resource != null)
            {
                MaestroServiceResource serviceResource = resource as MaestroServiceResource;
                if (serviceResource != null)
                {
                    // StorageDirectory must be set before UpdateDependencies, which reads it back
                    // from the cluster's private properties to choose the disk dependency.
                    serviceResource.UpdateBaseDependencies();
                    serviceResource.ServiceName = "Maestro";
                    serviceResource.UseNetworkName = true;
                    serviceResource.StorageDirectory = storageDirectory;
                    // Format "B" gives the GUID as hyphenated hex digit groups wrapped in braces;
                    // a fresh value is generated for each created resource.
                    serviceResource.ClusterGUID = Guid.NewGuid().ToString("B");
                    serviceResource.UpdateDependencies();
                    return serviceResource;
                }
            }

            return null;
        }


        public ClusterResource FindResource(string resourceName)
        {
            foreach (ClusterResource resource in this.Resources)
            {
                if (resource.Name == resourceName)
                {
                    return resource;
                }
            }

            return null;
        }


        /// <summary>
        /// Does nothing when no resource in this group has the name. After deleting, both the
        /// group's and the cluster's cached lists are discarded and their COM collections
        /// refreshed, so neither still lists the deleted resource; wrappers returned before the
        /// call are disposed.
        /// </summary>
        public void DeleteResource(string resourceName)
        {
            ClusterResource resource = this.FindResource(resourceName);
            if (resource != null)
            {
                resource.Delete();

                this.RefreshResources();
                this.Cluster.RefreshResources();
            }
        }


        /// <summary>
        /// Same pattern as Cluster.RefreshResources, scoped to this group's COM collection: the
        /// next Resources read rebuilds the list.
        /// </summary>
        internal void RefreshResources()
        {
            Lifetime.DisposeCollection(ref _resources);

            _comClusResGroup.Resources.Refresh();
        }


        // Summary:
        //      Finds all the cluster IP resources in this clustered group of resources.
        public ReadOnlyCollection<ClusterIPResource> ClusterIPResources
        {
            get
            {
                // A new list is built on every read, filtering the cached Resources by the runtime
                // type CreateClusterResource chose; a group without any gives an empty collection.
                List<ClusterIPResource> resources = new List<ClusterIPResource>();
                foreach (ClusterResource resource in this.Resources)
                {
                    if (resource is ClusterIPResource)
                    {
                        resources.Add(resource as ClusterIPResource);
                    }
                }

                return resources.AsReadOnly();
            }
        }


        // Summary:
        //      Finds all the cluster name resources in this clustered group of resources.
        public ReadOnlyCollection<ClusterNameResource> ClusterNameResources
        {
            get
            {
                List<ClusterNameResource> resources = new List<ClusterNameResource>();
                foreach (ClusterResource resource in this.Resources)
                {
                    if (resource is ClusterNameResource)
                    {
                        resources.Add(resource as ClusterNameResource);
                    }
                }

                return resources.AsReadOnly();
            }
        }


        // Summary:
        //      Finds the first print spooler resource in this clustered group of resources.
        public PrintSpoolerResource PrintSpoolerResource
        {
            get
            {
                // Returns the first match in Resources order, or null if the group holds none.
                foreach (ClusterResource resource in this.Resources)
                {
                    if (resource is PrintSpoolerResource)
                    {
                        return resource as PrintSpoolerResource;
                    }
                }

                return null;
            }
        }


        // Summary:
        //      Finds the first Maestro service resource in this clustered group of resources.
        public MaestroServiceResource MaestroServiceResource
        {
            get
            {
                foreach (ClusterResource resource in this.Resources)
                {
                    if (resource is MaestroServiceResource)
                    {
                        return resource as MaestroServiceResource;
                    }
                }

                return null;
            }
        }


        // Summary:
        //      Finds all the physical disks in this clustered group of resources.
        public ReadOnlyCollection<PhysicalDiskResource> PhysicalDiskResources
        {
            get
            {
                List<PhysicalDiskResource> resources = new List<PhysicalDiskResource>();
                foreach (ClusterResource resource in this.Resources)
                {
                    if (resource is PhysicalDiskResource)
                    {
                        resources.Add(resource as PhysicalDiskResource);
                    }
                }

                return resources.AsReadOnly();
            }
        }


        private readonly Cluster _cluster;
        private ClusResGroup _comClusResGroup;
        private List<ClusterResource> _resources;
        private ClusterProperties _commonProperties;
        private ClusterProperties _commonROProperties;
        private ClusterProperties _privateProperties;
        private ClusterProperties _privateROProperties;
        private bool _alreadyDisposed;
    }



    /// <summary>
    /// Base wrapper for one COM resource; CreateClusterResource may return a subclass instead,
    /// chosen from the type name. Dependencies and Dependents are separate caches, each dropped
    /// when changed through this wrapper.
    /// </summary>
    public class ClusterResource : IDisposable
    {
        internal ClusterResource(Cluster cluster, ClusResource clusResource)
        {
            _cluster = cluster;
            _comClusResource = clusResource;
        }


        ~ClusterResource()
        {
            Dispose(false);
        }


        public void Dispose()
        {
            Dispose(true);

            GC.SuppressFinalize(this);
        }


        private void Dispose(bool disposing)
        {
            if (!_alreadyDisposed)
            {
                if (disposing)
                {
                    Lifetime.DisposeCollection(ref _dependencies);
                    Lifetime.DisposeCollection(ref _dependents);
                    Lifetime.DisposeObject(ref _commonProperties);
                    Lifetime.DisposeObject(ref _commonROProperties);
                    Lifetime.DisposeObject(ref _privateProperties);
                    Lifetime.DisposeObject(ref _privateROProperties);
                    Lifetime.DisposeCOMObject(ref _comClusResource);
                }

                _alreadyDisposed = true;
            }
        }


        public Cluster Cluster
        {
            get
            {
                return _cluster;
            }
        }


        public ClusterNode OwnerNode
        {
            get
            {
                return Cluster.FindNode(_comClusResource.OwnerNode);
            }
        }


        public ClusterResourceGroup Group
        {
            get
            {
                // Looked up by name among the cluster's cached groups, so the same
                // ClusterResourceGroup instance comes back each time, or null if no group has that
                // name.
                return Cluster.FindGroup(_comClusResource.Group.Name);
            }
        }


        public string Name
        {
            get
            {
                return _comClusResource.Name;
            }
        }


        public string TypeName
        {
            get
            {
                return _comClusResource.TypeName;
            }
        }


        public ReadOnlyCollection<ClusterResource> Dependencies
        {
            get
            {
                // Each dependency gets a new wrapper of its own, separate from any wrapper for the
                // same COM resource held in a group or cluster list.
                Lifetime.CreateOnce(ref _dependencies, Cluster, _comClusResource.Dependencies);

                return _dependencies.AsReadOnly();
            }
        }


        public ReadOnlyCollection<ClusterResource> Dependents
        {
            get
            {
                Lifetime.CreateOnce(ref _dependents, Cluster, _comClusResource.Dependents);

                return _dependents.AsReadOnly();
            }
        }


        public ClusterIPResource ClusterIPResource
        {
            get
            {
                // Only direct dependencies are searched, in COM order; the first IP address
                // resource found is returned.
                foreach (ClusterResource resource in Dependencies)
                {
                    if (resource is ClusterIPResource)
                    {
                        return resource as ClusterIPResource;
                    }
                }

                return null;
            }
        }


        public ClusterNameResource ClusterNameResource
        {
            get
            {
                foreach (ClusterResource resource in Dependencies)
                {
                    if (resource is ClusterNameResource)
                    {
                        return resource as ClusterNameResource;
                    }
                }

                return null;
            }
        }

        public ClusterProperties CommonProperties
        {
            get
            {
                Lifetime.CreateOnce(ref _commonProperties, _comClusResource.CommonProperties);

                return _commonProperties;
            }
        }

        public ClusterProperties CommonROProperties
        {
            get
            {
                Lifetime.CreateOnce(ref _commonROProperties, _comClusResource.CommonROProperties);

                return _commonROProperties;
            }
        }

        public ClusterProperties PrivateProperties
        {
            get
            {
                Lifetime.CreateOnce(ref _privateProperties, _comClusResource.PrivateProperties);

                return _privateProperties;
            }
        }

        public ClusterProperties PrivateROProperties
        {
            get
            {
                Lifetime.CreateOnce(ref _privateROProperties, _comClusResource.PrivateROProperties);

                return _privateROProperties;
            }
        }


        /// <summary>
        /// The name is resolved only among resources in this resource's own group. Any exception
        /// from the lookup or the add is reported as ClusterException with ResourceNotFound. When
        /// the group is null nothing changes and no error is raised.
        /// </summary>
        public void AddDependency(string resourceName)
        {
            try
            {
                ClusResGroup group = _comClusResource.Group;

                if (group != null)
                {
                    ClusResource resource = group.Resources[resourceName];
                    if (resource != null)
                    {
                        _comClusResource.Dependencies.AddItem(resource);
                        // Dropping the cache after the COM change makes the next Dependencies read
                        // include the new entry.
                        Lifetime.DisposeCollection(ref _dependencies);
                    }
                }
            }
            catch (Exception)
            {
                throw new ClusterException(ExceptionReason.ResourceNotFound);
            }
        }


        public void RemoveDependency(string resourceName)
        {
            try
            {
                ClusResGroup group = _comClusResource.Group;

                if (group != null)
                {
                    // The group is fetched only as a guard; removal goes by name straight to the
                    // COM dependency collection.
                    _comClusResource.Dependencies.RemoveItem(resourceName);
                    Lifetime.DisposeCollection(ref _dependencies);
                }
            }
            catch (Exception)
            {
                throw new ClusterException(ExceptionReason.ResourceNotFound);
            }
        }


        /// <summary>
        /// Mirrors AddDependency in the reverse direction and discards the cached Dependents list
        /// instead.
        /// </summary>
        public void AddDependent(string resourceName)
        {
            try
            {
                ClusResGroup group = _comClusResource.Group;

                if (group != null)
                {
                    ClusResource resource = group.Resources[resourceName];
                    if (resource != null)
                    {
                        _comClusResource.Dependents.AddItem(resource);
                        Lifetime.DisposeCollection(ref _dependents);
                    }
                }
            }
            catch (Exception)
            {
                throw new ClusterException(ExceptionReason.ResourceNotFound);
            }
        }


        public void RemoveDependent(string resourceName)
        {
            try
            {
                ClusResGroup group = _comClusResource.Group;

                if (group != null)
                {
                    _comClusResource.Dependents.RemoveItem(resourceName);
                    Lifetime.DisposeCollection(ref _dependents);
                }
            }
            catch (Exception)
            {
                throw new ClusterException(ExceptionReason.ResourceNotFound);
            }
        }


        /// <summary>
        /// Brings the physical-disk dependencies in line with a set of paths. Each non-empty path
        /// maps to the first disk in this resource's group whose FindPartition returns non-null for
        /// it, and a disk named by several paths counts once. Example: current disk dependencies
        /// {DiskA, DiskB}, paths pointing into DiskA and DiskC; DiskB is removed, then DiskC is
        /// added, and DiskA stays. Dependencies that are not physical disks are never touched.
        /// </summary>
        public void UpdateDiskDependencies(string[] paths)
        {
            // Names are copied out before any change, because each RemoveDependency or
            // AddDependency below discards the cached Dependencies list; the loops run over these
            // copies.
            StringCollection currentDependencies = new StringCollection();

            foreach (ClusterResource resource in Dependencies)
            {
                if (resource is PhysicalDiskResource)
                {
                    currentDependencies.Add(resource.Name);
                }
            }

            StringCollection specifiedDependencies = new StringCollection();

            // A path list holding only null or empty entries yields an empty specified set, which
            // removes every current disk dependency.
            foreach (string path in paths)
            {
                if (!string.IsNullOrEmpty(path))
                {
                    foreach (PhysicalDiskResource resource in Group.PhysicalDiskResources)
                    {
                        if (resource.FindPartition(path) != null)
                        {
                            if (!specifiedDependencies.Contains(resource.Name))
                            {
                                specifiedDependencies.Add(resource.Name);
                            }

                            break;
                        }
                    }
                }
            }

            // Remove any dependencies no longer used by this service

            foreach (string diskResourceName in currentDependencies)
            {
                if (!specifiedDependencies.Contains(diskResourceName))
                {
                    RemoveDependency(diskResourceName);
                }
            }

            // Add any dependencies being used by this service

            foreach (string diskResourceName in specifiedDependencies)
            {
                if (!currentDependencies.Contains(diskResourceName))
                {
                    AddDependency(diskResourceName);
                }
            }
        }


        /// <summary>
        /// The timeout goes unchanged to the COM call; this wrapper adds no waiting or state checks
        /// of its own.
        /// </summary>
        public void Online(int timeout)
        {
            _comClusResource.Online(timeout);
        }


        public void Offline(int timeout)
        {
            _comClusResource.Offline(timeout);
        }


        /// <summary>
        /// Only ClusterResourceGroup.DeleteResource calls this in the code here, and that method
        /// also refreshes the cached lists.
        /// </summary>
        internal void Delete()
        {
            _comClusResource.Delete();
        }


        public ClusterResourceState State
        {
            get
            {
                // Maps each COM state to the matching local value; any state not listed becomes
                // Unknown.
                switch (_comClusResource.State)
                {
                    case CLUSTER_RESOURCE_STATE.ClusterResourceOnline:
                        return ClusterResourceState.Online;
                    case CLUSTER_RESOURCE_STATE.ClusterResourceOnlinePending:
                        return ClusterResourceState.OnlinePending;
                    case CLUSTER_RESOURCE_STATE.ClusterResourceOffline:
                        return ClusterResourceState.Offline;
                    case CLUSTER_RESOURCE_STATE.ClusterResourceOfflinePending:
                        return ClusterResourceState.OfflinePending;
                    case CLUSTER_RESOURCE_STATE.ClusterResourcePending:
                        return ClusterResourceState.Pending;
                    case CLUSTER_RESOURCE_STATE.ClusterResourceInitializing:
                        return ClusterResourceState.Initializing;
                    case CLUSTER_RESOURCE_STATE.ClusterResourceFailed:
                        return ClusterResourceState.Failed;
                    default:
                        return ClusterResourceState.Unknown;
                }
            }
        }


        /// <summary>
        /// Protected so subclasses can reach the COM resource; the other fields are private caches
        /// released in Dispose.
        /// </summary>
        protected ClusResource _comClusResource;
        private readonly Cluster _cluster;
        private List<ClusterResource> _dependencies;
        private List<ClusterResource> _dependents;
        private ClusterProperties _commonProperties;
        private ClusterProperties _commonROProperties;
        private ClusterProperties _privateProperties;
        private ClusterProperties _privateROProperties;
        private bool _alreadyDisposed;
    }




    // Summary:
    //      Handles generic services.
    public class GenericServiceResource : ClusterResource
    {
        internal GenericServiceResource(Cluster cluster, ClusResource clusResource) : base(cluster, clusResource) { }


        public string ServiceName
        {
            get
            {
                return this.PrivateProperties.GetString("ServiceName", null);
            }

            set
            {
                this.PrivateProperties.SetString("ServiceName", value);
            }
        }


        public string StartupParameters
        {
            get
            {
                return this.PrivateProperties.GetString("StartupParameters", null);
            }

            set
            {
                this.PrivateProperties.SetString("StartupParameters", value);
            }
        }


        /// <summary>
        /// Stored as a DWORD private property holding 1 or 0; on reading, any non-zero value counts
        /// as true and a missing property reads as false.
        /// </summary>
        public bool UseNetworkName
        {
            get
            {
                return (this.PrivateProperties.GetUInt("UseNetworkName", 0) != 0);
            }

            set
            {
                this.PrivateProperties.SetUInt("UseNetworkName", (value ? (uint)1 : (uint)0));
            }
        }
    }


    // Summary:
    //      Handles the Maestro generic service.
    public class MaestroServiceResource : GenericServiceResource
    {
        internal MaestroServiceResource(Cluster cluster, ClusResource clusResource) : base(cluster, clusResource) { }


        /// <summary>
        /// Stored as a string private property; reads return null when the property is absent or
        /// cannot be read.
        /// </summary>
        public string ClusterGUID
        {
            get
            {
                return this.PrivateProperties.GetString("ClusterGUID", null);
            }

            set
            {
                this.PrivateProperties.SetString("ClusterGUID", value);
            }
        }


        public string StorageDirectory
        {
            get
            {
                return this.PrivateProperties.GetString("StorageDirectory", null);
            }

            set
            {
                this.PrivateProperties.SetString("StorageDirectory", value);
            }
        }

        // Summary:
        //      Add base dependency of the IP, network name and spooler resources to the Maestro service.
        public void UpdateBaseDependencies()
        {
            // Only the first IP address and first network name resource in the group are made
            // dependencies; a missing one is skipped without error.
            ReadOnlyCollection<ClusterIPResource> ipResources = this.Group.ClusterIPResources;
            ClusterIPResource ipResource = (ipResources.Count > 0) ? ipResources[0] : null;
            if (ipResource != null)
            {
                this.AddDependency(ipResource.Name);
            }

            ReadOnlyCollection<ClusterNameResource> nameResources = this.Group.ClusterNameResources;
            ClusterNameResource nameResource = (nameResources.Count > 0) ? nameResources[0] : null;
            if (nameResource != null)
            {
                this.AddDependency(nameResource.Name);
            }

            PrintSpoolerResource spoolerResource = this.Group.PrintSpoolerResource;
            if (spoolerResource != null)
            {
                this.AddDependency(spoolerResource.Name);
            }
        }


        // Summary:
        //      Add dependencies of the various disks to be used by the Maestro service.
        public void UpdateDependencies()
        {
            // A single-path list: if StorageDirectory is null or empty, UpdateDiskDependencies
            // removes every existing disk dependency of this service.
            string[] paths = {this.StorageDirectory};

            this.UpdateDiskDependencies(paths);
        }

    }


    /// <summary>
    /// Read-only wrapper over one COM partition; each getter reads straight from COM with no
    /// caching.
    /// </summary>
    public sealed class DiskPartition : IDisposable
    {
        internal DiskPartition(ClusPartition clusPartition)
        {
            _comClusPartition = clusPartition;
        }


        ~DiskPartition()
        {
            Dispose(false);
        }


        public void Dispose()
        {
            Dispose(true);

            GC.SuppressFinalize(this);
        }


        private void Dispose(bool disposing)
        {
            if (!_alreadyDisposed)
            {
                if (disposing)
                {
                    Lifetime.DisposeCOMObject(ref _comClusPartition);
                }

                _alreadyDisposed = true;
            }
        }


        public string DeviceName
        {
            get
            {
                return _comClusPartition.DeviceName;
            }
        }


        public string FileSystem
        {
            get
            {
                return _comClusPartition.FileSystem;
            }
        }


        public string VolumeLabel
        {
            get
            {
                return _comClusPartition.VolumeLabel;
            }
        }


        private ClusPartition _comClusPartition;
        private bool _alreadyDisposed;
    }



    /// <summary>
    /// Every getter and setter goes to COM on each call: reads refresh the whole property set
    /// first, and writes save immediately.
    /// </summary>
    public sealed class ClusterProperties : IDisposable
    {
        internal ClusterProperties(ClusProperties clusProperties)
        {
            _comClusProperties = clusProperties;
        }


        ~ClusterProperties()
        {
            Dispose(false);
        }


        public void Dispose()
        {
            Dispose(true);

            GC.SuppressFinalize(this);
        }


        private void Dispose(bool disposing)
        {
            if (!_alreadyDisposed)
            {
                if (disposing)
                {
                    Lifetime.DisposeCOMObject(ref _comClusProperties);
                }

                _alreadyDisposed = true;
            }
        }


        /// <summary>
        /// Refreshes before the lookup so the value reflects the cluster's current state. Returns
        /// defaultValue when the property is missing, its value cannot be cast to TYPE, or any COM
        /// call throws.
        /// </summary>
        private TYPE GetValue<TYPE>(string propertyName, TYPE defaultValue, CLUSTER_PROPERTY_FORMAT format)
        {
            try
            {
                _comClusProperties.Refresh();
                ClusProperty property = _comClusProperties[propertyName];
                if (property != null)
                {
                    return (TYPE)property.Value;
                }
            }
            catch (Exception)
            {
            }

            return defaultValue;
        }


        private void SetValue<TYPE>(string propertyName, TYPE value, CLUSTER_PROPERTY_FORMAT format)
        {
            try
            {
                // Each write creates the item with the value, tags it with the format and saves at
                // once, so changes are not batched. Exceptions are caught here, so a caller sees
                // no error when a write is not saved.
                ClusProperty property = _comClusProperties.CreateItem(propertyName, value);
                property.Format = format;
                object changeCount;
                _comClusProperties.SaveChanges(out changeCount);
            }
            catch (Exception)
            {
            }
        }


        public string GetString(string propertyName, string defaultValue)
        {
            return GetValue(propertyName, defaultValue, CLUSTER_PROPERTY_FORMAT.CLUSPROP_FORMAT_SZ);
        }


        public void SetString(string propertyName, string value)
        {
            SetValue(propertyName, value, CLUSTER_PROPERTY_FORMAT.CLUSPROP_FORMAT_SZ);
        }


        public int GetInt(string propertyName, int defaultValue)
        {
            return GetValue(propertyName, defaultValue, CLUSTER_PROPERTY_FORMAT.CLUSPROP_FORMAT_DWORD);
        }


        public void SetInt(string propertyName, int value)
        {
            SetValue(propertyName, value, CLUSTER_PROPERTY_FORMAT.CLUSPROP_FORMAT_DWORD);
        }


        public uint GetUInt(string propertyName, uint defaultValue)
        {
            // The value is read as int, matching the int SetUInt stores, and reinterpreted as
            // uint. Example: SetUInt(3000000000) stores -1294967296, and GetUInt turns that back
            // into 3000000000 in the default unchecked context.
            return (uint)GetValue(propertyName, (int)defaultValue, CLUSTER_PROPERTY_FORMAT.CLUSPROP_FORMAT_DWORD);
        }


        public void SetUInt(string propertyName, uint value)
        {
            SetValue(propertyName, (int)value, CLUSTER_PROPERTY_FORMAT.CLUSPROP_FORMAT_DWORD);
        }


        private ClusProperties _comClusProperties;
        private bool _alreadyDisposed;
    }



    /// <summary>
    /// Carries only an ExceptionReason; no message or inner exception is set.
    /// </summary>
    public class ClusterException : ApplicationException
    {
        public ClusterException(ExceptionReason reason)
        {
            _reason = reason;
        }


        public ExceptionReason Reason
        {
            get
            {
                return _reason;
            }
        }


        private ExceptionReason _reason;
    }




    public class ClusterIPResource : ClusterResource
    {
        internal ClusterIPResource(Cluster cluster, ClusResource clusResource) : base(cluster, clusResource) { }


        /// <summary>
        /// Read and written as the string private property Address; reads give null when it is
        /// absent.
        /// </summary>
        public string Address
        {
            get
            {
                return PrivateProperties.GetString("Address", null);
            }
            set
            {
                PrivateProperties.SetString("Address", value);
            }
        }


        public string SubnetMask
        {
            get
            {
                return PrivateProperties.GetString("SubnetMask", null);
            }
            set
            {
                PrivateProperties.SetString("SubnetMask", value);
            }
        }
    }




    // Summary:
    //      Provides lifetime management of dependent COM objects.
    //
    // Design Notes:
    //      DisposeCollection disposes every disposable item of a collection. CreateOnce doesn't set the object back to null
    //      because there is no reason to iterate over a collection again once it has been created. DisposeCOMObject
    //      covers the remainder of the cases.
    static class Lifetime
    {
        /// <summary>
        /// Every CreateOnce overload leaves a non-null field untouched, so a list or property set
        /// is built from COM once and reused until a Dispose helper nulls the field.
        /// </summary>
        internal static void CreateOnce(ref ClusterProperties o, ClusProperties clusProperties)
        {
            if (o == null)
                o = new ClusterProperties(clusProperties);
        }


        internal static void CreateOnce(ref List<ClusterNode> o, Cluster cluster, ClusNodes comCollection)
        {
            if (o == null)
            {
                o = new List<ClusterNode>();

                foreach (ClusNode comNode in comCollection)
                    o.Add(new ClusterNode(cluster, comNode));
            }
        }


        internal static void CreateOnce(ref List<ClusterResource> o, Cluster cluster, ClusResources comCollection)
        {
            if (o == null)
            {
                o = new List<ClusterResource>();

                foreach (ClusResource comResource in comCollection)
                {
                    // Each item gets a new wrapper whose class is chosen from its type name.
                    ClusterResource resource = CreateClusterResource(cluster, comResource);
                    o.Add(resource);
                }
            }
        }


        internal static void CreateOnce(ref List<ClusterResource> o, Cluster cluster, ClusResGroupResources comCollection)
        {
            if (o == null)
            {
                o = new List<ClusterResource>();

                foreach (ClusResource comResource in comCollection)
                {
                    ClusterResource resource = CreateClusterResource(cluster, comResource);
                    o.Add(resource);
                }
            }
        }


        internal static void CreateOnce(ref List<ClusterResource> o, Cluster cluster, ClusResDependencies comCollection)
        {
            if (o == null)
            {
                o = new List<ClusterResource>();

                foreach (ClusResource comResource in comCollection)
                {
                    ClusterResource resource = CreateClusterResource(cluster, comResource);
                    o.Add(resource);
                }
            }
        }


        internal static void CreateOnce(ref List<ClusterResource> o, Cluster cluster, ClusResDependents comCollection)
        {
            if (o == null)
            {
                o = new List<ClusterResource>();

                foreach (ClusResource comResource in comCollection)
                {
                    ClusterResource resource = CreateClusterResource(cluster, comResource);
                    o.Add(resource);
                }
            }
        }


        internal static void CreateOnce(ref List<ClusterResourceGroup> o, Cluster cluster, ClusResGroups comCollection)
        {
            if (o == null)
            {
                o = new List<ClusterResourceGroup>();

                foreach (ClusResGroup comGroup in comCollection)
                    o.Add(new ClusterResourceGroup(cluster, comGroup));
            }
        }


        internal static void CreateOnce(ref List<DiskPartition> o, ClusPartitions comCollection)
        {
            if (o == null)
            {
                o = new List<DiskPartition>();

                foreach (ClusPartition comPart in comCollection)
                    o.Add(new DiskPartition(comPart));
            }
        }


        /// <summary>
        /// Chooses the wrapper class from the COM type name by exact, case-sensitive match. Generic
        /// services are split again by name: only one named exactly "Printer Maestro" becomes a
        /// MaestroServiceResource. Types not listed get the plain ClusterResource.
        /// </summary>
        internal static ClusterResource CreateClusterResource(Cluster cluster, ClusResource clusResource)
        {
            switch (clusResource.TypeName)
            {
                case ("IP Address"):
                    return new ClusterIPResource(cluster, clusResource);
                case ("Network Name"):
                    return new ClusterNameResource(cluster, clusResource);
                case ("Physical Disk"):
                    return new PhysicalDiskResource(cluster, clusResource);
                case ("Generic Service"):
                    if (clusResource.Name == "Printer Maestro")
                    {
                        return new MaestroServiceResource(cluster, clusResource);
                    }
                    else
                    {
                        return new GenericServiceResource(cluster, clusResource);
                    }
                case ("Print Spooler"):
                    return new PrintSpoolerResource(cluster, clusResource);
                default:
                    return new ClusterResource(cluster, clusResource);
            }
        }


        public static void DisposeCOMObject<TYPE>(ref TYPE o) where TYPE: class
        {
            // Manually disposing COM objects is required because of some kind of cross-referencing in the remote
            // access objects.

            if (o != null)
            {
                // FinalReleaseComObject drops every reference the runtime wrapper holds. Any other
                // managed reference to the same COM object stops working after this. An object
                // that is not a COM object has no wrapper to release.
                if (System.Runtime.InteropServices.Marshal.IsComObject(o))
                    System.Runtime.InteropServices.Marshal.FinalReleaseComObject(o);

                o = null;
            }
        }


        /// <summary>
        /// Nulling the field after Dispose makes a second call a no-op and lets a lazy getter build
        /// a fresh object next time.
        /// </summary>
        public static void DisposeObject<TYPE>(ref TYPE o) where TYPE : class, IDisposable
        {
            if (o != null)
            {
                o.Dispose();

                o = null;
            }
        }


        /// <summary>
        /// Items that do not implement IDisposable are skipped. Setting the reference to null is
        /// what makes the next getter call rebuild the list through CreateOnce.
        /// </summary>
        public static void DisposeCollection<TYPE>(ref TYPE collection) where TYPE : class, ICollection
        {
            if (collection != null)
            {
                foreach (object o in collection)
                {
                    if (o is IDisposable)
                        (o as IDisposable).Dispose();
                }

                collection = null;
            }
        }
    }




    /// <summary>
    /// Adds no members; its distinct type is what the ClusterNameResources and ClusterNameResource
    /// type tests look for.
    /// </summary>
    public class ClusterNameResource : ClusterResource
    {
        internal ClusterNameResource(Cluster cluster, ClusResource clusResource) : base(cluster, clusResource) { }
    }
}
