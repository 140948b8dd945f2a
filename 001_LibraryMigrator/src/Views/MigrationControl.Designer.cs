namespace LibraryMigrator.Views
{
    using CSharpPlugin;

    public partial class MigrationControl : DevExpress.XtraEditors.XtraUserControl
    {
    }
}
