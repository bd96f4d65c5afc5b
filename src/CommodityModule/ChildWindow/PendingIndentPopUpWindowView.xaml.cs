using System.Windows;
using System.Windows.Controls;

namespace CommodityModule.ChildWindow
{
    /// <summary>
    /// The pending-indent pop-up of the release order screen: the vendor's indent lines still to be released, ticked to
    /// be released; the screen's Done command turns the ticked lines into the release order's monthly lines.
    /// </summary>
    public partial class PendingIndentPopUpWindowView : UserControl
    {
        public PendingIndentPopUpWindowView()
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
