using System.Windows;
using System.Windows.Controls;

namespace CommodityModule.ChildWindow
{
    /// <summary>The goods issue screen's search pop-up (see the XAML for what it binds).</summary>
    public partial class GoodsIssueSearchView : UserControl
    {
        public GoodsIssueSearchView()
        {
            InitializeComponent();
        }

        public void ShowHandlerDialog()
        {
            Visibility = Visibility.Visible;
        }

        public void HideHandlerDialog()
        {
            Visibility = Visibility.Collapsed;
        }
    }
}
