// Stand-in for the editors of the DevExpress WinForms suite (DevExpress.XtraEditors, .Controls,
// .Repository), built on System.Windows.Forms: the controls derive from UserControl, Button, Label,
// Panel and ProgressBar, and ComboBoxEdit wraps a ComboBox plus one Button per editor button.
using System;
using System.Collections;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors
{
    public enum ImageLocation
    {
        Default,
        MiddleCenter
    }

    public class XtraUserControl : UserControl
    {
        public AppearanceObject Appearance { get; } = new AppearanceObject();
    }

    public class SimpleButton : Button
    {
        private bool visibleSet = true;

        /// <summary>
        /// This value is stored but never read in this stub, so the button can still take focus; in
        /// DevExpress, false keeps the button from being focused.
        /// </summary>
        public bool AllowFocus { get; set; } = true;

        public AppearanceObject Appearance { get; } = new AppearanceObject();

        /// <summary>
        /// Clicks the button as the user would: only when it is enabled (with its parents) and not
        /// hidden itself. Unlike Button.PerformClick it does not need the window to be shown.
        /// </summary>
        public new void PerformClick()
        {
            if (Enabled && visibleSet)
            {
                OnClick(EventArgs.Empty);
            }
        }

        protected override void SetVisibleCore(bool value)
        {
            visibleSet = value;
            base.SetVisibleCore(value);
        }
    }

    public class ComboBoxEdit : Control
    {
        private readonly ComboBox combo = new ComboBox { Dock = DockStyle.Fill };
        private string editValue = string.Empty;
        private bool syncing;

        public ComboBoxEdit()
        {
            Properties = new RepositoryItemComboBox();
            Properties.Changed += (s, e) => SyncProperties();
            Properties.Items.CollectionChanged += (s, e) => SyncItems();
            Properties.Buttons.CollectionChanged += (s, e) => SyncButtons();
            combo.TextChanged += (s, e) =>
            {
                if (!syncing)
                {
                    ApplyText(combo.Text);
                }
            };
            combo.KeyPress += (s, e) => e.Handled = Properties.TextEditStyle == TextEditStyles.DisableTextEditor;
            Controls.Add(combo);
            Height = combo.Height;
        }

        public RepositoryItemComboBox Properties { get; }

        /// <summary>Raised before the text changes, by typing, choosing an item or setting Text.</summary>
        public event ChangingEventHandler EditValueChanging;

        public event EventHandler SelectedValueChanged;

        public override string Text
        {
            get { return editValue; }
            set { ApplyText(value ?? string.Empty); }
        }

        /// <summary>Clicks one of the editor buttons, raising Properties.ButtonClick.</summary>
        public void PerformClick(EditorButton button)
        {
            Properties.RaiseButtonClick(this, button);
        }

        private void ApplyText(string value)
        {
            if (value != editValue)
            {
                var args = new ChangingEventArgs(editValue, value);
                EditValueChanging?.Invoke(this, args);
                if (!args.Cancel)
                {
                    editValue = value;
                    SetComboText();
                    OnTextChanged(EventArgs.Empty);
                    SelectedValueChanged?.Invoke(this, EventArgs.Empty);
                    return;
                }
            }
            SetComboText();
        }

        private void SetComboText()
        {
            if (combo.Text == editValue)
            {
                return;
            }
            syncing = true;
            try
            {
                combo.Text = editValue;
            }
            finally
            {
                syncing = false;
            }
        }

        private void SyncProperties()
        {
            combo.MaxLength = Properties.MaxLength;
            combo.Sorted = Properties.Sorted;
        }

        private void SyncItems()
        {
            syncing = true;
            try
            {
                combo.Items.Clear();
                combo.Items.AddRange(Properties.Items.ToArray());
                combo.Text = editValue;
            }
            finally
            {
                syncing = false;
            }
        }

        private void SyncButtons()
        {
            foreach (var old in Controls.OfType<Button>().ToList())
            {
                Controls.Remove(old);
                old.Dispose();
            }
            foreach (var editorButton in Properties.Buttons.Where(b => b.Visible && b.Kind != ButtonPredefines.Combo))
            {
                var button = new Button
                {
                    Text = string.IsNullOrEmpty(editorButton.Caption) ? "..." : editorButton.Caption,
                    Enabled = editorButton.Enabled,
                    Dock = DockStyle.Right,
                    Width = 24
                };
                button.Click += (s, e) => PerformClick(editorButton);
                Controls.Add(button);
            }
        }
    }

    public class LabelControl : Label
    {
        public LabelControl()
        {
            AutoSize = true;
        }

        public AppearanceObject Appearance { get; } = new AppearanceObject();
    }

    public class PanelControl : Panel, ISupportInitialize
    {
        public AppearanceObject Appearance { get; } = new AppearanceObject();

        /// <summary>
        /// The border style is stored but never drawn in this stub, so the panel keeps its default
        /// WinForms border, unlike DevExpress, which draws the chosen border.
        /// </summary>
        public new BorderStyles BorderStyle { get; set; }

        public Image ContentImage
        {
            get { return BackgroundImage; }
            set
            {
                BackgroundImage = value;
                BackgroundImageLayout = ImageLayout.Center;
            }
        }

        /// <summary>
        /// The alignment is stored but never read, and ContentImage is always centered here;
        /// DevExpress places the content image according to this alignment.
        /// </summary>
        public ContentAlignment ContentImageAlignment { get; set; }

        void ISupportInitialize.BeginInit()
        {
        }

        void ISupportInitialize.EndInit()
        {
        }
    }

    public class ProgressBarControl : Control
    {
        private readonly ProgressBar bar = new ProgressBar { Dock = DockStyle.Fill };
        private int position;

        public ProgressBarControl()
        {
            Properties = new RepositoryItemProgressBar();
            Properties.Changed += (s, e) => SyncBar();
            Controls.Add(bar);
            SyncBar();
        }

        public RepositoryItemProgressBar Properties { get; }

        public int Position
        {
            get { return position; }
            set
            {
                position = Math.Min(Math.Max(value, Properties.Minimum), Properties.Maximum);
                SyncBar();
            }
        }

        private void SyncBar()
        {
            bar.Minimum = Math.Max(0, Properties.Minimum);
            bar.Maximum = Math.Max(bar.Minimum, Properties.Maximum);
            bar.Value = Math.Min(Math.Max(position, bar.Minimum), bar.Maximum);
        }
    }

    public class XtraScrollableControl : Panel
    {
        public XtraScrollableControl()
        {
            AutoScroll = true;
        }

        public AppearanceObject Appearance { get; } = new AppearanceObject();
    }
}

