/*
 * Runs MigrateSettings against hand-written user.config files and checks both the returned status
 * and what gets stored. A full run must save AddonSettings.json under Radium in AppData, where
 * CondenseAddonListing becomes IsCompactModeEnabled and ShowHeader False becomes
 * IsCollapsedHeaderEnabled true. Failures are reported by stage: an unreadable file, unparsable
 * XML, or values that cannot be read.
 */
using System;
using System.IO;

using Dratavo.Radium.Desktop.Models.Addons;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Dratavo.Radium.Addons.Migration.Tests
{
    public class SettingsTests
    {
        [Fact]
        public void MigrateSettingsSavesTheOldValues()
        {
            var folder = TestFolders.NewFolder();
            TestFolders.WriteUserConfig(folder, ("MaxSimultaneousDownloads", "4"), ("CondenseAddonListing", "True"),
                ("UpdateFrequency", "02:30:00"), ("ShowHeader", "False"), ("WowdbSyncEnabled", "True"));

            var result = Migrator.MigrateSettings(new AddonSettings(), folder);

            Assert.Equal(MigrationStatus.NoError, result.Status);
            // The saved file is parsed back as JSON, so the test checks the key names as written
            // to disk.
            var saved = JObject.Parse(File.ReadAllText(Path.Combine(TestFolders.AppData, "Radium", "AddonSettings.json")));
            Assert.Equal(4, (int)saved["MaxSimultaneousDownloads"]);
            Assert.True((bool)saved["IsCompactModeEnabled"]);
            Assert.True((bool)saved["IsCollapsedHeaderEnabled"]);
            Assert.Equal(new TimeSpan(2, 30, 0), saved["UpdateFrequency"].ToObject<TimeSpan>());
            Assert.True((bool)saved["WowdbSyncEnabled"]);
        }

        [Theory]
        [InlineData(null, MigrationStatus.SettingsReadException)]
        [InlineData("not xml", MigrationStatus.SettingsParseException)]
        [InlineData("single setting", MigrationStatus.SettingsValueReadException)]
        public void MigrateSettingsReportsTheStageThatFailed(String content, MigrationStatus expected)
        {
            var folder = TestFolders.NewFolder();
            // With null nothing is written, so the read stage fails. The single-setting case
            // writes valid XML holding only ShowHeader, so parsing succeeds and the value stage
            // fails.
            if (content == "single setting")
            {
                TestFolders.WriteUserConfig(folder, ("ShowHeader", "False"));
            }
            else if (content != null)
            {
                File.WriteAllText(Path.Combine(folder, "user.config"), content);
            }

            Assert.Equal(expected, Migrator.MigrateSettings(new AddonSettings(), folder).Status);
        }

        [Fact]
        public void MalformedUpdateFrequencyMigratesAsOneHour()
        {
            var folder = TestFolders.NewFolder();
            // 1.00:00:00 would be one day as a TimeSpan, but the test expects MigrateSettings to
            // store one hour instead.
            TestFolders.WriteUserConfig(folder, ("UpdateFrequency", "1.00:00:00"), ("ShowHeader", "True"));
            var settings = new AddonSettings();

            Assert.Equal(MigrationStatus.NoError, Migrator.MigrateSettings(settings, folder).Status);
            Assert.Equal(TimeSpan.FromHours(1), settings.UpdateFrequency);
        }
    }
}
