/*
 * Prepares the goods receipt screen when Prism navigates to it and builds a per-commodity summary
 * from the loaded receipt lists. OnNavigatedTo reads the BusinessProcessId, DocId and title
 * parameters, picks the matching business process and view title, then sets up commands and
 * fetches the open token. A document is loaded only when the tracking control exists and DocId is
 * positive. SetCommoditySummaryWise groups unloading rows by commodity and totals the indent-wise
 * quantities into the summary collections.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using Common;
using Common.CustomControls;
using CommodityModule.Views;
using DevExpress.Xpf.Grid;
using GalaSoft.MvvmLight.Command;
using Microsoft.Practices.Prism.Interactivity.InteractionRequest;
using Microsoft.Practices.Prism.Regions;
using Common.SmartePDSService;




namespace CommodityModule.ViewModels
{
    public partial class GoodsReceiptViewModel : VMbase, IConfirmNavigationRequest, INavigationAware
    {
        #region INavigationAware Methods

        /// <summary>
        /// Returning true makes Prism reuse this existing instance for every navigation request to
        /// the view instead of creating a new one.
        /// </summary>
        public bool IsNavigationTarget(NavigationContext navigationContext)
        {
            return true;
        }

        public void OnNavigatedFrom(NavigationContext navigationContext)
        {
           
        }

        public void OnNavigatedTo(NavigationContext navigationContext)
        {
           
            int BusinessProcessId;
            string id = navigationContext.Parameters["BusinessProcessId"];

            if (!string.IsNullOrEmpty(id))
            {
                // A non-numeric id leaves BusinessProcessId at 0.
                int.TryParse(id, out BusinessProcessId);
                intBusinessProcessId = BusinessProcessId;

                // A missing or empty DocId gives 0, which later skips the document load; "15"
                // gives 15.
                intNavFPSHeaderId=string.IsNullOrEmpty(navigationContext.Parameters["DocId"])?0:Convert.ToInt32( navigationContext.Parameters["DocId"]);
                CurrentItem = commonStatic.dbmlBusinessProcessList.FirstOrDefault(item => item.BusinessProcessId == Convert.ToInt32(id));
                RaisePropertyChanged("CurrentItem");
                // The title from the navigation parameters is only the fallback and is replaced
                // when CurrentItem is found.
                ViewTitle = Convert.ToString(navigationContext.Parameters["ViewTitleHin"]) + "  " + Convert.ToString(navigationContext.Parameters["ViewTitleEng"]);
                if (CurrentItem != null && !string.IsNullOrEmpty(CurrentItem.ViewTitleHindi) && !string.IsNullOrEmpty(CurrentItem.ViewTitle))
                {
                    ViewTitle = Convert.ToString(CurrentItem.ViewTitleHindi) + " / " + Convert.ToString(CurrentItem.ViewTitle);
                }
                else if (CurrentItem != null)
                {
                    // With only one of the two titles set, that title is used; with neither, the
                    // business process name is used.
                    ViewTitle = !string.IsNullOrEmpty(CurrentItem.ViewTitleHindi) ? Convert.ToString(CurrentItem.ViewTitleHindi) : !string.IsNullOrEmpty(CurrentItem.ViewTitle) ? Convert.ToString(CurrentItem.ViewTitle) : CurrentItem.BusinessProcessName;
                }
            }
           
            // These calls run on every navigation, even when no BusinessProcessId was passed.
            InitializeCommands();
            GoodsIssueGetOpenToken();

            if (objucTrack != null && intNavFPSHeaderId>0)
            { 
                GetIndentToVenderGetByAKcId();
            }
           
        }
        #endregion

        #region Private Function SetCommoditySummaryWise
        /// <summary>
        /// Each distinct CommodityId in the unloading list gets one summary row; for example,
        /// indent-wise rows for commodity 7 with received quantities 10 and 5 give a
        /// ReceivedQuantity of 15.
        /// </summary>
        private void SetCommoditySummaryWise()
        {
            // If either list is null or empty, the summary collections keep their previous
            // contents.
            if (listGoodsReceiptUnloading != null && listGoodsReceiptUnloading.Count >0 && listGoodsReceiptIndentWiseView != null && listGoodsReceiptIndentWiseView.Count>0)
            {
                listGoodsReceiptSummary = new ObservableCollection<dbmlGoodsReceiptSummary>();
                listGlobalGoodsReceiptSummary = new ObservableCollection<dbmlGoodsReceiptSummary>();
              var listCommodity=listGoodsReceiptUnloading.Select(r => new { r.CommodityId }).Distinct();
              foreach (var objDF in listCommodity)
              {
                  dbmlGoodsReceiptSummary objGoodsReceiptSummary = new dbmlGoodsReceiptSummary();
                  objGoodsReceiptSummary.CommodityId = objDF.CommodityId;
                  objGoodsReceiptSummary.ReceivedQuantity = listGoodsReceiptIndentWiseView.Where(r => r.CommodityId == objDF.CommodityId).Sum(r => r.ReceivedQuantity);
                  objGoodsReceiptSummary.ROQuantity =Convert.ToDecimal(listGoodsReceiptIndentWiseView.Where(r => r.CommodityId == objDF.CommodityId).Sum(r => r.ZZIndentQuantity));
                  // UOMId comes from the first unloading row for that commodity, which exists
                  // because the commodity was taken from this same list.
                  objGoodsReceiptSummary.UOMId = listGoodsReceiptUnloading.Where(r => r.CommodityId == objDF.CommodityId).FirstOrDefault().UOMId;
                  listGlobalGoodsReceiptSummary.Add(objGoodsReceiptSummary); 
                  GeneralColl<dbmlGoodsReceiptSummary>.CopyCollection(listGlobalGoodsReceiptSummary, listGoodsReceiptSummary);
              }
            }
        }
        #endregion
    }
}