namespace DevExpress.XtraEditors.Controls
{
    public enum ButtonPredefines
    {
        Combo,
        Ellipsis
    }

    public enum BorderStyles
    {
        Default,
        NoBorder
    }

    public enum TextEditStyles
    {
        Standard,
        DisableTextEditor
    }

    public enum ProgressViewStyle
    {
        Solid
    }

    public class EditorButton
    {
        /// <summary>An ellipsis button, as in the real suite.</summary>
        public EditorButton() : this(ButtonPredefines.Ellipsis)
        {
        }

        public EditorButton(ButtonPredefines kind)
        {
            Kind = kind;
        }

        public EditorButton(ButtonPredefines kind, string caption, int width, bool enabled, bool visible, bool isLeft,
            ImageLocation imageLocation, Image image, KeyShortcut shortcut, AppearanceObject appearance, string toolTip,
            object tag, SuperToolTip superTip, bool enableImageTransparency) : this(kind)
        {
            // Only the kind, caption, enabled state and visibility are kept in this stub; the
            // width, side, image, shortcut, appearance, tooltips and tag are ignored, whereas
            // DevExpress stores and uses them.
            Caption = caption;
            Enabled = enabled;
            Visible = visible;
        }

        public ButtonPredefines Kind { get; }

        /// <summary>
        /// In this stub, these three are read-only and internal and can be set only through the
        /// long constructor; in DevExpress, Caption, Enabled and Visible are public and can be
        /// changed later.
        /// </summary>
        internal string Caption { get; } = string.Empty;
        internal bool Enabled { get; } = true;
        internal bool Visible { get; } = true;
    }

    public class EditorButtonCollection : ObservableCollection<EditorButton>
    {
        public void AddRange(EditorButton[] buttons)
        {
            foreach (var button in buttons)
            {
                Add(button);
            }
        }
    }

    public class ButtonPressedEventArgs : EventArgs
    {
        public ButtonPressedEventArgs(EditorButton button)
        {
            Button = button;
        }

