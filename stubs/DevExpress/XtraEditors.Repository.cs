// Stands in for the DevExpress.XtraEditors.Repository and DevExpress.XtraEditors.Mask types: the editors' Properties objects.
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Mask;

namespace DevExpress.XtraEditors.Mask
{
    /// <summary>
    /// The input mask of a text editor; a numeric mask such as "d" or "n2" fixes the decimals.
    /// </summary>
    public class MaskProperties
    {
        private string editMask = string.Empty;

        internal event EventHandler Changed;

        public string EditMask
        {
            get { return editMask; }
            set { editMask = value ?? string.Empty; Changed?.Invoke(this, EventArgs.Empty); }
        }
    }
}

namespace DevExpress.XtraEditors.Repository
{
    /// <summary>
    /// The settings of an editor; the editor applies them whenever they change outside BeginInit/EndInit.
    /// </summary>
    public class RepositoryItem : ISupportInitialize
    {
        private bool initializing;
        private bool readOnly;

        public RepositoryItem()
        {
            Appearance = new AppearanceObject();
            Appearance.Changed += (s, e) => OnChanged();
        }

        internal event EventHandler Changed;

        public AppearanceObject Appearance { get; }

        public bool ReadOnly
        {
            get { return readOnly; }
            set { readOnly = value; OnChanged(); }
        }

        public void BeginInit()
        {
            initializing = true;
        }

        public void EndInit()
        {
            initializing = false;
            OnChanged();
        }

        internal void OnChanged()
        {
            if (!initializing)
            {
                Changed?.Invoke(this, EventArgs.Empty);
            }
        }
    }

    /// <summary>
    /// The settings of a text editor: formats, mask and key handling.
    /// </summary>
    public class RepositoryItemTextEdit : RepositoryItem
    {
        private bool hideSelection = true;

        public RepositoryItemTextEdit()
        {
            DisplayFormat = new FormatInfo();
            EditFormat = new FormatInfo();
            Mask = new MaskProperties();
            DisplayFormat.Changed += (s, e) => OnChanged();
            EditFormat.Changed += (s, e) => OnChanged();
            Mask.Changed += (s, e) => OnChanged();
        }

        /// <summary>
        /// Raised by every editor that uses these settings, with the editor as sender.
        /// </summary>
        public event KeyPressEventHandler KeyPress;

        public FormatInfo DisplayFormat { get; }

        public FormatInfo EditFormat { get; }

        public MaskProperties Mask { get; }

        public bool HideSelection
        {
            get { return hideSelection; }
            set { hideSelection = value; OnChanged(); }
        }

        /// <summary>
        /// Enter commits the typed text at once.
        /// </summary>
        public bool ValidateOnEnterKey { get; set; }

        /// <summary>
        /// The number of decimals asked for by the mask, else by the edit format, or -1.
        /// </summary>
        internal int Decimals
        {
            get
            {
                int decimals = FormatInfo.Decimals(Mask.EditMask);
                return decimals >= 0 ? decimals : FormatInfo.Decimals(EditFormat.FormatString);
            }
        }

        internal void RaiseKeyPress(object editor, KeyPressEventArgs e)
        {
            KeyPress?.Invoke(editor, e);
        }
    }

    /// <summary>
    /// The settings of a text editor with buttons.
    /// </summary>
    public class RepositoryItemButtonEdit : RepositoryItemTextEdit
    {
        private TextEditStyles textEditStyle;

        public RepositoryItemButtonEdit()
        {
            Buttons = new EditorButtonCollection(this);
        }

        public EditorButtonCollection Buttons { get; }

        public TextEditStyles TextEditStyle
        {
            get { return textEditStyle; }
            set { textEditStyle = value; OnChanged(); }
        }
    }

    /// <summary>
    /// The settings of a spin editor.
    /// </summary>
    public class RepositoryItemSpinEdit : RepositoryItemButtonEdit
    {
        private bool isFloatValue = true;

        /// <summary>
        /// False limits the value to whole numbers.
        /// </summary>
        public bool IsFloatValue
        {
            get { return isFloatValue; }
            set { isFloatValue = value; OnChanged(); }
        }
    }

    /// <summary>
    /// A list of an editor's settings that tells its editor of each change.
    /// </summary>
    public abstract class RepositoryItemCollection<T> : Collection<T>
    {
        private readonly RepositoryItem owner;

        internal RepositoryItemCollection(RepositoryItem owner)
        {
            this.owner = owner;
        }

        public void AddRange(T[] items)
        {
            foreach (T item in items)
            {
                Items.Add(item);
            }
            owner.OnChanged();
        }

        protected override void InsertItem(int index, T item)
        {
            base.InsertItem(index, item);
            owner.OnChanged();
        }

        protected override void SetItem(int index, T item)
        {
            base.SetItem(index, item);
            owner.OnChanged();
        }

        protected override void RemoveItem(int index)
        {
            base.RemoveItem(index);
            owner.OnChanged();
        }

        protected override void ClearItems()
        {
            base.ClearItems();
            owner.OnChanged();
        }
    }

    /// <summary>
    /// The choices of a combo box editor.
    /// </summary>
    public class ComboBoxItemCollection : RepositoryItemCollection<object>
    {
        internal ComboBoxItemCollection(RepositoryItem owner) : base(owner)
        {
        }
    }

    /// <summary>
    /// The settings of a combo box editor: its choices and whether text can be typed.
    /// </summary>
    public class RepositoryItemComboBox : RepositoryItemButtonEdit
    {
        public RepositoryItemComboBox()
        {
            Items = new ComboBoxItemCollection(this);
        }

        public ComboBoxItemCollection Items { get; }
    }

    /// <summary>
    /// The settings of a popup container editor: the control shown in its popup.
    /// </summary>
    public class RepositoryItemPopupContainerEdit : RepositoryItemButtonEdit
    {
        /// <summary>
        /// The control that the drop-down button shows below the editor.
        /// </summary>
        public Control PopupControl { get; set; }
    }

    /// <summary>
    /// The settings of a check editor: its caption and whether it looks like a check box or a radio button.
    /// </summary>
    public class RepositoryItemCheckEdit : RepositoryItem
    {
        private string caption = "Check";
        private CheckStyles checkStyle;

        public string Caption
        {
            get { return caption; }
            set { caption = value; OnChanged(); }
        }

        public CheckStyles CheckStyle
        {
            get { return checkStyle; }
            set { checkStyle = value; OnChanged(); }
        }
    }

    /// <summary>
    /// The settings of a progress bar.
    /// </summary>
    public class RepositoryItemProgressBar : RepositoryItem
    {
        private ProgressViewStyle progressViewStyle;

        public ProgressViewStyle ProgressViewStyle
        {
            get { return progressViewStyle; }
            set { progressViewStyle = value; OnChanged(); }
        }
    }
}
