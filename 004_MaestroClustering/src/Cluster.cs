/*
 * Wraps a connection to a failover cluster opened through the MSClusterLib COM library and exposes
 * its nodes, resources, resource groups and property sets as managed wrappers. Each collection and
 * property set is built lazily on first access and cached in a field until the cluster is disposed
 * or the cache is dropped. Dispose releases the cached wrappers before the COM cluster object they
 * came from, so wrappers taken from the getters are disposed along with it.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

using MSClusterLib;

namespace Maestro.Clustering
{
	/// <summary>
	/// Carried by ClusterException: ClusteringUnsupported when opening a cluster fails,
	/// ResourceNotFound when a dependency change fails.
	/// </summary>
	public enum ExceptionReason
	{
		ClusteringUnsupported,
		ResourceNotFound
	}

	public sealed class Cluster : IDisposable
	{
		private MSClusterLib.Cluster _comCluster;

		private List<ClusterNode> _nodes;
		private List<ClusterResource> _resources;
		private List<ClusterResourceGroup> _resourceGroups;

		private ClusterProperties _commonProperties;
		private ClusterProperties _commonROProperties;
		private ClusterProperties _privateProperties;
		private ClusterProperties _privateROProperties;

		private bool _alreadyDisposed;

		public Cluster()
		{
			// Any failure creating the COM object or opening the connection surfaces as
			// ClusterException with ClusteringUnsupported; the underlying exception is not kept.
			try {
				_comCluster = new MSClusterLib.ClusterClass();
				_comCluster.Open("");
			} catch (System.Exception) {
				throw new ClusterException(ExceptionReason.ClusteringUnsupported);
			}
		}

		public Cluster(string clusterName)
		{
			try {
				_comCluster = new MSClusterLib.ClusterClass();
				_comCluster.Open(clusterName);
			} catch (System.Exception) {
				throw new ClusterException(ExceptionReason.ClusteringUnsupported);
			}
		}

		~Cluster()
		{
			Dispose(false);
		}

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		/// <summary>
		/// On the finalizer path only the flag is set; cached wrappers and the COM object are
		/// released only when called from Dispose, wrappers first and the COM cluster last.
		/// </summary>
		private void Dispose(bool disposing)
		{
		   if (!_alreadyDisposed) {
				if (disposing) {
					Lifetime.DisposeCollection(ref _nodes);
					Lifetime.DisposeCollection(ref _resources);
					Lifetime.DisposeCollection(ref _resourceGroups);

					Lifetime.DisposeObject(ref _commonProperties);
					Lifetime.DisposeObject(ref _commonROProperties);
					Lifetime.DisposeObject(ref _privateProperties);
					Lifetime.DisposeObject(ref _privateROProperties);

					Lifetime.DisposeCOMObject(ref _comCluster);
				}

				_alreadyDisposed = true;
			}
		}

		public string Name {
			get {
				return _comCluster.Name;
			}
		}

		public ReadOnlyCollection<ClusterNode> Nodes {
			get {
				// Built from the COM collection on the first call and reused afterwards; callers
				// get a read-only view of the same cached list.
				Lifetime.CreateOnce(ref _nodes, this, _comCluster.Nodes);
				return _nodes.AsReadOnly();
			}
		}

		public ReadOnlyCollection<ClusterResource> Resources {
			get {
				Lifetime.CreateOnce(ref _resources, this, _comCluster.Resources);
				return _resources.AsReadOnly();
			}
		}

		public ReadOnlyCollection<ClusterResourceGroup> ResourceGroups {
			get {
				Lifetime.CreateOnce(ref _resourceGroups, this, _comCluster.ResourceGroups);
				return _resourceGroups.AsReadOnly();
			}
		}

		public ClusterProperties CommonProperties {
			get {
				Lifetime.CreateOnce(ref _commonProperties, _comCluster.CommonProperties);
				return _commonProperties;
			}
		}

		public ClusterProperties CommonROProperties {
			get {
				Lifetime.CreateOnce(ref _commonROProperties, _comCluster.CommonROProperties);
				return _commonROProperties;
			}
		}

		public ClusterProperties PrivateProperties {
			get {
				Lifetime.CreateOnce(ref _privateProperties, _comCluster.PrivateProperties);
				return _privateProperties;
			}
		}

		public ClusterProperties PrivateROProperties {
			get {
				Lifetime.CreateOnce(ref _privateROProperties, _comCluster.PrivateROProperties);
				return _privateROProperties;
			}
		}

		public ClusterResource FindResource(string resourceName)
		{
			foreach (ClusterResource resource in Resources) {
				if (resource.Name == resourceName) {
					return resource;
				}
			}
			return null;
		}

		public ClusterResourceGroup FindGroup(string resourceGroupName)
		{
			foreach (ClusterResourceGroup resourceGroup in ResourceGroups) {
				if (resourceGroup.Name == resourceGroupName) {
					return resourceGroup;
				}
			}
			return null;
		}

		/// <summary>
		/// Matches by NodeID against the cached Nodes list and returns null when no wrapper has
		/// that ID; the OwnerNode getters of groups and resources resolve through here.
		/// </summary>
		internal ClusterNode FindNode(MSClusterLib.ClusNode clusNode)
		{
			foreach (ClusterNode node in Nodes) {
				if (node.NodeID == clusNode.NodeID) {
					return node;
				}
			}
			return null;
		}

		/// <summary>
		/// Disposing and nulling the cache makes the next Resources call rebuild it from the
		/// refreshed COM collection, so deleted resources drop out. Wrappers returned before this
		/// call are disposed.
		/// </summary>
		internal void RefreshResources()
		{
			Lifetime.DisposeCollection(ref _resources);
			_comCluster.Resources.Refresh();
		}
	}
}
