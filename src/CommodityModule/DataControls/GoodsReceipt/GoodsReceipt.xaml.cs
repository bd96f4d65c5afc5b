using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using CommodityModule.ViewModels;
using Common.SmartePDSService;
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Grid;
using Microsoft.Practices.Prism.Regions;

namespace CommodityModule.DataControls.GoodsReceipt
{
    /// <summary>
    /// The goods receipt form, the body of GoodsReceiptView: its data context is the view's GoodsReceiptViewModel.
    /// The handlers do what their names say with what the view model offers; where it offers nothing they say so.
    /// </summary>
    public partial class GoodsReceipt : UserControl
    {
        private const string ShowAll = "सभी / All";
        private GoodsReceiptViewModel viewModel;
        private System.Collections.Specialized.INotifyCollectionChanged lines;

        public GoodsReceipt()
        {
            InitializeComponent();
            DataContextChanged += OnDataContextChanged;
        }

        #region View model
        /// <summary>Follows the view model's line list for Show By.</summary>
        private void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (viewModel != null)
                viewModel.PropertyChanged -= OnViewModelPropertyChanged;
            viewModel = DataContext as GoodsReceiptViewModel;
            if (viewModel == null)
                return;
            viewModel.PropertyChanged += OnViewModelPropertyChanged;
            FollowLines();
        }

