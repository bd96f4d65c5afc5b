using System.Windows;
using System.Windows.Controls;

namespace Loding
{
    /// <summary>The "please wait" notice shown over the program while a screen loads or saves.</summary>
    public static partial class WaitClass
    {
        private static Window waitWindow;

        /// <summary>Shows the notice (once, however often it is asked); kind 2 is the loading notice the screens use.</summary>
        public static void showPleaseWait(int kind)
        {
            if (waitWindow != null || Application.Current == null) return;
            waitWindow = new Window
            {
                WindowStyle = WindowStyle.None,
                ResizeMode = ResizeMode.NoResize,
                SizeToContent = SizeToContent.WidthAndHeight,
                WindowStartupLocation = WindowStartupLocation.CenterScreen,
                ShowInTaskbar = false,
                Topmost = true,
                Content = new Border
                {
                    Padding = new Thickness(24, 12, 24, 12),
                    BorderThickness = new Thickness(1),
                    BorderBrush = System.Windows.Media.Brushes.Gray,
                    Child = new TextBlock { Text = kind == 2 ? "Loading, please wait... / लोड हो रहा है, कृपया प्रतीक्षा करें..." : "Please wait... / कृपया प्रतीक्षा करें..." }
                }
            };
            if (Application.Current.MainWindow != null && Application.Current.MainWindow != waitWindow && Application.Current.MainWindow.IsLoaded)
                waitWindow.Owner = Application.Current.MainWindow;
            waitWindow.Show();
        }

        /// <summary>Closes the notice when it is shown.</summary>
        public static void closePleaseWait()
        {
            if (waitWindow == null) return;
            waitWindow.Close();
            waitWindow = null;
        }
    }
}
