using System.Windows;
using System.Windows.Controls;

namespace CommodityModule.ChildWindow
{
    /// <summary>
    /// The GOI allocation pop-up of the payment process screen: the allocation lines still due for payment, ticked
    /// to be paid; the screen's OK command turns the ticked lines into the payment's detail lines.
    /// </summary>
    public partial class PaymentProcessGOIPopUpWindowView : UserControl
    {
        public PaymentProcessGOIPopUpWindowView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Shows the pop-up over the screen. Its look-ups are read again first: the screen's category list
        /// (objdbmlSchemeCategoryView) arrives after the screen has read its bindings and tells no binding of it.
        /// </summary>
        public void ShowHandlerDialog()
        {
            object screen = DataContext;
            DataContext = null;
            DataContext = screen;
            Visibility = Visibility.Visible;
        }

        public void HideHandlerDialog()
        {
            Visibility = Visibility.Collapsed;
        }

        void btnClose_Click(object sender, RoutedEventArgs e)
        {
            HideHandlerDialog();
        }
    }
}
