/*
 * Serializable record of one game installation held in public fields: ids, install path and name,
 * installed add-ons, cached folder scans, stored grid and shop settings, preferences, sync profile
 * and metrics.
 */
using System;
using System.Collections.Generic;

using Dratavo.AddOns;

namespace Dratavo.Radium.Addons.Migration.ModelsV5
{
    [Serializable]
    internal class CGameInstance
    {
        public int mId;
        public int mGameTypeId;
        public string mInstallPath;
        public string mName;
        public CObservableAddOnList mInstalledAddOns;
        public List<CScanResult> mCachedScans;
        public bool mIsValid;
        public string mGuid = Guid.NewGuid().ToString();
        public string mDataGridSettings;
        public string mServerBrowserGridSettings;
        public string mShopSettings;
        public DateTime mLastPreviousMatchUpdate = DateTime.MinValue;
        public bool mIsEnabled;
        public int mSortOrder;
        /// <summary>
        /// These three preferences are nullable yet start as true, so a new instance holds null in
        /// them only once assigned.
        /// </summary>
        public bool? mPreferenceQuickDeleteLibraries = true;
        public bool? mPreferenceDeleteSavedVariables = true;
        public bool? mPreferenceProcessFileCommands = true;
        public bool mIsPTR;
        public bool mPreferenceAlternateFile;
        public EFileType mPreferenceReleaseType = EFileType.Release;
        public bool mPreferenceUploadProfile;
        public bool mPreferenceAutoInstallUpdates;
        /// <summary>
        /// Each new instance builds its own sync profile, whose game instance id stays 0 rather
        /// than following mId.
        /// </summary>
        public CSyncProfile mAddonSyncProfile = new CSyncProfile();
        public bool mPreferenceShowAddOnInfo = true;
        public bool _isBeta;
        public CGameMetric mMetrics;
        public bool mIsDefault;
    }
}
