// Stand-in for the DevExpress WPF grid (DevExpress.Xpf.Grid): GridControl holds a WPF DataGrid built from its
// GridColumns (FieldName, Header, ...); its TableView maps focus and editing onto the DataGrid and raises
// ValidateRow and RowUpdated when a row is committed, InvalidRowException when a row fails validation,
// InitNewRow when the new-item row starts, HiddenEditor when a cell editor closes,
// FocusedRowChanged when the current row moves, RowDoubleClick on a row's double click. The grid events' arguments
// carry the GridControl as their Source and OriginalSource.
using System;
using System.Collections;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Markup;
using System.Windows.Threading;
using DevExpress.Xpf.Editors.Settings;

namespace DevExpress.Xpf.Grid
{
    public enum AutoGenerateColumnsMode { None, AddNew, KeepOld, RemoveOld }
    public enum GridViewNavigationStyle { None, Row, Cell }
    public enum NewItemRowPosition { None, Top, Bottom }
    public enum ShowTotalSummaryMode { Bottom, Top }
    /// <summary>
    /// Only two modes exist in this stub, and any mode other than DisplayError just keeps the row
    /// open without a message. The library's ExceptionMode also has other members, such as
    /// ThrowException, which throws the error.
    /// </summary>
    public enum ExceptionMode { DisplayError, NoAction }

    #region Event arguments
    /// <summary>ValidateRow: the row being committed; set IsValid false (and ErrorContent) to keep it open.</summary>
    public class GridRowValidationEventArgs : RoutedEventArgs
    {
        public GridRowValidationEventArgs(object source, object row, int rowHandle) : base(null, source)
        {
            Row = row; RowHandle = rowHandle; IsValid = true;
        }
        public object Row { get; private set; }
        public int RowHandle { get; private set; }
        public bool IsValid { get; set; }
        public object ErrorContent { get; set; }
    }

    /// <summary>GridColumn.Validate: the value typed into a cell before it is written to the row.</summary>
    public class GridCellValidationEventArgs : GridRowValidationEventArgs
    {
        public GridCellValidationEventArgs(object source, object row, int rowHandle, GridColumn column, object value) : base(source, row, rowHandle)
        {
            Column = column; Value = value;
        }
        public GridColumn Column { get; private set; }
        public object Value { get; private set; }
    }

    /// <summary>InvalidRowException: what to do about a row that failed ValidateRow.</summary>
    public class InvalidRowExceptionEventArgs : RoutedEventArgs
    {
        public InvalidRowExceptionEventArgs(object source, object row, int rowHandle, string errorText) : base(null, source)
        {
            Row = row; RowHandle = rowHandle; ErrorText = errorText; WindowCaption = "Error"; ExceptionMode = ExceptionMode.DisplayError;
        }
        public object Row { get; private set; }
        public int RowHandle { get; private set; }
        public string ErrorText { get; set; }
        public string WindowCaption { get; set; }
        public ExceptionMode ExceptionMode { get; set; }
    }

    /// <summary>InitNewRow: the new-item row has just been created.</summary>
    public class InitNewRowEventArgs : RoutedEventArgs
    {
        public InitNewRowEventArgs(object source, object row, int rowHandle) : base(null, source) { Row = row; RowHandle = rowHandle; }
        public object Row { get; private set; }
        public int RowHandle { get; private set; }
    }

    /// <summary>HiddenEditor: a cell editor has closed; its value is in the row.</summary>
    public class EditorEventArgs : RoutedEventArgs
    {
        public EditorEventArgs(object source, object row, int rowHandle, GridColumn column, object value) : base(null, source)
        {
            Row = row; RowHandle = rowHandle; Column = column; Value = value;
        }
        public object Row { get; private set; }
        public int RowHandle { get; private set; }
        public GridColumn Column { get; private set; }
        public object Value { get; private set; }
    }

    /// <summary>FocusedRowChanged: the current row moved from OldRow to NewRow.</summary>
    public class FocusedRowChangedEventArgs : RoutedEventArgs
    {
        public FocusedRowChangedEventArgs(object source, object oldRow, object newRow) : base(null, source) { OldRow = oldRow; NewRow = newRow; }
        public object OldRow { get; private set; }
        public object NewRow { get; private set; }
    }

