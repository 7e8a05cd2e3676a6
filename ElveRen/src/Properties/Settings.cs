/*
 * Read-only application settings that hold the program's display name and its web addresses. Each
 * property looks up its value by its own name through the ApplicationSettingsBase indexer, which
 * falls back to the DefaultSettingValue when the config file gives none.
 */
namespace ElveRen.Properties
{
    /// <summary>
    /// The program's name and web addresses (placeholders on the local replacement service).
    /// </summary>
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase
    {
        /// <summary>
        /// Application scope and the missing setter mean these values can be changed only in the
        /// config file, not at run time.
        /// </summary>
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("示例云盘")]
        public string App_Name
        {
            // The key string must match the property name exactly; the settings indexer throws
            // SettingsPropertyNotFoundException for an unknown name.
            get { return ((string)(this["App_Name"])); }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("http://127.0.0.1:8765/")]
        public string HomePage
        {
            get { return ((string)(this["HomePage"])); }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("http://127.0.0.1:8765/bbs")]
        public string BBS
        {
            get { return ((string)(this["BBS"])); }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("http://127.0.0.1:8765/privacy")]
        public string YingSiZhenCe
        {
            get { return ((string)(this["YingSiZhenCe"])); }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("http://127.0.0.1:8765/terms")]
        public string FuWuTiaoKuan
        {
            get { return ((string)(this["FuWuTiaoKuan"])); }
        }
    }
}
