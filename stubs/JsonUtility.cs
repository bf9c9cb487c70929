// Stand-in for the desktop app's JsonUtility (Dratavo.Radium.Utilities), which cannot be had.
using System.IO;
using System.Xml;

using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Dratavo.Radium.Utilities
{
    public static class JsonUtility
    {
        /// <summary>
        /// Reads the XML file as a JObject, through Newtonsoft.Json's XML conversion: attributes
        /// become "@name" keys. A file that isn't XML throws.
        /// </summary>
        public static JObject LoadXmlAsJObject(FileInfo file)
        {
            var document = new XmlDocument();
            document.Load(file.FullName);
            return JObject.Parse(JsonConvert.SerializeXmlNode(document));
        }
    }
}
