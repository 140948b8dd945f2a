// Stand-in for the utility parts of the DevExpress WinForms suite (DevExpress.Utils, .Utils.Drawing,
// .Data, .XtraPrinting, .LookAndFeel, .Skins), built on System.Windows.Forms / System.Drawing.
// Appearance objects only hold values; the stand-in controls do not paint with them.
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.Utils
{
    public enum DefaultBoolean
    {
        True,
        False,
        Default
    }

    public class AppearanceOptions
    {
        public bool UseBackColor { get; set; }
        public bool UseBorderColor { get; set; }
        public bool UseForeColor { get; set; }
        public bool UseFont { get; set; }
    }

    public class AppearanceObject
    {
        private Font font;

        public Color BackColor { get; set; }
        public Color BackColor2 { get; set; }
        public Color BorderColor { get; set; }
        public Color ForeColor { get; set; }

        public Font Font
        {
            get { return font ?? Control.DefaultFont; }
            set { font = value; }
        }

        public AppearanceOptions Options { get; } = new AppearanceOptions();
    }

    public class SerializableAppearanceObject : AppearanceObject
    {
    }

    public class KeyShortcut
    {
        public KeyShortcut(Keys key)
        {
        }
    }

    public class SuperToolTip
    {
    }
}

namespace DevExpress.Utils.Drawing
{
    public enum ItemHorizontalAlignment
    {
        Default,
        Center
    }
}

namespace DevExpress.Data
{
    public enum ColumnSortOrder
    {
        Ascending,
        Descending
    }
}

namespace DevExpress.XtraPrinting
{
    public enum ExportTarget
    {
        Xls,
        Xlsx,
        Html,
        Pdf,
        Text,
        Csv
    }
}

namespace DevExpress.LookAndFeel
{
    // Only imported by the views; the stand-in has nothing to offer here.
    public class UserLookAndFeel
    {
    }
}

namespace DevExpress.Skins
{
    // Only imported by the views; the stand-in has nothing to offer here.
    public class SkinManager
    {
    }
}
