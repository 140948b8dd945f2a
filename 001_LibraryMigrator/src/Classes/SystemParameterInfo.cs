/*
 * Pairs a system parameter name with a flag saying whether it is visible.
 */
namespace LibraryMigrator.Classes
{
    public class SystemParameterInfo
    {
        public string Name { get; set; }
        public bool IsVisible { get; set; }
    }
}