    /// <summary>RowDoubleClick and RowUpdated: the row concerned.</summary>
    public class RowEventArgs : RoutedEventArgs
    {
        public RowEventArgs(object source, object row, int rowHandle) : base(null, source) { Row = row; RowHandle = rowHandle; }
        public object Row { get; private set; }
        public int RowHandle { get; private set; }
    }

    public class RowDoubleClickEventArgs : RowEventArgs
    {
        public RowDoubleClickEventArgs(object source, object row, int rowHandle) : base(source, row, rowHandle) { }
    }

    /// <summary>CustomColumnDisplayText: set DisplayText to change what a cell shows.</summary>
    public class CustomColumnDisplayTextEventArgs : EventArgs
    {
        public CustomColumnDisplayTextEventArgs(GridColumn column, object row, object value, string displayText)
        {
            Column = column; Row = row; Value = value; DisplayText = displayText;
        }
        public GridColumn Column { get; private set; }
        public object Row { get; private set; }
        public object Value { get; private set; }
        public string DisplayText { get; set; }
    }

    /// <summary>CurrentItemChanged and SelectedItemChanged: the item before and after.</summary>
    public class CurrentItemChangedEventArgs : RoutedEventArgs
    {
        public CurrentItemChangedEventArgs(object source, object oldItem, object newItem) : base(null, source) { OldItem = oldItem; NewItem = newItem; }
        public object OldItem { get; private set; }
        public object NewItem { get; private set; }
    }

    public class SelectedItemChangedEventArgs : CurrentItemChangedEventArgs
    {
        public SelectedItemChangedEventArgs(object source, object oldItem, object newItem) : base(source, oldItem, newItem) { }
    }

    public delegate void GridRowValidationEventHandler(object sender, GridRowValidationEventArgs e);
    public delegate void GridCellValidationEventHandler(object sender, GridCellValidationEventArgs e);
    public delegate void InvalidRowExceptionEventHandler(object sender, InvalidRowExceptionEventArgs e);
    public delegate void InitNewRowEventHandler(object sender, InitNewRowEventArgs e);
    public delegate void EditorEventHandler(object sender, EditorEventArgs e);
    public delegate void FocusedRowChangedEventHandler(object sender, FocusedRowChangedEventArgs e);
    public delegate void RowEventHandler(object sender, RowEventArgs e);
    public delegate void RowDoubleClickEventHandler(object sender, RowDoubleClickEventArgs e);
    public delegate void CustomColumnDisplayTextEventHandler(object sender, CustomColumnDisplayTextEventArgs e);
    public delegate void CurrentItemChangedEventHandler(object sender, CurrentItemChangedEventArgs e);
    public delegate void SelectedItemChangedEventHandler(object sender, SelectedItemChangedEventArgs e);
    #endregion

    /// <summary>One grid column: shows the row's FieldName (a property path) under Header.</summary>
    public partial class GridColumn : FrameworkContentElement
    {
        internal GridControl Owner;
        DataGridColumn column;

        string fieldName;
        object header;
        double width = double.NaN;
        bool readOnly;
        bool? allowEditing, allowResizing;

        public string FieldName { get { return fieldName; } set { fieldName = value; Rebuild(); } }
        public object Header { get { return header; } set { header = value; Rebuild(); } }
        public double Width { get { return width; } set { width = value; Rebuild(); } }
        public bool ReadOnly { get { return readOnly; } set { readOnly = value; Rebuild(); } }
        public bool? AllowEditing { get { return allowEditing; } set { allowEditing = value; Rebuild(); } }
        public bool? AllowResizing { get { return allowResizing; } set { allowResizing = value; Rebuild(); } }
        /// <summary>
        /// AllowColumnFiltering is only stored and nothing here reads it, so it changes nothing. In
        /// the library it decides whether the user may filter by this column.
        /// </summary>
        public bool? AllowColumnFiltering { get; set; }

        public static readonly DependencyProperty EditSettingsProperty = DependencyProperty.Register("EditSettings", typeof(BaseEditSettings), typeof(GridColumn),
            new PropertyMetadata(null, (d, e) =>
            {
                var column = (GridColumn)d;
                if (e.OldValue != null) ((BaseEditSettings)e.OldValue).Changed -= column.OnEditSettingsChanged;
                if (e.NewValue != null) ((BaseEditSettings)e.NewValue).Changed += column.OnEditSettingsChanged;
                column.Rebuild();
            }));
        void OnEditSettingsChanged(object sender, EventArgs e) { Rebuild(); }
        /// <summary>How the cells show their values (DisplayFormat).</summary>
        public BaseEditSettings EditSettings { get { return (BaseEditSettings)GetValue(EditSettingsProperty); } set { SetValue(EditSettingsProperty, value); } }

