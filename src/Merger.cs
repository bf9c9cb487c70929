/*
 * Combines two sets of addon game instances, labelled v5 and v6, into one set, and can also read
 * such a set from a JSON file. Instances are matched by install path. A matched pair is folded
 * into the v6 object, which is changed in place and returned. Each merge step then goes down into
 * metrics, the sync profile, the settings profile and the installed addons, and every level uses
 * the same null rule: when one side is null, the other side is returned unchanged. Many values are
 * read and written as private fields by name instead of through properties. After the union, the
 * default flag is adjusted so that exactly one instance carries it whenever any instances exist.
 */
namespace Dratavo.Radium.Addons.Migration
{
        using System;
        using System.Collections.Generic;
        using System.IO;
        using System.Linq;
        using Dratavo.AddOns;
        using Dratavo.ClientService.Models;
        using Dratavo.Logging;
        using Dratavo.Radium.AddonSync;
        using Dratavo.Radium.Enumerations;
        using Dratavo.Radium.PackageFormats;
        using Newtonsoft.Json;

        public class Merger
        {
                public Merger()
                {
                }

                /// <summary>
                /// Public entry point that only forwards to the private merge, which also adjusts
                /// the default-instance flag.
                /// </summary>
                public static AddonGameInstance[] TestMerge(AddonGameInstance[] v5Models, AddonGameInstance[] v6Models)
                {
                        return TestMergeGameInstances(v5Models, v6Models);
                }

                public static AddonGameInstance[] Load(string path)
                {
                        // Load the file from disk.
                        FileInfo fileInfo = new FileInfo(path);
                        // A missing file is logged and reported as null rather than as an
                        // exception, so callers must handle a null result.
                        if (!fileInfo.Exists)
                        {
                                Logger.Info("Unable to load game instances from disk. No file was found at: " + path, null);
                                return null;
                        }

                        // deserialize our custom object from disk
                        using (StreamReader reader = new StreamReader(path))
                        {
                                // Deserializes the whole stream as an array of game instances;
                                // malformed JSON makes Newtonsoft throw, and that exception is not
                                // caught here.
                                JsonSerializer jsonSerializer = new JsonSerializer();
                                return (AddonGameInstance[])jsonSerializer.Deserialize(reader, typeof(AddonGameInstance[]));
                        }
                }

                private static AddonGameInstance[] TestMergeGameInstances(AddonGameInstance[] v5s, AddonGameInstance[] v6s)
                {
                        // Passes the install-path comparison as the matching test and
                        // MergeGameInstance as the combiner for matched pairs.
                        AddonGameInstance[] array = v5s.Union(v6s, AreGameInstancesEqual, MergeGameInstance).ToArray();
                        // The default flag is checked after merging because MergeGameInstance
                        // copies the v5 flag over v6, so a v6 default can be cleared during the
                        // merge.
                        AddonGameInstance[] instances = (from i in array
                                                         where i.IsDefaultInstance
                                                         select i).ToArray();
                        // If the second and third merged instances are both default, only the
                        // second keeps the flag; if none is default, the first instance gets it.
                        if (instances.Any())
                        {
                                // only allow a single instance to have IsDefaultInstance = true
                                foreach (AddonGameInstance t in instances.Skip(1))
                                {
                                        t.IsDefaultInstance = false;
                                }
                        }
                        else if (array.Any())
                        {
                                // if none of the merged instances have a default flag, then set the first instance to be the default instance
                                array.First().IsDefaultInstance = true;
                        }
                        return array;
                }

                /// <summary>
                /// determines if the instances are equal so that we can try and merge them
                /// </summary>
                public static bool AreGameInstancesEqual(AddonGameInstance v5, AddonGameInstance v6)
                {
                        // Uses ordinary string equality, which is ordinal and case-sensitive, so
                        // paths that differ only in letter case do not match. Two null paths
                        // compare equal.
                        return v5.InstallPath == v6.InstallPath;
                }

