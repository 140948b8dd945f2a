using System;

namespace LibraryMigrator.Classes
{
    /// <summary>
    /// Thrown at the next check point after the user has stopped a running migration.
    /// </summary>
    public class StopException : Exception
    {
    }
}
