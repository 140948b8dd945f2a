// Stand-in for the host program's own namespaces that the plug-in imports: the column settings
// dialog, the WCF client service base, and one small type for each namespace that is only imported.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ServiceModel;
using System.Windows.Forms;

namespace Altium.SDK
{
    /// <summary>A WCF client: a channel of T to the address, over the binding.</summary>
    public class BaseClientService<T>
    {
        private readonly ChannelFactory<T> factory;

        public BaseClientService(string urlAddress, System.ServiceModel.Channels.Binding binding)
        {
            factory = new ChannelFactory<T>(binding, new EndpointAddress(urlAddress));
            Channel = factory.CreateChannel();
        }

        public T Channel { get; private set; }
    }
}

namespace Altium.Controls.ColumnSettings
{
    /// <summary>
    /// Lets the user choose the visible columns of a grid in a dialog with a checked list of the
    /// columns' captions. Fixed columns (by caption, field name or name) are not listed nor changed.
    /// </summary>
    public static class ColumnSettings
    {
        /// <summary>columns: the grid's column collection. Returns true when the user applied a choice.</summary>
        public static bool CustomSettings(object columns, string caption, List<string> fixedColumnNameList)
        {
            var columnList = new List<object>();
            foreach (var column in (IEnumerable)columns)
            {
                if (fixedColumnNameList == null || !fixedColumnNameList.Exists(name =>
                        string.Equals(name, Get(column, "Caption") as string, StringComparison.OrdinalIgnoreCase)
                        || string.Equals(name, Get(column, "FieldName") as string, StringComparison.OrdinalIgnoreCase)
                        || string.Equals(name, Get(column, "Name") as string, StringComparison.OrdinalIgnoreCase)))
                    columnList.Add(column);
            }

            using (var form = new Form())
            {
                form.Text = string.IsNullOrEmpty(caption) ? "Select Columns" : caption;
                form.StartPosition = FormStartPosition.CenterParent;
                form.ClientSize = new System.Drawing.Size(300, 360);
                var list = new CheckedListBox { Dock = DockStyle.Fill, CheckOnClick = true };
                foreach (var column in columnList)
                    list.Items.Add(Get(column, "Caption") ?? string.Empty, IsVisible(column));
                var ok = new Button { Text = "OK", DialogResult = DialogResult.OK };
                var cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
                var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 36, FlowDirection = FlowDirection.RightToLeft };
                buttons.Controls.Add(cancel);
                buttons.Controls.Add(ok);
                form.Controls.Add(list);
                form.Controls.Add(buttons);
                form.AcceptButton = ok;
                form.CancelButton = cancel;
                if (form.ShowDialog() != DialogResult.OK)
                    return false;

                for (var index = 0; index < columnList.Count; index++)
                {
                    var column = columnList[index];
                    if (list.GetItemChecked(index))
                    {
                        if (!IsVisible(column))
                        {
                            Set(column, "Visible", true);
                            if (!IsVisible(column))
                                Set(column, "VisibleIndex", index);
                        }
                    }
                    else
                    {
                        Set(column, "Visible", false);
                        Set(column, "VisibleIndex", -1);
                    }
                }
                return true;
            }
        }

        private static bool IsVisible(object column)
        {
            var visibleIndex = Get(column, "VisibleIndex");
            if (visibleIndex is int)
                return (int)visibleIndex >= 0;
            return Get(column, "Visible") as bool? ?? true;
        }

        private static object Get(object column, string property)
        {
            var info = column.GetType().GetProperty(property);
            return info != null && info.CanRead ? info.GetValue(column, null) : null;
        }

        private static void Set(object column, string property, object value)
        {
            var info = column.GetType().GetProperty(property);
            if (info != null && info.CanWrite)
                info.SetValue(column, value, null);
        }
    }
}

namespace Altium.Vault.Connector.Raven.Api
{
    public class Parameter
    {
    }
}

// Namespaces the plug-in imports without using anything from them.
namespace Altium.Common.ServiceModel { public static class NamespaceAnchor { } }
namespace Altium.Controls { public static class NamespaceAnchor { } }
namespace Altium.Panels { public static class NamespaceAnchor { } }
namespace Altium.Panels.ActivePCBPanel { public static class NamespaceAnchor { } }
namespace Altium.SIF { public static class NamespaceAnchor { } }
namespace Altium.ProjectGate { public static class NamespaceAnchor { } }
namespace Altium.PartDataServices.Management { public static class NamespaceAnchor { } }
namespace Altium.Managers { public static class NamespaceAnchor { } }
