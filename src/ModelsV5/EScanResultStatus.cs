/*
 * Old database scan result status; matches Enumerations.EScanResultStatus in names and order.
 */
using System;

namespace Dratavo.Radium.Addons.Migration.ModelsV5
{
    [Serializable]
    internal enum EScanResultStatus
    {
        Success,
        DirectoryNotFound,
        EmptyDirectory,
        SecurityException,
        UnknownException
    }
}
