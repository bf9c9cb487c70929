using System;
using System.Runtime.Serialization;

using Dratavo.AddOns;

namespace Dratavo.Radium.Addons.Migration.ModelsV5
{
    /// <summary>
    /// Represents information about an AddOn's category.
    /// </summary>
    [Serializable]
    [DataContract(Namespace = "Dratavo.AddOns")]
    internal class CAddOnCategory
    {
        public CAddOnCategory()
        {
            
        }

        /// <summary>
        /// Values are stored as given. When CAddOn.PrimaryCategoryId is unset and this category is
        /// first in the list, its Id becomes that value.
        /// </summary>
        public CAddOnCategory(Int32 pId, string pName, string pURL)
        {
            this.Id = pId;
            this.Name = pName;
            this.URL = pURL;
        }

        /// <summary>
        /// The id of the category
        /// </summary>
        [DataMember]
        public int Id { get; set; }

        /// <summary>
        /// The name of the category
        /// </summary>
        [DataMember]
        public string Name { get; set; }

        /// <summary>
        /// The web link to the category
        /// </summary>
        [DataMember]
        public string URL { get; set; }
    }
}
