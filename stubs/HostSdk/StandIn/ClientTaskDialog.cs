// Stand-in for the host program's task dialog: a plain modal window with the instruction and one
// button per option.
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace HostStandIn
{
    internal static class TaskDialogForm
    {
        /// <summary>Returns the index of the option clicked, or -1 when the window is closed without one.</summary>
        public static int Show(Form owner, string title, string instruction, List<string> options)
        {
            var answer = -1;
            using (var form = new Form())
            {
                form.Text = title;
                form.StartPosition = FormStartPosition.CenterParent;
                form.FormBorderStyle = FormBorderStyle.FixedDialog;
                form.MinimizeBox = false;
                form.MaximizeBox = false;
                form.AutoSize = true;
                form.AutoSizeMode = AutoSizeMode.GrowAndShrink;
                var layout = new FlowLayoutPanel { FlowDirection = FlowDirection.TopDown, AutoSize = true, Padding = new Padding(10) };
                layout.Controls.Add(new Label { Text = instruction, AutoSize = true, MaximumSize = new Size(480, 0), Margin = new Padding(3, 3, 3, 12) });
                for (var index = 0; index < options.Count; index++)
                {
                    var optionIndex = index;
                    var button = new Button { Text = options[index], AutoSize = true, MinimumSize = new Size(200, 0) };
                    button.Click += (sender, e) => { answer = optionIndex; form.DialogResult = DialogResult.OK; };
                    layout.Controls.Add(button);
                }
                form.Controls.Add(layout);
                if (owner != null && owner.Visible)
                    form.ShowDialog(owner);
                else
                    form.ShowDialog();
            }
            return answer;
        }
    }
}
