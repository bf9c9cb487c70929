/*
 * Checks how SettingsFinder picks a data folder under Apps\2.0\Data in LocalApplicationData. Among
 * folders holding GameInstanceDatabase.dat, the first test expects the most recently written one
 * that the finder accepts, and the same folder for the database and for user.config. When nothing
 * exists, every finder and GetV5SessionInfo are expected to return null.
 */
using System;
using System.IO;

using Xunit;

namespace Dratavo.Radium.Addons.Migration.Tests
{
    public class SettingsFinderTests
    {
        private static readonly String DataPath = Path.Combine(TestFolders.AppData, "Apps", "2.0", "Data");

        [Fact]
        public void FindsTheDataFolderWhoseDatabaseWasWrittenLast()
        {
            var older = WriteDatabase("curs..tion_9e9e83ddf3ed3ead_0005.0001_aaaa", DateTime.UtcNow.AddDays(-2));
            var newer = WriteDatabase("curs..tion_9e9e83ddf3ed3ead_0005.0002_bbbb", DateTime.UtcNow.AddDays(-1));
            // This database is the newest, yet the expected result is newer, so this folder's name
            // must rule it out.
            WriteDatabase("other_0005.0003_cccc", DateTime.UtcNow);
            // Puts user.config under newer's sub folder, where FindV5UserSettings is expected to
            // find it.
            TestFolders.WriteUserConfig(newer);
            try
            {
                Assert.Equal(newer, SettingsFinder.FindV5SettingsPath());
                Assert.Equal(Path.Combine(newer, "GameInstanceDatabase.dat"), SettingsFinder.FindV5GameInstanceDatabase().FullName);
                Assert.Equal(Path.Combine(newer, "sub", "user.config"), SettingsFinder.FindV5UserSettings().FullName);
            }
            finally
            {
                // Removes the whole Apps tree, so NothingFoundGivesNull, which reads the same
                // AppData, finds no data folders.
                Directory.Delete(Path.Combine(TestFolders.AppData, "Apps"), true);
            }
        }

        [Fact]
        public void NothingFoundGivesNull()
        {
            Assert.Null(Migrator.GetV5SessionInfo(TestFolders.NewFolder()));
            Assert.Null(SettingsFinder.FindV5SettingsPath());
            Assert.Null(SettingsFinder.FindV5GameInstanceDatabase());
            Assert.Null(SettingsFinder.FindV5UserSettings());
        }

        private static String WriteDatabase(String folderName, DateTime written)
        {
            var data = Directory.CreateDirectory(Path.Combine(DataPath, "QEWK1EJR.0G2", folderName, "Data")).FullName;
            var database = Path.Combine(data, "GameInstanceDatabase.dat");
            File.WriteAllText(database, "");
            // The timestamp is set after writing, because writing the file stamps it with the
            // current time.
            File.SetLastWriteTimeUtc(database, written);
            return data;
        }
    }
}
