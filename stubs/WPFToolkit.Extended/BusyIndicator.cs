// Stand-in for WPFToolkit.Extended's BusyIndicator (Microsoft.Windows.Controls): shows its content and, while IsBusy,
// lays a message ("Please wait...") over it and blocks input to it.
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using System.Windows.Media;

namespace Microsoft.Windows.Controls
{
    [ContentProperty("Content")]
    public partial class BusyIndicator : Grid
    {
        readonly ContentControl content = new ContentControl { Focusable = false, IsTabStop = false };
        readonly Border overlay = new Border { Background = new SolidColorBrush(Color.FromArgb(0x60, 0xFF, 0xFF, 0xFF)), Visibility = Visibility.Collapsed };
        readonly ContentPresenter message = new ContentPresenter { Content = "Please wait...", HorizontalAlignment = HorizontalAlignment.Center, VerticalAlignment = VerticalAlignment.Center };

        public BusyIndicator()
        {
            overlay.Child = new Border { Background = Brushes.White, BorderBrush = Brushes.Gray, BorderThickness = new Thickness(1), Padding = new Thickness(12, 8, 12, 8), HorizontalAlignment = HorizontalAlignment.Center, VerticalAlignment = VerticalAlignment.Center, Child = message };
            Children.Add(content);
            Children.Add(overlay);
        }

        public object Content { get { return content.Content; } set { content.Content = value; } }

        public static readonly DependencyProperty IsBusyProperty = DependencyProperty.Register("IsBusy", typeof(bool), typeof(BusyIndicator),
            new PropertyMetadata(false, (d, e) =>
            {
                var b = (BusyIndicator)d;
                // The overlay shows as soon as IsBusy turns true in this stub, unlike the
                // toolkit's BusyIndicator, which first waits out its DisplayAfter delay, a tenth
                // of a second by default.
                b.overlay.Visibility = (bool)e.NewValue ? Visibility.Visible : Visibility.Collapsed;
                b.content.IsEnabled = !(bool)e.NewValue;
            }));
        public bool IsBusy { get { return (bool)GetValue(IsBusyProperty); } set { SetValue(IsBusyProperty, value); } }
    }
}
