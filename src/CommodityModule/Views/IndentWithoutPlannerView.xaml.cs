using System.Windows;
using System.Windows.Controls;
using CommodityModule.ViewModels;
using GalaSoft.MvvmLight.Messaging;

namespace CommodityModule.Views
{
    /// <summary>The indent without planner screen (1099, 1225): the indent's header, its rows, payments, attachments, track and pop-ups.</summary>
    public partial class IndentWithoutPlannerView : UserControl
    {
        public IndentWithoutPlannerView(IndentWithoutPlannerViewModel viewModel)
        {
            InitializeComponent();
            this.DataContext = viewModel;
            // The view model asks for the first header field's focus on add and on edit.
            Messenger.Default.Register<string>(this, "FPSWelfareInstitutionsLicenseViewModel", doFocus);
            Messenger.Default.Register<string>(this, "NewIndentToVendorViewModel", doFocus);
        }

        private void doFocus(string controlName)
        {
            var control = FindName(controlName) as UIElement;
            if (control != null)
                Dispatcher.BeginInvoke(new System.Action(() => control.Focus()));
        }

        /// <summary>The view model's row checks show their own messages; the grid adds none.</summary>
        private void TableView_InvalidRowException(object sender, DevExpress.Xpf.Grid.InvalidRowExceptionEventArgs e)
        {
            e.ExceptionMode = DevExpress.Xpf.Grid.ExceptionMode.NoAction;
        }
    }
}
