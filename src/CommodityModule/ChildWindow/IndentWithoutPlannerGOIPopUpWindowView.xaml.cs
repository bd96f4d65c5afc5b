using System;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Threading;

namespace CommodityModule.ChildWindow
{
    /// <summary>
    /// Pop-up of the indent without planner: the GOI allocation lines (the view model's
    /// listGOIAllocationPaymentProcessView) to tick for the indent. ShowHandlerDialog returns when the view model hides
    /// it again (its OK command) or the pop-up is closed.
    /// </summary>
    public partial class IndentWithoutPlannerGOIPopUpWindowView : UserControl
    {
        private DispatcherFrame frame;

        public IndentWithoutPlannerGOIPopUpWindowView()
        {
            InitializeComponent();
        }

        public void ShowHandlerDialog()
        {
            if (frame != null)
                return;
            Visibility = Visibility.Visible;
            frame = new DispatcherFrame();
            Dispatcher.PushFrame(frame);
        }

        public void HideHandlerDialog()
        {
            grdGOIAllocation.CommitEdit(DataGridEditingUnit.Row, true);
            Visibility = Visibility.Collapsed;
            if (frame != null)
            {
                frame.Continue = false;
                frame = null;
            }
        }

        private void btnClose_Click(object sender, RoutedEventArgs e)
        {
            HideHandlerDialog();
        }
    }

    /// <summary>True while the pick list may not be edited.</summary>
    public class InverseBooleanConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return !(value is bool && (bool)value);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return !(value is bool && (bool)value);
        }
    }

    /// <summary>Carries the data context to where the element tree doesn't reach (a grid's columns).</summary>
    public class BindingProxy : Freezable
    {
        public static readonly DependencyProperty DataProperty = DependencyProperty.Register("Data", typeof(object), typeof(BindingProxy));

        public object Data
        {
            get { return GetValue(DataProperty); }
            set { SetValue(DataProperty, value); }
        }

        protected override Freezable CreateInstanceCore()
        {
            return new BindingProxy();
        }
    }
}
