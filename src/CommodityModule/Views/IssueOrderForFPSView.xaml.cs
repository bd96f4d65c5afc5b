using System.Windows.Controls;
using CommodityModule.ViewModels;
using GalaSoft.MvvmLight.Messaging;

namespace CommodityModule.Views
{
    /// <summary>
    /// Issue order for FPS screen (business processes 1111, 1113 and 1228).
    /// </summary>
    public partial class IssueOrderForFPSView : UserControl
    {
        public IssueOrderForFPSView(IssueOrderForFPSViewModel Obj)
        {
            InitializeComponent();
            this.DataContext = Obj;
            Messenger.Default.Register<string>(this, "IssueOrderForFPSViewModel", doFocus);
        }

        /// <summary>Focuses the control the view model names.</summary>
        public void doFocus(string msg)
        {
            switch (msg)
            {
                case "txtFPSNo":
                    txtFPSNo.Focus();
                    break;
                case "lkpFps":
                    lkpFps.Focus();
                    break;
                case "dtIssueOrder":
                    dtIssueOrder.Focus();
                    break;
                case "txtIssueOrderNo":
                    txtIssueOrderNo.Focus();
                    break;
            }
        }

        /// <summary>The view model reports a row's faults itself; the grid shows no error of its own.</summary>
        private void grdIndentView_InvalidRowException(object sender, DevExpress.Xpf.Grid.InvalidRowExceptionEventArgs e)
        {
            e.ExceptionMode = DevExpress.Xpf.Grid.ExceptionMode.NoAction;
        }
    }
}
