using System;
using System.IO;
using System.Reflection;
using System.Runtime.Serialization;

namespace Dratavo.Radium.Addons.Migration
{
    /// <summary>
    /// Binds the types that the old client's database names in the namespace Dratavo.AddOns, in
    /// its own assembly, to the ModelsV5 class of the same name, whatever assembly the stream
    /// names. This holds for the root type, for field types and for generic arguments, as in
    /// Dratavo.AddOns.BaseCacheableCollection`1[[Dratavo.AddOns.CObservableGameInstanceList, ...]].
    /// Every other type binds as usual.
    /// </summary>
    internal class V5SerializationBinder : SerializationBinder
    {
        private const String V5Namespace = "Dratavo.AddOns.";
        private const String ModelsNamespace = "Dratavo.Radium.Addons.Migration.ModelsV5.";

        public override Type BindToType(String assemblyName, String typeName)
        {
            // Null lets the formatter bind the type as usual.
            if (!typeName.Contains(V5Namespace))
            {
                return null;
            }

            return Type.GetType(typeName + ", " + assemblyName, LoadAssembly, FindType, true);
        }

        private static Assembly LoadAssembly(AssemblyName assemblyName)
        {
            try
            {
                return Assembly.Load(assemblyName);
            }
            catch (IOException)
            {
                // The old client's assembly is not here: FindType finds its types by name alone.
                return typeof(V5SerializationBinder).Assembly;
            }
        }

        private static Type FindType(Assembly assembly, String typeName, Boolean ignoreCase)
        {
            if (typeName.StartsWith(V5Namespace))
            {
                var modelsTypeName = ModelsNamespace + typeName.Substring(V5Namespace.Length);
                return typeof(V5SerializationBinder).Assembly.GetType(modelsTypeName, true, ignoreCase);
            }

            return assembly == null ? Type.GetType(typeName, true, ignoreCase) : assembly.GetType(typeName, true, ignoreCase);
        }
    }
}