        /// <summary>
        /// GroupValueTemplateSelector is stored but never read, since this stub does no grouping.
        /// In the library it picks the template for the column's values in group rows.
        /// </summary>
        public static readonly DependencyProperty GroupValueTemplateSelectorProperty = DependencyProperty.Register("GroupValueTemplateSelector", typeof(DataTemplateSelector), typeof(GridColumn));
        public DataTemplateSelector GroupValueTemplateSelector { get { return (DataTemplateSelector)GetValue(GroupValueTemplateSelectorProperty); } set { SetValue(GroupValueTemplateSelectorProperty, value); } }

        /// <summary>Raised with the typed value before a cell edit is written; IsValid false keeps the editor open.</summary>
        public event GridCellValidationEventHandler Validate;

        internal bool RaiseValidate(GridCellValidationEventArgs e)
        {
            if (Validate == null) return true;
            Validate(this, e);
            return e.IsValid;
        }

        internal DataGridColumn DataGridColumn
        {
            get
            {
                if (column == null) column = Build();
                return column;
            }
        }

        void Rebuild()
        {
            if (column == null) return;
            int index = Owner == null ? -1 : Owner.Grid.Columns.IndexOf(column);
            column = Build();
            if (index >= 0) Owner.Grid.Columns[index] = column;
        }

        /// <summary>The cells' binding: TwoWay only where the column is edited, so read-only rows (proxies) show in read-only grids.</summary>
        Binding CellBinding()
        {
            bool edited = !(ReadOnly || AllowEditing == false || (Owner != null && Owner.Grid.IsReadOnly));
            // Converted with the user's culture, as DatePicker (DateEdit) does where no Language is set, not the binding's en-US default.
            var binding = new Binding(FieldName ?? "") { Mode = edited ? BindingMode.TwoWay : BindingMode.OneWay, UpdateSourceTrigger = UpdateSourceTrigger.LostFocus, ValidatesOnDataErrors = true, ConverterCulture = CultureInfo.CurrentCulture };
            if (!(EditSettings is ComboBoxEditSettings)) binding.Converter = new DisplayTextConverter(this);
            return binding;
        }

        /// <summary>Binds the same column's cells again when the grid turns editable or read-only.</summary>
        internal void Rebind()
        {
            var text = column as DataGridTextColumn;
            if (text != null) text.Binding = CellBinding();
            else if (column != null) ((DataGridComboBoxColumn)column).SelectedValueBinding = CellBinding();
        }

        DataGridColumn Build()
        {
            var binding = CellBinding();
            DataGridColumn col;
            var lookup = EditSettings as ComboBoxEditSettings;
            if (lookup != null)
                col = new DataGridComboBoxColumn { SelectedValueBinding = binding, ItemsSource = lookup.ItemsSource as IEnumerable, DisplayMemberPath = lookup.DisplayMember, SelectedValuePath = lookup.ValueMember, Header = Header ?? FieldName, SortMemberPath = FieldName };
            else
                col = new DataGridTextColumn { Binding = binding, Header = Header ?? FieldName, SortMemberPath = FieldName };
            col.IsReadOnly = ReadOnly || AllowEditing == false;
            if (AllowResizing == false) col.CanUserResize = false;
            if (!double.IsNaN(Width)) col.Width = new DataGridLength(Width);
            return col;
        }

        /// <summary>Lets the grid's CustomColumnDisplayText change the shown text; edits are converted back to the field's type.</summary>
        sealed class DisplayTextConverter : IValueConverter
        {
            readonly GridColumn owner;
            public DisplayTextConverter(GridColumn owner) { this.owner = owner; }

            public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
            {
                string format = owner.EditSettings == null ? null : owner.EditSettings.DisplayFormat;
                string text = string.IsNullOrEmpty(format) || value == null ? System.Convert.ToString(value, culture)
                    : string.Format(culture, format.Contains("{") ? format : "{0:" + format + "}", value);
                return owner.Owner == null ? text : owner.Owner.DisplayText(owner, value, text);
            }

