/*
 * Turns vault operation results into exceptions and looks up mapped parameter values. Each
 * HandleVaultResult and HandleFirstEditResult overload unwraps its result and passes it on until
 * the boolean overload decides, which throws when success is false; callers simply continue when
 * nothing is thrown. The two lookups search ParameterMapping entries by vault parameter name,
 * ignoring case.
 */
using DXP;
using System;
using System.Collections.Generic;
using System.Linq;

namespace LibraryMigrator.Classes
{
    public static class Common
    {
        /// <summary>
        /// Throws only when success is false. A blank or whitespace description is replaced by the
        /// default prefix, and the message is appended after one space, e.g. "Save failed:" and
        /// "Denied" give "Save failed: Denied".
        /// </summary>
        public static void HandleVaultResult(bool success, string message, string description)
        {
            if (!success)
            {
                string text = (string.IsNullOrWhiteSpace(description) ? "A problem has occurred talking to your release vault:" : description);
                throw new Exception(text + " " + message);
            }
        }
        public static void HandleVaultResult(IEDM_Result result, string description)
        {
            if (result == null)
            {
                // The null case throws here through the boolean overload, so the call below never
                // runs with a null result.
                HandleVaultResult(false, "No response received.", description);
            }
            HandleVaultResult(result.GetSuccess(), result.GetMessage(), description);
        }
        public static void HandleVaultResult(IEDM_AsyncResult result, string description)
        {
            if (result == null)
            {
                // Throws for a null result before the helper below is asked for its output.
                HandleVaultResult(false, "No response received.", description);
            }
            HandleVaultResult(IEDM_AsyncResultHelper.GetOutput(result), description);
        }
        public static void HandleFirstEditResult(IEDM_AsyncBasicResult result, string description)
        {
            // When the wrapped inner result exists, its success flag and first error message
            // decide the exception text. The call below then still checks the async wrapper
            // itself, and a null result is reported as "No response received.".
            if (result != null && IEDM_AsyncBasicResultHelper.GetResult(result) != null)
            {
                HandleVaultResult(IEDM_AsyncBasicResultHelper.GetResult(result).GetSuccess(), IEDM_AsyncBasicResultHelper.GetResult(result).GetFirstErrorMessage(), description);
            }
            HandleVaultResult(result, description);
        }
        public static void HandleFirstEditResult(IEDM_AsyncSimpleResult result, string description)
        {
            // Same two-stage check as above, but the inner result's plain message is used instead
            // of a first error message.
            if (result != null && IEDM_AsyncSimpleResultHelper.GetResult(result) != null)
            {
                HandleVaultResult(IEDM_AsyncSimpleResultHelper.GetResult(result).GetSuccess(), IEDM_AsyncSimpleResultHelper.GetResult(result).GetMessage(), description);
            }
            HandleVaultResult(result, description);
        }
        /// <summary>
        /// Maps a vault parameter to its source parameter and returns that parameter's value. Both
        /// name lookups ignore case and take the first match. Returns an empty string when no
        /// mapping exists, when the mapping has no source name, or when no source parameter has
        /// that name. Example: a mapping Value→Resistance with a source parameter "resistance" =
        /// "10k" yields "10k".
        /// </summary>
        public static string GetParameterValueByName(string vaultParameter,
            List<ParameterMapping> parameterMappingList,
            List<Parameter> sourceParameterList)
        {
            var map = parameterMappingList.FirstOrDefault(i => i.VaultParameter.Equals(vaultParameter, StringComparison.OrdinalIgnoreCase));
            if (map == null || String.IsNullOrEmpty(map.SourceParameter))
            {
                return String.Empty;
            }

            var param = sourceParameterList.FirstOrDefault(i => i.Name.Equals(map.SourceParameter, StringComparison.OrdinalIgnoreCase));
            if (param == null)
            {
                return String.Empty;
            }

            return param.Value;
        }

        public static bool IsAutoParameter(string vaultParameter,
            List<ParameterMapping> parameterMappingList)
        {
            var map = parameterMappingList.FirstOrDefault(i => i.VaultParameter.Equals(vaultParameter, StringComparison.OrdinalIgnoreCase));
            if (map == null || String.IsNullOrEmpty(map.SourceParameter))
            {
                return false;
            }

            // Unlike the name lookups, the "<Auto>" marker is compared ordinally and
            // case-sensitively, so "<auto>" gives false.
            return map.SourceParameter.Equals("<Auto>");
        }

    }
}
