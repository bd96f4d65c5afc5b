/*
 * Reads appSettings into SecurityInfoClient, loads the business-process list, starts the OData
 * host, then builds the window and module and shows the window.
 */
using System;
using System.Configuration;
using System.Windows;
using CommodityModule;
using Common;
using Common.SmartePDSService;
using Common.WCFDataServiceRefrence;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.Prism.Regions;

namespace Shell
{
    public partial class App : Application
    {
        protected override void OnStartup(StartupEventArgs e)
        {
            base.OnStartup(e);
            var settings = ConfigurationManager.AppSettings;
            // Convert.ToInt32 gives 0 for a missing key and throws FormatException for non-numeric
            // text.
            SecurityInfoClient.UserId = Convert.ToInt32(settings["UserId"]);
            SecurityInfoClient.OfficeId = Convert.ToInt32(settings["OfficeId"]);
            SecurityInfoClient.DBId = Convert.ToInt32(settings["DBId"]);
            SecurityInfoClient.DateFormat = settings["DateFormat"];

            // This replaces the list object, so it must run before MainWindow is built, because
            // its constructor binds lstBusinessProcess to whatever list the field holds at that
            // moment.
            commonStatic.dbmlBusinessProcessList = PDSService.BusinessProcessGetAll().objdbmlBusinessProcess;
            ODataHost.Start(new Uri(settings["ODataAddress"]));

            var regionManager = new RegionManager();
            var eventAggregator = new EventAggregator();
            // The window's constructor registers MainRegion with this regionManager before
            // ModuleInit receives it.
            var window = new MainWindow(regionManager);
            new ModuleInit(regionManager, eventAggregator).Initialize();
            window.Show();
        }
    }
}
