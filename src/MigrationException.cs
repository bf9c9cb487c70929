/*
 * Defines the error raised when a value cannot be migrated between two types, naming both types by
 * full name.
 */
namespace Dratavo.Radium.Addons.Migration
{
        using System;
        using System.Linq;

        public class MigrationException : Exception
        {
                public MigrationException(Type tFrom, Type tTo)
                        : base(string.Format("Error migrating from type '{0}' to type '{1}'", tFrom.FullName, tTo.FullName))
                {

                }
        }
}
