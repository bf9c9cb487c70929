// Stand-in for the desktop app's installed add-on (Dratavo.AddOns), which cannot be had: the
// members that the migration calls, with the private fields that it reads and writes by name.
// What is marked JsonProperty is kept in GameInstances.json.
using System;

using Dratavo.ClientService.Models;
using Dratavo.Radium.Enumerations;
using Newtonsoft.Json;

namespace Dratavo.AddOns
{
    [JsonObject(MemberSerialization.OptIn)]
    public class AddonInstance
    {
        [JsonProperty] private bool _isFuzzyMatch;
        [JsonProperty] private bool _isModified;
        [JsonProperty] private bool _isWorkingCopy;
        [JsonProperty] private bool _preferenceIsIgnored;
        [JsonProperty] private bool? _preferenceAutoInstallUpdates;
        [JsonProperty] private FileType? _preferenceReleaseType;
        [JsonProperty] private bool _preferenceAlternateFile;
        [JsonProperty] private EAddOnStatus _status;

        public AddonInstance(int parentAddonID, AddOnFile installedFile, AddonGameInstance gameInstance, bool isInstalled)
        {
            ParentAddonID = parentAddonID;
            InstalledFile = installedFile;
        }

        [JsonProperty] public int ParentAddonID { get; }
        [JsonProperty] public AddOnFile InstalledFile { get; }
        [JsonProperty] public DateTime DateInstalled { get; set; }
        [JsonProperty] public DateTime DateUpdated { get; set; }
        [JsonProperty] public String ManifestName { get; set; }

        public bool IsFuzzyMatch
        {
            get { return _isFuzzyMatch; }
        }

        public bool IsModified
        {
            get { return _isModified; }
        }

        public bool IsWorkingCopy
        {
            get { return _isWorkingCopy; }
        }

        public bool PreferenceIsIgnored
        {
            get { return _preferenceIsIgnored; }
        }

        public EAddOnStatus Status
        {
            get { return _status; }
        }
    }
}
