using System.Drawing;

namespace LibraryMigrator.Classes
{
	/// <summary>
	/// Display row for one model of the selected component, with its source library path and
	/// vault item and folder.
	/// </summary>
	public class ComponentModelInfo
	{
		#region Properties

		public string Id { get; set; }

		public Image StatusImage { get; set; }

		public Image Image { get; set; }

		public string Kind { get; set; }

		public string Name { get; set; }

		public string SourceLibraryPath { get; set; }

		public string VaultItem { get; set; }

		public string VaultFolder { get; set; }

		#endregion
	}
}
