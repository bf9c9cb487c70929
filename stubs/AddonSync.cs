// Stand-ins for the desktop app's add-on sync models (Dratavo.Radium.AddonSync), which cannot be
// had: the members that the migration calls, with the private fields that it reads and writes by
// name. What is marked JsonProperty is kept in GameInstances.json.
using System;

using Newtonsoft.Json;

namespace Dratavo.Radium.AddonSync
{
    [JsonObject(MemberSerialization.OptIn)]
    public class CSyncProfile
    {
        [JsonProperty] private bool _preferenceAutoDelete;
        [JsonProperty] private bool _preferenceBackupSavedVariables;
        [JsonProperty] private int _syncProfileID;
        [JsonProperty] private AddOnSettingsProfile _savedVariablesProfile;

        [JsonProperty] public bool PreferenceEnabled { get; set; }
        [JsonProperty] public bool PreferenceAutoSync { get; set; }
        [JsonProperty] public Guid GameInstanceGuid { get; set; }
        [JsonProperty] public DateTime LastSyncDate { get; set; }

        public bool PreferenceAutoDelete
        {
            get { return _preferenceAutoDelete; }
            set { _preferenceAutoDelete = value; }
        }

        public bool PreferenceBackupSavedVariables
        {
            get { return _preferenceBackupSavedVariables; }
            set { _preferenceBackupSavedVariables = value; }
        }
    }

    [JsonObject(MemberSerialization.OptIn)]
    public class AddOnSettingsProfile
    {
        [JsonProperty] private long _currentFingerprint;
        [JsonProperty] private Guid _gameInstanceID;
        [JsonProperty] private AddOnSettingsScan[] _cachedScans;

        [JsonProperty] public int SyncProfileID { get; set; }
    }

    public class AddOnSettingsScan
    {
        public DateTime Timestamp { get; set; }
        public String RelativePath { get; set; }
        public long Fingerprint { get; set; }
    }
}
