using System.Configuration;

namespace Seagull.Security.Encryptor.Properties {
    
    
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "8.0.0.0")]
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase {

        /// <summary>
        /// Default is a synchronized shared instance, but EncryptionManager creates and reads its
        /// own instance.
        /// </summary>
        static Settings defaultInstance = ((Settings)(global::System.Configuration.SettingsBase.Synchronized(new Settings())));
        
        public static Settings Default {
            get {
                return defaultInstance;
            }
        }

        /// <summary>
        /// Gets the number of BarTender processes to run.
        /// If greater than 0 this takes precedence over the memory settings.
        /// </summary>
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("-1")]
        public int BtPoolSize {
            // The default of -1 means the pool is sized from memory and the queue. Values above 8
            // are still clamped to 8.
            get {
                return ((int)(this["BtPoolSize"]));
            }
        }

        /// <summary>
        /// Gets the amount of installed memory (in megabytes) to allow
        /// for each BarTender process. 
        /// </summary>
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("128")]
        public int MemoryPerBt {
            // At 0 or below, the installed-memory limit is fixed at 8. Example: 4096 MB / 128
            // gives 32.
            get {
                return ((int)(this["MemoryPerBt"]));
            }
        }

        /// <summary>
        /// Gets the number of labels that should be used per
        /// BarTender process. This prevents the pool size from getting
        /// larger than it needs to be at the start of a job.
        /// </summary>
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("4")]
        public int TasksPerBt {
            // At 0 or below, the queued task count does not cap the pool.
            get {
                return ((int)(this["TasksPerBt"]));
            }
        }

        /// <summary>
        /// Gets the maximum number of pooled BarTender
        /// processes to run at one time.
        /// </summary>
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("8")]
        public int BtPoolMax {
            // This applies only when BtPoolSize is not set. The hard limit of 8 still applies
            // above it.
            get {
                return ((int)(this["BtPoolMax"]));
            }
        }

        /// <summary>
        /// Gets the amount of available memory
        /// that should be used as a constraint on the size of the pool.
        /// If this amount is used, no new processes will start 
        /// to help.
        /// </summary>
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("48")]
        public int AvailableMemoryPerBt {
            // Compared against the "Available MBytes" counter each time the pool is sized. At 0 or
            // below, free memory does not cap the pool.
            get {
                return ((int)(this["AvailableMemoryPerBt"]));
            }
        }

        /// <summary>
        /// Gets the amount of time (in milliseconds) to 
        /// wait for encryption tasks to terminate after a Stop message 
        /// is sent. If this amount is exceeded the task will be forcibly 
        /// terminated, if a value of -1 is used then the task will never 
        /// terminate, but will continue to run. The default is -1 (no timeout).
        /// </summary>
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("-1")]
        public int StopTimeout {
            // -1 passes forced = false to the task manager's Stop. Any other value forces
            // termination.
            get {
                return ((int)(this["StopTimeout"]));
            }
        }
    }
}