            public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
            {
                string text = value as string;
                if (text == null || targetType == typeof(string) || targetType == typeof(object)) return value;
                if (text.Trim().Length == 0 && (!targetType.IsValueType || Nullable.GetUnderlyingType(targetType) != null)) return null;
                try { return TypeDescriptor.GetConverter(targetType).ConvertFromString(null, culture, text.Trim()); }
                catch (Exception) { return DependencyProperty.UnsetValue; }
            }
        }
    }

    /// <summary>The columns, also found by FieldName.</summary>
    public partial class GridColumnCollection : ObservableCollection<GridColumn>
    {
        public GridColumn this[string fieldName]
        {
            get { return this.FirstOrDefault(c => c.FieldName == fieldName); }
        }
    }

    public partial class GridColumnSortInfo
    {
        public string ColumnName { get; set; }
        public ListSortDirection SortOrder { get; set; }
    }

    /// <summary>A grid over WPF's DataGrid.</summary>
    public partial class GridControl : ContentControl
    {
        internal readonly DataGrid Grid = new DataGrid
        {
            AutoGenerateColumns = false,
            CanUserAddRows = false,
            CanUserDeleteRows = false,
            SelectionMode = DataGridSelectionMode.Single,
            SelectionUnit = DataGridSelectionUnit.FullRow,
        };
        TableView view;
        object currentRow;
        readonly System.Collections.Generic.List<GridColumn> attached = new System.Collections.Generic.List<GridColumn>();
        bool autoPopulate;

        public GridControl()
        {
            Content = Grid;
            Focusable = false;
            IsTabStop = false;
            Columns.CollectionChanged += OnColumnsChanged;
            View = new TableView();
            Grid.AutoGeneratingColumn += (s, e) => e.Column.Header = e.PropertyName;
            Grid.SelectionChanged += (s, e) =>
            {
                if (e.OriginalSource != Grid) return;
                object old = SelectedItem, row = Grid.SelectedItem == CollectionView.NewItemPlaceholder ? null : Grid.SelectedItem;
                if (!ReferenceEquals(old, row))
                {
                    SetCurrentValue(SelectedItemProperty, row);
                    SelectedItemChanged?.Invoke(this, new SelectedItemChangedEventArgs(this, old, row));
                }
            };
            // The DataGrid's own Delete can't run (CanUserDeleteRows false) yet would mark the key handled: route it on to the KeyDown handlers.
            Grid.CommandBindings.Add(new CommandBinding(DataGrid.DeleteCommand, null, (s, e) => { if (!Grid.CanUserDeleteRows) { e.ContinueRouting = true; e.Handled = true; } }));
            Grid.CurrentCellChanged += (s, e) => OnCurrentRowMoved();
            Grid.SelectedCellsChanged += (s, e) => OnCurrentRowMoved();
            Loaded += (s, e) => ApplySortAndFilter();
        }

        #region Columns and view
        public GridColumnCollection Columns { get; } = new GridColumnCollection();

        void OnColumnsChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            foreach (GridColumn c in attached.Where(c => !Columns.Contains(c)).ToList())
            {
                Grid.Columns.Remove(c.DataGridColumn); RemoveLogicalChild(c); c.Owner = null; attached.Remove(c);
            }
            foreach (GridColumn c in Columns.Where(c => !attached.Contains(c)).ToList())
            {
                c.Owner = this; AddLogicalChild(c); attached.Add(c);
            }
            for (int i = 0; i < Columns.Count; i++)
            {
                var col = Columns[i].DataGridColumn;
                int at = Grid.Columns.IndexOf(col);
                if (at < 0) Grid.Columns.Insert(Math.Min(i, Grid.Columns.Count), col);
                else if (at != i) Grid.Columns.Move(at, i);
            }
            Grid.AutoGenerateColumns = autoPopulate && Columns.Count == 0;
        }

        /// <summary>The table view: focus, editing and the row events.</summary>
        public TableView View
        {
            get { return view; }
            set
            {
                if (view != null) { view.Detach(); RemoveLogicalChild(view); }
                view = value;
                if (view != null) { AddLogicalChild(view); view.Attach(this); }
            }
        }

