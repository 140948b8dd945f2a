/*
 * Holds a manufacturer or supplier name together with its part number.
 */
namespace LibraryMigrator.Classes
{
    public class PartChoiceSourceInfo
    {
        public string ManufacturerOrSupplierName { get; set; }
        public string ManufacturerOrSupplierPartNumber { get; set; }
    }
}
