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
        private readonly GoodsReceiptViewModel viewModel;

        public GoodsReceiptView(GoodsReceiptViewModel viewModel)
        {
            InitializeComponent();
            this.viewModel = viewModel;
            this.DataContext = viewModel;
            Loaded += GoodsReceiptView_Loaded;
        }

        /// <summary>
        /// The view model creates its commands when it is navigated to, after this view was built; setting the data
        /// context again before the controls' Loaded events hands them the commands.
        /// </summary>
        private void GoodsReceiptView_Loaded(object sender, RoutedEventArgs e)
        {
            DataContext = null;
            DataContext = viewModel;
        }

        /// <summary>Commodity names for the summary's commodity ids.</summary>
        private void Grid_CustomColumnDisplayText(object sender, CustomColumnDisplayTextEventArgs e)
        {
            if (e.Value == null || viewModel.listCommodityAll == null)
                return;
            if (e.Column.FieldName == "CommodityId")
            {
                var commodity = viewModel.listCommodityAll.FirstOrDefault(c => Equals(c.CommodityId, e.Value));
                if (commodity != null)
                    e.DisplayText = commodity.CommodityName;
            }
        }
    }
}
