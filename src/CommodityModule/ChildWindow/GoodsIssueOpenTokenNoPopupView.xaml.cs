using System.Windows;
using System.Windows.Controls;

namespace CommodityModule.ChildWindow
{
    /// <summary>The goods issue screen's token pop-up (see the XAML for what it binds).</summary>
    public partial class GoodsIssueOpenTokenNoPopupView : UserControl
    {
        public GoodsIssueOpenTokenNoPopupView()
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
