/*
 * Adds the disk's partition list to a cluster resource, built from the COM disk object and
 * returned as a read-only view. Also finds the partition that holds a given path.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

using MSClusterLib;

namespace Maestro.Clustering
{
	public class PhysicalDiskResource : ClusterResource, IDisposable
	{
		private List<DiskPartition> _partitions;

		private bool _alreadyDisposed;

		internal PhysicalDiskResource(Cluster cluster, MSClusterLib.ClusResource clusResource)
			: base(cluster, clusResource)
		{
		}

		~PhysicalDiskResource()
		{
			Dispose(false);
		}

		public new void Dispose()
		{
			// Base resources are released first, then this class's partitions.
			base.Dispose();
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		private void Dispose(bool disposing)
		{
		   if (!_alreadyDisposed) {
				if (disposing) {
					Lifetime.DisposeCollection(ref _partitions);
				}

				_alreadyDisposed = true;
			}
		}

		public ReadOnlyCollection<DiskPartition> Partitions {
			get {
				Lifetime.CreateOnce(ref _partitions, _comClusResource.Disk.Partitions);
				return _partitions.AsReadOnly();
			}
		}

		public DiskPartition FindPartition(string path)
		{
			// Only the first character is compared, ignoring case: "e:\data" matches a partition
			// whose DeviceName starts with 'E'. No match returns null, and an empty path throws.
			char p = Char.ToUpperInvariant(path[0]);
			foreach (DiskPartition partition in Partitions) {
				char n = Char.ToUpperInvariant(partition.DeviceName[0]);
				if (n == p) {
					return partition;
				}
			}
			return null;
		}
	}
}
