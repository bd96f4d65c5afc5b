/*
 * Registers the module's screens with the region manager, one name for each, and pairs each name
 * with a factory that builds the view over a new view model. The constructor keeps the region
 * manager and event aggregator it is given. One DataService is created for each ModuleInit and
 * passed to every view model the factories build. Each call of a factory builds a new view and a
 * new view model, so view instances do not share view model state. Initialize has to run before
 * the shell navigates to any of these names.
 */
using System;
using CommodityModule.Services;
using CommodityModule.ViewModels;
using CommodityModule.Views;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.Prism.Modularity;
using Microsoft.Practices.Prism.Regions;

namespace CommodityModule
{
    /// <summary>Registers the module's views under their names, so the shell's navigation can open them.</summary>
    public class ModuleInit : IModule
    {
        private readonly IRegionManager regionManager;
        private readonly IEventAggregator eventAggregator;
        /// <summary>
        /// Created once when the module object is built and handed to every view model below, so
        /// all of the module's screens use this one service object.
        /// </summary>
        private readonly IDataService dataService = new DataService();

        public ModuleInit(IRegionManager regionManager, IEventAggregator eventAggregator)
        {
            this.regionManager = regionManager;
            this.eventAggregator = eventAggregator;
        }

        public void Initialize()
        {
            Register("NewIndentPlannerView", () => new NewIndentPlannerView(new NewIndentPlannerViewModel(dataService, eventAggregator, regionManager)));
            Register("PaymentProcessView", () => new PaymentProcessView(new PaymentProcessViewModel(dataService, eventAggregator, regionManager)));
            Register("AataKoilOpeningStockView", () => new AataKoilOpeningStockView(new AataKoilOpeningStockViewModel(dataService, eventAggregator, regionManager)));
            Register("IndentWithoutPlannerView", () => new IndentWithoutPlannerView(new IndentWithoutPlannerViewModel(dataService, eventAggregator, regionManager)));
            Register("NewIndentToVenderView", () => new NewIndentToVenderView(new NewIndentToVenderViewModel(dataService, eventAggregator, regionManager)));
            // This name is the path that GoodsReceipt's OpenDocument navigates to, with
            // BusinessProcessId and DocId as query parameters, so the two strings must stay the
            // same.
            Register("GoodsReceiptView", () => new GoodsReceiptView(new GoodsReceiptViewModel(dataService, eventAggregator, regionManager)));
            Register("NewReleaseOrderView", () => new NewReleaseOrderView(new NewReleaseOrderViewModel(dataService, eventAggregator, regionManager)));
            Register("NewGOIAllocationView", () => new NewGOIAllocationView(new NewGOIAllocationViewModel(dataService, eventAggregator, regionManager)));
            Register("GoodsIssueView", () => new GoodsIssueView(new GoodsIssueViewModel(dataService, eventAggregator, regionManager)));
            // This view and the next are built over a new GoodsIssueViewModel, the same view model
            // type that GoodsIssueView uses, and each gets its own instance.
            Register("SmartCardReadWriteView", () => new SmartCardReadWriteView(new GoodsIssueViewModel(dataService, eventAggregator, regionManager)));
            Register("GodownActivityReportView", () => new GodownActivityReportView(new GoodsIssueViewModel(dataService, eventAggregator, regionManager)));
            Register("IssueOrderForFPSView", () => new IssueOrderForFPSView(new IssueOrderForFPSViewModel(dataService, eventAggregator, regionManager)));
            Register("IssueOrderForMillerView", () => new IssueOrderForMillerView(new IssueOrderForMillerViewModel(dataService, eventAggregator, regionManager)));
        }

        private void Register(string viewName, Func<object> factory)
        {
            // Keeps every registration above to one call shape, with the view name first and then
            // the factory that builds it.
            regionManager.RegisterView(viewName, factory);
        }
    }
}
