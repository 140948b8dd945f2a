// Stand-in for the tab control of the DevExpress WinForms suite (DevExpress.XtraTab), built on
// System.Windows.Forms: XtraTabControl is a TabControl and XtraTabPage a TabPage; a page with
// PageVisible = false is taken out of the TabPages and put back in its place when shown again.
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;

namespace DevExpress.XtraTab
{
    public class XtraTabControl : TabControl, ISupportInitialize
    {
        private readonly List<XtraTabPage> allPages = new List<XtraTabPage>();

        public AppearanceObject Appearance { get; } = new AppearanceObject();

        public BorderStyles BorderStyle { get; set; }

        public BorderStyles BorderStylePage { get; set; }

        public XtraTabPage SelectedTabPage
        {
            get { return SelectedTab as XtraTabPage; }
            set { SelectedTab = value; }
        }

        void ISupportInitialize.BeginInit()
        {
        }

        void ISupportInitialize.EndInit()
        {
        }

        protected override void OnControlAdded(ControlEventArgs e)
        {
            base.OnControlAdded(e);
            var page = e.Control as XtraTabPage;
            if (page != null && !allPages.Contains(page))
            {
                allPages.Add(page);
                page.Owner = this;
            }
        }

        internal void UpdatePages()
        {
            var selected = SelectedTab;
            var shown = allPages.Where(p => p.PageVisible).ToList();
            if (shown.SequenceEqual(TabPages.Cast<TabPage>()))
            {
                return;
            }
            TabPages.Clear();
            TabPages.AddRange(shown.ToArray());
            if (selected != null && shown.Contains(selected))
            {
                SelectedTab = selected;
            }
        }
    }

    public class XtraTabPage : TabPage
    {
        private bool pageVisible = true;

        internal XtraTabControl Owner { get; set; }

        public bool PageVisible
        {
            get { return pageVisible; }
            set
            {
                pageVisible = value;
                Owner?.UpdatePages();
            }
        }
    }
}
