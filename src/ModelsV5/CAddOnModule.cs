using System;
using System.Runtime.Serialization;

using Dratavo.AddOns;

namespace Dratavo.Radium.Addons.Migration.ModelsV5
{
    /// <summary>
    /// Module contained in an AddOn File.
    /// </summary>
    [Serializable]
    [DataContract(Namespace = "Dratavo.AddOns")]
    public class CAddOnModule
    {
        /// <summary>
        /// Primary constructor
        /// </summary>
        public CAddOnModule()
        {
        }

        /// <summary>
        /// Foldername this module is represented by
        /// </summary>
        [DataMember]
        public string Foldername { get; set; }
        /// <summary>
        /// Fingerprint representing the contents of the module
        /// </summary>
        [DataMember]
        public long Fingerprint { get; set; }
    }
}
