using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using Common;
using Common.SmartePDSService;
using Microsoft.Practices.Prism.Regions;

namespace Shell
{
    /// <summary>The list of business processes and the one region their views open in.</summary>
    public partial class MainWindow : Window
    {
        private readonly IRegionManager regionManager;

        public MainWindow(IRegionManager regionManager)
        {
            InitializeComponent();
            this.regionManager = regionManager;
            regionManager.AddRegion("MainRegion", MainRegion);
            lstBusinessProcess.ItemsSource = commonStatic.dbmlBusinessProcessList;
            // A screen closed from its bar empties the region; the list lets go of its item, so it can be chosen again.
            DependencyPropertyDescriptor.FromProperty(ContentControl.ContentProperty, typeof(ContentControl))
                .AddValueChanged(MainRegion, (s, e) => { if (MainRegion.Content == null) lstBusinessProcess.SelectedItem = null; });
        }

        private void lstBusinessProcess_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            var process = lstBusinessProcess.SelectedItem as dbmlBusinessProcess;
            if (process == null)
                return;
            regionManager.RequestNavigate("MainRegion", process.ViewName
                + "?BusinessProcessId=" + process.BusinessProcessId
                + "&DocId="
                + "&ViewTitleHin=" + Uri.EscapeDataString(process.ViewTitleHindi ?? "")
                + "&ViewTitleEng=" + Uri.EscapeDataString(process.ViewTitle ?? ""));
        }
    }
}
