// Stand-in for the desktop app's game instance (Dratavo.AddOns), which cannot be had: the members
// that the migration calls, with the private fields that it reads and writes by name. What is
// marked JsonProperty is kept in GameInstances.json.
using System;
using System.Collections.Generic;

using Dratavo.ClientService.Models;
using Dratavo.Radium.AddonSync;
using Dratavo.Radium.PackageFormats;
using Newtonsoft.Json;

namespace Dratavo.AddOns
{
    [JsonObject(MemberSerialization.OptIn)]
    public class AddonGameInstance
    {
        [JsonProperty] private bool _isEnabled;
        [JsonProperty] private bool _isValid;
        [JsonProperty] private bool? _preferenceQuickDeleteLibraries;
        [JsonProperty] private bool? _preferenceDeleteSavedVariables;
        [JsonProperty] private bool? _preferenceProcessFileCommands;
        [JsonProperty] private bool _preferenceAlternateFile;
        [JsonProperty] private DateTime _lastPreviousMatchUpdate;
        [JsonProperty] private FileType _preferenceReleaseType;
        [JsonProperty] private GameMetric _metrics;
        [JsonProperty] private AddonInstance[] _installedAddons;
        [JsonProperty] private ScanResult[] _cachedScans;
        private Dictionary<int, AddonInstance> _installedAddonsByID;

        public AddonGameInstance(int gameTypeId, String name, String installPath)
        {
            GameTypeId = gameTypeId;
            Name = name;
            InstallPath = installPath;
        }

        [JsonProperty] public int GameTypeId { get; }
        [JsonProperty] public String Name { get; }
        [JsonProperty] public String InstallPath { get; }
        [JsonProperty] public Guid Guid { get; set; }
        [JsonProperty] public bool IsDefaultInstance { get; set; }
        [JsonProperty] public bool IsMigrated { get; set; }
        [JsonProperty] public bool IsPTR { get; set; }
        [JsonProperty] public int SortOrder { get; set; }
        [JsonProperty] public bool PreferenceAutoInstallUpdates { get; set; }
        [JsonProperty] public bool PreferenceShowAddOnInfo { get; set; }
        [JsonProperty] public bool PreferenceUploadProfile { get; set; }
        [JsonProperty] public CSyncProfile SyncProfile { get; set; }

        public bool IsEnabled
        {
            get { return _isEnabled; }
        }

        public bool PreferenceAlternateFile
        {
            get { return _preferenceAlternateFile; }
        }

        public bool PreferenceQuickDeleteLibraries
        {
            get { return _preferenceQuickDeleteLibraries ?? false; }
            set { _preferenceQuickDeleteLibraries = value; }
        }

        public bool PreferenceDeleteSavedVariables
        {
            get { return _preferenceDeleteSavedVariables ?? false; }
            set { _preferenceDeleteSavedVariables = value; }
        }

        public bool PreferenceProcessFileCommands
        {
            get { return _preferenceProcessFileCommands ?? false; }
            set { _preferenceProcessFileCommands = value; }
        }

        public FileType PreferenceReleaseType
        {
            get { return _preferenceReleaseType; }
            set { _preferenceReleaseType = value; }
        }

        public GameMetric Metrics
        {
            get { return _metrics; }
            set { _metrics = value; }
        }

        public IEnumerable<AddonInstance> InstalledAddons
        {
            get { return _installedAddons ?? new AddonInstance[0]; }
        }

        /// <summary>
        /// Rebuilds the lookup of the installed add-ons by their id from _installedAddons.
        /// </summary>
        public void ResetInstalledAddonsByID()
        {
            _installedAddonsByID = new Dictionary<int, AddonInstance>();
            foreach (var addon in InstalledAddons)
            {
                if (addon != null) _installedAddonsByID[addon.ParentAddonID] = addon;
            }
        }
    }
}
