// Stand-in for the ribbon backstage view of the DevExpress WinForms suite (DevExpress.XtraBars.Ribbon),
// built on System.Windows.Forms as a tab control: a left pane with one Button per tab item, and the
// selected item's ContentControl filling the rest.
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.Utils.Drawing;

namespace DevExpress.XtraBars.Ribbon
{
    public enum RibbonControlColorScheme
    {
        Default
    }

    public enum BackstageViewPaintStyle
    {
        Default,
        Flat
    }

    public class BackstageViewControl : Control, ISupportInitialize
    {
        private readonly Panel leftPane = new Panel { Dock = DockStyle.Left, Width = 150 };
        private BackstageViewTabItem selectedTab;

        public BackstageViewControl()
        {
            Items = new BackstageViewItemCollection(this);
            Controls.Add(leftPane);
        }

        public AppearanceObject Appearance { get; } = new AppearanceObject();

        public RibbonControlColorScheme ColorScheme { get; set; }

        public BackstageViewItemCollection Items { get; }

        /// <summary>
        /// Setting this fixes the left pane's width in this stub, whereas in DevExpress it only
        /// caps how wide the pane may grow.
        /// </summary>
        public int LeftPaneMaxWidth
        {
            get { return leftPane.Width; }
            set { leftPane.Width = value; }
        }

        /// <summary>
        /// This value is stored but never read here, so the left pane can get narrower than it,
        /// unlike DevExpress, which keeps the pane at least this wide.
        /// </summary>
        public int LeftPaneMinWidth { get; set; }

        public BackstageViewPaintStyle PaintStyle { get; set; }

        /// <summary>Setting it shows that item's ContentControl (whether or not the item is enabled).</summary>
        public BackstageViewTabItem SelectedTab
        {
            get { return selectedTab; }
            set
            {
                selectedTab = value;
                UpdateContent();
            }
        }

        public int SelectedTabIndex
        {
            get { return Items.IndexOf(selectedTab); }
            set { SelectedTab = value >= 0 && value < Items.Count ? Items[value] : null; }
        }

        void ISupportInitialize.BeginInit()
        {
        }

        void ISupportInitialize.EndInit()
        {
            UpdateContent();
        }

        internal void AddButton(Button button)
        {
            leftPane.Controls.Add(button);
            // Docked controls stack in reverse order; this keeps the items in order from the top.
            button.BringToFront();
        }

        internal void UpdateContent()
        {
            foreach (var item in Items)
            {
                item.SetSelected(item == selectedTab);
                if (item.ContentControl != null && item != selectedTab)
                {
                    item.ContentControl.Visible = false;
                }
            }
            var content = selectedTab?.ContentControl;
            if (content != null)
            {
                content.Dock = DockStyle.Fill;
                content.Visible = true;
                content.BringToFront();
            }
        }
    }

    public class BackstageViewClientControl : Panel
    {
        public AppearanceObject Appearance { get; } = new AppearanceObject();
    }

    public class BackstageViewTabItem
    {
        private readonly Button button = new Button { Dock = DockStyle.Top, Height = 32 };
        private BackstageViewControl owner;
        private BackstageViewClientControl contentControl;
        private bool enabled = true;

        public BackstageViewTabItem()
        {
            button.Click += (s, e) => PerformClick();
        }

        public string Caption
        {
            get { return button.Text; }
            set { button.Text = value; }
        }

        /// <summary>
        /// The caption alignment is stored but never applied here, so the button keeps its default
        /// centered text, unlike DevExpress, which aligns the caption as set.
        /// </summary>
        public ItemHorizontalAlignment CaptionHorizontalAlignment { get; set; }

        public BackstageViewClientControl ContentControl
        {
            get { return contentControl; }
            set
            {
                contentControl = value;
                owner?.UpdateContent();
            }
        }

        /// <summary>A disabled item cannot be chosen by the user (PerformClick does nothing).</summary>
        public bool Enabled
        {
            get { return enabled; }
            set
            {
                enabled = value;
                button.Enabled = value;
            }
        }

        public string Name { get; set; }

        public bool Selected
        {
            get { return owner != null && owner.SelectedTab == this; }
            set
            {
                if (value && owner != null)
                {
                    owner.SelectedTab = this;
                }
            }
        }

        public AppearanceObject Appearance { get; } = new AppearanceObject();
        public AppearanceObject AppearanceDisabled { get; } = new AppearanceObject();
        public AppearanceObject AppearanceHover { get; } = new AppearanceObject();
        public AppearanceObject AppearanceSelected { get; } = new AppearanceObject();

        /// <summary>Chooses the item as the user's click on it would: only when it and the view are enabled.</summary>
        public void PerformClick()
        {
            if (owner != null && Enabled && owner.Enabled)
            {
                owner.SelectedTab = this;
            }
        }

        internal void Attach(BackstageViewControl control)
        {
            owner = control;
            control.AddButton(button);
        }

        internal void SetSelected(bool selected)
        {
            button.FlatStyle = selected ? FlatStyle.Flat : FlatStyle.Standard;
        }
    }

    public class BackstageViewItemCollection : Collection<BackstageViewTabItem>
    {
        private readonly BackstageViewControl owner;

        internal BackstageViewItemCollection(BackstageViewControl owner)
        {
            this.owner = owner;
        }

        protected override void InsertItem(int index, BackstageViewTabItem item)
        {
            base.InsertItem(index, item);
            item.Attach(owner);
            owner.UpdateContent();
        }
    }
}
