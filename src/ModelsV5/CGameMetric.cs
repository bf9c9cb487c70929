using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

using Dratavo.AddOns;

namespace Dratavo.Radium.Addons.Migration.ModelsV5
{
    /// <summary>
    /// This contract uses the default namespace built from the CLR namespace, not "Dratavo.AddOns"
    /// like the add-on classes, so the two groups serialize under different XML namespaces.
    /// </summary>
    [Serializable]
    [DataContract]
    internal class CGameMetric
    {
        /// <summary>
        /// DataContractSerializer skips this constructor and field initializers, so after loading
        /// TabsUsed is null unless the data contains it. All counters default to zero.
        /// </summary>
        public CGameMetric()
        {
        }

        /// <summary>
        /// Gets or sets the game id of this metric
        /// </summary>
        [DataMember]
        public Int32 GameId { get; set; }

        /// <summary>
        /// Gets or sets the number of times this game has been selected
        /// </summary>
        [DataMember]
        public Int32 TimesSelected { get; set; }

        /// <summary>
        /// Gets or sets the number of time this has been clicked
        /// </summary>
        [DataMember]
        public Int32 InfoClickWebsite { get; set; }

        /// <summary>
        /// Gets or sets the number of time this has been clicked
        /// </summary>
        [DataMember]
        public Int32 InfoClickChangeLog { get; set; }

        /// <summary>
        /// Gets or sets the number of time this has been clicked
        /// </summary>
        [DataMember]
        public Int32 InfoClickDescription { get; set; }

        /// <summary>
        /// Gets or sets the number of time this has been clicked
        /// </summary>
        [DataMember]
        public Int32 InfoClickDonate { get; set; }

        /// <summary>
        /// Gets or sets the number of time this has been clicked
        /// </summary>
        [DataMember]
        public Int32 PlayButtonClick { get; set; }

        /// <summary>
        /// Gets or sets the number of local saves for this game instance
        /// </summary>
        [DataMember]
        public Int32 LocalSavesCount { get; set; }

        /// <summary>
        /// Gets or sets the number of game instances of this game
        /// </summary>
        [DataMember]
        public Int32 InstanceCount { get; set; }

        /// <summary>
        /// Gets or sets a list of tabs that have been used for this game
        /// </summary>
        private List<String> _tabsUsed = new List<String>();

        /// <summary>
        /// Gets or sets a list of tabs that have been used for this game
        /// </summary>
        [DataMember]
        public List<String> TabsUsed { get { return _tabsUsed; } set { _tabsUsed = value; } }

        /// <summary>
        /// Gets or sets the number of shootshot entries for this game instance
        /// </summary>
        [DataMember]
        public Int32 SnapshotCount { get; set; }

        /// <summary>
        /// Gets or sets the number of columns the user has for this game
        /// </summary>
        [DataMember]
        public Int32 ColumnCount { get; set; }
    }
}
