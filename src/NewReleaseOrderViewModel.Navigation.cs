/*
 * Sets up the release-order view when navigation arrives with a business process id; if that
 * parameter is missing or empty, nothing is done. It records the id, looks up the matching
 * business process to build the view title and initializes the commands. When a positive document
 * id is passed and the tracking control exists, it also loads that release order's details.
 */
#region NameSpaces

using System;
namespace CommodityModule.ViewModels
{  using Common;
   using Common.CustomControls;
   using Common.SmartePDSService;
   using DevExpress.Xpf.Core;
   using DevExpress.Xpf.Grid;
   using Microsoft.Practices.Prism.Commands;
   using Microsoft.Practices.Prism.Events;
   using Microsoft.Practices.Prism.Interactivity.InteractionRequest;
   using Microsoft.Practices.Prism.Regions;
   using System;
   using System.ComponentModel.DataAnnotations;
   using System.Linq;
   using System.ServiceModel;
   using System.Windows;
   using System.Windows.Controls;

    #endregion
    public partial class NewReleaseOrderViewModel : Common.VMbase, IConfirmNavigationRequest, INavigationAware
    {

       #region Navigation

        public void OnNavigatedTo(NavigationContext navigationContext)
        {
              int output;
              var id = navigationContext.Parameters["BusinessProcessId"];
              if (!string.IsNullOrEmpty(id))
               {
                  // If the id does not parse, TryParse leaves output at 0, so intBusinessProcessId
                  // becomes 0.
                  Int32.TryParse(id, out output);
                  //----------BusinessProcess Status
                   intBusinessProcessId = output;
                   this.BusinessProcessWise();

                   // A missing or empty DocId gives 0, which later skips loading an existing
                   // order.
                   intNavReleaseOrderHeaderId = string.IsNullOrEmpty(navigationContext.Parameters["DocId"]) ? 0 : Convert.ToInt32(navigationContext.Parameters["DocId"]);

                   //----------BusinessProcess Title
                   this.CurrentItem = commonStatic.dbmlBusinessProcessList.FirstOrDefault(item => item.BusinessProcessId == Convert.ToInt32(id));
                   this.RaisePropertyChanged("CurrentItem");

                   // Title built from the navigation parameters, joined by two spaces; it is kept
                   // only when no matching business process is found.
                   ViewTitle = Convert.ToString(navigationContext.Parameters["ViewTitleHin"]) + "  " + Convert.ToString(navigationContext.Parameters["ViewTitleEng"]);

                   // If both titles exist, the result is, for example, "H / E"; otherwise the
                   // Hindi title is used, then the English title, then the process name.
                   if (this.CurrentItem != null && !string.IsNullOrEmpty(this.CurrentItem.ViewTitleHindi) && !string.IsNullOrEmpty(this.CurrentItem.ViewTitle))
                   {
                       ViewTitle = Convert.ToString(this.CurrentItem.ViewTitleHindi) + " / " + Convert.ToString(this.CurrentItem.ViewTitle);
                   }
                   else if (this.CurrentItem != null)
                   {
                       ViewTitle = !string.IsNullOrEmpty(this.CurrentItem.ViewTitleHindi) ? Convert.ToString(this.CurrentItem.ViewTitleHindi) : !string.IsNullOrEmpty(this.CurrentItem.ViewTitle) ? Convert.ToString(this.CurrentItem.ViewTitle) : this.CurrentItem.BusinessProcessName;

                   }
        
                    //----------Commands
                   this.InitializeCommands();

                    //----------Get Processing Data for ReleaseOrderHeader
                    if (objucTrack != null && intNavReleaseOrderHeaderId > 0) {
                        // Runs after the commands are initialized, and only for a positive
                        // document id with a tracking control present.
                        GetReleaseOrderDeatilByAckId();
                    }

                    this.isBusy = false;
               }
        }

        #endregion
    }
}