        protected override IEnumerator LogicalChildren
        {
            get
            {
                var list = new ArrayList();
                if (Content != null) list.Add(Content);
                if (view != null) list.Add(view);
                list.AddRange(Columns);
                return list.GetEnumerator();
            }
        }

        /// <summary>True: with no columns given, a column per property of the rows.</summary>
        public bool AutoPopulateColumns
        {
            get { return autoPopulate; }
            set { autoPopulate = value; Grid.AutoGenerateColumns = value && Columns.Count == 0; }
        }

        /// <summary>None: only the columns given (the default here).</summary>
        public AutoGenerateColumnsMode AutoGenerateColumns { get; set; }
        /// <summary>
        /// EnableSmartColumnsGeneration, GroupRowVisibility and the AutoGenerateColumns mode above
        /// are only stored and build no columns. Here only AutoPopulateColumns turns on generated
        /// columns. In the library, setting AutoGenerateColumns to AddNew, KeepOld or RemoveOld
        /// builds columns from the data source.
        /// </summary>
        public bool EnableSmartColumnsGeneration { get; set; }
        public Visibility GroupRowVisibility { get; set; }
        #endregion

        #region Data, selection and focus
        public static readonly DependencyProperty ItemsSourceProperty = DependencyProperty.Register("ItemsSource", typeof(object), typeof(GridControl),
            new PropertyMetadata(null, (d, e) => { var g = (GridControl)d; g.Grid.ItemsSource = e.NewValue as IEnumerable; g.ApplySortAndFilter(); }));
        public object ItemsSource { get { return GetValue(ItemsSourceProperty); } set { SetValue(ItemsSourceProperty, value); } }

