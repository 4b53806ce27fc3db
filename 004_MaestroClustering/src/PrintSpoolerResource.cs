/*
 * Gives typed access to a print spooler resource's private properties. It also sets the resource's
 * dependencies on its group's IP, name and spool-directory disk resources.
 */
using System.Collections.ObjectModel;

namespace Maestro.Clustering
{
	public class PrintSpoolerResource : ClusterResource
	{
		internal PrintSpoolerResource(Cluster cluster, MSClusterLib.ClusResource clusResource)
			: base(cluster, clusResource)
		{
		}

		public string DefaultSpoolDirectory {
			get {
				return PrivateProperties.GetString("DefaultSpoolDirectory", null);
			}
			set {
				PrivateProperties.SetString("DefaultSpoolDirectory", value);
			}
		}

		public int JobCompletionTimeout {
			get {
				// 160000 is the fallback value passed to GetInt.
				return PrivateProperties.GetInt("JobCompletionTimeout", 160000);
			}
			set {
				PrivateProperties.SetInt("JobCompletionTimeout", value);
			}
		}

		public void UpdateDependencies()
		{
			// Only the first IP resource and the first name resource of the group are used, and a
			// null entry is skipped.
			ReadOnlyCollection<ClusterIPResource> comIPs = Group.ClusterIPResources;
			if (comIPs.Count > 0) {
				ClusterIPResource dependency = comIPs[0];
				if (dependency != null) {
					AddDependency(dependency.Name);
				}
			}

			ReadOnlyCollection<ClusterNameResource> comNames = Group.ClusterNameResources;
			if (comNames.Count > 0) {
				ClusterNameResource dependency = comNames[0];
				if (dependency != null) {
					AddDependency(dependency.Name);
				}
			}

			// The spool directory is passed as a one-element array for the disk dependency update.
			UpdateDiskDependencies(new string[] { DefaultSpoolDirectory });
		}
	}
}
