/*
 * Keeps the mail recipient settings (To and Cc) in a per-user registry key and exposes them as an
 * AppSettings value through IAppPersistence. The constructor opens or creates the key once.
 * Deserialize fills the cached settings from it, Serialize caches the caller's settings and writes
 * the two recipient values back, and SetDefaultValues clears the cache without touching the
 * registry. Subject and Body are never stored, so they are empty after every load.
 */
using System;
using Microsoft.Win32;

namespace HLogCollector
{
    class CollectorStateRegistry : IAppPersistence
    {
        private AppSettings _settings;
        /// <summary>
        /// Null when opening or creating the key failed; Deserialize and Serialize then skip all
        /// registry access and return false.
        /// </summary>
        private RegistryKey _repository;

        public CollectorStateRegistry()
        {
            try
            {
                this._repository = Registry.CurrentUser.CreateSubKey(@"Software\ZennoNor\SendLog");
            }
            catch { }
        }

        #region IAppPersistence members
        /// <summary>
        /// Load and parse settings from windows registry.
        /// </summary>
        /// <returns>True on success, false on error.</returns>
        public bool Deserialize()
        {
            bool read = false;

            if (this._repository != null)
            {
                try
                {
                    Object value = this._repository.GetValue("sendLogsTo");
                    // A missing value reads as null and becomes an empty string, so a first run
                    // yields empty recipients instead of nulls.
                    this._settings.ToField = (value == null) ? string.Empty : value.ToString();
                    value = this._repository.GetValue("sendLogsCc");
                    this._settings.CcField = (value == null) ? string.Empty : value.ToString();

                    // subject and body always default automatically
                    this._settings.Subject = string.Empty;
                    this._settings.Body = string.Empty;

                    read = true;
                }
                catch { }
            }
            return read;
        } // Deserialize()

        /// <summary>
        /// Save current settings to registry.
        /// </summary>
        /// <param name="settings">Instance of AppSettings struct.</param>
        /// <returns>True on success, false otherwise.</returns>
        public bool Serialize(AppSettings settings)
        {
            bool wrote = false;
            // Cached before the write, so Settings returns the caller's values even when the
            // registry write fails.
            this._settings = settings;

            if (this._repository != null)
            {
                try
                {
                    this._repository.SetValue("sendLogsTo", this._settings.ToField, RegistryValueKind.String);
                    this._repository.SetValue("sendLogsCc", this._settings.CcField, RegistryValueKind.String);

                    wrote = true;
                }
                catch { }
            }

            return wrote;
        } // Serialize()

        /// <summary>
        /// Reset all fields to empty.
        /// </summary>
        public void SetDefaultValues() 
        {
            this._settings.ToField = string.Empty;
            this._settings.CcField = string.Empty;
            this._settings.Subject = string.Empty;
            this._settings.Body = string.Empty;
        }

        public AppSettings Settings 
        {
            // AppSettings is a struct, so callers get a copy; changing it does not alter the
            // cached settings.
            get { return this._settings; }
        }
        #endregion IAppPersistence members
    } // class CollectorStateRegistry
} // namespace
