namespace Seagull.BtSystem.Support
{
    public delegate void DelegateUpdate();
    public delegate void DelegateString(string text);
}
