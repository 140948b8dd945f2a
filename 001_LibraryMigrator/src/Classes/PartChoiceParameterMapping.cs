/*
 * Result types of the part choice analysis: a matched parameter with its separator and index, and
 * a name/part-number field pairing.
 */
using System;

namespace LibraryMigrator.Classes
{
    public class MatchedParameter
    {
        public string ParameterName { get; set; }
        public string Separator { get; set; }
        /// <summary>
        /// Null for a bare name matched without an index.
        /// </summary>
        public int? Index { get; set; }
    }

    public class PartChoiceFieldMap
    {
        public string Id { get; set; }
        public bool IsSupplierData { get; set; }
        public string ManufacturerOrSupplierNameFieldName { get; set; }
        public string ManufacturerOrSupplierPartNumberFieldName { get; set; }
    }
}
