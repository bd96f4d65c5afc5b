using System;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace CommodityModule.ChildWindow
{
    /// <summary>
    /// Pop-up of the indent without planner: the GOI allocation lines (the view model's
    /// listGOIAllocationPaymentProcessView) to tick for the indent. The view model shows it and hides it again (its OK
    /// command); its Close button hides it too.
    /// </summary>
    public partial class IndentWithoutPlannerGOIPopUpWindowView : UserControl
    {
        public IndentWithoutPlannerGOIPopUpWindowView()
        {
            InitializeComponent();
        }

        public void ShowHandlerDialog()
        {
            Visibility = Visibility.Visible;
        }

        public void HideHandlerDialog()
        {
            grdGOIAllocation.CommitEdit(DataGridEditingUnit.Row, true);
            Visibility = Visibility.Collapsed;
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
