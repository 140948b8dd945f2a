/*
 * Holds how component templates are handled for a library (create new or not) and the library
 * name, and IsEqual compares both, ignoring case in the name.
 */
using System;

namespace LibraryMigrator.Classes
{
	public class ComponentTemplateSettings
	{
		public ComponentTemplateUsage Usage { get; set; }

		public string LibraryName { get; set; }

		public ComponentTemplateSettings(bool createTemplates)
		{
			Usage = createTemplates ? ComponentTemplateUsage.ctuCreateNew : ComponentTemplateUsage.ctuDoNotCreate;
		}

		/// <summary>
		/// The constructor only sets ctuCreateNew or ctuDoNotCreate, so a reset instance never
		/// equals a freshly built one.
		/// </summary>
		public void Reset()
		{
			Usage = ComponentTemplateUsage.ctuUnknown;
			LibraryName = string.Empty;
		}

		public bool IsEqual(ComponentTemplateSettings value)
		{
			return value.Usage == Usage && string.Equals(value.LibraryName, LibraryName, StringComparison.OrdinalIgnoreCase);
		}
	}
}
