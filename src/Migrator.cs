/*
 * Carries data left by an earlier client install into the current models. Settings and account
 * details come from an XML config found by searching a folder tree; it is loaded as a JObject and
 * values are pulled from its "setting" array by GetSettingValue. Game instances come from a binary
 * database and are converted by a tree of per-type Migrate helpers. They are then merged into the
 * instances the GameInstance store already holds, a single default instance is settled, and the
 * store is saved. Each stage has its own try/catch, so the MigrationResult status or the null
 * return shows where a run stopped.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

using Newtonsoft.Json.Linq;

using Dratavo.AddOns;
using Dratavo.ClientService.Models;
using Dratavo.Logging;
using Dratavo.Radium.Addons.Migration.ModelsV5;
using Dratavo.Radium.AddonSync;
using Dratavo.Radium.Desktop.Models.Addons;
using Dratavo.Radium.Enumerations;
using Dratavo.Radium.Games;
using Dratavo.Radium.PackageFormats;
using Dratavo.Radium.Utilities;

namespace Dratavo.Radium.Addons.Migration
{
	/// <summary>
	/// Holds no instance state: every method of Migrator itself is static, and the only shared
	/// values are the read-only log categories and the default update frequency.
	/// </summary>
	public class Migrator
	{
		#region Private Variables & Properties

		/// <summary>
		/// Separate log categories for the account-info, user-settings and game-instance paths, so
		/// a run's messages can be filtered by path.
		/// </summary>
		private static readonly LogCategory UserSettingsAccountInfoLogger = new LogCategory("v5 Account Info Migration");
		private static readonly LogCategory UserSettingsLogger = new LogCategory("User Settings Migration");
		private static readonly LogCategory GameInstanceDatabaseLogger = new LogCategory("Game Instance Database Migration");

		/// <summary>
		/// One-hour fallback, used as MigrateSettings' starting value and by ParseUpdateFrequency
		/// whenever the stored text can't be parsed; it agrees with the "01:00:00" text passed as
		/// the default when the entry is missing.
		/// </summary>
		private static readonly TimeSpan DefaultUpdateFrequency = TimeSpan.FromHours(1.0);

		#endregion

		#region Public Methods

		/// <summary>
		/// Plain holder for the two values GetV5SessionInfo reads; Password carries the
		/// EncryptedPassword entry as stored, and nothing in this class decrypts it.
		/// </summary>
		public class AccountInfo
		{
			public AccountInfo(string username, string password)
			{
				Username = username;
				Password = password;
			}

			public String Username { get; set; }
			public String Password { get; set; }
		}

		/// <summary>
		/// Returns null after logging on every failure: no matching file, unreadable XML, or a
		/// config tree lacking the expected path, so callers must check for null. A file that
		/// parses but lacks Username or EncryptedPassword still succeeds, with that field left
		/// null.
		/// </summary>
		public static AccountInfo GetV5SessionInfo(string v5Path, string v5FileName = "user.config")
		{
			try
			{

				var userName = default(string);
				var password = default(string); //This will be encrypted password.
				var userConfigXml = default(JObject);

				// Searches v5Path and all its subfolders and takes the first match the enumeration
				// yields if several exist; a missing v5Path makes GetFiles throw, which lands in
				// the outer catch and returns null.
				var fileList = new DirectoryInfo(v5Path).GetFiles(v5FileName, SearchOption.AllDirectories);
				var file = fileList.FirstOrDefault();

				if (file == null)
				{
					UserSettingsAccountInfoLogger.Warn("Failed: File did not exist - " + v5Path);
					return null;
				}

				// Try load Xml
				try
				{
					// The loaded tree must contain the configuration/userSettings/.../setting path
					// read below, with each setting's name under an "@name" key, as
					// GetSettingValue expects.
					userConfigXml = JsonUtility.LoadXmlAsJObject(file);
				}
				catch (Exception exe)
				{
					UserSettingsAccountInfoLogger.Error("Failed: Error parsing v5 settings", exe);
					return null;
				}

				// Try read values
				try
				{
					// Fixed path into the tree: a missing level gives a null token so the next
					// index throws, and a "setting" node that is not a JArray fails the cast; both
					// reach the catch below and end with null.
					var userSettingsJArray = (JArray)userConfigXml["configuration"]["userSettings"]["Dratavo.DratavoClient.Common.Properties.Settings"]["setting"];

					// The current null is passed as the default, so a missing entry leaves the
					// field null instead of failing.
					userName = GetSettingValue(userSettingsJArray, "Username", userName);
					password = GetSettingValue(userSettingsJArray, "EncryptedPassword", password);
				}
				catch (Exception exe)
				{
					UserSettingsLogger.Error("Failed: Error reading v5 settings", exe);
					return null;
				}

				UserSettingsAccountInfoLogger.Info("Successful Migration");
				return new AccountInfo(userName, password);
			}
			catch (Exception exe)
			{
				UserSettingsLogger.Error("Error during GetV5SessionInfo", exe);
				return null;
			}
		}

		/// <summary>
		/// Copies five values from the old config into the given settings object and saves it. A
		/// missing file, a parse error, a read error and a write error each map to their own
		/// MigrationStatus. Entries absent from the file keep the defaults below, so a config whose
		/// setting array lacks all five keys still succeeds. A null settings object fails only at
		/// the write stage, as SettingsWriteException.
		/// </summary>
		public static MigrationResult MigrateSettings(AddonSettings v6AddonSettingsToModify, string v5Path, string v5FileName = "user.config")
		{
			// Defaults for missing entries: two simultaneous downloads, normal listing, header
			// shown, one-hour updates, sync off.
			var maxSimultaneousDownloads = 2;
			var condenseAddonListing = false;
			var showHeader = true;
			var updateFrequency = DefaultUpdateFrequency;
			var showWowdbIntegration = false;
			var userConfigXml = default(JObject);

			// Unlike GetV5SessionInfo, this search has no surrounding try, so a missing v5Path
			// throws out to the caller instead of becoming a MigrationResult.
			var fileList = new DirectoryInfo(v5Path).GetFiles(v5FileName, SearchOption.AllDirectories);
			var file = fileList.FirstOrDefault();

			if (file == null)
			{
				UserSettingsLogger.Warn("Failed: File did not exist - " + v5Path);
				return new MigrationResult(MigrationStatus.SettingsReadException, "Failed: User settings did not exist");
			}

			// Try load Xml
			try
			{
				userConfigXml = JsonUtility.LoadXmlAsJObject(file);
			}
			catch (Exception exe)
			{
				UserSettingsLogger.Error("Failed: Error parsing v5 settings", exe);
				return new MigrationResult(MigrationStatus.SettingsParseException, "Failed: Error parsing user settings");
			}

			// Try read values
			try
			{
				var userSettingsJArray = (JArray)userConfigXml["configuration"]["userSettings"]["Dratavo.DratavoClient.Common.Properties.Settings"]["setting"];

				maxSimultaneousDownloads = GetSettingValue(userSettingsJArray, "MaxSimultaneousDownloads", maxSimultaneousDownloads);
				condenseAddonListing = GetSettingValue(userSettingsJArray, "CondenseAddonListing", condenseAddonListing);
				// Read as text and parsed separately because the stored form is "hh:mm:ss"; a
				// missing entry gives "01:00:00", which parses to one hour, while a null text
				// reaching Trim throws and ends as SettingsValueReadException.
				var updateFrequencyStr = GetSettingValue(userSettingsJArray, "UpdateFrequency", "01:00:00");
				updateFrequency = ParseUpdateFrequency(updateFrequencyStr);
				showHeader = GetSettingValue(userSettingsJArray, "ShowHeader", showHeader);
				showWowdbIntegration = GetSettingValue(userSettingsJArray, "WowdbSyncEnabled", showWowdbIntegration);
			}
			catch (Exception exe)
			{
				UserSettingsLogger.Error("Failed: Error reading v5 settings", exe);
				return new MigrationResult(MigrationStatus.SettingsValueReadException, "Failed: Error reading user settings");
			}

			// Try set values of v6AddonSettings
			try
			{
				v6AddonSettingsToModify.MaxSimultaneousDownloads = maxSimultaneousDownloads;
				v6AddonSettingsToModify.IsCompactModeEnabled = condenseAddonListing;
				// The old entry said whether to show the header and the new one says whether to
				// collapse it, so the flag is inverted: ShowHeader true gives
				// IsCollapsedHeaderEnabled false.
				v6AddonSettingsToModify.IsCollapsedHeaderEnabled = !showHeader;
				v6AddonSettingsToModify.UpdateFrequency = updateFrequency;
				v6AddonSettingsToModify.WowdbSyncEnabled = showWowdbIntegration;
				// Save sits inside this try, so a failed save reports SettingsWriteException even
				// though the properties above were already assigned in memory.
				v6AddonSettingsToModify.Save();
			}
			catch (Exception exe)
			{
				UserSettingsLogger.Error("Failed: Error writing v5 settings", exe);
				return new MigrationResult(MigrationStatus.SettingsWriteException, "Failed: Error writing user settings");
			}

			UserSettingsLogger.Info("Successful Migration");
			return new MigrationResult(MigrationStatus.NoError, null);

		}

		/// <summary>
		/// Accepts exactly three colon-separated integers as hours, minutes and seconds; anything
		/// else falls back to one hour. Examples: " 00:30:00 " is trimmed and gives 30 minutes;
		/// "01:00" has two parts and gives the default; "1.02:00:00" splits into three parts but
		/// "1.02" is not an int, so it also gives the default. Parts are not range-checked:
		/// "00:90:00" gives one and a half hours, and negative parts are accepted.
		/// </summary>
		private static TimeSpan ParseUpdateFrequency(string frequency)
		{
			var parts = frequency.Trim().Split(':');
			if (parts.Length != 3)
			{
				return DefaultUpdateFrequency;
			}

			var hours = 1;
			var minutes = 0;
			var seconds = 0;

			if (!int.TryParse(parts[0], out hours))
			{
				return DefaultUpdateFrequency;
			}

			if (!int.TryParse(parts[1], out minutes))
			{
				return DefaultUpdateFrequency;
			}

			if (!int.TryParse(parts[2], out seconds))
			{
				return DefaultUpdateFrequency;
			}

			// Days are zero and TimeSpan normalises overflow, so "36:00:00" becomes one day twelve
			// hours.
			return new TimeSpan(0, hours, minutes, seconds);
		}

		private static T GetSettingValue<T>(JArray userSettingsJArray, string name, T defaultValue)
		{
			var property = userSettingsJArray.Values<JObject>().FirstOrDefault(i => i["@name"].Value<string>() == name);

			if (property == null)
			{
				return defaultValue;
			}

			return property["value"].Value<T>();
		}

		/// <summary>
		/// Loads the old binary database at exactly v5DirPath/v5FileName, with no subfolder search
		/// unlike the settings file, converts it, merges the result into the live GameInstance
		/// store and saves the store. The conversion and merge stages both report failures as
		/// DatabaseReadException, so only the message tells them apart.
		/// </summary>
		public static MigrationResult MigrateGameInstanceDatabase(string v5DirPath, string v5FileName = "GameInstanceDatabase.dat")
		{
			var v5GameInstanceDatabase = new FileInfo(Path.Combine(v5DirPath, v5FileName));

			if (!v5GameInstanceDatabase.Exists)
			{
				GameInstanceDatabaseLogger.Warn("Failed: File did not exist - " + v5GameInstanceDatabase.FullName);
				return new MigrationResult(MigrationStatus.DatabaseFileNotFound, "Failed: Database file did not exist");
			}

			var v5Wrapper = default(BaseCacheableCollection<CObservableGameInstanceList>);

			// Try deserialize v5 binary
			try
			{
				// A file whose root object is some other type gives null through the "as" cast
				// rather than an exception; MigrateGameInstances then returns null and the merge
				// stage returns NoError without changing anything.
				v5Wrapper = LoadGameInstanceDatabase(v5GameInstanceDatabase);
			}
			catch (Exception exe)
			{
				GameInstanceDatabaseLogger.Error("Failed: Error parsing v5 settings", exe);
				return new MigrationResult(MigrationStatus.DatabaseParseException, "Failed: Error parsing game instance settings");
			}

			var v6Models = default(AddonGameInstance[]);

			// Try Migrate v5 binary to v6
			try
			{
				v6Models = MigrateGameInstances(v5Wrapper);
			}
			catch (Exception exe)
			{
				GameInstanceDatabaseLogger.Error("Failed: Error migrating v5 settings", exe);
				return new MigrationResult(MigrationStatus.DatabaseReadException, "Failed: Error migrating v5 game instance settings");
			}

			// Compare to previous v7 file contents and merge.
			try
			{
				//get existing Instances
				var currentInstances = GameInstance<AddonGameInstance, AddonInstance>.GetAllInstances().ToArray();
				// Runs after the current instances are read; a null or empty conversion result
				// returns success without touching or saving the store.
				if (v6Models == null || !v6Models.Any())
				{
					GameInstanceDatabaseLogger.Info("There were 0 v5Models, no merge needed");
					return new MigrationResult(MigrationStatus.NoError, null);
				}

				//turn v5Models into a list so we can remove on merge
				var otherInstances = new List<AddonGameInstance>(v6Models);
				// With no current instances the loops below do nothing and every converted
				// instance is added.
				if (!currentInstances.Any())
				{
					GameInstanceDatabaseLogger.Info("There were 0 v6Models were null, no merge needed");
				}

				//loop known game instances
				foreach (var v7Instance in currentInstances)
				{
					//loop instance according to v5
					foreach (var v5Instance in v6Models)
					{
						//check game instance to see if RootFolder and Guid is same
						if (Merger.AreGameInstancesEqual(v5Instance, v7Instance))
						{
							//check to see if Instance has any installed addons
							var hasNoInstalledAddons = !v7Instance.InstalledAddons.Any();

							//replace instance, we will assume the v5 instance.
							if (hasNoInstalledAddons)
							{
								// A match replaces the existing instance, keyed by its Guid, only
								// when that instance has no installed addons; currentInstances was
								// copied to an array before the loop, so later comparisons still
								// see the original objects.
								GameInstance<AddonGameInstance, AddonInstance>.Replace(v7Instance.Guid, v5Instance);
								otherInstances.Remove(v5Instance);
							}
							else //if it did have addons we will discard the v5 version ( assumes that the v7 version is more accurate )
							{
								// Instances dropped here, like those replaced above, are excluded
								// from the add step below.
								otherInstances.Remove(v5Instance);
							}
						}
					}
				}

				//add instances that were left
				foreach (var instance in otherInstances)
				{
					// Only converted instances that matched nothing reach here. Example: the store
					// holds A (with addons) and B (without); the converted list is A', B', C'
					// where A' and B' match A and B. B' replaces B, A' is dropped in favour of A,
					// and only C' is added.
					GameInstance<AddonGameInstance, AddonInstance>.Add(instance);
				}

				// Re-read after replacing and adding so default handling covers the final set.
				var instances = GameInstance<AddonGameInstance, AddonInstance>.GetAllInstances().ToArray();
				var defaultInstances = instances.Where(i => i.IsDefaultInstance).ToArray();

				//keep only the first default instance; if there is none, the first instance becomes the default.
				if (defaultInstances.Any())
				{
					// Converted and existing instances each carry their own default flag, so
					// several defaults can appear after the merge; the first in store order keeps
					// it and the rest are cleared.
					foreach (var instance in defaultInstances.Skip(1))
					{
						instance.IsDefaultInstance = false;
					}
				}
				else if (instances.Any())
				{
					// No default at all: the first instance in store order becomes it.
					instances.First().IsDefaultInstance = true;
				}

				// Saved only here, after merging and default handling; the early empty-result
				// return above never saves.
				GameInstance<AddonGameInstance, AddonInstance>.SaveInstancesToDisk();
			}
			catch (Exception exe)
			{
				GameInstanceDatabaseLogger.Error("Failed: Error merging v5 & v7 settings", exe);
				return new MigrationResult(MigrationStatus.DatabaseReadException, "Failed: Error mergin v5 & v7 game instance settings");
			}

			GameInstanceDatabaseLogger.Info("Successful Migration");
			return new MigrationResult(MigrationStatus.NoError, null);
		}

		/// <summary>
		/// Reads the file with BinaryFormatter, whose V5SerializationBinder chooses the types that
		/// the stored type names resolve to. The stream is opened read-only and is closed when the
		/// using block ends, including when Deserialize throws. A root object of another type comes
		/// back as null, not as an error.
		/// </summary>
		internal static BaseCacheableCollection<CObservableGameInstanceList> LoadGameInstanceDatabase(FileInfo v5GameInstanceDatabase)
		{
			var v5Formatter = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter()
			{
				Binder = new V5SerializationBinder()
			};

			using (var fs = new FileStream(v5GameInstanceDatabase.FullName, FileMode.Open, FileAccess.Read))
			{
				return v5Formatter.Deserialize(fs) as BaseCacheableCollection<CObservableGameInstanceList>;
			}
		}

		#endregion

		#region Private Methods

		/// <summary>
		/// Returns null, not an empty array, for a null wrapper or null mData. Otherwise the result
		/// holds one entry per stored instance that converted: MigrateGameInstance returns null for
		/// null or failing entries and those are filtered out, so three stored instances with one
		/// failing give an array of two.
		/// </summary>
		internal static AddonGameInstance[] MigrateGameInstances(BaseCacheableCollection<CObservableGameInstanceList> v5s)
		{
			if (v5s == null || v5s.mData == null) return null;

			var v6s = new List<AddonGameInstance>();
			foreach (var v5 in v5s.mData)
			{
				v6s.Add(MigrateGameInstance(v5));
			}
			return v6s.Where(v => v != null).ToArray();
		}

		/// <summary>
		/// Builds the new instance member by member; any exception, for example an mGuid that
		/// Guid.Parse rejects, is logged with the install path and drops only this instance. Guid
		/// must be set before the sync profile and addons are migrated, since both take the new
		/// instance or its Guid.
		/// </summary>
		private static AddonGameInstance MigrateGameInstance(CGameInstance v5)
		{
			if (v5 == null) return null;
			try
			{
				/* -------------------------------------------------------------------------------------------------------- */

				var v6                                    = new AddonGameInstance(v5.mGameTypeId, v5.mName, v5.mInstallPath);
				v6.Guid                                   = Guid.Parse(v5.mGuid);
				v6.IsDefaultInstance                      = v5.mIsDefault;
				v6.PreferenceAutoInstallUpdates           = v5.mPreferenceAutoInstallUpdates;
				// Nullable old flags become false when unset: only an explicit true carries over
				// as true.
				v6.PreferenceQuickDeleteLibraries         = v5.mPreferenceQuickDeleteLibraries.HasValue && v5.mPreferenceQuickDeleteLibraries.Value;
				v6.PreferenceDeleteSavedVariables         = v5.mPreferenceDeleteSavedVariables.HasValue && v5.mPreferenceDeleteSavedVariables.Value;
				v6.PreferenceProcessFileCommands          = v5.mPreferenceProcessFileCommands.HasValue && v5.mPreferenceProcessFileCommands.Value;
				v6.PreferenceShowAddOnInfo                = v5.mPreferenceShowAddOnInfo;
				// The field names are plain strings passed to SetPrivateField, so renaming those
				// fields in the target class is not caught at compile time.
				v6.SetPrivateField("_isEnabled", v5.mIsEnabled);
				v6.SetPrivateField("_isValid", v5.mIsValid);
				v6.SetPrivateField("_preferenceAlternateFile", v5.mPreferenceAlternateFile);
				v6.SetPrivateField("_lastPreviousMatchUpdate", v5.mLastPreviousMatchUpdate);

				/* -------------------------------------------------------------------------------------------------------- */

				v6.PreferenceReleaseType = MigrateFileType(v5.mPreferenceReleaseType);

				/* -------------------------------------------------------------------------------------------------------- */

				v6.Metrics = MigrateGameMetrics(v5.mMetrics);

				/* -------------------------------------------------------------------------------------------------------- */

				v6.SyncProfile = MigrateAddonSyncProfile(v5.mAddonSyncProfile, v6);

				/* -------------------------------------------------------------------------------------------------------- */

				v6.SetPrivateField("_installedAddons", MigrateInstalledAddons(v5.mInstalledAddOns, v6));
				// Runs after the migrated addon array is written into _installedAddons, so it
				// works from the migrated addons.
				v6.ResetInstalledAddonsByID();

				/* -------------------------------------------------------------------------------------------------------- */

				v6.SetPrivateField("_cachedScans", MigrateScanResults(v5.mCachedScans));

				/* -------------------------------------------------------------------------------------------------------- */

				v6.PreferenceUploadProfile = v5.mPreferenceUploadProfile;
				v6.IsPTR = v5.mIsPTR;
				v6.SortOrder = v5.mSortOrder;
				// Set last, so only an instance that passed every step above is returned with this
				// flag.
				v6.IsMigrated = true;

				return v6;
			}
			catch (Exception exe)
			{
				Logger.Error("Error migrating GameInstance: " + v5.mInstallPath, exe);
				return null;
			}
		}

		// Migration step: CGameInstance.mMetrics  -->  GameInstance.Metrics
		private static GameMetric MigrateGameMetrics(CGameMetric v5)
		{
			// Like the other class-typed helpers below, a null source gives null rather than an
			// empty object; the metric counters are copied one to one.
			if (v5 == null) return null;
			return new GameMetric
			{
				GameId             = v5.GameId,
				TimesSelected      = v5.TimesSelected,
				InfoClickWebsite   = v5.InfoClickWebsite,
				InfoClickChangeLog = v5.InfoClickChangeLog,
				InfoClickDescription = v5.InfoClickDescription,
				InfoClickDonate    = v5.InfoClickDonate,
				PlayButtonClick    = v5.PlayButtonClick,
				LocalSavesCount    = v5.LocalSavesCount,
				InstanceCount      = v5.InstanceCount,
				TabsUsed           = v5.TabsUsed,
				SnapshotCount      = v5.SnapshotCount,
				ColumnCount        = v5.ColumnCount
			};
		}

		// Migration step: CGameInstance.mAddonSyncProfile  --> GameInstance.SyncProfile
		private static Dratavo.Radium.AddonSync.CSyncProfile MigrateAddonSyncProfile(ModelsV5.CSyncProfile v5, AddonGameInstance gameInstance)
		{
			// GameInstanceGuid and the nested profile's game instance ID come from gameInstance,
			// so its Guid must be assigned before this runs.
			if (v5 == null) return null;
			var v6 = new Dratavo.Radium.AddonSync.CSyncProfile();
			v6.PreferenceEnabled          = v5.mPreferenceEnabled;
			v6.PreferenceAutoSync         = v5.mPreferenceAutoSync;
			// Unset nullable flags become false, as in MigrateGameInstance.
			v6.PreferenceAutoDelete       = v5.mPreferenceAutoDelete.HasValue && v5.mPreferenceAutoDelete.Value;
			v6.PreferenceBackupSavedVariables= v5.mPreferenceBackupSavedVariables.HasValue && v5.mPreferenceBackupSavedVariables.Value;
			v6.GameInstanceGuid     = gameInstance.Guid;
			v6.LastSyncDate               = v5.mLastSyncDate;
			v6.SetPrivateField("_syncProfileID",    v5.mSyncProfileID);
			v6.SetPrivateField("_savedVariablesProfile", MigrateAddonSettingsProfile(v5.mSavedVariablesProfile, gameInstance.Guid));
			return v6;
		}

		// CSyncProfile.mSavedVariablesProfile --> SyncProfile.SavedVariablesProfile
		private static AddOnSettingsProfile MigrateAddonSettingsProfile(CAddOnSettingsProfile v5, Guid gameInstanceID)
		{
			if (v5 == null) return null;
			var v6 = new AddOnSettingsProfile();
			v6.SyncProfileID     = v5.mSyncProfileID;
			v6.SetPrivateField("_currentFingerprint",   v5._currentFingerprint);
			v6.SetPrivateField("_gameInstanceID",   gameInstanceID);
			v6.SetPrivateField("_cachedScans",  MigrateAddOnSettingsScans(v5._cachedScans));
			return v6;
		}

		// CAddOnSettingsProfile.mCachedScans --> SavedVariablesProfile.CachedScans
		private static AddOnSettingsScan[] MigrateAddOnSettingsScans(List<CAddOnSettingsScan> v5s)
		{
			// A null list gives null; a null entry stays as a null element, since this result is
			// not filtered the way MigrateGameInstances filters its own.
			if (v5s == null) return null;
			var v6s = new List<AddOnSettingsScan>();
			foreach (var v5 in v5s)
			{
				v6s.Add(MigrateAddOnSettingsScan(v5));
			}
			return v6s.ToArray();
		}

		// CAddOnSettingsScan --> AddOnSettingsScan
		private static AddOnSettingsScan MigrateAddOnSettingsScan(CAddOnSettingsScan v5)
		{
			if (v5 == null) return null;
			return new AddOnSettingsScan
			{
				Timestamp = v5.Timestamp,
				RelativePath = v5.RelativePath,
				Fingerprint = v5.Fingerprint
			};
		}

		// CGameInstance.mInstalledAddons  -->  GameInstance.InstalledAddons
		private static AddonInstance[] MigrateInstalledAddons(CObservableAddOnList v5s, AddonGameInstance gameInstance)
		{
			// A null list gives null and null entries stay null. Each addon is built with a
			// reference to the new game instance.
			if (v5s == null) return null;
			var v6s = new List<AddonInstance>();
			foreach (var v5 in v5s)
			{
				v6s.Add(MigrateInstalledAddon(v5, gameInstance));
			}
			return v6s.ToArray();
		}

		// CInstalledAddon   -->  AddonInstance
		private static AddonInstance MigrateInstalledAddon(CInstalledAddOn v5, AddonGameInstance gameInstance)
		{
			if (v5 == null) return null;
			// Converted first because the AddonInstance constructor takes the installed file.
			var installedFile = MigrateAddonFile(v5.mInstalledFile);
			var v6 = new AddonInstance(v5.mAddOnId, installedFile, gameInstance, true);
			v6.DateInstalled = v5.mDateInstalled;
			v6.DateUpdated = v5.mDateUpdated;
			v6.ManifestName = v5.ManifestName; //the registered manifest name for this installed addon

			// v5.mSecurity* values are deprecated
			// v5.mStatus values are outdated and not user reliable

			v6.SetPrivateField("_isFuzzyMatch", v5.mIsFuzzyMatch);
			v6.SetPrivateField("_isModified", v5.mIsModified);
			v6.SetPrivateField("_isWorkingCopy", v5.mIsWorkingCopy);
			v6.SetPrivateField("_preferenceIsIgnored", v5.mPreferenceIsIgnored);
			v6.SetPrivateField("_preferenceAutoInstallUpdates", v5.mPreferenceAutoInstallUpdates);
			// A stored Release preference becomes null; Alpha and Beta become the matching
			// FileType, and any unlisted value goes through MigrateFileType, which logs and
			// returns Release.
			v6.SetPrivateField("_preferenceReleaseType", v5.mPreferredReleaseType == EFileType.Release ? null : (FileType?)MigrateFileType(v5.mPreferredReleaseType));
			v6.SetPrivateField("_preferenceAlternateFile", v5.mPreferenceAlternateFile);
			// Unlisted status values are logged and become OutOfDate.
			v6.SetPrivateField("_status", MigrateAddonStatus(v5.mStatus));

			return v6;
		}

		// CInstalledAddon.mInstalledFile  -->  AddonInstance.AddOnFile
		private static AddOnFile MigrateAddonFile(CAddOnFile v5)
		{
			if (v5 == null) return null;
			// Enum members go through the switch helpers below, and Dependencies and Modules
			// through list helpers that keep a null list as null.
			return new AddOnFile
			{
				Id = v5.Id,
				FileName = v5.FileName,
				FileDate = v5.FileDate,
				DownloadURL = v5.DownloadURL,
				IsAlternate = v5.IsAlternate,
				AlternateFileId = v5.AlternateFileId,
				IsAvailable = v5.IsAvailable,
				PackageFingerprint = v5.PackageFingerprint,
				Changelog = v5.Changelog,
				Fingerprints = v5.Fingerprints,
				FolderFingerprints = v5.FolderFingerprints,
				GameVersion = v5.GameVersion,
				ReleaseType = MigrateFileType(v5.ReleaseType),
				FileStatus = MigrateFileStatus(v5.FileStatus),
				Dependencies = MigrateAddonFileDependencies(v5.Dependencies),
				Modules = MigrateAddonModules(v5.Modules)
			};
		}

		// CAddonFile.Dependencies   -->  List<AddonFileDependency>
		private static List<AddOnFileDependency> MigrateAddonFileDependencies(List<CAddOnFileDependency> v5s)
		{
			// A null list gives null; null entries are kept as null elements.
			if (v5s == null) return null;
			var v6s = new List<AddOnFileDependency>();
			foreach (var v5 in v5s)
			{
				v6s.Add(MigrateAddonFileDependency(v5));
			}
			return v6s;
		}

		// CAddOnFileDependency -> AddOnFileDependency
		private static AddOnFileDependency MigrateAddonFileDependency(CAddOnFileDependency v5)
		{
			if (v5 == null) return null;
			return new AddOnFileDependency
			{
				AddOnId = v5.AddOnId,
				Type = MigrateDependencyType(v5.Type)
			};
		}

		// CAddOnFile.Modules       -->  List<AddonModule>
		private static List<AddOnModule> MigrateAddonModules(List<CAddOnModule> v5s)
		{
			// A null list gives null; null entries are kept as null elements.
			if (v5s == null) return null;
			var v6s = new List<AddOnModule>();
			foreach (var v5 in v5s)
			{
				v6s.Add(MigrateAddonModule(v5));
			}
			return v6s;
		}

		//  CAddonModule    --> AddonModule
		private static AddOnModule MigrateAddonModule(CAddOnModule v5)
		{
			if (v5 == null) return null;
			return new AddOnModule
			{
				Foldername = v5.Foldername,
				Fingerprint = v5.Fingerprint
			};
		}

		// CGameInstance.mCachedScans  --> GameInstance.CachedScans
		private static ScanResult[] MigrateScanResults(List<CScanResult> v5s)
		{
			// A null list gives null; null entries stay as null elements in the array.
			if (v5s == null) return null;
			var v6s = new List<ScanResult>();
			foreach (var v5 in v5s)
			{
				v6s.Add(MigrateScanResult(v5));
			}
			return v6s.ToArray();
		}

		// CScanResult      -->  ScanResult
		private static ScanResult MigrateScanResult(CScanResult v5)
		{
			if (v5 == null) return null;
			return new ScanResult
			{
				FileCount = v5.FileCount,
				Foldername = v5.Foldername,
				Fingerprint = v5.Fingerprint,
				SectionID = v5.SectionID,
				FileDateHash = v5.FileDateHash,
				IndividualFingerprints = v5.IndividualFingerprints,
				Timestamp = v5.Timestamp,
				LastWriteTimeUtc = v5.LastWriteTimeUtc,
				QueryTimestamp = v5.QueryTimestamp,
				Status = MigrateScanResultStatus(v5.Status)
			};
		}

		// mPreferenceReleaseType     --> PreferenceReleaseType
		// CAddonFile.ReleaseType     --> ReleaseType
		private static FileType MigrateFileType(EFileType v5)
		{
			// Maps member by member rather than by numeric value, so the two enums need not share
			// numbering; an unlisted value is logged and treated as Release.
			switch (v5)
			{
				case EFileType.Alpha: return FileType.Alpha;
				case EFileType.Beta: return FileType.Beta;
				case EFileType.Release: return FileType.Release;
				default:
					Logger.Warn(String.Format("Unknown '{0}' enum value '{1}'", typeof(EFileType).FullName, v5));
					return FileType.Release;
			}
		}

		// CAddonFile.FileStatus --> FileStatus
		private static FileStatus MigrateFileStatus(EFileStatus v5)
		{
			// Unlisted values are logged and become Normal.
			switch (v5)
			{
				case EFileStatus.Normal: return FileStatus.Normal;
				case EFileStatus.SemiNormal: return FileStatus.SemiNormal;
				case EFileStatus.Reported: return FileStatus.Reported;
				case EFileStatus.Malformed: return FileStatus.Malformed;
				case EFileStatus.Locked: return FileStatus.Locked;
				case EFileStatus.InvalidLayout: return FileStatus.InvalidLayout;
				case EFileStatus.Hidden: return FileStatus.Hidden;
				case EFileStatus.NeedsApproval: return FileStatus.NeedsApproval;
				case EFileStatus.Deleted: return FileStatus.Deleted;
				case EFileStatus.UnderReview: return FileStatus.UnderReview;
				case EFileStatus.MalwareDetected: return FileStatus.MalwareDetected;
				case EFileStatus.WaitingOnProject: return FileStatus.WaitingOnProject;
				case EFileStatus.ClientOnly: return FileStatus.ClientOnly;
				default:
					Logger.Warn(String.Format("Unknown '{0}' enum value '{1}'", typeof(EFileType).FullName, v5));
					return FileStatus.Normal;
			}
		}

		// CAddonFileDependency.Type   --> AddonFileDependency.Type
		private static DependencyType MigrateDependencyType(EDependencyType v5)
		{
			// Unlisted values are logged and become Required.
			switch (v5)
			{
				case EDependencyType.Required: return DependencyType.Required;
				case EDependencyType.Optional: return DependencyType.Optional;
				case EDependencyType.Embedded: return DependencyType.Embedded;
				default:
					Logger.Warn(String.Format("Unknown '{0}' enum value '{1}'", typeof(EFileType).FullName, v5));
					return DependencyType.Required;
			}
		}

		// CScanResult.Status  --> ScanResult.Status
		private static Dratavo.Radium.Enumerations.EScanResultStatus MigrateScanResultStatus(ModelsV5.EScanResultStatus v5)
		{
			// Unlisted values are logged and become Success.
			switch (v5)
			{
				case ModelsV5.EScanResultStatus.Success: return Dratavo.Radium.Enumerations.EScanResultStatus.Success;
				case ModelsV5.EScanResultStatus.DirectoryNotFound: return Dratavo.Radium.Enumerations.EScanResultStatus.DirectoryNotFound;
				case ModelsV5.EScanResultStatus.EmptyDirectory: return Dratavo.Radium.Enumerations.EScanResultStatus.EmptyDirectory;
				case ModelsV5.EScanResultStatus.SecurityException: return Dratavo.Radium.Enumerations.EScanResultStatus.SecurityException;
				case ModelsV5.EScanResultStatus.UnknownException: return Dratavo.Radium.Enumerations.EScanResultStatus.UnknownException;
				default:
					Logger.Warn(String.Format("Unknown '{0}' enum value '{1}'", typeof(EFileType).FullName, v5));
					return Dratavo.Radium.Enumerations.EScanResultStatus.Success;
			}
		}

		// CInstalledAddon.mStatus  --> AddonInstance.Status
		private static Dratavo.Radium.Enumerations.EAddOnStatus MigrateAddonStatus(ModelsV5.EAddOnStatus v5)
		{
			// Member-by-member mapping; unlisted values are logged and become OutOfDate.
			switch (v5)
			{
				case ModelsV5.EAddOnStatus.OutOfDate: return Dratavo.Radium.Enumerations.EAddOnStatus.OutOfDate;
				case ModelsV5.EAddOnStatus.RecentlyUpdated: return Dratavo.Radium.Enumerations.EAddOnStatus.RecentlyUpdated;
				case ModelsV5.EAddOnStatus.Normal: return Dratavo.Radium.Enumerations.EAddOnStatus.Normal;
				case ModelsV5.EAddOnStatus.WorkingCopy: return Dratavo.Radium.Enumerations.EAddOnStatus.WorkingCopy;
				case ModelsV5.EAddOnStatus.Ignored: return Dratavo.Radium.Enumerations.EAddOnStatus.Ignored;
				case ModelsV5.EAddOnStatus.Pending: return Dratavo.Radium.Enumerations.EAddOnStatus.Pending;
				default:
					Logger.Warn(String.Format("Unknown '{0}' enum value '{1}'", typeof(EFileType).FullName, v5));
					return Dratavo.Radium.Enumerations.EAddOnStatus.OutOfDate;
			}
		}

		#endregion
	}
}
