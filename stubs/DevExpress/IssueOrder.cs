// Stand-in for the DevExpress grid column's Visible (DevExpress.Xpf.Grid.GridColumn): a column shown or hidden
// by a binding, which the issue order screens use for the category column.
using System.Collections.Specialized;
using System.Windows;

namespace DevExpress.Xpf.Grid
{
    public partial class GridColumn
    {
        bool watchingColumns;

        public static readonly DependencyProperty VisibleProperty = DependencyProperty.Register("Visible", typeof(bool), typeof(GridColumn),
            new PropertyMetadata(true, (d, e) => ((GridColumn)d).ShowOrHide()));
        public bool Visible { get { return (bool)GetValue(VisibleProperty); } set { SetValue(VisibleProperty, value); } }

        /// <summary>Applies Visible to the grid's column, and again whenever the column is rebuilt.</summary>
        void ShowOrHide()
        {
            DataGridColumn.Visibility = Visible ? Visibility.Visible : Visibility.Collapsed;
            if (Owner == null || watchingColumns) return;
            watchingColumns = true;
            Owner.Grid.Columns.CollectionChanged += (s, e) =>
            {
                if (e.Action == NotifyCollectionChangedAction.Replace && e.NewItems.Contains(DataGridColumn))
                    DataGridColumn.Visibility = Visible ? Visibility.Visible : Visibility.Collapsed;
            };
        }
    }
}

namespace DevExpress.Xpf.Grid
{
    /// <summary>What the view models read of a cell event's column when they cast it to Column: its FieldName.</summary>
    public interface Column
    {
        string FieldName { get; }
    }

    public partial class GridColumn : Column
    {
    }
}
