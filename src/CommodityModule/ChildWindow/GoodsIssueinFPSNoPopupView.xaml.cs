using System.Windows.Controls;

namespace CommodityModule.ChildWindow
{
    /// <summary>The goods issue screen's shop pop-up (see the XAML for what it binds).</summary>
    public partial class GoodsIssueinFPSNoPopupView : UserControl
    {
        public GoodsIssueinFPSNoPopupView()
        {
            InitializeComponent();
        }
    }
}
