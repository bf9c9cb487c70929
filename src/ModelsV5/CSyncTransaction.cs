/*
 * Data contract for one sync step, naming a transaction type, an add-on id and a file id.
 */
using System;
using System.Runtime.Serialization;

namespace Dratavo.Radium.Addons.Migration.ModelsV5
{
    [DataContract]
    internal class CSyncTransaction
    {
        /// <summary>
        /// This is the only constructor, and unlike the other model classes here the type is not
        /// marked Serializable.
        /// </summary>
        public CSyncTransaction(ESyncTransactionType type, int addonID, int fileID)
        {
            this.Type = type;
            this.AddonID = addonID;
            this.FileID = fileID;
        }

        #region Serialization

        [DataMember]
        public ESyncTransactionType Type
        {
            get;
            set;
        }
        [DataMember]
        public int AddonID
        {
            get;
            set;
        }
        [DataMember]
        public int FileID
        {
            get;
            set;
        }

        #endregion
    }
}
