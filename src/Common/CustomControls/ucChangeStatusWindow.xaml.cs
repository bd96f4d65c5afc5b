using System.Windows;
using System.Windows.Controls;

namespace Common.CustomControls
{
    /// <summary>The change-status pop-up over a document screen (see the XAML for what it binds).</summary>
    public partial class ucChangeStatusWindow : UserControl
    {
        public ucChangeStatusWindow()
        {
            InitializeComponent();
        }

        public void ShowHandlerDialog()
        {
            Visibility = Visibility.Visible;
            cmbAction.Focus();
        }

        public void HideHandlerDialog()
        {
            Visibility = Visibility.Collapsed;
        }

        private void btnClose_Click(object sender, RoutedEventArgs e)
        {
            HideHandlerDialog();
        }
    }
}
