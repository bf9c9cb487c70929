/*
 * Describes an add-on project as a data contract under the "Dratavo.AddOns" namespace, with its
 * authors, latest files and categories held in lists. Two properties derive their values instead
 * of just storing them: PrimaryCategoryId falls back to the first category's id and keeps it, and
 * PackageType reads and writes through CategorySection. ClientUrl chooses the external link over
 * the website link and, having no DataMember, is left out of the contract.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

using Dratavo.AddOns;

namespace Dratavo.Radium.Addons.Migration.ModelsV5
{
    /// <summary>
    /// Class that represents an AddOn project. This object may be serlized and deserialized to disk.
    /// </summary>
    [Serializable]
    [DataContract(Namespace = "Dratavo.AddOns")]
    internal class CAddOn
    {
        /// <summary>
        /// Backing value for PrimaryCategoryId; 0 means unset and lets the getter fill it from
        /// Categories.
        /// </summary>
        public int mPrimaryCategoryId;
        public DateTime mCacheDate;

        /// <summary>
        /// Starts with Normal status, the current UTC time as cache date and empty lists, so a
        /// newly built instance has non-null Authors, LatestFiles and Categories.
        /// </summary>
        public CAddOn()
        {
            this.Status = EProjectStatus.Normal;
            this.mCacheDate = DateTime.UtcNow;
            this.LatestFiles = new List<CAddOnFile>();
            this.Categories = new List<CAddOnCategory>();
            this.Authors = new List<CAddOnAuthor>();
        }

        [DataMember]
        public int Id { get; set; }
        [DataMember]
        public string Name { get; set; }
        [DataMember]
        public List<CAddOnAuthor> Authors { get; set; }
        [DataMember]
        public string WebSiteURL { get; set; }
        [DataMember]
        public int GameId { get; set; }
        [DataMember]
        public string Summary { get; set; }
        [DataMember]
        public int DefaultFileId { get; set; }
        [DataMember]
        public int CommentCount { get; set; }
        [DataMember]
        public double DownloadCount { get; set; }
        [DataMember]
        public int Rating { get; set; }
        [DataMember]
        public int InstallCount { get; set; }
        [DataMember]
        public int IconId { get; set; }
        [DataMember]
        public List<CAddOnFile> LatestFiles { get; set; }
        [DataMember]
        public List<CAddOnCategory> Categories { get; set; }
        [DataMember]
        public string PrimaryAuthorName { get; set; }
        [DataMember]
        public string ExternalUrl { get; set; }

        /// <summary>
        /// Status of the AddOn project (approved, denied, etc)
        /// </summary>
        [DataMember]
        public EProjectStatus Status { get; set; }
        /// <summary>
        /// The stage this project is in.
        /// </summary>
        [DataMember]
        public EProjectStage Stage { get; set; }
        [DataMember]
        public string DonationUrl { get; set; }
        /// <summary>
        /// Primary category identifier
        /// </summary>
        [DataMember]
        public int PrimaryCategoryId
        {
            // When the stored id is 0 and Categories has an entry, the first entry's id is stored
            // and returned; for example, categories with ids 12 and 40 give 12, and later reads
            // keep 12 even if the list is reordered.
            get
            {
                if (this.mPrimaryCategoryId == 0)
                {
                    // A null Categories list is treated like an empty one, leaving the id at 0.
                    var category = this.Categories != null ? this.Categories.FirstOrDefault() : null;
                    if (category != null)
                    {
                        this.mPrimaryCategoryId = category.Id;
                    }
                }

                return this.mPrimaryCategoryId;
            }
            set
            {
                this.mPrimaryCategoryId = value;
            }
        }
        /// <summary>
        /// Number of likes on the website
        /// </summary>
        [DataMember]
        public int Likes { get; set; }
        /// <summary>
        /// Class that holds the CategorySection of the project
        /// </summary>
        [DataMember]
        public CCategorySection CategorySection { get; set; }

        /// <summary>
        /// Represents what package type the AddOn primarily uses
        /// </summary>
        [DataMember]
        public EPackageType PackageType
        {
            // Without a CategorySection this reports Folder.
            get
            {
                if (this.CategorySection != null)
                {
                    return this.CategorySection.PackageType;
                }
                else
                {
                    return EPackageType.Folder;
                }
            }
            // With no CategorySection the assigned value is dropped, so a later read still gives
            // Folder.
            set
            {
                if (this.CategorySection != null)
                {
                    this.CategorySection.PackageType = value;
                }
            }
        }

        /// <summary>
        /// ExternalUrl wins whenever it is not null, even if it is empty; otherwise WebSiteURL is
        /// returned, which may itself be null.
        /// </summary>
        public string ClientUrl
        {
            get
            {
                if (this.ExternalUrl != null)
                {
                    return this.ExternalUrl;
                }
                else
                {
                    return this.WebSiteURL;
                }
            }
        }
    }
}
