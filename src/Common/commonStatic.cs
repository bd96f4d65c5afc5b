using System;
using System.Collections.ObjectModel;
using System.Windows;
using Common.SmartePDSService;

namespace Common
{
    /// <summary>Program-wide helpers: message boxes over WPF's MessageBox, the date check, the business-process list.</summary>
    public static class commonStatic
    {
        public const string MessageTitle = "Smart PDS";

        public static ObservableCollection<dbmlBusinessProcess> dbmlBusinessProcessList = new ObservableCollection<dbmlBusinessProcess>();

        public static MessageBoxResult MessageBoxInformation(string message)
        {
            return MessageBox.Show(message, MessageTitle, MessageBoxButton.OK, MessageBoxImage.Information);
        }

        public static MessageBoxResult MessageBoxError(string message)
        {
            return MessageBox.Show(message, MessageTitle, MessageBoxButton.OK, MessageBoxImage.Error);
        }

        public static MessageBoxResult MessageBoxConfirmation(string message)
        {
            return MessageBox.Show(message, MessageTitle, MessageBoxButton.YesNo, MessageBoxImage.Question);
        }

        /// <summary>True when the date is missing or still the default (unset) value.</summary>
        public static bool IsDateNull(DateTime? date)
        {
            return date == null || date.Value == DateTime.MinValue;
        }
    }
}
