using System;

namespace Dratavo.Radium.Addons.Migration
{
    /// <summary>
    /// What a Migrator step returns: its status, and a message that is null on success.
    /// </summary>
    public class MigrationResult
    {
        public MigrationResult(MigrationStatus status, String message)
        {
            this.Status = status;
            this.Message = message;
        }

        public MigrationStatus Status { get; }

        public String Message { get; }
    }
}
