/*
 * Maps one vault parameter to a source parameter and records whether it is imported. For
 * non-system mappings, IsImport and SourceParameter keep each other in step through the "<Skip>"
 * marker. OriginalSourceParameter holds the value that comes back when import is switched on
 * again. CreateBackup stores a clone, and IsModified later compares the current mapping against
 * it.
 */
using System;

namespace LibraryMigrator.Classes
{
	public class ParameterMapping : ICloneable
	{
		private bool? isImport;
		private string sourceParameter;
		private ParameterMapping backup;

		public ParameterMappingState State { get; set; }

		public string Key { get; set; }

		public bool IsSystem { get; set; }

		public bool IsCustom { get; set; }

	    public bool? IsImport
	    {
			get { return isImport; }
	        set
	        {
	            isImport = value;
				// True restores OriginalSourceParameter, false writes "<Skip>", and null leaves
				// the source value as it was.
				if (!IsSystem && isImport.HasValue)
				{
					sourceParameter = isImport.Value ? OriginalSourceParameter : "<Skip>";
				}
	        }
	    }

		public string VaultParameter { get; set; }

		public string SourceParameter
		{
			get { return sourceParameter; }
			set
			{
				sourceParameter = value;
				// A null or empty value leaves isImport unchanged, and any other value except
				// "<Skip>" marks the mapping as imported. For custom mappings, an imported value
				// also becomes the new original.
				if (!IsSystem && !string.IsNullOrEmpty(sourceParameter))
				{
					isImport = !sourceParameter.Equals("<Skip>");
				}
				if (IsCustom && isImport.HasValue && isImport.Value)
				{
					OriginalSourceParameter = sourceParameter;
				}
			}
		}

		public string OriginalSourceParameter { get; set; }

		public string Type { get; set; }

		public bool IsConfigurable { get; set; }

		public ParameterMapping()
		{
			State = ParameterMappingState.pmsNormal;
			IsConfigurable = true;
		}

		#region ICloneable Members

		public object Clone()
		{
			return new ParameterMapping
			{
				Key = Key, IsSystem = IsSystem, IsCustom = IsCustom, IsImport = IsImport, VaultParameter = VaultParameter,
				SourceParameter = SourceParameter, OriginalSourceParameter = OriginalSourceParameter, Type = Type, IsConfigurable=IsConfigurable
			};
		}

		#endregion

		#region Self-Modifications

		public void CreateBackup()
		{
			backup = Clone() as ParameterMapping;
		}

		public bool IsModified()
		{
			if (backup != null)
			{
				return IsImport != backup.IsImport
					   || !string.Equals(VaultParameter, backup.VaultParameter)
					   || !string.Equals(SourceParameter, backup.SourceParameter)
					   || !string.Equals(Type, backup.Type);
			}

			return false;
		}

		#endregion
	}
}
