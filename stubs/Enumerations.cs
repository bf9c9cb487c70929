// Stand-ins for the desktop app's enumerations (Dratavo.Radium.Enumerations), which cannot be had.
namespace Dratavo.Radium.Enumerations
{
    public enum EScanResultStatus
    {
        Success,
        DirectoryNotFound,
        EmptyDirectory,
        SecurityException,
        UnknownException
    }

    public enum EAddOnStatus
    {
        OutOfDate,
        RecentlyUpdated,
        Normal,
        WorkingCopy,
        Ignored,
        Pending,
        Corrupted
    }
}