        private void OnViewModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "listGoodsReceiptIndentWiseView")
                FollowLines();
        }

        /// <summary>Opens a stored receipt the way the shell's navigation does: with its business process and DocId.</summary>
        private void OpenDocument(int businessProcessId, int goodsReceiptId)
        {
            if (viewModel == null || goodsReceiptId <= 0)
                return;
            viewModel.OnNavigatedTo(new NavigationContext(new Uri("GoodsReceiptView?BusinessProcessId=" + businessProcessId
                + "&DocId=" + goodsReceiptId, UriKind.Relative)));
        }
        #endregion

        #region Work flow tool bar
        /// <summary>The Action By list shows its first user whenever its list changes.</summary>
        private void ComboBoxEdit_ItemsSourceChanged(object sender, RoutedEventArgs e)
        {
            var combo = (ComboBoxEdit)sender;
            if (combo.Items.Count > 0 && combo.SelectedIndex < 0)
                combo.SelectedIndex = 0;
        }

        /// <summary>The view model has no member for the acting user: the choice stays on the form.</summary>
        private void ComboBoxEdit_SelectedIndexChanged(object sender, RoutedEventArgs e)
        {
        }
        #endregion

        #region Unloading details
        /// <summary>The view model has no surveyor: the choice stays on the form.</summary>
        private void ddlSurveyors_SelectedIndexChanged(object sender, RoutedEventArgs e)
        {
        }

        /// <summary>The unloading rows are read-only in the grid; they change through the unloading editors above it.</summary>
        private void GRDGoodsIssueCommodityChild_RowUpdated(object sender, RowEventArgs e)
        {
        }

        /// <summary>The unloading the grid's current row shows becomes the view model's selected unloading.</summary>
        private void GRDGoodsIssueCommodityChild_CurrentItemChanged(object sender, CurrentItemChangedEventArgs e)
        {
            var row = e.NewItem as dbmlGoodsReceiptUnloading;
            if (viewModel != null && row != null && !ReferenceEquals(viewModel.rowGoodsReceiptUnloading, row))
                viewModel.rowGoodsReceiptUnloading = row;
        }

        private void GRDGoodsIssueCommodityChild_CustomColumnDisplayText(object sender, CustomColumnDisplayTextEventArgs e)
        {
            e.DisplayText = DisplayText(e.Column.FieldName, e.Value, e.DisplayText);
        }

        /// <summary>A double click on an unloading opens it for editing, when the view model allows its edit.</summary>
        private void TableView_RowDoubleClick(object sender, RowDoubleClickEventArgs e)
        {
            if (viewModel != null && viewModel.IsEnabledbtnEditUnLoadingDetail && viewModel.cmdUnLoadingDetail != null)
                viewModel.cmdUnLoadingDetail.Execute("UnLoadingDetailEdit");
        }

        /// <summary>A double click on an open token opens the receipt it was issued for.</summary>
        private void tblVwOpenTokens_RowDoubleClick(object sender, RowDoubleClickEventArgs e)
        {
            var token = e.Row as dbmlBPToken;
            if (token != null)
                OpenDocument(token.BPId, token.DocId);
        }

        /// <summary>Sorts the accepted-token grid (in the same box as the list) by the chosen column.</summary>
        private void cmbGatePassSortBy_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            var combo = (ComboBox)sender;
            DependencyObject box = combo;
            while (box != null && !(box is GroupBox))
                box = LogicalTreeHelper.GetParent(box);
            var grid = box == null ? null : ((GroupBox)box).Content as GridControl;
            var column = grid == null ? null : grid.Columns.FirstOrDefault(c => Equals(c.Header, combo.SelectedItem));
            var view = column == null ? null : CollectionViewSource.GetDefaultView(grid.ItemsSource);
            if (view == null)
                return;
            view.SortDescriptions.Clear();
            view.SortDescriptions.Add(new SortDescription(column.FieldName, ListSortDirection.Ascending));
        }

        /// <summary>The accepted tokens have no counterpart in the view model: nothing follows their selection.</summary>
        private void GRDGoodsReceiptsummary_SelectedItemChanged(object sender, SelectedItemChangedEventArgs e)
        {
        }
        #endregion

        #region Indent wise
        /// <summary>The view model has no global-indent switch: the tick stays on the form.</summary>
        private void chkIncludeGlobal_Checked(object sender, RoutedEventArgs e)
        {
        }

        /// <summary>The view model has no exclude switch: the tick stays on the form.</summary>
        private void chkExcludeExist_Checked(object sender, RoutedEventArgs e)
        {
        }

        /// <summary>Show By follows the receipt's lines as the view model replaces or refills them.</summary>
        private void FollowLines()
        {
            if (lines != null)
                lines.CollectionChanged -= OnLinesChanged;
            lines = viewModel.listGoodsReceiptIndentWiseView;
            if (lines != null)
                lines.CollectionChanged += OnLinesChanged;
            FillShowBy();
        }

        private void OnLinesChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            FillShowBy();
        }

        /// <summary>Show By offers all lines and each commodity on the receipt's lines.</summary>
        private void FillShowBy()
        {
            var lines = viewModel == null ? null : viewModel.listGoodsReceiptIndentWiseView;
            var entries = new List<string> { ShowAll };
            if (lines != null)
                entries.AddRange(lines.Select(l => l.CommodityId).Distinct().Select(id => DisplayText("CommodityId", id, Convert.ToString(id))));
            cmbCommoditySortByIndentWise.ItemsSource = entries;
            cmbCommoditySortByIndentWise.SelectedIndex = 0;
        }

        /// <summary>Shows the lines of the chosen commodity only, or all lines.</summary>
        private void cmbCommoditySortByIndentWise_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            var lines = viewModel == null ? null : viewModel.listGoodsReceiptIndentWiseView;
            if (lines == null)
                return;
            string chosen = cmbCommoditySortByIndentWise.SelectedItem as string;
            ICollectionView view = CollectionViewSource.GetDefaultView(lines);
            view.Filter = chosen == null || chosen == ShowAll ? (Predicate<object>)null
                : row => DisplayText("CommodityId", ((dbmlGoodsReceiptIndentWiseView)row).CommodityId, null) == chosen;
        }

        /// <summary>A double click on a line opens its received quantity for editing while the view model allows it.</summary>
        private void GRDIndentWiseDetails_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            EditReceivedQuantity();
        }

        private void tblView_RowDoubleClick(object sender, RowDoubleClickEventArgs e)
        {
            EditReceivedQuantity();
        }

        private void EditReceivedQuantity()
        {
            if (viewModel == null || !viewModel.AllowGridEdit || GRDIndentWiseDetails.GetFocusedRow() == null)
                return;
            GRDIndentWiseDetails.CurrentColumn = colReceivedQuantity;
            tblView.ShowEditor();
        }

        private void GRDIndentWiseDetails_CustomColumnDisplayText(object sender, CustomColumnDisplayTextEventArgs e)
        {
            e.DisplayText = DisplayText(e.Column.FieldName, e.Value, e.DisplayText);
        }

        /// <summary>The selected line becomes the view model's current line.</summary>
        private void GRDIndentWiseDetails_SelectedItemChanged(object sender, SelectedItemChangedEventArgs e)
        {
            if (viewModel != null)
                viewModel.rowGoodsReceiptIndentWiseView = e.NewItem as dbmlGoodsReceiptIndentWiseView;
        }

        /// <summary>A line cannot receive more than its release-order line's balance.</summary>
        private void TableView_ValidateRow(object sender, GridRowValidationEventArgs e)
        {
            var line = e.Row as dbmlGoodsReceiptIndentWiseView;
            if (line == null)
                return;
            decimal balance = Convert.ToDecimal(line.ZZBalanceQuantity);
            if (line.ReceivedQuantity < 0 || line.ReceivedQuantity > balance)
            {
                e.IsValid = false;
                e.ErrorContent = "Received Quantity must not be greater than  " + balance;
            }
        }

        /// <summary>A line that fails the check is shown with its message and stays open for correction.</summary>
        private void TableView_InvalidRowExceptionThrowa(object sender, InvalidRowExceptionEventArgs e)
        {
            e.WindowCaption = Common.commonStatic.MessageTitle;
            e.ExceptionMode = ExceptionMode.DisplayError;
        }
        #endregion

        #region List view
        /// <summary>A double click on a listed receipt opens it.</summary>
        private void gclistGoodsReceipts_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            var receipt = gclistGoodsReceipts.GetFocusedRow() as dbmlGoodsReceipt;
            if (receipt != null)
                OpenDocument(receipt.BPId, receipt.GoodsReceiptId);
        }
        #endregion

        #region Display texts
        /// <summary>Names for the ids the grids hold, from the view model's lists; dates in the screen's format.</summary>
        private string DisplayText(string fieldName, object value, string text)
        {
            if (viewModel == null || value == null)
                return text;
            switch (fieldName)
            {
                case "CommodityId":
                    var commodity = viewModel.listCommodityAll == null ? null : viewModel.listCommodityAll.FirstOrDefault(c => Equals(c.CommodityId, value));
                    return commodity == null ? text : commodity.CommodityName;
                case "UOMId":
                    var uom = viewModel.listUOM == null ? null : viewModel.listUOM.FirstOrDefault(u => Equals(u.UOMId, value));
                    return uom == null ? text : uom.UOMName;
                case "SchemeId":
                    var scheme = viewModel.objdbmlSchemeCategory == null ? null : viewModel.objdbmlSchemeCategory.FirstOrDefault(s => Equals(s.SchemeTypeId, value));
                    return scheme == null ? text : scheme.SchemeTypeNameHindi + " / " + scheme.SchemeTypeName;
                case "CategoryId":
                    var category = viewModel.objdbmlCommodityCategory == null ? null : viewModel.objdbmlCommodityCategory.FirstOrDefault(c => Equals(c.CategoryId, value));
                    return category == null ? text : category.Category;
                case "UnloadingDateTime":
                case "ZZRODate":
                    return Convert.ToDateTime(value).ToString(viewModel.dateFormat + (fieldName == "UnloadingDateTime" ? " HH:mm" : ""));
                case "ZZIndentMonth":
                    return Convert.ToDateTime(value).ToString("MMM-yyyy");
            }
            return text;
        }
        #endregion
    }
}
