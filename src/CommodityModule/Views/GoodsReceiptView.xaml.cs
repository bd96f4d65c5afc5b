/*
 * Binds the goods receipt screen to its view model and, while the summary grid draws, replaces the
 * commodity and unit id cells with names. The names are looked up in the view model's lists each
 * time a cell is shown.
 */
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using CommodityModule.ViewModels;
using DevExpress.Xpf.Grid;

namespace CommodityModule.Views
{
    /// <summary>The goods receipt screen: the receipt form, its summary, attachments, track and pop-ups.</summary>
    public partial class GoodsReceiptView : UserControl
    {
        /// <summary>
        /// Kept so the grid's display-text handler can reach listCommodityAll and listUOM.
        /// </summary>
        private readonly GoodsReceiptViewModel viewModel;

        public GoodsReceiptView(GoodsReceiptViewModel viewModel)
        {
            InitializeComponent();
            this.viewModel = viewModel;
            this.DataContext = viewModel;
        }

        /// <summary>Commodity and unit names for the summary's ids.</summary>
        private void Grid_CustomColumnDisplayText(object sender, CustomColumnDisplayTextEventArgs e)
        {
            // A null cell keeps the grid's default text, and no lookup runs.
            if (e.Value == null)
                return;
            if (e.Column.FieldName == "CommodityId" && viewModel.listCommodityAll != null)
            {
                // Equals compares the boxed values, so a cell matches only an id of the same type
                // and value. An id with no match, or a null list, keeps showing the raw id.
                var commodity = viewModel.listCommodityAll.FirstOrDefault(c => Equals(c.CommodityId, e.Value));
                if (commodity != null)
                    e.DisplayText = commodity.CommodityName;
            }
            // The unit column is handled the same way, against listUOM.
            if (e.Column.FieldName == "UOMId" && viewModel.listUOM != null)
            {
                var uom = viewModel.listUOM.FirstOrDefault(u => Equals(u.UOMId, e.Value));
                if (uom != null)
                    e.DisplayText = uom.UOMName;
            }
        }
    }
}
