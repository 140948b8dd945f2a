/*
 * Lets the user rename one parameter on every component in a list of VaultComponentHolder, then
 * applies the rename in place. Run shows the dialog with the current name filled in. Every close
 * that is not a Cancel is checked against ValidateName, and a failing name keeps the dialog open.
 * SetParameterName runs only after OK and rewrites the matching VaultParameter objects themselves,
 * so any view built on the same holders sees the new name. Cancelling leaves every parameter
 * untouched.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using DXP;
using LibraryMigrator.Classes;

namespace LibraryMigrator.Views
{
    /// <summary>
    /// Renames one vault parameter on every component of a preview folder.
    /// </summary>
    public class RenameParameterForm : ServerDialog
    {
        /// <summary>
        /// The exact original name; both the clash check and the rename compare against it
        /// case-sensitively.
        /// </summary>
        private readonly string parameterName;
        private readonly List<VaultComponentHolder> componentHolderList;

        private IContainer components;
        private DevExpress.XtraEditors.SimpleButton btnCancel;
        private DevExpress.XtraEditors.SimpleButton btnOk;
        private Label lblParameterName;
        private TextBox tbParameterName;

        public RenameParameterForm(string parameterName, List<VaultComponentHolder> componentHolderList)
        {
            InitializeComponent();
            this.parameterName = parameterName;
            this.componentHolderList = componentHolderList;
            tbParameterName.Text = parameterName;
        }

        /// <summary>
        /// The parameters are renamed only after OK; newName is the old name otherwise.
        /// </summary>
        public static bool Run(string parameterName, List<VaultComponentHolder> componentHolderList, out string newName)
        {
            RenameParameterForm frm = new RenameParameterForm(parameterName, componentHolderList);
            bool isOk = (frm.ShowDialog() == DialogResult.OK);
            newName = isOk ? frm.GetEnteredName() : parameterName;
            // By this point the closing handler has already accepted newName, so the rename needs
            // no further checks.
            if (isOk)
            {
                SetParameterName(parameterName, newName, componentHolderList);
            }
            return isOk;
        }

        /// <summary>
        /// Returns why newName can't replace parameterName, or null when it can: it must not be
        /// empty nor the name of another parameter of these components, ignoring case.
        /// </summary>
        public static string ValidateName(string parameterName, List<VaultComponentHolder> componentHolderList, string newName)
        {
            if (string.IsNullOrEmpty(newName))
            {
                return "The parameter name can't be empty";
            }

            // A parameter named exactly parameterName is the one being renamed and is skipped, so
            // "pn" may become "PN". If another parameter is named "Pn", it still counts as a clash
            // for "PN", because its name differs from "pn". With an empty holder list, no name is
            // ever taken.
            bool isUsed = componentHolderList.SelectMany(i => i.Component.Parameters)
                .Any(i => i.Name != parameterName && string.Equals(i.Name, newName, StringComparison.OrdinalIgnoreCase));
            if (isUsed)
            {
                return string.Format("A parameter named '{0}' already exists", newName);
            }

            return null;
        }

        /// <summary>
        /// The preview grid makes one column per exact parameter name, so the name is matched
        /// exactly.
        /// </summary>
        private static void SetParameterName(string parameterName, string newName, List<VaultComponentHolder> componentHolderList)
        {
            // Every parameter on every component whose name matches parameterName exactly is
            // renamed; names that differ only in case are left alone, and an empty list changes
            // nothing.
            foreach (VaultParameter parameter in componentHolderList.SelectMany(i => i.Component.Parameters).Where(i => i.Name == parameterName))
            {
                parameter.Name = newName;
            }
        }

        private string GetEnteredName()
        {
            return tbParameterName.Text.Trim();
        }

        private void TbParameterName_TextChanged(object sender, EventArgs e)
        {
            // Blank or all-space text disables OK, because the check uses the trimmed text.
            btnOk.Enabled = !string.IsNullOrEmpty(GetEnteredName());
        }

        private void RenameParameterForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Cancel, or Escape through CancelButton, closes without validation, and Run then
            // renames nothing.
            if (DialogResult == DialogResult.Cancel)
            {
                return;
            }

            // Validates the trimmed text that Run will apply; setting e.Cancel keeps the dialog
            // open for another try.
            string error = ValidateName(parameterName, componentHolderList, GetEnteredName());
            if (error != null)
            {
                Helper.ShowError(error);
                e.Cancel = true;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// No MaxLength is set on the text box, so the length of the name is not capped here; OK is
        /// the AcceptButton, so Enter also goes through the closing check.
        /// </summary>
        private void InitializeComponent()
        {
            this.btnCancel = new DevExpress.XtraEditors.SimpleButton();
            this.btnOk = new DevExpress.XtraEditors.SimpleButton();
            this.lblParameterName = new System.Windows.Forms.Label();
            this.tbParameterName = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(302, 53);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 2;
            this.btnCancel.Text = "Cancel";
            // 
            // btnOk
            // 
            this.btnOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOk.Location = new System.Drawing.Point(221, 53);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(75, 23);
            this.btnOk.TabIndex = 1;
            this.btnOk.Text = "OK";
            // 
            // lblParameterName
            // 
            this.lblParameterName.AutoSize = true;
            this.lblParameterName.Location = new System.Drawing.Point(5, 9);
            this.lblParameterName.Name = "lblParameterName";
            this.lblParameterName.Size = new System.Drawing.Size(84, 13);
            this.lblParameterName.TabIndex = 19;
            this.lblParameterName.Text = "Parameter name";
            // 
            // tbParameterName
            // 
            this.tbParameterName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tbParameterName.Location = new System.Drawing.Point(8, 27);
            this.tbParameterName.Name = "tbParameterName";
            this.tbParameterName.Size = new System.Drawing.Size(369, 20);
            this.tbParameterName.TabIndex = 0;
            this.tbParameterName.TextChanged += new System.EventHandler(this.TbParameterName_TextChanged);
            // 
            // RenameParameterForm
            // 
            this.AcceptButton = this.btnOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(384, 83);
            this.Controls.Add(this.tbParameterName);
            this.Controls.Add(this.lblParameterName);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "RenameParameterForm";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Rename parameter";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.RenameParameterForm_FormClosing);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
