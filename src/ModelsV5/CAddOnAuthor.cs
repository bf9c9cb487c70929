using System;
using System.Runtime.Serialization;

using Dratavo.AddOns;

namespace Dratavo.Radium.Addons.Migration.ModelsV5
{
    /// <summary>
    /// Name and Url are stored exactly as passed, with no checks, and either may be null.
    /// </summary>
    [Serializable]
    [DataContract(Namespace = "Dratavo.AddOns")]
    internal class CAddOnAuthor
    {

        public CAddOnAuthor()
        {
        }

        /// <summary>
        /// Creates a new CAddOnAuthor and initialized it with <paramref name="pName"/> and <paramref name="pURL"/> provided
        /// </summary>
        /// <param name="pName">Name of the author</param>
        /// <param name="pURL">Url that the author has specified</param>
        public CAddOnAuthor(string pName, string pURL)
        {
            this.Name = pName;
            this.Url = pURL;
        }

        /// <summary>
        /// Gets or sets the name of the author
        /// </summary>
        [DataMember]
        public string Name { get; set; }
        /// <summary>
        /// Gets or sets the URL that the author has provided
        /// </summary>
        [DataMember]
        public string Url { get; set; }
    }
}
