/*
 * Old database release type; matches FileType in name and order.
 */
using System;

namespace Dratavo.Radium.Addons.Migration.ModelsV5
{
    [Serializable]
    internal enum EFileType
    {
        Alpha,
        Beta,
        Release
    }
}
