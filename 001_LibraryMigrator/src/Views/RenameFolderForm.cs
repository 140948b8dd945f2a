/*
 * Shows a modal dialog that asks for a new folder name, starting from the current one. Run creates
 * the form, waits on ShowDialog and returns the trimmed text only when OK closed it. While the
 * trimmed text is empty the OK button stays disabled. Every close that is not a Cancel runs
 * ValidateName, which can keep the form open. ValidateName is static, so a caller can check a name
 * without opening the dialog.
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
    /// Asks for a new name of one folder of the preview tree.
    /// </summary>
    public class RenameFolderForm : ServerDialog
    {
        /// <summary>
        /// Kept for the closing check, where a name equal to oldName (ignoring case) is not counted
        /// as a clash with its own sibling entry.
        /// </summary>
        private readonly string oldName;
        private readonly List<string> siblingNames;

        private IContainer components;
        private DevExpress.XtraEditors.SimpleButton btnCancel;
        private DevExpress.XtraEditors.SimpleButton btnOk;
        private Label lblFolderName;
        private TextBox tbFolderName;

        public RenameFolderForm(string oldName, List<string> siblingNames)
        {
            InitializeComponent();
            this.oldName = oldName;
            this.siblingNames = siblingNames;
            tbFolderName.Text = oldName;
        }

        /// <summary>
        /// siblingNames are the names on the folder's level, the folder's own name included.
        /// newName is the old name unless OK was pressed.
        /// </summary>
        public static bool Run(string oldName, List<string> siblingNames, out string newName)
        {
            RenameFolderForm frm = new RenameFolderForm(oldName, siblingNames);
            bool isOk = (frm.ShowDialog() == DialogResult.OK);
            // GetEnteredName trims, so " Docs " comes back as "Docs"; a cancelled dialog hands
            // back oldName unchanged.
            newName = isOk ? frm.GetEnteredName() : oldName;
            return isOk;
        }

        /// <summary>
        /// Returns why newName can't replace oldName, or null when it can. Folder names are
        /// compared ignoring case, as the preview tree finds folders; a new name that differs from
        /// the old one only in case is allowed.
        /// </summary>
        public static string ValidateName(string oldName, List<string> siblingNames, string newName)
        {
            if (string.IsNullOrEmpty(newName))
            {
                return "The folder name can't be empty";
            }

            if (!Helper.IsAvailableFolderPath(newName, false))
            {
                return @"The following characters are not permitted: *\/?><""&#124";
            }

            // siblingNames holds the folder's own name, which would always match, so this check is
            // skipped when the name equals the old one ignoring case; "docs" may become "Docs" or
            // stay "docs".
            if (!string.Equals(newName, oldName, StringComparison.OrdinalIgnoreCase)
                && siblingNames.Any(i => string.Equals(i, newName, StringComparison.OrdinalIgnoreCase)))
            {
                return string.Format("A folder named '{0}' already exists", newName);
            }

            return null;
        }

        private string GetEnteredName()
        {
            return tbFolderName.Text.Trim();
        }

        private void TbFolderName_TextChanged(object sender, EventArgs e)
        {
            // An all-blank entry also disables OK, because the text is trimmed before the test.
            btnOk.Enabled = !string.IsNullOrEmpty(GetEnteredName());
        }

        private void RenameFolderForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // The Cancel button and Escape (through CancelButton) close without any validation.
            if (DialogResult == DialogResult.Cancel)
            {
                return;
            }

            // This checks the same trimmed value that Run returns; setting e.Cancel keeps the
            // dialog open with the typed text intact.
            string error = ValidateName(oldName, siblingNames, GetEnteredName());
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
        /// OK is the AcceptButton, so pressing Enter also goes through the closing check; the text
        /// box caps input at 128 characters.
        /// </summary>
        private void InitializeComponent()
        {
            this.btnCancel = new DevExpress.XtraEditors.SimpleButton();
            this.btnOk = new DevExpress.XtraEditors.SimpleButton();
            this.lblFolderName = new System.Windows.Forms.Label();
            this.tbFolderName = new System.Windows.Forms.TextBox();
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
            // lblFolderName
            // 
            this.lblFolderName.AutoSize = true;
            this.lblFolderName.Location = new System.Drawing.Point(5, 9);
            this.lblFolderName.Name = "lblFolderName";
            this.lblFolderName.Size = new System.Drawing.Size(65, 13);
            this.lblFolderName.TabIndex = 19;
            this.lblFolderName.Text = "Folder name";
            // 
            // tbFolderName
            // 
            this.tbFolderName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tbFolderName.Location = new System.Drawing.Point(8, 27);
            this.tbFolderName.MaxLength = 128;
            this.tbFolderName.Name = "tbFolderName";
            this.tbFolderName.Size = new System.Drawing.Size(369, 20);
            this.tbFolderName.TabIndex = 0;
            this.tbFolderName.TextChanged += new System.EventHandler(this.TbFolderName_TextChanged);
            // 
            // RenameFolderForm
            // 
            this.AcceptButton = this.btnOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(384, 83);
            this.Controls.Add(this.tbFolderName);
            this.Controls.Add(this.lblFolderName);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "RenameFolderForm";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Rename folder";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.RenameFolderForm_FormClosing);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
