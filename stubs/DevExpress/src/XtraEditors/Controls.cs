// Stand-in for the DevExpress WinForms controls (DevExpress.XtraEditors.Controls and .Mask: combo
// items, editor buttons, border styles, link events, message box texts), built on WinForms and
// written from the program's callers only.
using System;
using System.Collections.ObjectModel;

namespace DevExpress.XtraEditors.Controls
{
    public enum BorderStyles { Default, NoBorder, Simple, Flat, HotFlat }

    public enum ButtonPredefines { Ellipsis, Combo }

    /// <summary>A button drawn inside an editor; the WinForms counterparts draw their own.</summary>
    public class EditorButton
    {
        public EditorButton() : this(ButtonPredefines.Ellipsis) { }
        public EditorButton(ButtonPredefines kind) { Kind = kind; }

        public ButtonPredefines Kind { get; set; }
    }

    public class EditorButtonCollection : Collection<EditorButton>
    {
        public void AddRange(EditorButton[] buttons)
        {
            foreach (var b in buttons) Add(b);
        }
    }

    /// <summary>An entry of an image combo box: the text shown and the value it stands for.</summary>
    public class ImageComboBoxItem
    {
        private string description;

        public ImageComboBoxItem() { }
        public ImageComboBoxItem(string description, object value) : this(description, value, -1) { }
        public ImageComboBoxItem(string description, object value, int imageIndex)
        {
            this.description = description;
            Value = value;
            ImageIndex = imageIndex;
        }

        public string Description
        {
            get { return description; }
            set { description = value; Changed?.Invoke(this, EventArgs.Empty); }
        }

        public object Value { get; set; }
        public int ImageIndex { get; set; }

        internal event EventHandler Changed;

        public override string ToString() => description ?? string.Empty;
    }

    /// <summary>Items of an editor's list that tell their owner when they change.</summary>
    public class NotifyingCollection<T> : Collection<T>
    {
        internal event EventHandler ListChanged;

        public void AddRange(T[] items)
        {
            foreach (var i in items) Items.Add(i);
            OnListChanged();
        }

        protected override void InsertItem(int index, T item) { base.InsertItem(index, item); OnListChanged(); }
        protected override void RemoveItem(int index) { base.RemoveItem(index); OnListChanged(); }
        protected override void SetItem(int index, T item) { base.SetItem(index, item); OnListChanged(); }
        protected override void ClearItems() { base.ClearItems(); OnListChanged(); }

        private void OnListChanged() => ListChanged?.Invoke(this, EventArgs.Empty);
    }

    public class ImageComboBoxItemCollection : NotifyingCollection<ImageComboBoxItem> { }

    public class ComboBoxItemCollection : NotifyingCollection<object> { }

    public class OpenLinkEventArgs : EventArgs
    {
        public OpenLinkEventArgs(object editValue) { EditValue = editValue; }

        public object EditValue { get; }
    }

    public delegate void OpenLinkEventHandler(object sender, OpenLinkEventArgs e);

    /// <summary>Argument of a handler the program has for an editor button; nothing raises it.</summary>
    public class ButtonPressedEventArgs : EventArgs
    {
    }
}

namespace DevExpress.XtraEditors.Mask
{
    public enum MaskType { None, Numeric }

    /// <summary>Input mask settings; the editors here take any text and the program checks it.</summary>
    public class MaskProperties
    {
        public string EditMask { get; set; }
        public MaskType MaskType { get; set; }
        public bool UseMaskAsDisplayFormat { get; set; }
    }
}
