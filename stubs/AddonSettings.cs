// Stand-in for the desktop app's add-on settings (Dratavo.Radium.Desktop.Models.Addons), which
// cannot be had: Save writes them as JSON to Radium/AddonSettings.json under LocalApplicationData.
using System;
using System.IO;

using Newtonsoft.Json;

namespace Dratavo.Radium.Desktop.Models.Addons
{
    public class AddonSettings
    {
        public int MaxSimultaneousDownloads { get; set; }

        public bool IsCompactModeEnabled { get; set; }

        public bool IsCollapsedHeaderEnabled { get; set; }

        public TimeSpan UpdateFrequency { get; set; }

        public bool WowdbSyncEnabled { get; set; }

        public void Save()
        {
            var folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Radium");
            Directory.CreateDirectory(folder);
            File.WriteAllText(Path.Combine(folder, "AddonSettings.json"), JsonConvert.SerializeObject(this, Formatting.Indented));
        }
    }
}
