// Stand-in for the DevExpress WPF editors (DevExpress.Xpf.Editors): thin subclasses of WPF's own controls
// (TextBox, DatePicker, ComboBox, CheckBox; a holder of a PasswordBox) with the members the views and view models use;
// the text, date and drop-down editors keep EditValue in step with the control's own value and raise EditValueChanged.
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace DevExpress.Xpf.Editors
{
    /// <summary>What every text-like editor offers: the view models cast an editor that raised EditValueChanged to it.</summary>
    public interface TextEditBase
    {
        string Name { get; set; }
        string Text { get; set; }
        object EditValue { get; set; }
        bool Focus();
    }

    public enum EditMode { Standalone, InplaceActive, InplaceInactive }
    public enum MaskType { None, DateTime, DateTimeAdvancingCaret, Numeric, RegEx, Regular, Simple }
    public enum FilterCondition { Default, StartsWith, Contains, Equals, Like }
    public enum PopupFooterButtons { None, OkCancel, Ok, Close }

    /// <summary>Routed arguments of EditValueChanged: the editor is the Source.</summary>
    public class EditValueChangedEventArgs : RoutedEventArgs
    {
        public EditValueChangedEventArgs(object oldValue, object newValue) : base(EditorEvents.EditValueChangedEvent)
        {
            OldValue = oldValue;
            NewValue = newValue;
        }
        public object OldValue { get; private set; }
        public object NewValue { get; private set; }
    }

    public delegate void EditValueChangedEventHandler(object sender, EditValueChangedEventArgs e);

    /// <summary>The routed event all editors raise, and the EditValue plumbing they share.</summary>
    public static class EditorEvents
    {
        public static readonly RoutedEvent EditValueChangedEvent = EventManager.RegisterRoutedEvent(
            "EditValueChanged", RoutingStrategy.Bubble, typeof(EditValueChangedEventHandler), typeof(EditorEvents));

        /// <summary>EditValue metadata: two-way by default; on change, pushes the value into the control and raises the event.</summary>
        internal static FrameworkPropertyMetadata EditValueMetadata(Action<DependencyObject, object> push)
        {
            return new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, (d, e) =>
            {
                push(d, e.NewValue);
                ((UIElement)d).RaiseEvent(new EditValueChangedEventArgs(e.OldValue, e.NewValue) { Source = d });
            });
        }
    }

    /// <summary>Text editor over TextBox: EditValue follows Text and keeps the type of the value it was given.</summary>
    public partial class TextEdit : TextBox, TextEditBase
    {
        bool syncing;

        public static readonly DependencyProperty EditValueProperty = DependencyProperty.Register("EditValue", typeof(object), typeof(TextEdit),
            EditorEvents.EditValueMetadata((d, v) => ((TextEdit)d).Push(v)));
        public object EditValue { get { return GetValue(EditValueProperty); } set { SetValue(EditValueProperty, value); } }

        public event EditValueChangedEventHandler EditValueChanged
        {
            add { AddHandler(EditorEvents.EditValueChangedEvent, value); }
            remove { RemoveHandler(EditorEvents.EditValueChangedEvent, value); }
        }

        void Push(object value)
        {
            if (syncing) return;
            syncing = true;
            Text = Convert.ToString(value);
            syncing = false;
        }

        protected override void OnTextChanged(TextChangedEventArgs e)
        {
            base.OnTextChanged(e);
            if (syncing) return;
            syncing = true;
            object old = EditValue;
            object value = Text;
            if (old != null && !(old is string) && old is IConvertible)
            {
                try { value = string.IsNullOrEmpty(Text) ? null : Convert.ChangeType(Text, old.GetType()); }
                catch (FormatException) { value = Text; }
                catch (OverflowException) { value = Text; }
            }
            SetCurrentValue(EditValueProperty, value);
            syncing = false;
        }
    }

    /// <summary>Date editor over DatePicker: EditValue and DateTime follow SelectedDate; MinValue bounds the calendar.</summary>
    public partial class DateEdit : DatePicker, TextEditBase
    {
        bool syncing;

        public DateEdit()
        {
            SelectedDateChanged += (s, e) =>
            {
                if (syncing) return;
                syncing = true;
                SetCurrentValue(EditValueProperty, SelectedDate);
                syncing = false;
            };
        }

        public static readonly DependencyProperty EditValueProperty = DependencyProperty.Register("EditValue", typeof(object), typeof(DateEdit),
            EditorEvents.EditValueMetadata((d, v) => ((DateEdit)d).Push(v)));
        public object EditValue { get { return GetValue(EditValueProperty); } set { SetValue(EditValueProperty, value); } }

        public event EditValueChangedEventHandler EditValueChanged
        {
            add { AddHandler(EditorEvents.EditValueChangedEvent, value); }
            remove { RemoveHandler(EditorEvents.EditValueChangedEvent, value); }
        }

        void Push(object value)
        {
            if (syncing) return;
            syncing = true;
            DateTime parsed;
            if (value is DateTime) SelectedDate = (DateTime)value;
            else if (value != null && DateTime.TryParse(Convert.ToString(value), out parsed)) SelectedDate = parsed;
            else SelectedDate = null;
            syncing = false;
        }

        /// <summary>The date shown; DateTime.MinValue when empty.</summary>
        public DateTime DateTime
        {
            get { return SelectedDate ?? DateTime.MinValue; }
            set { EditValue = value; }
        }

        public static readonly DependencyProperty MinValueProperty = DependencyProperty.Register("MinValue", typeof(DateTime?), typeof(DateEdit),
            new PropertyMetadata(null, (d, e) => ((DateEdit)d).DisplayDateStart = (DateTime?)e.NewValue));
        public DateTime? MinValue { get { return (DateTime?)GetValue(MinValueProperty); } set { SetValue(MinValueProperty, value); } }

        /// <summary>Read-only dates can't be picked or typed.</summary>
        public static readonly DependencyProperty IsReadOnlyProperty = DependencyProperty.Register("IsReadOnly", typeof(bool), typeof(DateEdit),
            new PropertyMetadata(false, (d, e) => ((DateEdit)d).IsHitTestVisible = !(bool)e.NewValue));
        public bool IsReadOnly { get { return (bool)GetValue(IsReadOnlyProperty); } set { SetValue(IsReadOnlyProperty, value); } }

        /// <summary>False: clearing the text keeps the last date.</summary>
        public bool AllowNullInput { get; set; } = true;

        /// <summary>A .NET date format; used as the display format when MaskUseAsDisplayFormat is set.</summary>
        public string Mask { get; set; }
        public MaskType MaskType { get; set; }
        public bool MaskUseAsDisplayFormat { get; set; }
        public EditMode EditMode { get; set; }
        public bool AllowDefaultButton { get; set; } = true;

        protected override void OnSelectedDateChanged(SelectionChangedEventArgs e)
        {
            if (!AllowNullInput && SelectedDate == null && e.RemovedItems.Count > 0 && e.RemovedItems[0] is DateTime)
            {
                SelectedDate = (DateTime)e.RemovedItems[0];
                return;
            }
            base.OnSelectedDateChanged(e);
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            var box = GetTemplateChild("PART_TextBox") as DatePickerTextBox;
            if (box != null && MaskUseAsDisplayFormat && !string.IsNullOrEmpty(Mask))
            {
                SelectedDateChanged += (s, e) => { if (SelectedDate != null) box.Text = SelectedDate.Value.ToString(Mask); };
                if (SelectedDate != null) box.Text = SelectedDate.Value.ToString(Mask);
            }
        }
    }

    /// <summary>Drop-down editor over ComboBox: DisplayMember/ValueMember map to DisplayMemberPath/SelectedValuePath;
    /// EditValue follows SelectedValue (SelectedItem when there is no ValueMember).</summary>
    public partial class ComboBoxEdit : ComboBox, TextEditBase
    {
        bool syncing;

        public ComboBoxEdit()
        {
            IsTextSearchEnabled = true;
        }

        public static readonly DependencyProperty EditValueProperty = DependencyProperty.Register("EditValue", typeof(object), typeof(ComboBoxEdit),
            EditorEvents.EditValueMetadata((d, v) => ((ComboBoxEdit)d).Push(v)));
        public object EditValue { get { return GetValue(EditValueProperty); } set { SetValue(EditValueProperty, value); } }

        public event EditValueChangedEventHandler EditValueChanged
        {
            add { AddHandler(EditorEvents.EditValueChangedEvent, value); }
            remove { RemoveHandler(EditorEvents.EditValueChangedEvent, value); }
        }

        void Push(object value)
        {
            if (syncing) return;
            syncing = true;
            if (string.IsNullOrEmpty(SelectedValuePath)) SelectedItem = value; else SelectedValue = value;
            syncing = false;
        }

        public string DisplayMember { get { return DisplayMemberPath; } set { DisplayMemberPath = value; } }
        public string ValueMember { get { return SelectedValuePath; } set { SelectedValuePath = value; } }

        /// <summary>False: the value is picked from the list only.</summary>
        public bool IsTextEditable { get { return IsEditable; } set { IsEditable = value; } }
        public bool AutoComplete { get { return IsTextSearchEnabled; } set { IsTextSearchEnabled = value; } }
        public FilterCondition FilterCondition { get; set; }
        public bool IncrementalFiltering { get; set; }
        public PopupFooterButtons PopupFooterButtons { get; set; }

        /// <summary>The text of the chosen entry.</summary>
        public string SelectedText { get { return Text; } }

        public event RoutedEventHandler SelectedIndexChanged;
        public event RoutedEventHandler SelectedValueChanged;
        public event RoutedEventHandler ItemsSourceChanged;

        protected override void OnSelectionChanged(SelectionChangedEventArgs e)
        {
            base.OnSelectionChanged(e);
            if (!syncing)
            {
                syncing = true;
                SetCurrentValue(EditValueProperty, string.IsNullOrEmpty(SelectedValuePath) ? SelectedItem : SelectedValue);
                syncing = false;
            }
            SelectedIndexChanged?.Invoke(this, new RoutedEventArgs(e.RoutedEvent, this));
            SelectedValueChanged?.Invoke(this, new RoutedEventArgs(e.RoutedEvent, this));
        }

        protected override void OnItemsSourceChanged(System.Collections.IEnumerable oldValue, System.Collections.IEnumerable newValue)
        {
            base.OnItemsSourceChanged(oldValue, newValue);
            ItemsSourceChanged?.Invoke(this, new RoutedEventArgs(null, this));
            if (EditValue != null) Push(EditValue);
        }
    }

    /// <summary>Check box over CheckBox (the form uses IsChecked, Checked and Unchecked).</summary>
    public partial class CheckEdit : CheckBox
    {
    }

    /// <summary>Password editor: WPF's PasswordBox is sealed, so this holds one; Text is its Password.</summary>
    public partial class PasswordBoxEdit : ContentControl
    {
        readonly PasswordBox box = new PasswordBox();

        public PasswordBoxEdit()
        {
            Content = box;
            IsTabStop = false;
            Focusable = false;
        }

        public string Text { get { return box.Password; } }

        public new bool Focus() { return box.Focus(); }
    }
}
