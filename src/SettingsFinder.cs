using System;
using System.Linq;
using System.IO;

using Dratavo.Logging;

namespace Dratavo.Radium.Addons.Migration
{
    public static class SettingsFinder
    {
        private static readonly String DataPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Apps", "2.0", "Data");
        /// <summary>
        /// The trailing '*' matches any folder whose name starts with this prefix.
        /// </summary>
        private const String DirPattern = "curs..tion_9e9e83ddf3ed3ead*";
        private const String GameInstanceDatabaseFileName = "GameInstanceDatabase.dat";
        private const String UserSettingsFileName = "user.config";

        public static String FindV5SettingsPath()
        {
            // Any error during the search is logged and returned as null, the same as finding
            // nothing.
            try 
	        {
                if (!Directory.Exists(DataPath))
                {
                    return null;
                }

                // Get all folders in the base data path
                var settingsPath = Directory
                    .GetDirectories(DataPath, DirPattern, SearchOption.AllDirectories)
                    .Select(d => new { Folder = d, File = new FileInfo(Path.Combine(d, "Data", GameInstanceDatabaseFileName)) }) // Map them into new objects that include the expected location of the settings file.
                    .Where(a => a.File.Exists) // Check that the settings file aligned with the folder exists.
                    .OrderByDescending(a => a.File.LastWriteTime) // Get the last updated settings file (which should be the last used instance of Radium v5 if multiple exist)
                    .Select(a => a.File.DirectoryName) // Select the found path as the result and return it.
                    .FirstOrDefault();

                // When several folders match, the most recently written database wins. The result
                // is the Data folder holding that database, which is the folder
                // FindV5GameInstanceDatabase combines the file name with.
                return settingsPath;
	        }
	        catch (Exception ex)
	        {
                Logger.Warn(ex);
                return null;
	        }
        }

        public static FileInfo FindV5GameInstanceDatabase(String v5SettingsPath = null)
        {
            // A null argument triggers the search. A given path must be the folder that directly
            // contains the database file.
            v5SettingsPath = v5SettingsPath ?? FindV5SettingsPath();
            if (v5SettingsPath == null)
            {
                return null;
            }

            var fileInfo = new FileInfo(Path.Combine(v5SettingsPath, GameInstanceDatabaseFileName));
            if (!fileInfo.Exists)
            {
                return null;
            }

            return fileInfo;
        }

        public static FileInfo FindV5UserSettings(String v5SettingsPath = null)
        {
            v5SettingsPath = v5SettingsPath ?? FindV5SettingsPath();
            if (v5SettingsPath == null)
            {
                return null;
            }

            // The name has no wildcard, so only files named exactly "user.config" match, in any
            // subfolder. When there are several, the first one enumerated is taken. Unlike in
            // FindV5SettingsPath, errors from this search are not caught here.
            var fileInfo = Directory
                .EnumerateFiles(v5SettingsPath, UserSettingsFileName, SearchOption.AllDirectories)
                .Select(f => new FileInfo(f))
                .FirstOrDefault();

            if (fileInfo == null || !fileInfo.Exists)
            {
                return null;
            }

            return fileInfo;
        }
    }
}
