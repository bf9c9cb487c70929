using System;
using System.Collections.Generic;

namespace Dratavo.Radium.Addons.Migration.ModelsV5
{
    /// <summary>
    /// One cached folder scan, as kept in CGameInstance.mCachedScans. Nothing is initialized here,
    /// so IndividualFingerprints is null until assigned and every date starts at DateTime.MinValue.
    /// Timestamp, LastWriteTimeUtc and QueryTimestamp are three separate times.
    /// </summary>
    [Serializable]
    internal class CScanResult
    {
        public CScanResult()
        {
        }

        /// <summary>
        /// Gets or sets the number of top level files the root of this folder contains
        /// </summary>
        public int FileCount { get; set; }

        /// <summary>
        /// Path of the folder scanned.
        /// </summary>
        public string Foldername { get; set; }

        /// <summary>
        /// Gets or sets the 64-bit fingerprint of the folder and all sub-folders
        /// </summary>
        public long Fingerprint { get; set; }

        /// <summary>
        /// Gets or sets the ID of the project returned section
        /// </summary>
        public int SectionID { get; set; }

        /// <summary>
        /// Gets or sets the 64-bit hash of all the file timestamps used in the fingerprint hash
        /// </summary>
        public long FileDateHash { get; set; }

        /// <summary>
        /// Gets or sets the individual fingerprints of the files that make up the total fingerprint returned
        /// </summary>
        public List<long> IndividualFingerprints { get; set; }

        /// <summary>
        /// Gets or sets the enumerated status of the folder scanned.
        /// </summary>
        public EScanResultStatus Status { get; set; }

        /// <summary>
        /// Gets or sets the timestamp the scan was performed
        /// </summary>
        public DateTime Timestamp { get; set; }

        /// <summary>
        /// Gets or sets the the last date/time the folder was written to
        /// </summary>
        public DateTime LastWriteTimeUtc { get; set; }

        /// <summary>
        /// Gets or sets the last time the scan result was checked with the API
        /// </summary>
        public DateTime QueryTimestamp { get; set; }
    }
}
