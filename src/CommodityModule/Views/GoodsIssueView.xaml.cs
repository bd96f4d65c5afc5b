using System.Windows;
using System.Windows.Controls;
using CommodityModule.ViewModels;
using GalaSoft.MvvmLight.Messaging;

namespace CommodityModule.Views
{
    /// <summary>
    /// The goods issue screen. It hosts the smart-card view (the view model's category-wise inward control), which
    /// writes the inward of the token on screen to the shop's card, and focuses the controls the view model names.
    /// </summary>
    public partial class GoodsIssueView : UserControl
    {
        private readonly GoodsIssueViewModel viewModel;

        public GoodsIssueView(GoodsIssueViewModel viewModel)
        {
            InitializeComponent();
            this.viewModel = viewModel;
            this.DataContext = viewModel;

            // The smart-card view is handed to the view model with the report viewer's Loaded command.
            SmartCardReadWriteView objSmartCardReadWriteView = new SmartCardReadWriteView(viewModel);
            objSmartCardReadWriteView.Loaded += (s, e) =>
            {
                if (this.viewModel.cmdReportViewerLoad != null)
                    this.viewModel.cmdReportViewerLoad.Execute(e);
            };
            grdSmartCardHost.Children.Add(objSmartCardReadWriteView);

            Messenger.Default.Register<string>(this, "GoodsIssueViewModel", doFocus);
        }

        /// <summary>Shows the named control: a tab is selected, any other control focused.</summary>
        private void doFocus(string strControlName)
        {
            object objControl = FindName(strControlName) ?? popOpenToken.FindName(strControlName) ?? popSearch.FindName(strControlName) ?? popFPSNo.FindName(strControlName);
            TabItem objTabItem = objControl as TabItem;
            if (objTabItem != null)
            {
                objTabItem.IsSelected = true;
                return;
            }
            UIElement objElement = objControl as UIElement;
            if (objElement != null)
                objElement.Focus();
        }

        private void btnUpdateCard_Click(object sender, RoutedEventArgs e)
        {
            grdSmartCardPanel.Visibility = Visibility.Visible;
        }

        private void btnCloseUpdateCard_Click(object sender, RoutedEventArgs e)
        {
            grdSmartCardPanel.Visibility = Visibility.Collapsed;
        }
    }
}
