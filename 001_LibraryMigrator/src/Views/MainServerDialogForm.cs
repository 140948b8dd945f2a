using System;
using DXP;

namespace LibraryMigrator.Views
{
    /// <summary>
    /// The window of the wizard, shown modally or as the editor form of a document. It closes
    /// when the wizard asks to.
    /// </summary>
    public class MainServerDialogForm : ServerDialog
    {
        private MigrationControl migrationControl;

        /// <summary>
        /// The wizard's exceptions (no vault login, library not found) reach the caller from
        /// here. An empty GUID lists every registered library.
        /// </summary>
        public MainServerDialogForm(string importLibraryGuid)
        {
            InitializeComponent();
            migrationControl.Initialize(importLibraryGuid);
            this.Text = string.Format("Library Migrator - {0}", migrationControl.GetVaultName());
        }

        private void MigrationControl_Closing(object sender, EventArgs e)
        {
            Close();
        }

        private void InitializeComponent()
        {
            this.migrationControl = new LibraryMigrator.Views.MigrationControl();
            this.SuspendLayout();
            // 
            // migrationControl
            // 
            this.migrationControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.migrationControl.Name = "migrationControl";
            this.migrationControl.TabIndex = 0;
            this.migrationControl.Closing += new System.EventHandler(this.MigrationControl_Closing);
            // 
            // MainServerDialogForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(966, 668);
            this.Controls.Add(this.migrationControl);
            this.Name = "MainServerDialogForm";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Library Migrator";
            this.ResumeLayout(false);
        }
    }
}
