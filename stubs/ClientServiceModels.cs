// Stand-ins for the add-on service's client models (Dratavo.ClientService.Models), which cannot be
// had.
using System;
using System.Collections.Generic;

namespace Dratavo.ClientService.Models
{
    public class AddOnFile
    {
        public int Id { get; set; }
        public String FileName { get; set; }
        public DateTime FileDate { get; set; }
        public String DownloadURL { get; set; }
        public bool IsAlternate { get; set; }
        public int AlternateFileId { get; set; }
        public bool IsAvailable { get; set; }
        public long PackageFingerprint { get; set; }
        public String Changelog { get; set; }
        public List<long> Fingerprints { get; set; }
        public Dictionary<String, List<long>> FolderFingerprints { get; set; }
        public List<String> GameVersion { get; set; }
        public FileType ReleaseType { get; set; }
        public FileStatus FileStatus { get; set; }
        public List<AddOnFileDependency> Dependencies { get; set; }
        public List<AddOnModule> Modules { get; set; }
    }

    public class AddOnFileDependency
    {
        public int AddOnId { get; set; }
        public DependencyType Type { get; set; }
    }

    public class AddOnModule
    {
        public String Foldername { get; set; }
        public long Fingerprint { get; set; }
    }

    public enum FileType
    {
        Alpha,
        Beta,
        Release
    }

    public enum FileStatus
    {
        Normal,
        SemiNormal,
        Reported,
        Malformed,
        Locked,
        InvalidLayout,
        Hidden,
        NeedsApproval,
        Deleted,
        UnderReview,
        MalwareDetected,
        WaitingOnProject,
        ClientOnly
    }

    public enum DependencyType
    {
        Required,
        Optional,
        Embedded
    }
}
