/*
 * Data contract recording that an add-on file depends on another project, by project id and
 * dependency type.
 */
using System;
using System.Runtime.Serialization;

using Dratavo.AddOns;

namespace Dratavo.Radium.Addons.Migration.ModelsV5
{
    /// <summary>
    /// Dependency of an AddOn file on another AddOn project.
    /// </summary>
    [Serializable]
    [DataContract(Namespace = "Dratavo.AddOns")]
    internal class CAddOnFileDependency
    {
        public CAddOnFileDependency()
        {
        }


        /// <summary>
        /// The byte is cast straight to EDependencyType, and C# enum casts do not check that a
        /// member with that value exists.
        /// </summary>
        public CAddOnFileDependency(Int32 pProjectId, byte pDependencyType)
        {
            this.AddOnId = pProjectId;
            this.Type = (EDependencyType)pDependencyType;
        }

        [DataMember]
        public int AddOnId { get; set; }
        [DataMember]
        public EDependencyType Type { get; set; }
    }
}
