// Stand-in for the desktop app's folder scan result (Dratavo.Radium.PackageFormats), which cannot
// be had.
using System;
using System.Collections.Generic;

using Dratavo.Radium.Enumerations;

namespace Dratavo.Radium.PackageFormats
{
    public class ScanResult
    {
        public int FileCount { get; set; }
        public String Foldername { get; set; }
        public long Fingerprint { get; set; }
        public int SectionID { get; set; }
        public long FileDateHash { get; set; }
        public List<long> IndividualFingerprints { get; set; }
        public DateTime Timestamp { get; set; }
        public DateTime LastWriteTimeUtc { get; set; }
        public DateTime QueryTimestamp { get; set; }
        public EScanResultStatus Status { get; set; }
    }
}
