/*
 * Builds an old-format game instance database from ModelsV5 objects, writes it with
 * BinaryFormatter under the old client's type and assembly names, seeds the GameInstance store,
 * runs Migrator.MigrateGameInstanceDatabase on the folder and checks what GameInstances.json holds
 * afterwards. The first test covers which old instances are dropped, kept or migrated, and how
 * their preferences, metrics, sync profile, scans and add-ons carry over; the second covers the
 * missing and the unreadable file. The store is static and shared with other tests, so lookups go
 * by install paths unique to this run.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;

using Dratavo.AddOns;
using Dratavo.ClientService.Models;
using Dratavo.Radium.AddonSync;
using Dratavo.Radium.Addons.Migration.ModelsV5;
using Dratavo.Radium.Games;
using Xunit;

namespace Dratavo.Radium.Addons.Migration.Tests
{
    public class GameInstanceDatabaseTests
    {
        [Fact]
        public void MigratesTheOldDatabaseIntoTheStore()
        {
            var guidA = Guid.NewGuid();
            // Each install path ends in guidA, a fresh Guid, so the Single lookups below can only
            // match this run's instances; a's add-on gets id 11.
            var a = OldInstance("/games/a-" + guidA, guidA.ToString(), 11);
            // A null old preference is expected to arrive as a stored false, not as null.
            a.mPreferenceQuickDeleteLibraries = null;
            a.mIsEnabled = true;
            a.mMetrics = new CGameMetric { TimesSelected = 3, TabsUsed = new List<String> { "Get More" } };
            a.mAddonSyncProfile = new ModelsV5.CSyncProfile { mPreferenceEnabled = true, mSyncProfileID = 7, mSavedVariablesProfile = new CAddOnSettingsProfile(1, 7) };
            a.mAddonSyncProfile.mSavedVariablesProfile._cachedScans.Add(new CAddOnSettingsScan("WTF/a.lua", 99));
            // A non-default status, so that carrying it over shows in the result.
            a.mCachedScans = new List<CScanResult> { new CScanResult { Foldername = "DBM", Fingerprint = 42, Status = ModelsV5.EScanResultStatus.EmptyDirectory } };
            // b's own Guid is fresh; the store will already hold an entry with installed add-ons
            // at this path.
            var b = OldInstance("/games/b-" + guidA, Guid.NewGuid().ToString(), 22);
            // An id that doesn't parse as a Guid: this instance is expected to be left out of the
            // store entirely.
            var broken = OldInstance("/games/c-" + guidA, "not a guid", 33);
            // The root has the generic shape that V5SerializationBinder's summary names, so
            // generic arguments must be bound too.
            var database = new BaseCacheableCollection<CObservableGameInstanceList>();
            database.mData.Add(a);
            database.mData.Add(b);
            database.mData.Add(broken);
            var folder = TestFolders.NewFolder();
            using (var stream = File.Create(Path.Combine(folder, "GameInstanceDatabase.dat")))
            {
                // OldNamesBinder renames every ModelsV5 type into Dratavo.AddOns under the old
                // client's assembly name, so the file looks like one the old client wrote.
                new BinaryFormatter { Binder = new OldNamesBinder() }.Serialize(stream, database);
            }

            // An existing entry at a's path with no installed add-ons: the migration is expected
            // to overwrite it with a's data while keeping this Guid.
            var withoutAddons = new AddonGameInstance(1, "A", a.mInstallPath) { Guid = Guid.NewGuid() };
            // An existing default entry at b's path with one installed add-on: it is expected to
            // be kept rather than overwritten.
            var withAddons = new AddonGameInstance(1, "B", b.mInstallPath) { Guid = Guid.NewGuid(), IsDefaultInstance = true };
            withAddons.SetPrivateField("_installedAddons", new[] { new AddonInstance(5, null, withAddons, true) });
            // Seeded before the migration runs, so these are what it finds in the store.
            GameInstance<AddonGameInstance, AddonInstance>.Add(withoutAddons);
            GameInstance<AddonGameInstance, AddonInstance>.Add(withAddons);

            var result = Migrator.MigrateGameInstanceDatabase(folder);

            Assert.Equal(MigrationStatus.NoError, result.Status);
            // Reads the saved file back, so the JSON round trip is checked as well as the
            // migration.
            var saved = Merger.Load(Path.Combine(TestFolders.AppData, "Radium", "GameInstances.json"));
            // All three old instances and the seeded b entry were marked default, yet exactly one
            // default is expected, and it is a's migrated instance.
            Assert.Single(saved, i => i.IsDefaultInstance);
            Assert.DoesNotContain(saved, i => i.InstallPath == broken.mInstallPath);
            var keptB = Assert.Single(saved, i => i.InstallPath == b.mInstallPath);
            Assert.Equal(withAddons.Guid, keptB.Guid);
            // The entry with installed add-ons is not replaced by the old data, so it is not
            // marked migrated.
            Assert.False(keptB.IsMigrated);
            var migratedA = Assert.Single(saved, i => i.InstallPath == a.mInstallPath);
            // The migrated data takes the existing entry's Guid, not the id in the old database.
            Assert.Equal(withoutAddons.Guid, migratedA.Guid);
            Assert.True(migratedA.IsMigrated);
            Assert.True(migratedA.IsDefaultInstance);
            Assert.True(migratedA.IsEnabled);
            // Assert.False on a bool? fails on null, so the old null must be written as an
            // explicit false.
            Assert.False(migratedA.GetPrivateField<bool?>("_preferenceQuickDeleteLibraries"));
            // Not set by the test, yet expected as an explicit true.
            Assert.True(migratedA.GetPrivateField<bool?>("_preferenceDeleteSavedVariables"));
            Assert.Equal(FileType.Beta, migratedA.PreferenceReleaseType);
            Assert.Equal(3, migratedA.Metrics.TimesSelected);
            Assert.Equal(new[] { "Get More" }, migratedA.Metrics.TabsUsed);
            Assert.True(migratedA.SyncProfile.PreferenceEnabled);
            // 7 comes from mSyncProfileID on the old sync profile.
            Assert.Equal(7, migratedA.SyncProfile.GetPrivateField<int>("_syncProfileID"));
            // The saved-variables profile is expected to carry the old WTF/a.lua scan with
            // fingerprint 99.
            var settingsScan = Assert.Single(migratedA.SyncProfile.GetPrivateField<AddOnSettingsProfile>("_savedVariablesProfile").GetPrivateField<AddOnSettingsScan[]>("_cachedScans"));
            Assert.Equal(("WTF/a.lua", 99L), (settingsScan.RelativePath, settingsScan.Fingerprint));
            var scan = Assert.Single(migratedA.GetPrivateField<Dratavo.Radium.PackageFormats.ScanResult[]>("_cachedScans"));
            // The old EmptyDirectory becomes the Enumerations value of the same name.
            Assert.Equal(("DBM", 42L, Enumerations.EScanResultStatus.EmptyDirectory), (scan.Foldername, scan.Fingerprint, scan.Status));
            var addon = Assert.Single(migratedA.InstalledAddons);
            // ParentAddonID takes the old mAddOnId, 11 for a.
            Assert.Equal(11, addon.ParentAddonID);
            Assert.True(addon.IsWorkingCopy);
            Assert.Equal(Enumerations.EAddOnStatus.Ignored, addon.Status);
            // The old add-on preferred Release, yet the migrated one is expected to hold no
            // release type preference.
            Assert.Null(addon.GetPrivateField<FileType?>("_preferenceReleaseType"));
            // The installed file keeps its name and Locked status from the old CAddOnFile.
            Assert.Equal(("a.zip", FileStatus.Locked), (addon.InstalledFile.FileName, addon.InstalledFile.FileStatus));
            // The dependency was built from a byte of EDependencyType.Embedded and must come back
            // as DependencyType.Embedded.
            Assert.Equal(DependencyType.Embedded, Assert.Single(addon.InstalledFile.Dependencies).Type);
            Assert.Equal("DBM-Core", Assert.Single(addon.InstalledFile.Modules).Foldername);
        }

        [Fact]
        public void ReportsAMissingOrUnreadableDatabase()
        {
            var folder = TestFolders.NewFolder();
            // Checked first, while the new folder has no GameInstanceDatabase.dat.
            Assert.Equal(MigrationStatus.DatabaseFileNotFound, Migrator.MigrateGameInstanceDatabase(folder).Status);

            // Plain text is not a BinaryFormatter stream, so reading it fails at the parse stage.
            File.WriteAllText(Path.Combine(folder, "GameInstanceDatabase.dat"), "not a database");
            Assert.Equal(MigrationStatus.DatabaseParseException, Migrator.MigrateGameInstanceDatabase(folder).Status);
        }

        /// <summary>
        /// Builds one old instance that is default, prefers Beta and has a single working-copy
        /// add-on with id addOnId, an Alpha file a.zip, one Embedded dependency and one module.
        /// </summary>
        private static CGameInstance OldInstance(String installPath, String guid, int addOnId)
        {
            var instance = new CGameInstance { mInstallPath = installPath, mGuid = guid, mIsDefault = true, mPreferenceReleaseType = EFileType.Beta, mInstalledAddOns = new CObservableAddOnList() };
            var file = new CAddOnFile { FileName = "a.zip", FileStatus = EFileStatus.Locked, ReleaseType = EFileType.Alpha };
            file.Dependencies.Add(new CAddOnFileDependency(3, (byte)EDependencyType.Embedded));
            file.Modules.Add(new CAddOnModule { Foldername = "DBM-Core", Fingerprint = 1 });
            instance.mInstalledAddOns.Add(new CInstalledAddOn { mAddOnId = addOnId, mInstalledFile = file, mIsWorkingCopy = true, mStatus = ModelsV5.EAddOnStatus.Ignored, mPreferredReleaseType = EFileType.Release });
            return instance;
        }

        /// <summary>
        /// Writes the ModelsV5 types under the names that the old client gave them.
        /// </summary>
        private class OldNamesBinder : SerializationBinder
        {
            /// <summary>
            /// Types from the ModelsV5 assembly get the old client's assembly name, others keep
            /// their own. The type name gets the namespace swapped and, inside generic arguments,
            /// the models assembly name swapped too: List`1[[...ModelsV5.CScanResult, models
            /// assembly]] becomes List`1[[Dratavo.AddOns.CScanResult, DratavoClient, ...]].
            /// </summary>
            public override void BindToName(Type serializedType, out String assemblyName, out String typeName)
            {
                var models = typeof(CGameInstance).Assembly;
                assemblyName = serializedType.Assembly == models ? "DratavoClient, Version=5.0.0.0, Culture=neutral, PublicKeyToken=null" : serializedType.Assembly.FullName;
                typeName = serializedType.FullName.Replace(typeof(CGameInstance).Namespace, "Dratavo.AddOns").Replace(models.FullName, "DratavoClient, Version=5.0.0.0, Culture=neutral, PublicKeyToken=null");
            }

            public override Type BindToType(String assemblyName, String typeName)
            {
                // Only Serialize uses this binder, and serializing calls BindToName, never
                // BindToType.
                throw new NotSupportedException();
            }
        }
    }
}