                /// <summary>
                /// The v6 object is changed and returned, so its identity survives the merge. Most
                /// flags are combined with OR or AND, and some settings come from v5 alone.
                /// </summary>
                internal static AddonGameInstance MergeGameInstance(AddonGameInstance v5, AddonGameInstance v6)
                {
                        if (v5 == null)
                        {
                                return v6;
                        }
                        if (v6 == null)
                        {
                                return v5;
                        }

                        // disable any instance that is disabled
                        v6.SetPrivateField("_isEnabled", v5.IsEnabled && v6.IsEnabled);

                        // The v5 default flag always wins here; the caller fixes the default flag
                        // afterwards.
                        v6.IsDefaultInstance = v5.IsDefaultInstance;
                        v6.PreferenceAutoInstallUpdates = v5.PreferenceAutoInstallUpdates || v6.PreferenceAutoInstallUpdates;
                        // Keeps the v6 value unless it is null, and otherwise falls back to v5.
                        // The two lines below follow the same pattern.
                        v6.SetPrivateField("_preferenceQuickDeleteLibraries", MostRecentPreference(v5.GetPrivateField<bool?>("_preferenceQuickDeleteLibraries"), v6.GetPrivateField<bool?>("_preferenceQuickDeleteLibraries"), null, (a, b) => a == b));
                        v6.SetPrivateField("_preferenceDeleteSavedVariables", MostRecentPreference(v5.GetPrivateField<bool?>("_preferenceDeleteSavedVariables"), v6.GetPrivateField<bool?>("_preferenceDeleteSavedVariables"), null, (a, b) => a == b));
                        v6.SetPrivateField("_preferenceProcessFileCommands", MostRecentPreference(v5.GetPrivateField<bool?>("_preferenceProcessFileCommands"), v6.GetPrivateField<bool?>("_preferenceProcessFileCommands"), null, (a, b) => a == b));
                        v6.PreferenceShowAddOnInfo = (v5.PreferenceShowAddOnInfo && v6.PreferenceShowAddOnInfo);
                        v6.SetPrivateField("_preferenceAlternateFile", v5.PreferenceAlternateFile || v6.PreferenceAlternateFile);
                        v6.SetPrivateField("_lastPreviousMatchUpdate", MostRecent(v5.GetPrivateField<DateTime>("_lastPreviousMatchUpdate"), v6.GetPrivateField<DateTime>("_lastPreviousMatchUpdate")));
                        // Release acts as the default here, so the v5 release type is used only
                        // when v6 is still set to Release.
                        v6.SetPrivateField("_preferenceReleaseType", MostRecentPreference(v5.PreferenceReleaseType, v6.PreferenceReleaseType, FileType.Release, (a, b) => a == b));
                        v6.Metrics = MergeGameMetric(v5.GetPrivateField<GameMetric>("_metrics"), v6.GetPrivateField<GameMetric>("_metrics"));
                        v6.SyncProfile = MergeAddonSyncProfile(v5.SyncProfile, v6.SyncProfile);
                        v6.SetPrivateField("_installedAddons", MergeInstalledAddons(v5.GetPrivateField<AddonInstance[]>("_installedAddons"), v6.GetPrivateField<AddonInstance[]>("_installedAddons")));
                        // Must run after _installedAddons has been replaced so that it works on
                        // the merged array.
                        v6.ResetInstalledAddonsByID();
                        v6.SetPrivateField("_cachedScans", v6.GetPrivateField<ScanResult[]>("_cachedScans"));
                        // These three values are taken from v5 alone, and the v6 values are
                        // overwritten.
                        v6.PreferenceUploadProfile = v5.PreferenceUploadProfile;
                        v6.IsPTR = v5.IsPTR;
                        v6.SortOrder = v5.SortOrder;
                        return v6;
                }

                /// <summary>
                /// Usage counters are added together, so TimesSelected values of 3 and 4 become 7.
                /// TabsUsed and ColumnCount are taken from v5 instead of being added.
                /// </summary>
                internal static GameMetric MergeGameMetric(GameMetric v5, GameMetric v6)
                {
                        if (v5 == null)
                        {
                                return v6;
                        }
                        if (v6 == null)
                        {
                                return v5;
                        }

                        // summate the numbers
                        v6.TimesSelected = (v6.TimesSelected + v5.TimesSelected);
                        v6.InfoClickWebsite = (v5.InfoClickWebsite + v6.InfoClickWebsite);
                        v6.InfoClickChangeLog = (v5.InfoClickChangeLog + v6.InfoClickChangeLog);
                        v6.InfoClickDescription = (v5.InfoClickDescription + v6.InfoClickDescription);
                        v6.InfoClickDonate = (v5.InfoClickDonate + v6.InfoClickDonate);
                        v6.PlayButtonClick = (v5.PlayButtonClick + v6.PlayButtonClick);
                        v6.LocalSavesCount = (v5.LocalSavesCount + v6.LocalSavesCount);
                        v6.InstanceCount = (v5.InstanceCount + v6.InstanceCount);
                        v6.TabsUsed = v5.TabsUsed;
                        v6.SnapshotCount = (v5.SnapshotCount + v6.SnapshotCount);
                        v6.ColumnCount = v5.ColumnCount;
                        return v6;
                }

                internal static CSyncProfile MergeAddonSyncProfile(CSyncProfile v5, CSyncProfile v6)
                {
                        if (v5 == null)
                        {
                                return v6;
                        }
                        if (v6 == null)
                        {
                                return v5;
                        }

                        // Enabled, auto-delete and backup turn on if either side has them on.
                        // Auto-sync comes from v5, and the later sync date is kept.
                        v6.PreferenceEnabled = (v5.PreferenceEnabled || v6.PreferenceEnabled);
                        v6.PreferenceAutoSync = v5.PreferenceAutoSync;
                        v6.PreferenceAutoDelete = (v5.GetPrivateField<bool>("_preferenceAutoDelete") || v6.GetPrivateField<bool>("_preferenceAutoDelete"));
                        v6.PreferenceBackupSavedVariables = (v5.GetPrivateField<bool>("_preferenceBackupSavedVariables") || v6.GetPrivateField<bool>("_preferenceBackupSavedVariables"));
                        v6.LastSyncDate = MostRecent(v5.LastSyncDate, v6.LastSyncDate);
                        // The settings profile is merged by the same null rule, and only its
                        // cached scans are touched.
                        v6.SetPrivateField("_savedVariablesProfile", MergeAddonSettingsProfile(v5.GetPrivateField<AddOnSettingsProfile>("_savedVariablesProfile"), v6.GetPrivateField<AddOnSettingsProfile>("_savedVariablesProfile")));
                        return v6;
                }

