/*
 * Entry point that builds an empty AddonSettings and passes it to Migrator.MigrateSettings with a
 * fixed settings folder and the "user.config" file name.
 */
using Dratavo.Radium.Desktop.Models.Addons;

namespace Dratavo.Radium.Addons.Migration
{
    class Program
    {
        static void Main(string[] args)
        {
            AddonSettings addonSettings = new AddonSettings();
            Migrator.MigrateSettings(addonSettings, @"C:\Users\sampleuser\AppData\Local\Apps\2.0\Data\QEWK1EJR.0G2\1890YJQM.J84\curs..tion_9e9e83ddf3ed3ead_0005.0001_fb8944c2684f5b6c", "user.config");
        }
    }
}
