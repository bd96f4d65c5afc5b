    /*
     * Shows the godown activity report as a user control bound to a goods-issue view model, with
     * one click handler shared by its buttons. Each view instance creates its own commodity and
     * FPS service agents and an image id that starts at zero. A click asks for confirmation first
     * and then branches on the button's name.
     */
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Threading;
    using Common;
    using Common.ServiceAgent.CommodityWCFAgent;
    using CommodityModule.ViewModels;
    using Common.ServiceAgent.FPSWCFAgent;
    using DevExpress.Xpf.Grid.LookUp;
    using Common.SmartePDSService;
    using DevExpress.Xpf.Editors;
    using DevExpress.Xpf.Grid;
    namespace CommodityModule.Views
    {
        /// <summary>
        /// Interaction logic for GodownActivityReportView.xaml
        /// </summary>
        public partial class GodownActivityReportView : UserControl
        {
            public GodownActivityReportView(GoodsIssueViewModel viewModel)
            {
                InitializeComponent();
                this.DataContext = viewModel;
            }
            CommodityWCFAgent AgentCommodity = new CommodityWCFAgent();
            FPSWCFAgent FPSAgent = new FPSWCFAgent();
            int intImageId = 0;
            private void cmdClick(object sender, RoutedEventArgs e)
            {
                // A null sender or a No answer ends the click with nothing done.
                if (sender == null)
                    return;

                if (commonStatic.MessageBoxConfirmation("Do You Want to Process ?") == MessageBoxResult.No)
                    return;

                // The sender must be a Button or this cast throws; names other than the two cases
                // do nothing.
                string name = ((System.Windows.Controls.Button)sender).Name;
                switch (name)
                {
                    case "btnGetData":
                        {
                            break;
                        }                    
                    case "btnExportData":
                        {
                            break;
                        }               
                }
            }
        }
    }
