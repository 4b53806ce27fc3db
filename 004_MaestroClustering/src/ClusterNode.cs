/*
 * Wraps one COM cluster node, passing name, ID, state and pause or resume calls straight through
 * to it. The four property sets are filled lazily through Lifetime.CreateOnce and kept in fields.
 * The node therefore owns those wrappers and releases them, then the COM node, on an explicit
 * Dispose.
 */
using System;

using MSClusterLib;

namespace Maestro.Clustering
{
	/// <summary>
	/// Node states as this library reports them; Unknown covers any COM state that State does not
	/// map.
	/// </summary>
	public enum ClusterNodeState
	{
		Active,
		Inactive,
		Paused,
		Joining,
		Unknown
	}

	public sealed class ClusterNode : IDisposable
	{
		private readonly Cluster _cluster;
		private MSClusterLib.ClusNode _comClusNode;

		private ClusterProperties _commonProperties;
		private ClusterProperties _commonROProperties;
		private ClusterProperties _privateProperties;
		private ClusterProperties _privateROProperties;

		private bool _alreadyDisposed;

		internal ClusterNode(Cluster cluster, MSClusterLib.ClusNode clusNode)
		{
			_cluster = cluster;
			_comClusNode = clusNode;
		}

		/// <summary>
		/// The finalizer path passes false, so only the flag is set; the wrappers and the COM node
		/// are released only by an explicit Dispose.
		/// </summary>
		~ClusterNode()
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
		   // The flag makes every Dispose call after the first do nothing.
		   if (!_alreadyDisposed) {
				if (disposing) {
					Lifetime.DisposeObject(ref _commonProperties);
					Lifetime.DisposeObject(ref _commonROProperties);
					Lifetime.DisposeObject(ref _privateProperties);
					Lifetime.DisposeObject(ref _privateROProperties);

					// Released after the property wrappers, which were built from this COM node's
					// property collections.
					Lifetime.DisposeCOMObject(ref _comClusNode);
				}

				_alreadyDisposed = true;
			}
		}

		public Cluster Cluster {
			get {
				return _cluster;
			}
		}

		public string Name {
			get {
				return _comClusNode.Name;
			}
		}

		public string NodeID {
			get {
				return _comClusNode.NodeID;
			}
		}

		public ClusterProperties CommonProperties {
			get {
				// Each property getter returns the field filled through CreateOnce, which Dispose
				// later releases.
				Lifetime.CreateOnce(ref _commonProperties, _comClusNode.CommonProperties);
				return _commonProperties;
			}
		}

		public ClusterProperties CommonROProperties {
			get {
				Lifetime.CreateOnce(ref _commonROProperties, _comClusNode.CommonROProperties);
				return _commonROProperties;
			}
		}

		public ClusterProperties PrivateProperties {
			get {
				Lifetime.CreateOnce(ref _privateProperties, _comClusNode.PrivateProperties);
				return _privateProperties;
			}
		}

		public ClusterProperties PrivateROProperties {
			get {
				Lifetime.CreateOnce(ref _privateROProperties, _comClusNode.PrivateROProperties);
				return _privateROProperties;
			}
		}

		public ClusterNodeState State {
			get {
				switch (_comClusNode.State) {
					case MSClusterLib.CLUSTER_NODE_STATE.ClusterNodeUp:
						return ClusterNodeState.Active;
					case MSClusterLib.CLUSTER_NODE_STATE.ClusterNodeDown:
						return ClusterNodeState.Inactive;
					case MSClusterLib.CLUSTER_NODE_STATE.ClusterNodePaused:
						return ClusterNodeState.Paused;
					case MSClusterLib.CLUSTER_NODE_STATE.ClusterNodeJoining:
						return ClusterNodeState.Joining;
					default:
						return ClusterNodeState.Unknown;
				}
			}
		}

		public void Pause()
		{
			_comClusNode.Pause();
		}

		public void Resume()
		{
			_comClusNode.Resume();
		}
	}
}
