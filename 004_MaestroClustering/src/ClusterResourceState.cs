/*
 * Names the states a cluster resource can be reported in, plus Unknown.
 */
namespace Maestro.Clustering
{
	public enum ClusterResourceState
	{
		Online,
		Offline,
		Failed,
		Initializing,
		OnlinePending,
		OfflinePending,
		Pending,
		Unknown
	}
}