        public EditorButton Button { get; }
    }

    public delegate void ButtonPressedEventHandler(object sender, ButtonPressedEventArgs e);

    public class ChangingEventArgs : CancelEventArgs
    {
        public ChangingEventArgs(object oldValue, object newValue)
        {
            OldValue = oldValue;
            NewValue = newValue;
        }

        public object OldValue { get; }
        public object NewValue { get; }
    }

    public delegate void ChangingEventHandler(object sender, ChangingEventArgs e);

    public class ComboBoxItemCollection : ObservableCollection<object>
    {
        public void AddRange(ICollection items)
        {
            foreach (var item in items)
            {
                Add(item);
            }
        }
    }
}

namespace DevExpress.XtraEditors.Repository
{
    /// <summary>
    /// An editor's settings, shared by a stand-alone editor (its Properties) or by the grid cells of
    /// the columns whose ColumnEdit it is. Changed tells the owner to apply them again.
    /// </summary>
    public abstract class RepositoryItem : Component, ISupportInitialize
    {
        public string Name { get; set; }

        public bool AutoHeight { get; set; } = true;

        /// <summary>Raised by a grid cell editor each time the user changes its value.</summary>
        public event EventHandler EditValueChanged;

        internal event EventHandler Changed;

        internal void RaiseEditValueChanged(object sender)
        {
            EditValueChanged?.Invoke(sender, EventArgs.Empty);
        }

        protected void OnChanged()
        {
            Changed?.Invoke(this, EventArgs.Empty);
        }

        void ISupportInitialize.BeginInit()
        {
        }

        void ISupportInitialize.EndInit()
        {
            OnChanged();
        }
    }

    public class RepositoryItemCheckEdit : RepositoryItem
    {
    }

    public class RepositoryItemPictureEdit : RepositoryItem
    {
    }

    public class RepositoryItemButtonEdit : RepositoryItem
    {
        private int maxLength;
        private TextEditStyles textEditStyle;

        public EditorButtonCollection Buttons { get; } = new EditorButtonCollection();

        public int MaxLength
        {
            get { return maxLength; }
            set { maxLength = value; OnChanged(); }
        }

        public TextEditStyles TextEditStyle
        {
            get { return textEditStyle; }
            set { textEditStyle = value; OnChanged(); }
        }

        public event ButtonPressedEventHandler ButtonClick;

        internal void RaiseButtonClick(object sender, EditorButton button)
        {
            ButtonClick?.Invoke(sender, new ButtonPressedEventArgs(button));
        }
    }

    public class RepositoryItemComboBox : RepositoryItemButtonEdit
    {
        private bool sorted;

        public ComboBoxItemCollection Items { get; } = new ComboBoxItemCollection();

        public bool Sorted
        {
            get { return sorted; }
            set { sorted = value; OnChanged(); }
        }
    }

    public class RepositoryItemPopupContainerEdit : RepositoryItemButtonEdit
    {
    }

    public class RepositoryItemProgressBar : RepositoryItem
    {
        private int minimum;
        private int maximum = 100;

        public int Minimum
        {
            get { return minimum; }
            set { minimum = value; OnChanged(); }
        }

        public int Maximum
        {
            get { return maximum; }
            set { maximum = value; OnChanged(); }
        }

        /// <summary>
        /// The colors and the view style are stored but never applied to the inner ProgressBar, so
        /// the bar keeps the system look, unlike DevExpress, which paints with them.
        /// </summary>
        public Color StartColor { get; set; }
        public Color EndColor { get; set; }
        public ProgressViewStyle ProgressViewStyle { get; set; }
    }

    public class RepositoryItemCollection : Collection<RepositoryItem>
    {
        public void AddRange(RepositoryItem[] items)
        {
            foreach (var item in items)
            {
                Add(item);
            }
        }

        /// <summary>Creates, adds and returns an editor by its short name ("PictureEdit").</summary>
        public RepositoryItem Add(string editorName)
        {
            // This stub knows only the "PictureEdit" name and throws ArgumentException for any
            // other name, whereas DevExpress creates any of its registered editors by name.
            if (editorName != "PictureEdit")
            {
                throw new ArgumentException("Unknown editor: " + editorName, nameof(editorName));
            }
            var item = new RepositoryItemPictureEdit();
            Add(item);
            return item;
        }
    }
}
