/*
 * File status in the old database, bound by V5SerializationBinder; its values match FileStatus in
 * name and order.
 */
using System;

namespace Dratavo.Radium.Addons.Migration.ModelsV5
{
    [Serializable]
    internal enum EFileStatus
    {
        Normal,
        SemiNormal,
        Reported,
        Malformed,
        Locked,
        InvalidLayout,
        Hidden,
        NeedsApproval,
        Deleted,
        UnderReview,
        MalwareDetected,
        WaitingOnProject,
        ClientOnly
    }
}
