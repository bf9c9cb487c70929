using System;

namespace Dratavo.Radium.Addons.Migration.ModelsV5
{
    /// <summary>
    /// The kind of a CSyncTransaction. No value of it is named anywhere in the migration.
    /// </summary>
    [Serializable]
    internal enum ESyncTransactionType
    {
    }
}
