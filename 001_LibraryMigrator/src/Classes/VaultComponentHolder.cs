/*
 * Wraps a single VaultComponent reference in a settable property.
 */
namespace LibraryMigrator.Classes
{
    public class VaultComponentHolder
    {
        public VaultComponent Component { get; set; }
    }
}
