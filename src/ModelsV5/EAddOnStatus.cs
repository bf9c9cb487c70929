/*
 * Old database add-on status; lacks Enumerations.EAddOnStatus's Corrupted value.
 */
using System;

namespace Dratavo.Radium.Addons.Migration.ModelsV5
{
    [Serializable]
    internal enum EAddOnStatus
    {
        OutOfDate,
        RecentlyUpdated,
        Normal,
        WorkingCopy,
        Ignored,
        Pending
    }
}
