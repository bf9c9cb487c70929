using System;
using System.IO;

namespace Dratavo.Radium.Addons.Migration.ModelsV5
{
    [Serializable]
    internal class CAddOnSettingsScan
    {
        public CAddOnSettingsScan()
        {
        }

        public CAddOnSettingsScan(String relativePath, Int64 fingerprint)
        {
            this.RelativePath = relativePath;
            this.Fingerprint = fingerprint;
            // Timestamp is UTC, matching the UTC file times that IsExpired compares against.
            this.Timestamp = DateTime.UtcNow;
        }

        /// <summary>
        /// Relative path of the given file that is being indexed
        /// </summary>
        public String RelativePath { get; set; }

        /// <summary>
        /// Fingerprint of the given file
        /// </summary>
        public long Fingerprint { get; set; }

        /// <summary>
        /// Gets or sets the timestamp for this settings scan
        /// </summary>
        public DateTime Timestamp { get; set; }

        public FileInfo GetFullPath(DirectoryInfo rootPath)
        {
            return new FileInfo(Path.Combine(rootPath.FullName, this.RelativePath));
        }

        public bool IsExpired(DirectoryInfo rootPath)
        {
            var file = GetFullPath(rootPath);
            // A file created or written after the scan counts as expired. A missing file reports
            // the earliest possible file time, so it is never expired.
            if (file.CreationTimeUtc > this.Timestamp || file.LastWriteTimeUtc > this.Timestamp)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
    }
}
