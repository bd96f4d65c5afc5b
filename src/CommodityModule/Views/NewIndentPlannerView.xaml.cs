using System.Windows.Controls;
using CommodityModule.ViewModels;
using GalaSoft.MvvmLight.Messaging;

namespace CommodityModule.Views
{
    /// <summary>The new indent planner screen (business process 1094).</summary>
    public partial class NewIndentPlannerView : UserControl
    {
        public NewIndentPlannerView(NewIndentPlannerViewModel viewModel)
        {
            InitializeComponent();
            this.DataContext = viewModel;
            // The view model names the field to focus (a required field left empty, or the first field to fill).
            Messenger.Default.Register<string>(this, "NewIndentPlannerViewModel", doFocus);
        }

        public void doFocus(string msg)
        {
            switch (msg)
            {
                case "txtFileNo":
                    txtFileNo.Focus();
                    break;
                case "lkpMonthYear":
                    lkpMonthYear.Focus();
                    break;
            }
        }

        /// <summary>
        /// The tab control's own selection goes to the view model (SelectionChanged also bubbles up from the grids inside
        /// the pages; those are not tab changes).
        /// </summary>
        void dxTabIndentPlanner_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            var command = ((NewIndentPlannerViewModel)DataContext).cmdRCTabItemChanged;
            if (e.OriginalSource == dxTabIndentPlanner && command != null)
                command.Execute(dxTabIndentPlanner);
        }

        /// <summary>The view model has told the user what is missing in the row (cmdValidateRow): the grid adds no message of its own.</summary>
        private void tblIndentPlannerDetail_InvalidRowException(object sender, DevExpress.Xpf.Grid.InvalidRowExceptionEventArgs e)
        {
            e.ExceptionMode = DevExpress.Xpf.Grid.ExceptionMode.NoAction;
        }
    }
}
