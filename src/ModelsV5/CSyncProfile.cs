/*
 * Serializable sync settings for one game instance: auto-sync, auto-delete and backup choices,
 * last sync date, ids and a saved-variables profile.
 */
using System;

using Dratavo.Logging;

namespace Dratavo.Radium.Addons.Migration.ModelsV5
{
    [Serializable]
    internal class CSyncProfile
    {
        public bool mPreferenceAutoSync = true;
        public bool? mPreferenceAutoDelete = false;
        public bool? mPreferenceBackupSavedVariables = false;
        public DateTime mLastSyncDate = DateTime.MinValue;
        public bool mPreferenceEnabled;
        public int mGameInstanceId;
        public int mSyncProfileID;
        public CAddOnSettingsProfile mSavedVariablesProfile;

        public CSyncProfile()
        {
        }

        /// <summary>
        /// Only the game instance id is set; the profile id stays 0 and the saved-variables profile
        /// null.
        /// </summary>
        public CSyncProfile(int instanceId)
            : this()
        {
            this.mGameInstanceId = instanceId;
        }
    }
}
