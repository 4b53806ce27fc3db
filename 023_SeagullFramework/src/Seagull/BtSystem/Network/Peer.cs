namespace Seagull.BtSystem.Network
{
    /// <summary>
    /// A computer of the network, by name.
    /// </summary>
    public partial class Peer
    {
        public Peer(string name)
        {
            Name = name;
        }

        public string Name { get; set; }
    }
}
