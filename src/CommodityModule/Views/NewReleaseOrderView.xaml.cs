using System.Windows.Controls;
using CommodityModule.ViewModels;
using GalaSoft.MvvmLight.Messaging;

namespace CommodityModule.Views
{
    /// <summary>
    /// The release order screen (business processes 1097 TPDS, 1100 MDM / ICDS and 1226 Annapurna / welfare
    /// institution): the release order header, the pending vendor indents picked into it, its detail rows by godown and
    /// commodity and its monthly rows by indent, attachments and track.
    /// </summary>
    public partial class NewReleaseOrderView : UserControl
    {
        readonly NewReleaseOrderViewModel viewModel;

        public NewReleaseOrderView(NewReleaseOrderViewModel Obj)
        {
            InitializeComponent();
            viewModel = Obj;
            this.DataContext = Obj;
            // The view model sends its focus messages under this token.
            Messenger.Default.Register<string>(this, "NewGOIAllocationViewModel", doFocus);
        }

        /// <summary>Focuses the control the view model names.</summary>
        public void doFocus(string msg)
        {
            switch (msg)
            {
                case "txEditFileNo":
                    txEditFileNo.Focus();
                    break;
            }
        }

        /// <summary>
        /// The tab control's own selection goes to the view model (SelectionChanged also bubbles up from the look-ups and
        /// grids inside the pages; those are not tab changes).
        /// </summary>
        void dxTabMain_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (e.OriginalSource == dxTabMain && viewModel.cmdRCTabItemChanged != null)
                viewModel.cmdRCTabItemChanged.Execute(dxTabMain);
        }

        /// <summary>The view model's row checks show their own messages; the grid adds none.</summary>
        void TableView_InvalidRowException(object sender, DevExpress.Xpf.Grid.InvalidRowExceptionEventArgs e)
        {
            e.ExceptionMode = DevExpress.Xpf.Grid.ExceptionMode.NoAction;
        }
    }
}
