/*
 * Folder-level settings: an optional component template link that starts null, and a list of
 * visible parameter names that starts empty.
 */
using System.Collections.Generic;

namespace LibraryMigrator.Classes
{
    public class FolderAttributes
    {
        public ComponentTemplateLink ComponentTemplateLink { get; set; }
        public List<string> VisibleParameterList { get; set; }

        public FolderAttributes()
        {
            ComponentTemplateLink = null;
            VisibleParameterList = new List<string>();
        }
    }
}
