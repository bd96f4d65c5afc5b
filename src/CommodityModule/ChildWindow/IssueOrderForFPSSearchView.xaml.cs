using System.Windows;
using System.Windows.Controls;

namespace CommodityModule.ChildWindow
{
    /// <summary>
    /// The issue order search pop-up of the FPS screen, placed over the screen: the view model shows and hides it and
    /// tells it the business process it searches in.
    /// </summary>
    public partial class IssueOrderForFPSSearchView : UserControl
    {
        public IssueOrderForFPSSearchView()
        {
            InitializeComponent();
        }

        /// <summary>The business process whose issue orders are searched.</summary>
        public int BPId { get; set; }

        public void ShowHandlerDialog()
        {
            Visibility = Visibility.Visible;
            txtSearchByFPSNo.Focus();
        }

        public void HideHandlerDialog()
        {
            Visibility = Visibility.Collapsed;
        }
    }
}
