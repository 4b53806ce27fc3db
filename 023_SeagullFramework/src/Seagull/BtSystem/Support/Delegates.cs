namespace Seagull.BtSystem.Support
{
    public delegate void DelegateUpdate();
    public delegate void DelegateString(string text);
    public delegate void DelegateKey(int key);
    public delegate void DelegateObject(object state);
    /// <summary>Reads a grid's data source (off the UI thread).</summary>
    public delegate object DelegateGatherCollection(object state);
}
