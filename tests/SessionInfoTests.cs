/*
 * Checks that GetV5SessionInfo picks the username and the encrypted password out of a written
 * user.config, returning the stored password text exactly as saved.
 */
using Xunit;

namespace Dratavo.Radium.Addons.Migration.Tests
{
    public class SessionInfoTests
    {
        [Fact]
        public void GetV5SessionInfoReadsTheSavedAccount()
        {
            var folder = TestFolders.NewFolder();
            // ShowHeader comes first and has nothing to do with the account, so the lookup must
            // find the account entries by name.
            TestFolders.WriteUserConfig(folder, ("ShowHeader", "True"), ("Username", "sampleuser"), ("EncryptedPassword", "AQAAAN=="));

            var account = Migrator.GetV5SessionInfo(folder);

            Assert.Equal("sampleuser", account.Username);
            Assert.Equal("AQAAAN==", account.Password);
        }
    }
}
