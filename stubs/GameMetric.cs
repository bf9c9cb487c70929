// Stand-in for the desktop app's game metrics (Dratavo.AddOns), which cannot be had.
using System;
using System.Collections.Generic;

namespace Dratavo.AddOns
{
    public class GameMetric
    {
        public int GameId { get; set; }
        public int TimesSelected { get; set; }
        public int InfoClickWebsite { get; set; }
        public int InfoClickChangeLog { get; set; }
        public int InfoClickDescription { get; set; }
        public int InfoClickDonate { get; set; }
        public int PlayButtonClick { get; set; }
        public int LocalSavesCount { get; set; }
        public int InstanceCount { get; set; }
        public List<String> TabsUsed { get; set; }
        public int SnapshotCount { get; set; }
        public int ColumnCount { get; set; }
    }
}
