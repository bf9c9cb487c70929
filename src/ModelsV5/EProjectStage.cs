using System;

namespace Dratavo.Radium.Addons.Migration.ModelsV5
{
    /// <summary>
    /// The stage of an AddOn project (CAddOn.Stage). No value of it is named anywhere in the
    /// migration.
    /// </summary>
    [Serializable]
    internal enum EProjectStage
    {
    }
}
