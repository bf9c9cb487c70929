using System;
using System.Runtime.Serialization;

namespace Dratavo.Radium.Addons.Migration.ModelsV5
{
    /// <summary>
    /// The section of categories an AddOn project belongs to, and the package type it uses.
    /// </summary>
    [Serializable]
    [DataContract(Namespace = "Dratavo.AddOns")]
    internal class CCategorySection
    {
        [DataMember]
        public EPackageType PackageType { get; set; }
    }
}
