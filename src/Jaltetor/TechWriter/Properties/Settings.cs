/*
 * Holds the program's per-user settings behind one shared instance, Default, which Program.Main
 * reads for CheckForUpdates and the ProductUpdate proxy reads for its address. Each property
 * stores and fetches its value through the base class's string indexer under its own name, with
 * the attribute's text as the default until the user saves another value. Before every save,
 * OnSettingsSaving reassigns each loaded value to itself so the whole set is written, then lets
 * the base class raise its SettingsSaving event.
 */
namespace Jaltetor.TechWriter.Properties {
    
    
    /// <summary>
    ///   The program's user-scoped settings (Properties.Settings.Default).
    /// </summary>
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase {
        
        /// <summary>
        /// Created once, on the class's first use; Synchronized wraps it so that reads and writes
        /// through Default take a lock and may come from more than one thread.
        /// </summary>
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));
        
        public static Settings Default {
            get {
                return defaultInstance;
            }
        }
        
        // Mono's Save writes a value not changed since it was loaded as empty, which reads back as "" (the
        // service addresses, the license key); marking each value changed makes it write them all.
        protected override void OnSettingsSaving(object sender, global::System.ComponentModel.CancelEventArgs e) {
            foreach (global::System.Configuration.SettingsPropertyValue value in this.PropertyValues) {
                value.PropertyValue = value.PropertyValue;
            }
            // The base call comes after the loop, so handlers of the SettingsSaving event run with
            // every value already marked, and a handler that cancels the save leaves those marks
            // in place.
            base.OnSettingsSaving(sender, e);
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool CallUpgrade {
            get {
                // The indexer returns object, so the cast throws InvalidCastException here if a
                // stored value has another type. Every getter and setter below follows this
                // pattern, keyed by a string that must match the property's own name.
                return ((bool)(this["CallUpgrade"]));
            }
            set {
                this["CallUpgrade"] = value;
            }
        }
        
        /// <summary>
        /// One of five fixed slots, RecentProject0 to RecentProject4, each a string that starts
        /// empty; there is no list setting, so a sixth slot would need its own property.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string RecentProject0 {
            get {
                return ((string)(this["RecentProject0"]));
            }
            set {
                this["RecentProject0"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string RecentProject1 {
            get {
                return ((string)(this["RecentProject1"]));
            }
            set {
                this["RecentProject1"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string RecentProject2 {
            get {
                return ((string)(this["RecentProject2"]));
            }
            set {
                this["RecentProject2"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string RecentProject3 {
            get {
                return ((string)(this["RecentProject3"]));
            }
            set {
                this["RecentProject3"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string RecentProject4 {
            get {
                return ((string)(this["RecentProject4"]));
            }
            set {
                this["RecentProject4"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool ViewOutputAfterBuild {
            get {
                return ((bool)(this["ViewOutputAfterBuild"]));
            }
            set {
                this["ViewOutputAfterBuild"] = value;
            }
        }
        
        /// <summary>
        /// Program.Main reads this once at start, and only when it is true asks the main form to
        /// check for updates; it defaults to true.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool CheckForUpdates {
            get {
                return ((bool)(this["CheckForUpdates"]));
            }
            set {
                this["CheckForUpdates"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string LicenseKey {
            get {
                return ((string)(this["LicenseKey"]));
            }
            set {
                this["LicenseKey"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string LicenseUser {
            get {
                return ((string)(this["LicenseUser"]));
            }
            set {
                this["LicenseUser"] = value;
            }
        }
        
        /// <summary>
        /// The ProductUpdate proxy copies this into its Url in its constructor, so a change reaches
        /// only proxies created after it; the default points at the local machine.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("http://127.0.0.1:8731/ProductUpdate.asmx")]
        public string TechWriter_ProductUpdate_ProductUpdate {
            get {
                return ((string)(this["TechWriter_ProductUpdate_ProductUpdate"]));
            }
            set {
                this["TechWriter_ProductUpdate_ProductUpdate"] = value;
            }
        }
        
        /// <summary>
        /// Like the address above, a user-scoped string defaulting to the local machine, so each
        /// user's saved value replaces the default for that user only.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("http://127.0.0.1:8731/CrashReport.asmx")]
        public string TechWriter_CrashReport_CrashReport {
            get {
                return ((string)(this["TechWriter_CrashReport_CrashReport"]));
            }
            set {
                this["TechWriter_CrashReport_CrashReport"] = value;
            }
        }
    }
}