        public static readonly DependencyProperty SelectedItemProperty = DependencyProperty.Register("SelectedItem", typeof(object), typeof(GridControl),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, (d, e) =>
            {
                var g = (GridControl)d;
                // The new-row line stays selected while SelectedItem hands it on as null.
                if (!ReferenceEquals(g.Grid.SelectedItem, e.NewValue) && (e.NewValue != null || g.Grid.SelectedItem != CollectionView.NewItemPlaceholder)) g.Grid.SelectedItem = e.NewValue;
            }));
        public object SelectedItem { get { return GetValue(SelectedItemProperty); } set { SetValue(SelectedItemProperty, value); } }

        public event SelectedItemChangedEventHandler SelectedItemChanged;
        public event CurrentItemChangedEventHandler CurrentItemChanged;
        public event RowEventHandler RowUpdated;
        public event CustomColumnDisplayTextEventHandler CustomColumnDisplayText;

        /// <summary>The column of the focused cell.</summary>
        public GridColumn CurrentColumn
        {
            get
            {
                var col = Grid.CurrentCell.Column ?? Grid.CurrentColumn;
                return Columns.FirstOrDefault(c => c.DataGridColumn == col);
            }
            set
            {
                if (value == null) return;
                object item = Grid.CurrentItem ?? Grid.SelectedItem;
                if (item != null) Grid.CurrentCell = new DataGridCellInfo(item, value.DataGridColumn);
                else Grid.CurrentColumn = value.DataGridColumn;
            }
        }

        /// <summary>Rows shown (the new-item row excluded).</summary>
        public int VisibleRowCount
        {
            get { return Grid.Items.Cast<object>().Count(i => i != CollectionView.NewItemPlaceholder); }
        }

        public object GetFocusedRow()
        {
            return View == null ? null : View.FocusedRow;
        }

        public object GetFocusedRowCellValue(string fieldName)
        {
            return GetCellValue(GetFocusedRow(), fieldName);
        }

        internal static object GetCellValue(object row, string fieldName)
        {
            if (row == null || string.IsNullOrEmpty(fieldName) || row == CollectionView.NewItemPlaceholder) return null;
            object value = row;
            foreach (string part in fieldName.Split('.'))
            {
                if (value == null) return null;
                var property = TypeDescriptor.GetProperties(value)[part];
                if (property == null) return null;
                value = property.GetValue(value);
            }
            return value;
        }

        internal int RowHandleOf(object row)
        {
            if (row == null) return -1;
            if (row == CollectionView.NewItemPlaceholder) return NewItemRowHandle;
            return Grid.Items.IndexOf(row);
        }

        /// <summary>The handle of the new-item row.</summary>
        public const int NewItemRowHandle = -2147483647;

        internal object RowOf(int rowHandle)
        {
            return rowHandle >= 0 && rowHandle < Grid.Items.Count ? Grid.Items[rowHandle] : null;
        }

        void OnCurrentRowMoved()
        {
            object row = Grid.CurrentItem ?? Grid.SelectedItem;
            if (ReferenceEquals(row, currentRow)) return;
            object old = currentRow;
            currentRow = row;
            CurrentItemChanged?.Invoke(this, new CurrentItemChangedEventArgs(this, old, row));
            if (view != null) view.OnFocusedRowMoved(old, row);
        }

        internal void RaiseRowUpdated(object row)
        {
            RowUpdated?.Invoke(this, new RowEventArgs(this, row, RowHandleOf(row)));
        }

        internal string DisplayText(GridColumn column, object value, string text)
        {
            if (CustomColumnDisplayText == null) return text;
            // The row is always passed as null here. The library's
            // CustomColumnDisplayTextEventArgs carries the row whose cell is being shown.
            var e = new CustomColumnDisplayTextEventArgs(column, null, value, text);
            CustomColumnDisplayText(this, e);
            return e.DisplayText;
        }
        #endregion

        #region Sorting and filtering
        /// <summary>
        /// SortInfo is read only by ApplySortAndFilter, on Loaded and when ItemsSource changes, and
        /// only while the items have no sort yet. Entries added later don't resort the rows, unlike
        /// the library, which resorts when its sort settings change.
        /// </summary>
        public ObservableCollection<GridColumnSortInfo> SortInfo { get; } = new ObservableCollection<GridColumnSortInfo>();

        /// <summary>Shows only rows matching "Field = 'value'" conditions joined by "And".</summary>
        public string FilterString { get; set; }

        /// <summary>
        /// FilterString is applied only here, on Loaded and when ItemsSource changes, so setting it
        /// afterwards doesn't refilter; the library refilters as soon as it is set. Only the Field
        /// = 'value' And form is understood, where the library parses its full criteria language.
        /// </summary>
        void ApplySortAndFilter()
        {
            var items = Grid.Items;
            if (SortInfo.Count > 0 && items.SortDescriptions.Count == 0)
                foreach (var s in SortInfo) items.SortDescriptions.Add(new SortDescription(s.ColumnName, s.SortOrder));
            if (!string.IsNullOrWhiteSpace(FilterString) && items.CanFilter && Grid.ItemsSource != null)
            {
                var conditions = FilterString.Split(new[] { " And ", " and ", " AND " }, StringSplitOptions.RemoveEmptyEntries)
                    .Select(c => c.Split(new[] { '=' }, 2))
                    .Where(p => p.Length == 2)
                    .Select(p => new { Field = p[0].Trim().Trim('[', ']'), Value = p[1].Trim().Trim('\'') })
                    .ToList();
                items.Filter = row => conditions.All(c => string.Equals(Convert.ToString(GetCellValue(row, c.Field)), c.Value, StringComparison.OrdinalIgnoreCase));
            }
        }
        #endregion
    }

    /// <summary>The grid's table view.</summary>
    public partial class TableView : FrameworkContentElement
    {
        GridControl owner;
        bool syncing;

        internal DataGrid Grid { get { return owner == null ? null : owner.Grid; } }

        internal void Attach(GridControl grid)
        {
            owner = grid;
            var g = grid.Grid;
            g.RowEditEnding += OnRowEditEnding;
            g.InitializingNewItem += OnInitializingNewItem;
            g.CellEditEnding += OnCellEditEnding;
            g.MouseDoubleClick += OnMouseDoubleClick;
            ApplySettings();
        }

        internal void Detach()
        {
            var g = Grid;
            if (g == null) return;
            g.RowEditEnding -= OnRowEditEnding;
            g.InitializingNewItem -= OnInitializingNewItem;
            g.CellEditEnding -= OnCellEditEnding;
            g.MouseDoubleClick -= OnMouseDoubleClick;
            owner = null;
        }

        #region Settings
        bool showIndicator = true;
        bool allowEditing { get { return AllowEditing; } }
        GridViewNavigationStyle navigationStyle = GridViewNavigationStyle.Cell;
        NewItemRowPosition newItemRowPosition;

        public static readonly DependencyProperty AllowEditingProperty = DependencyProperty.Register("AllowEditing", typeof(bool), typeof(TableView),
            new PropertyMetadata(true, (d, e) => ((TableView)d).ApplySettings()));
        public bool AllowEditing { get { return (bool)GetValue(AllowEditingProperty); } set { SetValue(AllowEditingProperty, value); } }
        public bool ShowIndicator { get { return showIndicator; } set { showIndicator = value; ApplySettings(); } }
        /// <summary>Cell: cells can be focused and edited; Row and None: rows only.</summary>
        public GridViewNavigationStyle NavigationStyle { get { return navigationStyle; } set { navigationStyle = value; ApplySettings(); } }
        /// <summary>Bottom: an empty row at the end adds a new row.</summary>
        public NewItemRowPosition NewItemRowPosition { get { return newItemRowPosition; } set { newItemRowPosition = value; ApplySettings(); } }
        /// <summary>
        /// ShowGroupPanel, ShowFooter, ShowTotalSummary and ShowTotalSummaryMode are only stored,
        /// so no group panel, footer or summary appears. In the library, ShowGroupPanel is on by
        /// default and shows a panel above the column headers.
        /// </summary>
        public bool ShowGroupPanel { get; set; }
        public bool ShowFooter { get; set; }
        public bool ShowTotalSummary { get; set; }
        public ShowTotalSummaryMode ShowTotalSummaryMode { get; set; }

        void ApplySettings()
        {
            var g = Grid;
            if (g == null) return;
            g.HeadersVisibility = showIndicator ? DataGridHeadersVisibility.All : DataGridHeadersVisibility.Column;
            bool wasReadOnly = g.IsReadOnly;
            g.IsReadOnly = !allowEditing || navigationStyle != GridViewNavigationStyle.Cell;
            if (g.IsReadOnly != wasReadOnly) foreach (var c in owner.Columns) c.Rebind();
            // WPF's DataGrid can only put its new-item row after the last row, so Top also gives a
            // row at the bottom here. The library shows a Top new-item row above the data rows.
            g.CanUserAddRows = newItemRowPosition != NewItemRowPosition.None && allowEditing;
        }

        /// <summary>Sizes every column to its content.</summary>
        public void BestFitColumns()
        {
            var g = Grid;
            if (g == null) return;
            g.UpdateLayout();
            foreach (var c in g.Columns) { c.Width = new DataGridLength(0, DataGridLengthUnitType.Auto); }
        }
        #endregion

        #region Focus and editing
        /// <summary>
        /// Here a handle is the row's index in the DataGrid's items, and -1 means no focused row.
        /// The library marks no focused row with GridControl.InvalidRowHandle (int.MinValue), so
        /// code that compares against -1 behaves differently there.
        /// </summary>
        public static readonly DependencyProperty FocusedRowHandleProperty = DependencyProperty.Register("FocusedRowHandle", typeof(int), typeof(TableView),
            new FrameworkPropertyMetadata(-1, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, (d, e) => ((TableView)d).FocusRow((int)e.NewValue)));
        /// <summary>Index of the focused row; -1 when none.</summary>
        public int FocusedRowHandle { get { return (int)GetValue(FocusedRowHandleProperty); } set { SetValue(FocusedRowHandleProperty, value); } }

        /// <summary>The focused row's object.</summary>
        public object FocusedRow
        {
            get
            {
                var g = Grid;
                if (g == null) return null;
                object row = g.CurrentItem ?? g.SelectedItem;
                return row == CollectionView.NewItemPlaceholder ? null : row;
            }
        }

        void FocusRow(int handle)
        {
            var g = Grid;
            if (syncing || g == null) return;
            object row = owner.RowOf(handle);
            if (row == null) return;
            var column = g.CurrentCell.Column ?? g.Columns.FirstOrDefault(c => c.Visibility == Visibility.Visible);
            g.SelectedItem = row;
            if (column != null) g.CurrentCell = new DataGridCellInfo(row, column);
            g.ScrollIntoView(row);
        }

        /// <summary>Opens the editor of the focused cell.</summary>
        public void ShowEditor()
        {
            var g = Grid;
            if (g == null) return;
            g.Focus();
            if (g.CurrentCell.IsValid)
            {
                var content = g.CurrentCell.Column.GetCellContent(g.CurrentCell.Item);
                var cell = content == null ? null : content.Parent as DataGridCell;
                if (cell != null) cell.Focus();
            }
            g.BeginEdit();
        }

        /// <summary>Writes the open cell and row edits to the row; false when validation keeps the row open.</summary>
        public bool CommitEditing(bool forceCommit, bool updateValue)
        {
            var g = Grid;
            if (g == null) return true;
            bool cell = g.CommitEdit(DataGridEditingUnit.Cell, true);
            return g.CommitEdit(DataGridEditingUnit.Row, true) && cell;
        }
        #endregion

        #region Events
        public event GridRowValidationEventHandler ValidateRow;
        public event InvalidRowExceptionEventHandler InvalidRowException;
        public event InitNewRowEventHandler InitNewRow;
        public event EditorEventHandler HiddenEditor;
        public event FocusedRowChangedEventHandler FocusedRowChanged;
        public event RowDoubleClickEventHandler RowDoubleClick;

        internal void OnFocusedRowMoved(object oldRow, object newRow)
        {
            syncing = true;
            SetCurrentValue(FocusedRowHandleProperty, owner.RowHandleOf(newRow));
            syncing = false;
            FocusedRowChanged?.Invoke(this, new FocusedRowChangedEventArgs(owner, oldRow == CollectionView.NewItemPlaceholder ? null : oldRow, newRow == CollectionView.NewItemPlaceholder ? null : newRow));
        }

        void OnRowEditEnding(object sender, DataGridRowEditEndingEventArgs e)
        {
            if (e.EditAction != DataGridEditAction.Commit) return;
            object row = e.Row.Item;
            int handle = owner.RowHandleOf(row);
            var args = new GridRowValidationEventArgs(owner, row, handle);
            ValidateRow?.Invoke(this, args);
            if (!args.IsValid)
            {
                var invalid = new InvalidRowExceptionEventArgs(owner, row, handle, Convert.ToString(args.ErrorContent));
                InvalidRowException?.Invoke(this, invalid);
                switch (invalid.ExceptionMode)
                {
                    case ExceptionMode.DisplayError:
                        MessageBox.Show(invalid.ErrorText, invalid.WindowCaption, MessageBoxButton.OK, MessageBoxImage.Error);
                        e.Cancel = true;
                        return;
                    default:
                        e.Cancel = true;
                        return;
                }
            }
            var grid = owner;
            grid.Dispatcher.BeginInvoke(new Action(() => grid.RaiseRowUpdated(row)), DispatcherPriority.Background);
        }

        void OnInitializingNewItem(object sender, InitializingNewItemEventArgs e)
        {
            InitNewRow?.Invoke(this, new InitNewRowEventArgs(owner, e.NewItem, owner.RowHandleOf(e.NewItem)));
        }

        void OnCellEditEnding(object sender, DataGridCellEditEndingEventArgs e)
        {
            var column = owner.Columns.FirstOrDefault(c => c.DataGridColumn == e.Column);
            object row = e.Row.Item;
            int handle = owner.RowHandleOf(row);
            if (e.EditAction == DataGridEditAction.Commit && column != null)
            {
                var box = e.EditingElement as TextBox;
                object typed = box != null ? (object)box.Text : GridControl.GetCellValue(row, column.FieldName);
                var check = new GridCellValidationEventArgs(owner, row, handle, column, typed);
                if (!column.RaiseValidate(check))
                {
                    e.Cancel = true;
                    e.EditingElement.ToolTip = check.ErrorContent;
                    return;
                }
            }
            var grid = owner;
            var source = owner;
            grid.Dispatcher.BeginInvoke(new Action(() =>
            {
                object value = column == null ? null : GridControl.GetCellValue(row, column.FieldName);
                HiddenEditor?.Invoke(this, new EditorEventArgs(source, row, handle, column, value));
            }), DispatcherPriority.Background);
        }

        void OnMouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            var dep = e.OriginalSource as DependencyObject;
            while (dep != null && !(dep is DataGridRow)) dep = System.Windows.Media.VisualTreeHelper.GetParent(dep);
            var rowElement = dep as DataGridRow;
            if (rowElement == null) return;
            RowDoubleClick?.Invoke(this, new RowDoubleClickEventArgs(owner, rowElement.Item, owner.RowHandleOf(rowElement.Item)));
        }
        #endregion
    }
}
