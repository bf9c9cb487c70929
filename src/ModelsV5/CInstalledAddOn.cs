/*
 * Serializable record of one add-on installed in a game instance: the installed file, per-add-on
 * preferences, install and update dates, status and flags.
 */
using System;

using Dratavo.AddOns;

namespace Dratavo.Radium.Addons.Migration.ModelsV5
{
    [Serializable]
    internal class CInstalledAddOn
    {
        #region 'Member Variables'

        // These objects are saved and serialized to disk.
        public int mGameInstanceId;
        public int mAddOnId;

        public CAddOnFile mInstalledFile;
        public EFileType mPreferredReleaseType;
        public bool mPreferenceAlternateFile;
        public bool mPreferenceIsIgnored;
        public string ManifestName { get; set; }
        /// <summary>
        /// Left null by the constructor, with no default of its own.
        /// </summary>
        public bool? mPreferenceAutoInstallUpdates;

        public DateTime mDateInstalled;
        public DateTime mDateUpdated;

        public EAddOnStatus mStatus;
        public bool mIsModified;
        public bool mIsWorkingCopy;
        public bool mIsFuzzyMatch;

        #endregion

        #region 'Constructors'

        public CInstalledAddOn()
        {
            this.setDefaults();
        }

        #endregion

        #region Helpers

        /// <summary>
        /// Both dates take the same UTC moment, so a new record's update date equals its install
        /// date; status starts as Normal, the add-on id as 0 and ignoring as off.
        /// </summary>
        private void setDefaults()
        {
            this.mDateInstalled = DateTime.UtcNow;
            this.mDateUpdated = this.mDateInstalled;
            this.mAddOnId = 0;
            this.mStatus = EAddOnStatus.Normal;
            this.mPreferenceIsIgnored = false;
        }

        #endregion

    }
}
