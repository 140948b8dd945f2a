/*
 * A modal dialog that picks one parameter type for every parameter with a given name across a list
 * of component holders. The constructor fills the combo with Helper's type names and preselects
 * the type that all matching parameters share. Run shows the dialog and, only on OK, turns the
 * chosen name into a GUID and writes it to each matching parameter.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors.Controls;
using DXP;
using LibraryMigrator.Classes;

namespace LibraryMigrator.Views
{
    /// <summary>
    /// Sets the unit type of one vault parameter on every component of a preview folder.
    /// </summary>
    public class ChangeParameterTypeForm : ServerDialog
    {
        private IContainer components;
        private DevExpress.XtraEditors.SimpleButton btnCancel;
        private DevExpress.XtraEditors.SimpleButton btnOk;
        private Label lblParameterType;
        private DevExpress.XtraEditors.ComboBoxEdit cbParameterType;

        public ChangeParameterTypeForm(string parameterName, List<VaultComponentHolder> componentHolderList)
        {
            // InitializeComponent must run first so that cbParameterType exists before its items
            // and text are set.
            InitializeComponent();
            Helper.LoadParameterTypeNameList(cbParameterType.Properties.Items);
            this.Text = string.Format("Change type of parameter '{0}'", parameterName);
            // If the matching parameters carry two different type GUIDs, GetParameterTypeName
            // returns an empty string, so the combo starts blank and the user must pick a type.
            cbParameterType.Text = GetParameterTypeName(GetParameters(parameterName, componentHolderList));
            // Sets the OK button's starting state from the text that was just preselected.
            UpdateButtonsState();
        }

        /// <summary>
        /// The type is applied only after OK.
        /// </summary>
        public static bool Run(string parameterName, List<VaultComponentHolder> componentHolderList)
        {
            ChangeParameterTypeForm frm = new ChangeParameterTypeForm(parameterName, componentHolderList);
            bool isOk = (frm.ShowDialog() == DialogResult.OK);
            if (isOk)
            {
                string typeGuid = Helper.GetParameterTypeGuidByName(frm.cbParameterType.Text);
                // The matching parameters are looked up again after the dialog closes. Each one
                // gets the same GUID, including any that already had it.
                foreach (VaultParameter parameter in GetParameters(parameterName, componentHolderList))
                {
                    parameter.TypeGuid = typeGuid;
                }
            }
            return isOk;
        }

        /// <summary>
        /// The preview grid makes one column per exact parameter name, so the name is matched
        /// exactly.
        /// </summary>
        private static List<VaultParameter> GetParameters(string parameterName, List<VaultComponentHolder> componentHolderList)
        {
            // Returns an empty list when no component has this name. GetParameterTypeName then
            // yields an empty string, and OK stays disabled.
            return componentHolderList.SelectMany(i => i.Component.Parameters).Where(i => i.Name == parameterName).ToList();
        }

        /// <summary>
        /// The shared type name, or empty when the parameters' types differ.
        /// </summary>
        private static string GetParameterTypeName(List<VaultParameter> parameterList)
        {
            List<string> typeNameList = parameterList.Select(i => Helper.GetParameterTypeNameByGuid(i.TypeGuid)).Distinct().ToList();
            // With an empty list the count is 0, so the result is also an empty string.
            return (typeNameList.Count == 1) ? typeNameList[0] : string.Empty;
        }

        private void UpdateButtonsState()
        {
            btnOk.Enabled = !string.IsNullOrEmpty(cbParameterType.Text);
        }

        private void CbParameterType_TextChanged(object sender, EventArgs e)
        {
            UpdateButtonsState();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.btnCancel = new DevExpress.XtraEditors.SimpleButton();
            this.btnOk = new DevExpress.XtraEditors.SimpleButton();
            this.lblParameterType = new System.Windows.Forms.Label();
            this.cbParameterType = new DevExpress.XtraEditors.ComboBoxEdit();
            ((System.ComponentModel.ISupportInitialize)(this.cbParameterType.Properties)).BeginInit();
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
            // lblParameterType
            // 
            this.lblParameterType.AutoSize = true;
            this.lblParameterType.Location = new System.Drawing.Point(5, 9);
            this.lblParameterType.Name = "lblParameterType";
            this.lblParameterType.Size = new System.Drawing.Size(80, 13);
            this.lblParameterType.TabIndex = 19;
            this.lblParameterType.Text = "Parameter type";
            // 
            // cbParameterType
            // 
            this.cbParameterType.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cbParameterType.Location = new System.Drawing.Point(8, 27);
            this.cbParameterType.Name = "cbParameterType";
            this.cbParameterType.Properties.TextEditStyle = TextEditStyles.DisableTextEditor;
            this.cbParameterType.Size = new System.Drawing.Size(369, 20);
            this.cbParameterType.TabIndex = 0;
            this.cbParameterType.TextChanged += new System.EventHandler(this.CbParameterType_TextChanged);
            // 
            // ChangeParameterTypeForm
            // 
            this.AcceptButton = this.btnOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(384, 83);
            this.Controls.Add(this.cbParameterType);
            this.Controls.Add(this.lblParameterType);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ChangeParameterTypeForm";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "<None>";
            ((System.ComponentModel.ISupportInitialize)(this.cbParameterType.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
