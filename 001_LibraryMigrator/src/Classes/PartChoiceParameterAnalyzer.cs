/*
 * Guesses which pairs of source parameter names hold a supplier or manufacturer name and its part
 * number, and produces part choice field maps for them. GetAutoMappedPartChoiceFieldList runs
 * three passes: supplier masks, manufacturer masks, and the extended Mfg{n} patterns. Each pass
 * collects name-field and part-number-field candidates through AnalyseParameters or
 * AnalyseParametersExt. These call FindParameter repeatedly with a mask, a separator and a running
 * index. Each name candidate is then paired with the first part-number candidate that shares its
 * index and separator. All matching ignores case, and the returned maps keep the parameter names
 * as they are spelled in the input list.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace LibraryMigrator.Classes
{
    public static class PartChoiceParameterAnalyzer
    {
        /// <summary>
        /// Mask arrays are searched in their listed order. That order decides which part-number
        /// candidate a name field is paired with, because pairing takes the first match.
        /// </summary>
        static string[] supplyChainSupplierNameFieldMaskList = new string[]
        {
            "Supplier"
        };

        static string[] supplyChainSupplierPartNumberFieldMaskList = new string[]
        {
            "Supplier Part Number"
        };

        static string[] supplyChainManufacturerNameFieldMaskList = new string[]
        {
            "Manufacturer", "ManufacturerName", "Manufacturer Name", "Mfg"
        };

        static string[] supplyChainManufacturerPartNumberFieldMaskList = new string[]
        {
            "ManufacturerPartNumber", "Manufacturer Part Number", "ManufacturerPN", "Manufacturer PN", "MPN", "PartNum", "PartNumber", "Part Number", "PartNo", "Part No", "MfgPartNumber"
        };

        /// <summary>
        /// Extended masks are format strings: {0} is replaced by the running index, giving names
        /// such as Mfg1 and Mfg1PartNumber with no separator.
        /// </summary>
        static string[] supplyChainManufacturerNameFieldMaskExtList = new string[]
        {
            "Mfg{0}"
        };

        static string[] supplyChainManufacturerPartNumberFieldMaskExtList = new string[]
        {
            "Mfg{0}PartNumber"
        };

        /// <summary>
        /// Separators tried between a mask and its index. The empty one yields names like
        /// Supplier1; the others yield Supplier 1, Supplier-1 and Supplier_1.
        /// </summary>
        static string[] supplyChainFieldSeparatorList = new string[]
        {
            "", " ", "-", "_"
        };

        /// <summary>
        /// Builds mask + separator + index and returns the first list entry equal to it ignoring
        /// case, or null. The result keeps the entry's own spelling plus the separator and index
        /// used, which the pairing step compares. Example: mask "MPN", separator "_" and index 2
        /// look for "MPN_2", which would match "mpn_2".
        /// </summary>
        private static MatchedParameter FindParameter(List<string> parameterNameList, string searchParameterName, string paramSeparator, int? paramIndex)
        {
            string combinedParameterName = searchParameterName;

            // Append the separator if present
            if (!String.IsNullOrEmpty(paramSeparator))
            {
                combinedParameterName += paramSeparator;
            }

            // Append the index if present
            if (paramIndex.HasValue)
            {
                combinedParameterName += paramIndex.ToString();
            }

            foreach (string paramName in parameterNameList)
            {
                if (paramName.Equals(combinedParameterName, StringComparison.OrdinalIgnoreCase))
                {
                    return new MatchedParameter()
                    {
                        ParameterName = paramName,
                        Separator = paramSeparator,
                        Index = paramIndex
                    };
                }
            }

            return null;
        }

        /// <summary>
        /// Tries every separator for one index and returns all hits. A list holding both "Supplier
        /// 1" and "Supplier_1" therefore yields two candidates for index 1. An empty result tells
        /// the caller to stop counting.
        /// </summary>
        private static List<MatchedParameter> FindParameterBySeparatorList(List<string> paramNameList, string searchParameterName, string[] paramSeparatorList, int paramIndex)
        {
            List<MatchedParameter> matchedList = new List<MatchedParameter>();
            MatchedParameter matchedParam;

            // Process each separator
            foreach (string paramSeparator in paramSeparatorList)
            {
                matchedParam = FindParameter(paramNameList, searchParameterName, paramSeparator, paramIndex);
                if (matchedParam != null)
                {
                    matchedList.Add(matchedParam);
                }
            }

            return matchedList;
        }

        /// <summary>
        /// For each mask, adds the bare name if present (index null, separator empty), then indexed
        /// variants from 1 upward until an index has no hit under any separator.
        /// </summary>
        private static List<MatchedParameter> AnalyseParameters(List<string> paramNameList, string[] paramNameMaskList, string[] paramSeparatorList)
        {
            List<MatchedParameter> matchedList = new List<MatchedParameter>();
            MatchedParameter matchedParam = null;
            List<MatchedParameter> matchedByIndex;
            int paramIndex;

            // Process each parameter mask
            foreach (string paramNameMask in paramNameMaskList)
            {
                // Try to find the parameter with no separator and no index
                matchedParam = FindParameter(paramNameList, paramNameMask, String.Empty, null);
                if (matchedParam != null)
                {
                    matchedList.Add(matchedParam);
                }

                // Then try to find the parameters with the index
                paramIndex = 1;
                // The search stops at the first missing index. Supplier1 and Supplier3 without
                // Supplier2 give only Supplier1, and indices above the first gap are never found.
                while(true)
                {
                    // Try to find the parameters with the different separators
                    matchedByIndex = FindParameterBySeparatorList(paramNameList, paramNameMask, paramSeparatorList, paramIndex);
                    if (!matchedByIndex.Any())
                    {
                        // If none of them present - stop the search
                        break;
                    }

                    matchedList.AddRange(matchedByIndex);
                    paramIndex++;
                }

            }

            return matchedList;
        }

        /// <summary>
        /// Uses the same counting scheme for the format masks, but each name is looked up whole
        /// with no separator. The loop index is written onto the match afterwards because
        /// FindParameter was called without one. Stops at the first index that has no parameter.
        /// </summary>
        private static List<MatchedParameter> AnalyseParametersExt(List<string> paramNameList, string[] paramNameMaskList)
        {
            List<MatchedParameter> matchedList = new List<MatchedParameter>();

            int paramIndex;
            string searchParameterName;
            MatchedParameter matchedParam = null;

            // Process each parameter mask
            foreach (string paramNameMask in paramNameMaskList)
            {
                // Find the parameters with the index
                paramIndex = 1;
                while (true)
                {
                    searchParameterName = String.Format(paramNameMask, paramIndex);

                    // Try to find the parameter
                    matchedParam = FindParameter(paramNameList, searchParameterName, String.Empty, null);

                    // If none of them present - stop the search
                    if (matchedParam == null)
                    {
                        break;
                    }

                    matchedParam.Index = paramIndex;
                    matchedList.Add(matchedParam);
                    paramIndex++;
                }
            }

            return matchedList;
        }

        /// <summary>
        /// Returns maps in pass order: supplier maps (IsSupplierData true), then manufacturer, then
        /// extended manufacturer. An empty input yields an empty result. Example: ["Supplier 1",
        /// "Supplier Part Number 1", "Manufacturer", "MPN"] gives "Supplier 1 - Supplier Part
        /// Number 1" and "Manufacturer - MPN".
        /// </summary>
        public static List<PartChoiceFieldMap> GetAutoMappedPartChoiceFieldList(List<string> paramNameList)
        {
            List<PartChoiceFieldMap> partChoiceFieldMapList = new List<PartChoiceFieldMap>();

            // Analyse supplier info
            var supplierNameParamList = AnalyseParameters(paramNameList, supplyChainSupplierNameFieldMaskList, supplyChainFieldSeparatorList);
            var supplierPartNumberParamList = AnalyseParameters(paramNameList, supplyChainSupplierPartNumberFieldMaskList, supplyChainFieldSeparatorList);
            MatchedParameter matchedSupplierPartNumberParam;
            PartChoiceFieldMap partChoiceFieldMap;

            foreach (var supplierNameParam in supplierNameParamList)
            {
                // A pair needs equal index and equal separator. Bare names have a null index and
                // an empty separator, so they pair only with bare part numbers. A name without a
                // partner is dropped, and one part-number field may be paired with several names.
                matchedSupplierPartNumberParam = supplierPartNumberParamList.FirstOrDefault(i => ( i.Index == supplierNameParam.Index && i.Separator == supplierNameParam.Separator));
                if (matchedSupplierPartNumberParam != null)
                {
                    partChoiceFieldMap = new PartChoiceFieldMap()
                    {
                        Id = String.Format("{0} - {1}", supplierNameParam.ParameterName, matchedSupplierPartNumberParam.ParameterName),
                        IsSupplierData = true,
                        ManufacturerOrSupplierNameFieldName = supplierNameParam.ParameterName,
                        ManufacturerOrSupplierPartNumberFieldName = matchedSupplierPartNumberParam.ParameterName
                    };

                    partChoiceFieldMapList.Add(partChoiceFieldMap);
                }
            }

            // Analyse manufacturer info
            var manufacturerNameParamList = AnalyseParameters(paramNameList, supplyChainManufacturerNameFieldMaskList, supplyChainFieldSeparatorList);
            var manufacturerPartNumberParamList = AnalyseParameters(paramNameList, supplyChainManufacturerPartNumberFieldMaskList, supplyChainFieldSeparatorList);
            MatchedParameter matchedManufacturerPartNumberParam;
            PartChoiceFieldMap partChoiceFieldMapManufacturer;

            foreach (var manufacturerNameParam in manufacturerNameParamList)
            {
                // Same rule for manufacturers. For example, if both "Manufacturer" and "Mfg" are
                // present with only "MPN", two maps sharing MPN result.
                matchedManufacturerPartNumberParam = manufacturerPartNumberParamList.FirstOrDefault(i => (i.Index == manufacturerNameParam.Index && i.Separator == manufacturerNameParam.Separator));
                if (matchedManufacturerPartNumberParam != null)
                {
                    partChoiceFieldMapManufacturer = new PartChoiceFieldMap()
                    {
                        Id = String.Format("{0} - {1}", manufacturerNameParam.ParameterName, matchedManufacturerPartNumberParam.ParameterName),
                        IsSupplierData = false,
                        ManufacturerOrSupplierNameFieldName = manufacturerNameParam.ParameterName,
                        ManufacturerOrSupplierPartNumberFieldName = matchedManufacturerPartNumberParam.ParameterName
                    };

                    partChoiceFieldMapList.Add(partChoiceFieldMapManufacturer);
                }
            }

            // Analyse manufacturer extended info
            var manufacturerNameParamListExt = AnalyseParametersExt(paramNameList, supplyChainManufacturerNameFieldMaskExtList);
            var manufacturerPartNumberParamListExt = AnalyseParametersExt(paramNameList, supplyChainManufacturerPartNumberFieldMaskExtList);
            MatchedParameter matchedManufacturerPartNumberParamExt;
            PartChoiceFieldMap partChoiceFieldMapManufacturerExt;

            foreach (var manufacturerNameParamExt in manufacturerNameParamListExt)
            {
                // Extended matches all carry an empty separator, so only the index is compared. A
                // parameter such as Mfg1 can also appear in the earlier manufacturer pass, paired
                // with a different part-number field.
                matchedManufacturerPartNumberParamExt = manufacturerPartNumberParamListExt.FirstOrDefault(i => (i.Index == manufacturerNameParamExt.Index));
                if (matchedManufacturerPartNumberParamExt != null)
                {
                    partChoiceFieldMapManufacturerExt = new PartChoiceFieldMap()
                    {
                        Id = String.Format("{0} - {1}", manufacturerNameParamExt.ParameterName, matchedManufacturerPartNumberParamExt.ParameterName),
                        IsSupplierData = false,
                        ManufacturerOrSupplierNameFieldName = manufacturerNameParamExt.ParameterName,
                        ManufacturerOrSupplierPartNumberFieldName = matchedManufacturerPartNumberParamExt.ParameterName
                    };

                    partChoiceFieldMapList.Add(partChoiceFieldMapManufacturerExt);
                }
            }

            return partChoiceFieldMapList;
        }

    }
}
