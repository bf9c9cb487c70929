/*
 * Serializable record tying a game instance id and a sync profile id to cached file scans and a
 * current fingerprint.
 */
using System;
using System.Collections.Generic;

namespace Dratavo.Radium.Addons.Migration.ModelsV5
{
    [Serializable]
    internal class CAddOnSettingsProfile
    {
        public CAddOnSettingsProfile()
        {
            this._cachedScans = new List<CAddOnSettingsScan>();
            this._currentFingerprint = 0;
        }

        /// <summary>
        /// Chains to the parameterless constructor first, so the scan list exists and the
        /// fingerprint is 0 before the ids are set.
        /// </summary>
        public CAddOnSettingsProfile(Int32 gameInstanceID, Int32 syncProfileID) : this()
        {
            this.mGameInstanceID = gameInstanceID;
            this.mSyncProfileID = syncProfileID;
        }

        public int mGameInstanceID;
        public int mSyncProfileID;
        public long _currentFingerprint;
        public List<CAddOnSettingsScan> _cachedScans;
    }
}
