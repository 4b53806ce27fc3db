/*
 * Drives one cluster session from start to finish. Main opens the cluster and works on the group
 * named "Print Group", and after each change it calls Print, which writes every node and then
 * every group with its resources to the console. The exit code is 0 when all steps finish and 1
 * when a ClusterException stops them.
 */
using System;
using System.Linq;
using Maestro.Clustering;

namespace Clustering
{
    /// <summary>
    /// Does a setup program's part for Maestro.Clustering: opens the cluster (argument: its name,
    /// or none for the local one), lists it, creates the clustered print spooler and print service
    /// in the print group, takes a resource offline and online, deletes one, and prints the cluster
    /// after each step.
    /// </summary>
    static class Program
    {
        static int Main(string[] args)
        {
            try
            {
                // With no argument the parameterless constructor opens the local cluster; the
                // using block disposes the cluster however Main leaves it.
                using (Cluster cluster = args.Length > 0 ? new Cluster(args[0]) : new Cluster())
                {
                    Print(cluster, "Opened");
                    // The group is looked up by its name; both new resources below are created in
                    // it, and the resource taken offline is found in it.
                    ClusterResourceGroup group = cluster.FindGroup("Print Group");

                    PrintSpoolerResource spooler = group.CreatePrintSpoolerResource(@"S:\Spool");
                    Console.WriteLine("Spooler: directory {0}, job completion timeout {1}", spooler.DefaultSpoolDirectory, spooler.JobCompletionTimeout);
                    MaestroServiceResource service = group.CreateMaestroServiceResource(@"T:\Storage");
                    Console.WriteLine("Service: {0}, network name {1}, storage {2}, GUID {3}", service.ServiceName, service.UseNetworkName, service.StorageDirectory, service.ClusterGUID);
                    Print(cluster, "Created the spooler and the print service");

                    // Each Offline and Online call in this sequence passes the same argument, 30.
                    group.FindResource("Print IP Address").Offline(30);
                    Print(cluster, "Took Print IP Address offline");
                    service.Online(30);
                    Print(cluster, "Brought " + service.Name + " online");

                    // The service is taken offline first, then deleted by the name it reports.
                    service.Offline(30);
                    group.DeleteResource(service.Name);
                    Print(cluster, "Deleted the print service");
                }
                return 0;
            }
            catch (ClusterException e)
            {
                // Only ClusterException is caught here, where its Reason is printed and Main
                // returns 1; any other exception leaves Main uncaught.
                Console.WriteLine("Cluster error: {0}", e.Reason);
                return 1;
            }
        }

        /// <summary>
        /// Writes a heading with the step and the cluster name, then one line per node and, for
        /// each group, one line per resource. A resource line grows with the names of its
        /// dependencies, an IP resource's address and subnet mask, or a physical disk's partitions.
        /// </summary>
        static void Print(Cluster cluster, string step)
        {
            Console.WriteLine();
            Console.WriteLine("== {0}: cluster {1}", step, cluster.Name);
            foreach (ClusterNode node in cluster.Nodes)
                Console.WriteLine("node {0} (id {1}): {2}", node.Name, node.NodeID, node.State);
            foreach (ClusterResourceGroup group in cluster.ResourceGroups)
            {
                Console.WriteLine("group {0} on {1}", group.Name, group.OwnerNode.Name);
                foreach (ClusterResource resource in group.Resources)
                {
                    Console.Write("  {0} [{1}] {2}", resource.Name, resource.TypeName, resource.State);
                    if (resource.Dependencies.Count > 0)
                        Console.Write(", depends on {0}", string.Join(", ", resource.Dependencies.Select(r => r.Name)));
                    if (resource is ClusterIPResource)
                        Console.Write(", {0}/{1}", ((ClusterIPResource)resource).Address, ((ClusterIPResource)resource).SubnetMask);
                    if (resource is PhysicalDiskResource)
                        foreach (DiskPartition partition in ((PhysicalDiskResource)resource).Partitions)
                            Console.Write(", {0} {1} \"{2}\"", partition.DeviceName, partition.FileSystem, partition.VolumeLabel);
                    // Ends the resource line that the Write calls above built up piece by piece.
                    Console.WriteLine();
                }
            }
        }
    }
}
