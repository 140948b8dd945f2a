namespace LibraryMigrator.Views
{
    using System.Windows.Forms;
    using Classes;
}
