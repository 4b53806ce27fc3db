namespace Seagull.Security
{
    /// <summary>
    /// The security manager a program shares, made from the stored settings on first use; Cleanup drops
    /// it, so the next use reads the settings (and the names in the current language) again.
    /// </summary>
    public static class SecuritySupport
    {
        private static SecurityManager _securityManager;

        public static SecurityManager SecurityManager
        {
            get
            {
                if (_securityManager == null)
                {
                    _securityManager = new SecurityManager();
                }
                return _securityManager;
            }
        }

        public static void Cleanup()
        {
            if (_securityManager != null)
            {
                _securityManager.Dispose();
                _securityManager = null;
            }
        }
    }
}
