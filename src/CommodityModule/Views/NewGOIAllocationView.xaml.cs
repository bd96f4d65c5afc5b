using System.Windows;
using System.Windows.Controls;
using CommodityModule.ViewModels;
using DevExpress.Xpf.Grid;
using GalaSoft.MvvmLight.Messaging;

namespace CommodityModule.Views
{
    /// <summary>The GOI allocation screen (business processes 1092, 1118 and 1223).</summary>
    public partial class NewGOIAllocationView : UserControl
    {
        public NewGOIAllocationView(NewGOIAllocationViewModel Obj)
        {
            InitializeComponent();
            this.DataContext = Obj;
            Messenger.Default.Register<string>(this, "NewGOIAllocationViewModel", doFocus);
        }

        /// <summary>Focuses the control the view model names (a required field left empty).</summary>
        public void doFocus(string msg)
        {
            var control = FindName(msg) as UIElement;
            if (control != null)
                control.Focus();
        }

        /// <summary>The view model reports an invalid row itself; the grid shows no prompt of its own.</summary>
        private void tblCommodityDetail_InvalidRowException(object sender, InvalidRowExceptionEventArgs e)
        {
            e.ExceptionMode = ExceptionMode.NoAction;
        }
    }
}
