using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

using Dratavo.AddOns;

namespace Dratavo.Radium.Addons.Migration.ModelsV5
{
    [Serializable]
    [DataContract(Namespace = "Dratavo.AddOns")]
    internal class CAddOnFile
    {
        /// <summary>
        /// Create a new CAddOnFile.
        /// </summary>
        public CAddOnFile()
        {
            // Deserialization does not run this constructor, so these lists are only guaranteed
            // for instances created in code.
            this.Modules = new List<CAddOnModule>();
            this.Fingerprints = new List<long>();
            this.FolderFingerprints = new Dictionary<string, List<long>>();
            this.Dependencies = new List<CAddOnFileDependency>();
        }

        [DataMember]
        public int Id { get; set; }

        [DataMember]
        public string FileName { get; set; }
        [DataMember]
        public DateTime FileDate { get; set; }
        [DataMember]
        public EFileType ReleaseType { get; set; }
        [DataMember]
        public EFileStatus FileStatus { get; set; }
        [DataMember]
        public string DownloadURL { get; set; }
        [DataMember]
        public bool IsAlternate { get; set; }
        [DataMember]
        public int AlternateFileId { get; set; }
        private List<CAddOnFileDependency> mDependencies;
        [DataMember]
        public List<CAddOnFileDependency> Dependencies
        {
            get { return this.mDependencies; }
            set { this.mDependencies = value; }
        }
        private bool mIsAvailable;
        [DataMember]
        public bool IsAvailable
        {
            get { return this.mIsAvailable; }
            set { this.mIsAvailable = value; }
        }

        /// <summary>
        /// The initializer is skipped on deserialization, so after loading this list comes only
        /// from stored data and may be null.
        /// </summary>
        private List<string> _gameVersions = new List<string>();
        [DataMember]
        public List<string> GameVersion
        {
            get { return this._gameVersions; }
            set { _gameVersions = value; }
        }

        /// <summary>
        /// Modules associated with this 
        /// </summary>
        private List<CAddOnModule> mModules;
        [DataMember]
        public List<CAddOnModule> Modules
        {
            get { return this.mModules; }
            set { this.mModules = value; }
        }

        /// <summary>
        /// Gets or sets the package 64-bit fingerprint
        /// </summary>
        [DataMember]
        public long PackageFingerprint { get; set; }

        /// <summary>
        /// Gets or sets the changelog used for this file. This property is non-serializeable and only
        /// used during runtime.
        /// </summary>
        [NonSerialized]
        private string mChangeLog;
        /// <summary>
        /// [NonSerialized] keeps the binary formatter from saving the backing field. Without a
        /// DataMember it is also absent from the data contract, so it is null after every load.
        /// </summary>
        public string Changelog
        {
            get { return this.mChangeLog; }
            set { this.mChangeLog = value; }
        }

        /// <summary>
        /// Fingerprints are a 64-bit fingerprints of the contents of a Zip file.
        /// </summary>
        [NonSerialized]
        private List<long> mFingerprints;
        /// <summary>
        /// This works the same as Changelog: neither serializer stores these, so loaded files have
        /// them null even though the constructor sets them.
        /// </summary>
        public List<long> Fingerprints
        {
            get { return this.mFingerprints; }
            set { this.mFingerprints = value; }
        }

        /// <summary>
        /// Fingerprints are a 64-bit fingerprints of the contents of a Zip file (individual folders).
        /// </summary>
        [NonSerialized]
        private Dictionary<string, List<long>> mFolderFingerprints;
        public Dictionary<string, List<long>> FolderFingerprints
        {
            get { return this.mFolderFingerprints; }
            set { this.mFolderFingerprints = value; }
        }
        /// <summary>
        /// MemberwiseClone copies references only. The clone shares its Modules, Dependencies,
        /// GameVersion and fingerprint collections with this file, so changing a list through one
        /// changes both.
        /// </summary>
        public CAddOnFile Clone()
        {
            return (CAddOnFile)this.MemberwiseClone();
        }

    }
}
