/*
 * Old database dependency kind; same order as DependencyType.
 */
using System;

namespace Dratavo.Radium.Addons.Migration.ModelsV5
{
    [Serializable]
    internal enum EDependencyType
    {
        Required,
        Optional,
        Embedded
    }
}
