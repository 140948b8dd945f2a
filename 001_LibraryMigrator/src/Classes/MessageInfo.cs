/*
 * One message row: a state image paired with its text.
 */
using System.Drawing;

namespace LibraryMigrator.Classes
{
    public class MessageInfo
    {
        public Image StateImage { get; set; }

        public string Message { get; set; }
    }
}
