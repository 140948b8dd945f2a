/*
 * Dialog that sets one component type on several vault components at once. It opens prefilled with
 * the type they share, or empty when they differ, filters typing through
 * Helper.CheckComponentTypeName and can pick a type from the vault. Before closing it warns about
 * unsupported characters, and only after OK does Run write each component's resolved type back.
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
    public class ChangeComponentTypeForm : ServerDialog
    {
        private readonly IEDMS_Vault vault;
        private readonly List<VaultComponentHolder> componentHolderList;

        private IContainer components;
        private DevExpress.XtraEditors.SimpleButton btnCancel;
        private DevExpress.XtraEditors.SimpleButton btnOk;
        private Label lblComponentType;
        private DevExpress.XtraEditors.ComboBoxEdit cbComponentType;

        public ChangeComponentTypeForm(IEDMS_Vault vault, List<VaultComponentHolder> componentHolderList)
        {
            InitializeComponent();
            this.vault = vault;
            this.componentHolderList = componentHolderList;
            Initialize(componentHolderList);
        }

        /// <summary>
        /// Returns false without showing anything when the vault is null or the list is empty;
        /// otherwise true only when the dialog ended with OK, after the new type has been applied.
        /// </summary>
        public static bool Run(IEDMS_Vault vault, List<VaultComponentHolder> componentHolderList)
        {
            if (vault == null || !componentHolderList.Any())
            {
                return false;
            }

            using (ChangeComponentTypeForm frm = new ChangeComponentTypeForm(vault, componentHolderList))
            {
                bool isOk = (frm.ShowDialog() == DialogResult.OK);
                if (isOk)
                {
                    frm.SetComponentType(frm.GetEnteredComponentType(), componentHolderList);
                }
                return isOk;
            }
        }

        private void UpdateButtonsState()
        {
            btnOk.Enabled = !string.IsNullOrEmpty(GetEnteredComponentType());
        }

        /// <summary>
        /// Needs at least one holder, which Run guarantees. Types are compared to the first
        /// ignoring case, so 'Resistor' and 'resistor' give 'Resistor', while any differing type
        /// gives an empty string.
        /// </summary>
        private string GetComponentType(List<VaultComponentHolder> componentHolderList)
        {
            string resultType = componentHolderList[0].Component.ComponentTypeName;
            for (int i = 1; i < componentHolderList.Count(); ++i)
            {
                if (!resultType.Equals(componentHolderList[i].Component.ComponentTypeName, StringComparison.OrdinalIgnoreCase))
                {
                    return string.Empty;
                }
            }
            return resultType;
        }

        /// <summary>
        /// Resolves the entered type separately per component, since Helper.ResolveComponentType
        /// also takes that component's parameters and library, so the stored names can differ.
        /// </summary>
        private void SetComponentType(string componentType, List<VaultComponentHolder> componentHolderList)
        {
            foreach (VaultComponentHolder holder in componentHolderList)
            {
                // Prepare Component Type name
                holder.Component.ComponentTypeName = Helper.ResolveComponentType(componentType, holder.Component.Parameters, holder.Component.Library);
                if (!Helper.IsAvailableComponentTypeName(holder.Component.ComponentTypeName))
                {
                    holder.Component.ComponentTypeName = Helper.ReplaceUnsupportedComponentTypeNameChars(holder.Component.ComponentTypeName);
                }
            }
        }

        private void Initialize(List<VaultComponentHolder> componentHolderList)
        {
            string titleFormat = (componentHolderList.Count == 1) ? "Change type for {0} component" : "Change type for {0} components";
            this.Text = string.Format(titleFormat, componentHolderList.Count);
            cbComponentType.Text = GetComponentType(componentHolderList);
            UpdateButtonsState();
        }

        private void CbComponentType_Properties_ButtonClick(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
        {
            if (e.Button.Kind != ButtonPredefines.Ellipsis)
            {
                return;
            }

            string componentType;
            if (Helper.SelectComponentTypeFromVault(vault, out componentType))
            {
                cbComponentType.Text = componentType;
            }
        }

        private string GetEnteredComponentType()
        {
            // We need to split text because it can contains redundant slashes that will be skipped
            string[] words = cbComponentType.Text.Trim().Split(new[] { '\\' }, StringSplitOptions.RemoveEmptyEntries);
            // Empty segments are dropped before joining, so an input of 'A\\B\' becomes 'A\B', and
            // text of only spaces or slashes gives an empty string, which keeps OK disabled.
            string componentType = string.Join("\\", words);
            return componentType;
        }

        private void CbComponentType_TextChanged(object sender, EventArgs e)
        {
            UpdateButtonsState();
        }

        private void CbComponentType_EditValueChanging(object sender, DevExpress.XtraEditors.Controls.ChangingEventArgs e)
        {
            // Cancelling rejects the edit, so text failing Helper.CheckComponentTypeName never
            // reaches the combo.
            if (!Helper.CheckComponentTypeName((string)e.NewValue))
            {
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Checks each component's resolved type and, at the first one
        /// Helper.IsAvailableComponentTypeName rejects, asks whether to replace the characters; any
        /// answer but the first option keeps the dialog open.
        /// </summary>
        private void ChangeComponentTypeForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (DialogResult == DialogResult.Cancel)
            {
                return;
            }

            string componentType = GetEnteredComponentType();
            foreach (VaultComponentHolder holder in componentHolderList)
            {
                string resultType = Helper.ResolveComponentType(componentType, holder.Component.Parameters, holder.Component.Library);
                if (!Helper.IsAvailableComponentTypeName(resultType))
                {
                    List<string> labels = new List<string>();
                    labels.Add("Replace unsupported chars to '_'");
                    labels.Add("Cancel");

                    string msg = "Some components has unsupported chars in component type name. The following characters are not permitted: */?><\"&#124";
                    int result = Helper.RunTaskDialog("Check settings", msg, labels, TaskDialogIcon.tiWarning);
                    if (result != 100) // First button option
                    {
                        e.Cancel = true;
                    }
                    // One question covers all components, so the loop stops after the first
                    // rejected type whatever the answer.
                    break;
                }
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
        /// Builds the buttons, label and type combo, limits the combo to 128 characters and wires
        /// the handlers above; OK and Cancel are also the form's accept and cancel buttons.
        /// </summary>
        private void InitializeComponent()
        {
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject1 = new DevExpress.Utils.SerializableAppearanceObject();
            this.btnCancel = new DevExpress.XtraEditors.SimpleButton();
            this.btnOk = new DevExpress.XtraEditors.SimpleButton();
            this.lblComponentType = new System.Windows.Forms.Label();
            this.cbComponentType = new DevExpress.XtraEditors.ComboBoxEdit();
            ((System.ComponentModel.ISupportInitialize)(this.cbComponentType.Properties)).BeginInit();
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
            // lblComponentType
            // 
            this.lblComponentType.AutoSize = true;
            this.lblComponentType.Location = new System.Drawing.Point(5, 9);
            this.lblComponentType.Name = "lblComponentType";
            this.lblComponentType.Size = new System.Drawing.Size(84, 13);
            this.lblComponentType.TabIndex = 19;
            this.lblComponentType.Text = "Component type";
            // 
            // cbComponentType
            // 
            this.cbComponentType.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cbComponentType.Location = new System.Drawing.Point(8, 27);
            this.cbComponentType.Name = "cbComponentType";
            this.cbComponentType.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo, "", -1, true, false, false, DevExpress.XtraEditors.ImageLocation.MiddleCenter, null, new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.None), serializableAppearanceObject1, "", null, null, true),
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.cbComponentType.Properties.MaxLength = 128;
            this.cbComponentType.Properties.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.CbComponentType_Properties_ButtonClick);
            this.cbComponentType.Size = new System.Drawing.Size(369, 20);
            this.cbComponentType.TabIndex = 0;
            this.cbComponentType.EditValueChanging += new DevExpress.XtraEditors.Controls.ChangingEventHandler(this.CbComponentType_EditValueChanging);
            this.cbComponentType.TextChanged += new System.EventHandler(this.CbComponentType_TextChanged);
            // 
            // ChangeComponentTypeForm
            // 
            this.AcceptButton = this.btnOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(384, 83);
            this.Controls.Add(this.cbComponentType);
            this.Controls.Add(this.lblComponentType);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ChangeComponentTypeForm";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "<None>";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ChangeComponentTypeForm_FormClosing);
            ((System.ComponentModel.ISupportInitialize)(this.cbComponentType.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
