/*
 * Checks Merger's pieces one at a time on hand-built AddonGameInstance and AddonInstance objects:
 * Load reading GameInstances.json back, TestMerge pairing instances by install path and keeping
 * one default, MergeGameInstance combining two instances' fields, and MergeInstalledAddons pairing
 * add-ons by ParentAddonID. In each merge the first argument is the old (v5) side and the second
 * the new (v6) side; the asserts pin down which side wins each field and in what order results
 * come out. Only the Load test touches the shared static store and its file.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

using Dratavo.AddOns;
using Dratavo.ClientService.Models;
using Dratavo.Radium.AddonSync;
using Dratavo.Radium.Enumerations;
using Dratavo.Radium.Games;
using Xunit;

namespace Dratavo.Radium.Addons.Migration.Tests
{
    public class MergerTests
    {
        [Fact]
        public void LoadReadsBackTheSavedStore()
        {
            var instance = Instance("/load-" + Guid.NewGuid());
            // Private JsonProperty fields are set too, to check they survive the JSON round trip.
            instance.SetPrivateField("_lastPreviousMatchUpdate", new DateTime(2020, 5, 1));
            instance.SyncProfile = new CSyncProfile { PreferenceAutoDelete = true };
            var addon = new AddonInstance(9, new AddOnFile { FileName = "x.zip" }, instance, true);
            addon.SetPrivateField("_isModified", true);
            instance.SetPrivateField("_installedAddons", new[] { addon });
            GameInstance<AddonGameInstance, AddonInstance>.Add(instance);
            // Writes the whole store, including other tests' instances, to the file that Load
            // reads; the lookup then goes by this instance's fresh Guid.
            GameInstance<AddonGameInstance, AddonInstance>.SaveInstancesToDisk();

            var loaded = Assert.Single(Merger.Load(Path.Combine(TestFolders.AppData, "Radium", "GameInstances.json")), i => i.Guid == instance.Guid);

            Assert.Equal(instance.InstallPath, loaded.InstallPath);
            // Never set, so it must come back null: the round trip must not turn an unset
            // preference into false.
            Assert.Null(loaded.GetPrivateField<bool?>("_preferenceQuickDeleteLibraries"));
            Assert.Equal(new DateTime(2020, 5, 1), loaded.GetPrivateField<DateTime>("_lastPreviousMatchUpdate"));
            Assert.True(loaded.SyncProfile.PreferenceAutoDelete);
            var loadedAddon = Assert.Single(loaded.InstalledAddons);
            Assert.True(loadedAddon.IsModified);
            Assert.Equal("x.zip", loadedAddon.InstalledFile.FileName);
            // Load on a path with no file returns null rather than an empty list.
            Assert.Null(Merger.Load(Path.Combine(TestFolders.NewFolder(), "GameInstances.json")));
        }

        [Fact]
        public void TestMergeMergesInstancesOfTheSamePath()
        {
            // /a is on both sides, /b only in v5, /c only in v6.
            var v5s = new[] { Instance("/a"), Instance("/b") };
            var v6s = new[] { Instance("/a"), Instance("/c") };

            var merged = Merger.TestMerge(v5s, v6s);

            // v6 instances come first in their own order, then v5-only ones: /a, /c, /b.
            Assert.Equal(new[] { "/a", "/c", "/b" }, merged.Select(i => i.InstallPath));
            // The shared path keeps the v6 object itself, merged in place.
            Assert.Same(v6s[0], merged[0]);
        }

        [Fact]
        public void MergedInstanceCombinesBothSides()
        {
            var v5 = Instance("/a");
            var v6 = Instance("/a");
            // v5 is enabled and v6 is not; the merge is expected to take v6's false.
            v5.SetPrivateField("_isEnabled", true);
            // Release type: v5's Beta is expected to win over v6's Release.
            v5.PreferenceReleaseType = FileType.Beta;
            v6.PreferenceReleaseType = FileType.Release;
            // v6's explicit false wins over v5's true here; for DeleteSavedVariables v6 holds
            // null, so v5's true fills in.
            v5.SetPrivateField<AddonGameInstance, bool?>("_preferenceQuickDeleteLibraries", true);
            v6.SetPrivateField<AddonGameInstance, bool?>("_preferenceQuickDeleteLibraries", false);
            v5.SetPrivateField<AddonGameInstance, bool?>("_preferenceDeleteSavedVariables", true);
            // TimesSelected (3 + 5 = 8) and SnapshotCount (1 + 2 = 3) are summed, while TabsUsed
            // and ColumnCount come from v5.
            v5.Metrics = new GameMetric { TimesSelected = 3, SnapshotCount = 1, TabsUsed = new List<String> { "v5" }, ColumnCount = 4 };
            v6.Metrics = new GameMetric { TimesSelected = 5, SnapshotCount = 2, TabsUsed = new List<String> { "v6" }, ColumnCount = 6 };

            var merged = Merger.MergeGameInstance(v5, v6);

            Assert.False(merged.IsEnabled);
            Assert.Equal(FileType.Beta, merged.PreferenceReleaseType);
            Assert.False(merged.GetPrivateField<bool?>("_preferenceQuickDeleteLibraries"));
            Assert.True(merged.GetPrivateField<bool?>("_preferenceDeleteSavedVariables"));
            Assert.Equal((8, 3, "v5", 4), (merged.Metrics.TimesSelected, merged.Metrics.SnapshotCount, merged.Metrics.TabsUsed.Single(), merged.Metrics.ColumnCount));
        }

        [Fact]
        public void AddonsMergeByParentAddonID()
        {
            // v5 has add-ons 1 and 2, v6 has 1 and 3; add-on 1 sets different flags and a
            // different status on each side.
            var v5s = new[] { Addon(1, 2019, 2020, EAddOnStatus.Normal, "_preferenceIsIgnored", "_isWorkingCopy"), Addon(2, 2019, 2019, EAddOnStatus.Normal) };
            var v6s = new[] { Addon(1, 2021, 2022, EAddOnStatus.Corrupted, "_isModified", "_isFuzzyMatch"), Addon(3, 2019, 2019, EAddOnStatus.Normal) };
            v5s[0].SetPrivateField<AddonInstance, FileType?>("_preferenceReleaseType", FileType.Alpha);

            var merged = Merger.MergeInstalledAddons(v5s, v6s);

            // Paired and v6-only add-ons come in v6 order, v5-only ones after: 1, 3, 2.
            Assert.Equal(new[] { 1, 3, 2 }, merged.Select(a => a.ParentAddonID));
            var addon = merged[0];
            // Expects the earlier install date (v5's 2019, not v6's 2021) and the later update
            // date (v6's 2022, not v5's 2020).
            Assert.Equal((2019, 2022), (addon.DateInstalled.Year, addon.DateUpdated.Year));
            // Each flag set on either side is expected true in the merged add-on.
            Assert.True(addon.PreferenceIsIgnored);
            Assert.True(addon.IsWorkingCopy);
            Assert.True(addon.IsModified);
            Assert.True(addon.IsFuzzyMatch);
            // v5's Normal wins over v6's Corrupted.
            Assert.Equal(EAddOnStatus.Normal, addon.Status);
            // v6 never set a release type, so v5's Alpha is kept.
            Assert.Equal(FileType.Alpha, addon.GetPrivateField<FileType?>("_preferenceReleaseType"));
        }

        /// <summary>
        /// With defaults at 1 and 2, only the first, index 1, stays default; with none, the first
        /// instance, index 0, becomes the default.
        /// </summary>
        [Theory]
        [InlineData(new[] { false, true, true }, 1)]
        [InlineData(new[] { false, false, false }, 0)]
        public void TestMergeKeepsASingleDefault(bool[] defaults, int expected)
        {
            // The v6 side is empty, so only the v5 flags decide the default.
            var merged = Merger.TestMerge(defaults.Select((d, i) => Instance("/" + i, d)).ToArray(), new AddonGameInstance[0]);

            Assert.Equal(expected, Array.FindIndex(merged, i => i.IsDefaultInstance));
            Assert.Single(merged, i => i.IsDefaultInstance);
        }

        /// <summary>
        /// Uses the path as both name and install path, with a fresh Guid.
        /// </summary>
        private static AddonGameInstance Instance(String path, bool isDefault = false)
        {
            return new AddonGameInstance(1, path, path) { Guid = Guid.NewGuid(), IsDefaultInstance = isDefault };
        }

        /// <summary>
        /// Builds an add-on with no file or game instance, dated January 1 of the given years, with
        /// the status set and each named flag set to true.
        /// </summary>
        private static AddonInstance Addon(int id, int installed, int updated, EAddOnStatus status, params String[] flags)
        {
            var addon = new AddonInstance(id, null, null, true) { DateInstalled = new DateTime(installed, 1, 1), DateUpdated = new DateTime(updated, 1, 1) };
            addon.SetPrivateField("_status", status);
            foreach (var flag in flags)
            {
                addon.SetPrivateField(flag, true);
            }
            return addon;
        }
    }
}
