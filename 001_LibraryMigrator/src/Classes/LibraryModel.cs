using System;
using System.Collections.Generic;
using System.Linq;
using DXP;
using SCH;

namespace LibraryMigrator.Classes
{
    /// <summary>
    /// A symbol, footprint or simulation model read from a model library, with the vault item it
    /// is released as. A model that the vault already holds (same hash) is a duplicate: it counts
    /// as released, links to the vault's revision and is not released again.
    /// </summary>
    public class LibraryModel
    {
        /// <summary>
        /// Identifies the running vault load; a callback whose request is no longer current is
        /// ignored, which is how a load is cancelled.
        /// </summary>
        private volatile object loadRequest;

        public LibraryModel()
        {
            ImplementationList = new List<ModelImplementation>();
            RelatedComponentList = new List<VaultComponent>();
        }

        public string Name { get; set; }
        public string Description { get; set; }
        public string Comment { get; set; }
        public string Hash { get; set; }
        public string FileName { get; set; }
        public string DisplayFileName { get; set; }
        public string ItemHrid { get; set; }
        public string RevisionGuid { get; set; }
        public string FolderPath { get; set; }
        public string FolderGuid { get; set; }
        public bool HasConfiguredPinMapping { get; set; }
        public bool IsDuplicate { get; set; }
        public bool IsReleased { get; set; }
        public ILibraryModelData ModelData { get; set; }
        /// <summary>
        /// A SimulationModelData for simulation models, otherwise null.
        /// </summary>
        public object ExtendedData { get; set; }
        public List<ModelImplementation> ImplementationList { get; set; }
        public List<VaultComponent> RelatedComponentList { get; set; }

        /// <summary>
        /// A model is released only for components that can be released.
        /// </summary>
        public bool IsMustBeReleased()
        {
            return RelatedComponentList.Any(i => i.CanBeReleased);
        }

        /// <summary>
        /// Asks the vault for the item HRID and then the folder path of the released revision
        /// (RevisionGuid), keeps them in ItemHrid and FolderPath, and then calls the callback with
        /// the request id. A value the vault does not return is passed as empty.
        /// </summary>
        public void AsyncLoadDataFromVault(IEDMS_Vault vault, string requestId, LibraryModelVaultDataLoaded callback)
        {
            var request = new object();
            loadRequest = request;

            var folderPathCallback = VaultUtils.CreateAsyncCallback(result =>
            {
                if (loadRequest != request)
                {
                    return;
                }
                FolderPath = GetRevisionParameterValue(result);
                loadRequest = null;
                callback(requestId, ItemHrid, FolderPath);
            });

            var itemHridCallback = VaultUtils.CreateAsyncCallback(result =>
            {
                if (loadRequest != request)
                {
                    return;
                }
                ItemHrid = GetRevisionParameterValue(result);
                IEDMS_VaultHelper.GetItemRevisionParameters(vault, Helper.ParamNameFolderFullPath + "=*", new TEDMS_VaultFlagSet(new TEDMS_VaultFlag[1]), folderPathCallback, null);
            });

            IEDMS_VaultHelper.GetItemRevisionParameters(vault, Helper.ParamNameHrid + "=*", new TEDMS_VaultFlagSet(new TEDMS_VaultFlag[1]), itemHridCallback, null);
        }

        public void CancelLoadDataFromVault()
        {
            loadRequest = null;
        }

        /// <summary>
        /// Picks this model's revision out of a parameter query result.
        /// </summary>
        private string GetRevisionParameterValue(object result)
        {
            var parametersResult = result as IULB_ParametersResult;
            if (parametersResult == null || !IEDM_AsyncBasicResultHelper.GetResult(parametersResult).GetSuccess())
            {
                return string.Empty;
            }

            var parameterList = IULB_ParametersResultHelper.GetParameters(parametersResult);
            for (var index = 0; index < parameterList.GetCount(); index++)
            {
                var parameter = parameterList.Get(index) as IULB_ItemRevisionParameter;
                if (parameter != null && string.Equals(parameter.GetItemRevisionGUID(), RevisionGuid, StringComparison.OrdinalIgnoreCase))
                {
                    return parameter.GetParameterValue();
                }
            }
            return string.Empty;
        }
    }
}
