// Stand-in for the DevExpress WPF bars (DevExpress.Xpf.Bars): BarManager lays its Bars out as WPF ToolBars above its
// content; a BarButtonItem is a WPF Button (Content, Command, Glyph image, Hint tooltip, KeyGesture shortcut);
// ToolBarControl is a WPF ToolBar.
using System;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Markup;
using System.Windows.Media;

namespace DevExpress.Xpf.Bars
{
    public enum GlyphSize { Default, Small, Large, Custom }
    public enum RibbonItemStyles { Default, Large, SmallWithText, SmallWithoutText, All }
    public enum BarContainerType { Top }

    public partial class BarButtonItem : Button
    {
        readonly Image image = new Image { Stretch = Stretch.None };
        object label;

        public BarButtonItem()
        {
            Loaded += (s, e) => AttachGesture();
        }

        /// <summary>The picture shown before the caption.</summary>
        public static readonly DependencyProperty GlyphProperty = DependencyProperty.Register("Glyph", typeof(ImageSource), typeof(BarButtonItem),
            new PropertyMetadata(null, (d, e) => ((BarButtonItem)d).Compose()));
        public ImageSource Glyph { get { return (ImageSource)GetValue(GlyphProperty); } set { SetValue(GlyphProperty, value); } }

        public GlyphSize GlyphSize { get; set; }
        public RibbonItemStyles RibbonStyle { get; set; }

        /// <summary>Tooltip text.</summary>
        public string Hint { get { return ToolTip as string; } set { ToolTip = value; } }

        /// <summary>False hides the item.</summary>
        public new bool IsVisible
        {
            get { return Visibility == Visibility.Visible; }
            set { Visibility = value ? Visibility.Visible : Visibility.Collapsed; }
        }

        /// <summary>A shortcut that runs the item's Command from anywhere in its window.</summary>
        public KeyGesture KeyGesture { get; set; }

        protected override void OnContentChanged(object oldContent, object newContent)
        {
            base.OnContentChanged(oldContent, newContent);
            if (!(newContent is StackPanel && ((StackPanel)newContent).Tag == this)) { label = newContent; Compose(); }
        }

        void Compose()
        {
            if (Glyph == null) return;
            image.Source = Glyph;
            var panel = new StackPanel { Orientation = Orientation.Horizontal, Tag = this };
            if (image.Parent is Panel) ((Panel)image.Parent).Children.Remove(image);
            panel.Children.Add(image);
            if (label != null) panel.Children.Add(new TextBlock { Text = Convert.ToString(label), Margin = new Thickness(3, 0, 0, 0), VerticalAlignment = VerticalAlignment.Center });
            Content = panel;
        }

        bool gestureAttached;
        void AttachGesture()
        {
            if (gestureAttached || KeyGesture == null) return;
            var window = Window.GetWindow(this);
            if (window == null) return;
            window.InputBindings.Add(new InputBinding(new GestureCommand(this), KeyGesture));
            gestureAttached = true;
        }

        /// <summary>Runs the item's Command the way a click would.</summary>
        sealed class GestureCommand : ICommand
        {
            readonly BarButtonItem item;
            public GestureCommand(BarButtonItem item) { this.item = item; }
            public event EventHandler CanExecuteChanged { add { } remove { } }
            public bool CanExecute(object parameter) { return item.IsEnabled && item.IsVisible; }
            public void Execute(object parameter)
            {
                if (item.Command != null && item.Command.CanExecute(item.CommandParameter)) item.Command.Execute(item.CommandParameter);
                item.RaiseEvent(new RoutedEventArgs(ClickEvent, item));
            }
        }
    }

    /// <summary>Places a BarManager item (by its x:Name) on a Bar.</summary>
    public partial class BarButtonItemLink
    {
        public string BarItemName { get; set; }
    }

    public partial class BarDockInfo
    {
        public BarContainerType ContainerType { get; set; }
    }

    /// <summary>A bar of item links, shown as a WPF ToolBar.</summary>
    public partial class Bar : ToolBar
    {
        public Bar()
        {
        }
        public BarDockInfo DockInfo { get; set; }
        public ObservableCollection<BarButtonItemLink> ItemLinks { get; } = new ObservableCollection<BarButtonItemLink>();
    }

    /// <summary>Holds the items and bars, and shows the bars docked above its content.</summary>
    [ContentProperty("Child")]
    public partial class BarManager : DockPanel
    {
        UIElement child;
        bool built;

        public BarManager()
        {
            LastChildFill = true;
            Loaded += (s, e) => BuildBars();
        }

        public ObservableCollection<BarButtonItem> Items { get; } = new ObservableCollection<BarButtonItem>();
        public ObservableCollection<Bar> Bars { get; } = new ObservableCollection<Bar>();

        /// <summary>The content the bars dock above.</summary>
        public UIElement Child
        {
            get { return child; }
            set
            {
                if (child != null) Children.Remove(child);
                child = value;
                if (child != null) Children.Add(child);
            }
        }

        void BuildBars()
        {
            if (built) return;
            built = true;
            foreach (var bar in Bars)
            {
                foreach (var link in bar.ItemLinks)
                    foreach (var item in Items)
                        if (item.Name == link.BarItemName && item.Parent == null) bar.Items.Add(item);
                var tray = new ToolBarTray();
                tray.ToolBars.Add(bar);
                SetDock(tray, Dock.Top);
                Children.Insert(0, tray);
            }
        }
    }

    /// <summary>A tool bar that holds items directly.</summary>
    public partial class ToolBarControl : ToolBar
    {
    }
}
