namespace Dratavo.Radium.Addons.Migration
{
    /// <summary>
    /// The outcome of one Migrator step: NoError, or the stage at which it failed.
    /// </summary>
    public enum MigrationStatus
    {
        NoError,
        SettingsReadException,
        SettingsParseException,
        SettingsValueReadException,
        SettingsWriteException,
        DatabaseFileNotFound,
        DatabaseParseException,
        DatabaseReadException
    }
}
