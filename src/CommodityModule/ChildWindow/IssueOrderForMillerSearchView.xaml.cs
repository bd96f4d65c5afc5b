using System.Windows;
using System.Windows.Controls;

namespace CommodityModule.ChildWindow
{
    /// <summary>
    /// The issue order search pop-up of the miller screen, placed over the screen: the view model shows and hides it and
    /// tells it the business process it searches in.
    /// </summary>
    public partial class IssueOrderForMillerSearchView : UserControl
    {
        public IssueOrderForMillerSearchView()
        {
            InitializeComponent();
        }

        /// <summary>The business process whose issue orders are searched.</summary>
        public int BPId { get; set; }

        public void ShowHandlerDialog()
        {
            Visibility = Visibility.Visible;
            lkpSearchByMillerCode.Focus();
        }

        public void HideHandlerDialog()
        {
            Visibility = Visibility.Collapsed;
        }
    }
}
