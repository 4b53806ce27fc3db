// Stand-in for the engine's licensed proxy (namespace Seagull.Interop: SeagullProxy, LicenseKeyManaged) and
// the engine settings it starts with. Not the engine's own code, and no licence: Start always refuses, so no
// task manager is ever handed out and nothing prints through it. Work behind the licence is tried on a
// TaskManager that the caller starts itself.
using System;
using System.ComponentModel;
using Seagull.BarTender.Print;
using Seagull.BarTender.PrintServer;

namespace Seagull.BarTender.Print
{
    /// <summary>What the engine is started with.</summary>
    public class EngineSettings
    {
        /// <summary>The window the engine's dialogs are modal to.</summary>
        public IntPtr ParentWindow { get; set; }
    }
}

namespace Seagull.Interop
{
    /// <summary>Starts the print engine for a licensed caller; here every start is refused.</summary>
    public class SeagullProxy
    {
        private readonly string _internal = Guid.NewGuid().ToString("N");

        /// <summary>The string the caller's licence key is read from.</summary>
        protected string Internal
        {
            get { return _internal; }
        }

        /// <summary>The started engine's task manager; null, as no start succeeds.</summary>
        protected TaskManager TaskManager { get; private set; }

        /// <summary>Always refuses: there is no licence here.</summary>
        protected void Start(int numberOfTaskEngines, string key1, string key2, string licenseKey, EngineSettings engineSettings)
        {
            throw new LicenseException(GetType(), this, "The print engine is not licensed on this computer and cannot be started.");
        }
    }

    /// <summary>The caller's licence key, passed on to SeagullProxy.Start; no key is valid here.</summary>
    public class LicenseKeyManaged
    {
        private string _key = string.Empty;

        public void DecryptFromString(string encrypted, string key)
        {
            _key = encrypted ?? string.Empty;
        }

        public void EncryptToString(string key)
        {
        }

        public string GetKeyString()
        {
            return _key;
        }
    }
}
