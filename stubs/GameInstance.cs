// Stand-in for the desktop app's store of game instances (Dratavo.Radium.Games), which cannot be
// had: the instances, in the order added, each under its Guid, kept in
// Radium/GameInstances.json under LocalApplicationData.
using System;
using System.Collections.Generic;
using System.IO;

using Dratavo.AddOns;
using Newtonsoft.Json;

namespace Dratavo.Radium.Games
{
    public static class GameInstance<TGame, TAddon>
        where TGame : AddonGameInstance
    {
        private static List<TGame> _instances;

        private static String FilePath
        {
            get { return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Radium", "GameInstances.json"); }
        }

        /// <summary>
        /// Loaded on first use from GameInstances.json, when the file exists.
        /// </summary>
        public static IEnumerable<TGame> GetAllInstances()
        {
            if (_instances == null)
            {
                _instances = File.Exists(FilePath)
                    ? JsonConvert.DeserializeObject<List<TGame>>(File.ReadAllText(FilePath))
                    : new List<TGame>();
            }

            return _instances;
        }

        public static void Add(TGame instance)
        {
            GetAllInstances();
            _instances.Add(instance);
        }

        /// <summary>
        /// The instance takes the Guid and the place of the one under it.
        /// </summary>
        public static void Replace(Guid guid, TGame instance)
        {
            GetAllInstances();
            instance.Guid = guid;
            _instances[_instances.FindIndex(i => i.Guid == guid)] = instance;
        }

        public static void SaveInstancesToDisk()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(FilePath));
            File.WriteAllText(FilePath, JsonConvert.SerializeObject(GetAllInstances(), Formatting.Indented));
        }
    }
}