                internal static AddOnSettingsProfile MergeAddonSettingsProfile(AddOnSettingsProfile v5, AddOnSettingsProfile v6)
                {
                        if (v5 == null)
                        {
                                return v6;
                        }
                        if (v6 == null)
                        {
                                return v5;
                        }

                        v6.SetPrivateField("_cachedScans", MergeAddOnSettingsScans(v5.GetPrivateField<AddOnSettingsScan[]>("_cachedScans"), v6.GetPrivateField<AddOnSettingsScan[]>("_cachedScans")));
                        return v6;
                }

                internal static AddOnSettingsScan[] MergeAddOnSettingsScans(AddOnSettingsScan[] v5s, AddOnSettingsScan[] v6s)
                {
                        // Returns the v6 scans as they are; the v5 scans are dropped.
                        return v6s;
                }

                internal static AddonInstance[] MergeInstalledAddons(AddonInstance[] v5s, AddonInstance[] v6s)
                {
                        // Installed addons are matched by parent addon ID, and each pair is
                        // combined by MergeInstalledAddon.
                        IEnumerable<AddonInstance> enumerable = v5s.Union(v6s, AreInstalledAddonsEqual, MergeInstalledAddon);
                        if (enumerable == null)
                        {
                                return null;
                        }
                        return enumerable.ToArray();
                }

                private static bool AreInstalledAddonsEqual(AddonInstance v5, AddonInstance v6)
                {
                        return v5.ParentAddonID == v6.ParentAddonID;
                }

                /// <summary>
                /// Dates keep the earliest install and the latest update, and the state flags turn
                /// on if either side has them on.
                /// </summary>
                internal static AddonInstance MergeInstalledAddon(AddonInstance v5, AddonInstance v6)
                {
                        if (v5 == null)
                        {
                                return v6;
                        }
                        if (v6 == null)
                        {
                                return v5;
                        }

                        v6.DateInstalled = Earliest(v5.DateInstalled, v6.DateInstalled);
                        v6.DateUpdated = MostRecent(v5.DateUpdated, v6.DateUpdated);
                        v6.SetPrivateField("_preferenceIsIgnored", v5.PreferenceIsIgnored || v6.PreferenceIsIgnored);
                        // Both nullable preferences keep v6 unless it is null.
                        v6.SetPrivateField("_preferenceAutoInstallUpdates", MostRecentPreference(v5.GetPrivateField<bool?>("_preferenceAutoInstallUpdates"), v6.GetPrivateField<bool?>("_preferenceAutoInstallUpdates"), null, (a, b) => a == b));
                        v6.SetPrivateField("_isModified", v5.IsModified || v6.IsModified);
                        v6.SetPrivateField("_isWorkingCopy", v5.IsWorkingCopy || v6.IsWorkingCopy);
                        v6.SetPrivateField("_isFuzzyMatch", v5.IsFuzzyMatch || v6.IsFuzzyMatch);
                        v6.SetPrivateField("_preferenceReleaseType", MostRecentPreference(v5.GetPrivateField<FileType?>("_preferenceReleaseType"), v6.GetPrivateField<FileType?>("_preferenceReleaseType"), null, (a, b) => a == b));
                        // When an installed file exists, the alternate-file preference is set from
                        // that file. Otherwise the existing v6 field is left unchanged.
                        if (v6.InstalledFile != null)
                        {
                                v6.SetPrivateField("_preferenceAlternateFile", v6.InstalledFile.IsAlternate);
                        }
                        // Corrupted counts as the default, so a Corrupted v6 status is replaced by
                        // the v5 status, even if that status is also Corrupted.
                        v6.SetPrivateField("_status", MostRecentPreference(v5.Status, v6.Status, EAddOnStatus.Corrupted, (a, b) => a == b));
                        return v6;
                }

                /// <summary>
                /// On equal times, b is returned. Earliest below does the same.
                /// </summary>
                public static DateTime MostRecent(DateTime a, DateTime b) => (a > b) ? a : b;

                public static DateTime Earliest(DateTime a, DateTime b) => (a < b) ? a : b;

                /// <summary>
                /// Returns v6 unless it equals the default. In every other case v5 is returned,
                /// even when v5 also holds the default. For example, with a default of null, a v6
                /// of false and a v5 of true give false, while a v6 of null and a v5 of true give
                /// true.
                /// </summary>
                public static T MostRecentPreference<T>(T v5, T v6, T defaultValue, Func<T, T, bool> areEqual)
                {
                        if (!areEqual(v6, defaultValue))
                        {
                                return v6;
                        }
                        if (!areEqual(v5, defaultValue))
                        {
                                return v5;
                        }
                        return v5;
                }
        }
}
