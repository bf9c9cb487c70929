using System;
using System.IO;
using System.Runtime.CompilerServices;

using Xunit;

// The tests share LocalApplicationData, where the stand-ins keep their files, so they run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Dratavo.Radium.Addons.Migration.Tests
{
    static class TestFolders
    {
        /// <summary>
        /// LocalApplicationData for every test (on Linux it is $XDG_DATA_HOME), set before any
        /// code reads it.
        /// </summary>
        public static readonly String AppData = Path.Combine(Path.GetTempPath(), "migration-tests-" + Guid.NewGuid());

        [ModuleInitializer]
        internal static void Init()
        {
            Directory.CreateDirectory(AppData);
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", AppData);
        }

        public static String NewFolder()
        {
            return Directory.CreateDirectory(Path.Combine(AppData, Guid.NewGuid().ToString())).FullName;
        }

        /// <summary>
        /// Writes a user.config below the folder with the given settings, as the old client saved
        /// them.
        /// </summary>
        public static void WriteUserConfig(String folder, params (String Name, String Value)[] settings)
        {
            var xml = "<?xml version=\"1.0\" encoding=\"utf-8\"?><configuration><userSettings><Dratavo.DratavoClient.Common.Properties.Settings>";
            foreach (var setting in settings)
            {
                xml += "<setting name=\"" + setting.Name + "\" serializeAs=\"String\"><value>" + setting.Value + "</value></setting>";
            }
            xml += "</Dratavo.DratavoClient.Common.Properties.Settings></userSettings></configuration>";
            Directory.CreateDirectory(Path.Combine(folder, "sub"));
            File.WriteAllText(Path.Combine(folder, "sub", "user.config"), xml);
        }
    }
}
