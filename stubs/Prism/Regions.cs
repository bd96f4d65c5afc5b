// Stand-in for Prism 4's regions and navigation (Microsoft.Practices.Prism.Regions): named regions over a
// ContentControl, views registered by name with a factory, and RequestNavigate with the confirm/reuse/notify steps.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace Microsoft.Practices.Prism.Regions
{
    public interface INavigationAware
    {
        bool IsNavigationTarget(NavigationContext navigationContext);
        void OnNavigatedTo(NavigationContext navigationContext);
        void OnNavigatedFrom(NavigationContext navigationContext);
    }

    public interface IConfirmNavigationRequest : INavigationAware
    {
        void ConfirmNavigationRequest(NavigationContext navigationContext, Action<bool> continuationCallback);
    }

    /// <summary>The query string of a navigation URI; the indexer gives a parameter's value, or null.</summary>
    public class UriQuery
    {
        private readonly Dictionary<string, string> values = new Dictionary<string, string>();

        public UriQuery(string query)
        {
            foreach (var pair in (query ?? "").TrimStart('?').Split(new[] { '&' }, StringSplitOptions.RemoveEmptyEntries))
            {
                int index = pair.IndexOf('=');
                string key = Uri.UnescapeDataString(index < 0 ? pair : pair.Substring(0, index));
                values[key] = index < 0 ? "" : Uri.UnescapeDataString(pair.Substring(index + 1).Replace('+', ' '));
            }
        }

        public string this[string key]
        {
            get { string value; return values.TryGetValue(key, out value) ? value : null; }
        }
    }

    public class NavigationContext
    {
        public NavigationContext(Uri uri)
        {
            string text = uri.OriginalString;
            int index = text.IndexOf('?');
            Parameters = new UriQuery(index < 0 ? "" : text.Substring(index + 1));
            ViewName = index < 0 ? text : text.Substring(0, index);
        }

        public string ViewName { get; private set; }
        public UriQuery Parameters { get; private set; }
    }

    public interface IRegion
    {
        string Name { get; }
        void RequestNavigate(Uri source);
    }

    /// <summary>A named region shown in one ContentControl; it keeps the views it has created for reuse.</summary>
    public class Region : IRegion
    {
        private readonly ContentControl host;
        private readonly RegionManager manager;
        private readonly List<KeyValuePair<string, object>> views = new List<KeyValuePair<string, object>>();

        internal Region(string name, ContentControl host, RegionManager manager)
        {
            Name = name;
            this.host = host;
            this.manager = manager;
        }

        public string Name { get; private set; }

        public void RequestNavigate(Uri source)
        {
            var context = new NavigationContext(source);
            var current = AsNavigationAware(host.Content);
            var confirm = current as IConfirmNavigationRequest;
            // A refusal leaves the current view in place with no report; Prism passes a navigation
            // result to a callback, which this stub does not take.
            if (confirm != null)
                confirm.ConfirmNavigationRequest(context, go => { if (go) Navigate(context, current); });
            else
                Navigate(context, current);
        }

        private void Navigate(NavigationContext context, INavigationAware current)
        {
            object view = views.Where(v => v.Key == context.ViewName)
                               .Select(v => v.Value)
                               .FirstOrDefault(v => AsNavigationAware(v) == null || AsNavigationAware(v).IsNavigationTarget(context));
            if (view == null)
            {
                view = manager.CreateView(context.ViewName);
                views.Add(new KeyValuePair<string, object>(context.ViewName, view));
            }
            if (current != null)
                current.OnNavigatedFrom(context);
            host.Content = view;
            var target = AsNavigationAware(view);
            if (target != null)
                target.OnNavigatedTo(context);
            // The view models create commands in OnNavigatedTo without change notification: the view reads its
            // bindings again afterwards, before its controls load.
            var element = view as FrameworkElement;
            // Prism raises no property change after navigating; this refresh exists only in the
            // stub.
            var notifying = (element != null ? element.DataContext : view) as Microsoft.Practices.Prism.ViewModel.NotificationObject;
            if (notifying != null)
                notifying.RaiseAllPropertiesChanged();
        }

        private static INavigationAware AsNavigationAware(object view)
        {
            var element = view as FrameworkElement;
            // Only one object gets the navigation calls here, the DataContext if it implements the
            // interface and otherwise the view; Prism calls them on both the view and its view
            // model.
            return (element != null ? element.DataContext as INavigationAware : null) ?? view as INavigationAware;
        }
    }

    public interface IRegionManager
    {
        IRegion AddRegion(string regionName, ContentControl host);
        void RegisterView(string viewName, Func<object> factory);
        void RequestNavigate(string regionName, string source);
    }

    public class RegionManager : IRegionManager
    {
        private readonly Dictionary<string, Func<object>> factories = new Dictionary<string, Func<object>>();
        private readonly Dictionary<string, IRegion> regions = new Dictionary<string, IRegion>();

        public IRegion AddRegion(string regionName, ContentControl host)
        {
            var region = new Region(regionName, host, this);
            regions[regionName] = region;
            return region;
        }

        public void RegisterView(string viewName, Func<object> factory)
        {
            factories[viewName] = factory;
        }

        internal object CreateView(string viewName)
        {
            Func<object> factory;
            if (!factories.TryGetValue(viewName, out factory))
                throw new InvalidOperationException("No view is registered under the name " + viewName);
            return factory();
        }

        public void RequestNavigate(string regionName, string source)
        {
            regions[regionName].RequestNavigate(new Uri(source, UriKind.RelativeOrAbsolute));
        }
    }
}
