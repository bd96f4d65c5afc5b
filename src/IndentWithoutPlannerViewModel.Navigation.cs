/*
 * Handles the completion callbacks of asynchronous service calls and the Prism region navigation
 * hooks for this view model. Each callback reads e.Result and, when its status equals
 * ServiceStatus.Succeeded, replaces one list field. Exceptions are reported through
 * ExceptionHandleClass with the assembly, class and method names. Navigating into the view reads
 * BusinessProcessId and DocId from the navigation parameters, then sets CurrentItem and ViewTitle,
 * initializes commands and may load a document. ConfirmNavigation decides whether leaving the view
 * first asks the user through NavigationInteractionRequest.
 */
using System;
using System.Linq;
using Microsoft.Practices.Prism.Regions;
using Common.SmartePDSService;
using System.Windows.Input;
using Microsoft.Practices.Prism.Interactivity.InteractionRequest;
using Microsoft.Practices.Prism.Commands;
using System.Windows.Controls;
using DevExpress.Xpf.Grid;
using Common;
using System.Windows;
using Common.CustomControls;
using GalaSoft.MvvmLight.Messaging;
using System.Reflection;

namespace CommodityModule.ViewModels
{
    public partial class IndentWithoutPlannerViewModel :VMbase, IConfirmNavigationRequest
    {

        #region Service callback Methods

       
        private void DistinctSchemeCategoryGetBySchemePropertyIdCompleted(object sender, DistinctSchemeCategoryGetBySchemePropertyIdCompletedEventArgs e)
        {
            try
            {
                returndbmlDistinctSchemeCategory objreturndbmlSchemeCat = e.Result;

                // Only a Succeeded status replaces the scheme category list. Any other status
                // leaves the old list in place and shows the service's status text as an error.
                if (objreturndbmlSchemeCat.objdbmlStatus.StatusId == (int)clsEnumCommon.ServiceStatus.Succeeded)
                {

                    objdbmlSchemeTypeList = objreturndbmlSchemeCat.objdbmlSchemeCategory;

                }
                else
                {
                    commonStatic.MessageBoxError(e.Result.objdbmlStatus.Status);
                    return;
                }


            }
            catch (Exception ex)
            {
                // GetCurrentMethod here returns this callback, so the report names this handler
                // and its class along with the exception message. The other callbacks report the
                // same way.
                ExceptionHandleClass.MessageBoxExceptionHandle(System.Reflection.Assembly.GetExecutingAssembly().GetName().Name, System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), System.Reflection.MethodBase.GetCurrentMethod().Name, ex.Message.ToString());

            }
            finally
            {
            }


        }

        private void PropertiesGetByPropertyIdCompleted(object sender, PropertiesGetByPropertyIdCompletedEventArgs e)
        {

            try
            {
                returndbmlProperties objreturndbmlProperties = e.Result;

                // There is no error message for a failed status. On a failed status the
                // property list keeps its previous contents.
                if (objreturndbmlProperties.objdbmlStatus.StatusId == (int)clsEnumCommon.ServiceStatus.Succeeded)
                {

                    objdbmlPropertyList = objreturndbmlProperties.objdbmlProperties;

                }
            }
            catch (Exception ex)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(System.Reflection.Assembly.GetExecutingAssembly().GetName().Name, System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), System.Reflection.MethodBase.GetCurrentMethod().Name, ex.Message.ToString());

            }


        }


        private void CommodityGetAllCompleted(object sender, CommodityGetAllCompletedEventArgs e)
        {

            try
            {

                returndbmlCommodity objreturndbmlCommodity = e.Result;

                if (objreturndbmlCommodity != null && objreturndbmlCommodity.objdbmlStatus.StatusId == (int)clsEnumCommon.ServiceStatus.Succeeded)
                {

                    // On success the whole commodity list is replaced, not merged with earlier
                    // contents.
                    objdbmlCommodityList = objreturndbmlCommodity.objdbmlCommodity;

                }
                else
                {
                    commonStatic.MessageBoxError(objreturndbmlCommodity.objdbmlStatus.Status);
                    return;
                }
            }
            catch (Exception ex)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(System.Reflection.Assembly.GetExecutingAssembly().GetName().Name, System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), System.Reflection.MethodBase.GetCurrentMethod().Name, ex.Message.ToString());

            }

        }


        private void GodownGetAllCompleted(object sender, GodownGetAllCompletedEventArgs e)
        {

            try
            {
                returndbmlGodown objreturndbmlGodown = e.Result;

                // As with the property callback, a failed status changes nothing and shows no
                // message.
                if (objreturndbmlGodown.objdbmlStatus.StatusId == (int)clsEnumCommon.ServiceStatus.Succeeded)
                {

                    objdbmlGodownList = objreturndbmlGodown.objdbmlGodown;

                }
            }
            catch (Exception ex)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(System.Reflection.Assembly.GetExecutingAssembly().GetName().Name, System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), System.Reflection.MethodBase.GetCurrentMethod().Name, ex.Message.ToString());

            }


        }
        #endregion


        #region Public ICommand Methods

        /// <summary>
        /// Exposes the request object for the view to bind to. ConfirmNavigationRequest raises its
        /// confirmation dialog through this object.
        /// </summary>
        public IInteractionRequest NavigationInteractionRequest
        {
            get { return navigationInteractionRequest; }
        }


        /// <summary>
        /// When true, leaving this view first asks the user. The change notification keeps any
        /// binding on this flag current.
        /// </summary>
        public bool ConfirmNavigation
        {
            get { return _confirmNavigation; }
            set
            {
                _confirmNavigation = value;
                RaisePropertyChanged(() => ConfirmNavigation);
            }
        }

        /// <summary>
        /// Prism calls this before navigating away. Passing true to continuationCallback lets
        /// navigation go on and false cancels it, so the navigation waits until one of the two
        /// branches below calls it.
        /// </summary>
        public void ConfirmNavigationRequest(NavigationContext navigationContext, Action<bool> continuationCallback)
        {
            if (!ConfirmNavigation)
            {
                // No confirmation required, so go ahead and navigate away.
                continuationCallback(true);

            }
            else
            {
                // The callback below receives this Confirmation, and its Confirmed flag carries
                // the user's answer.
                var confirmation = new Confirmation { Content = "Proceed with navigation?", Title = "Confirm Navigation" };

                // Ask the user before navigating away.
                navigationInteractionRequest.Raise(confirmation,
                         c =>
                         {
                             // Continue to next view if the user confirmed.
                             continuationCallback(c.Confirmed);

                         });

            }
        }

        /// <summary>
        /// Prism asks this whether the existing view can serve the navigation request. It returns
        /// true only when CurrentItem is set and its BusinessProcessId equals the requested id. For
        /// example, an id of "12" matches a CurrentItem with id 12. A null id converts to 0, and a
        /// non-numeric id makes Convert.ToInt32 throw.
        /// </summary>
        public bool IsNavigationTarget(NavigationContext navigationContext)
        {

            bool bRetVal = false;

            string id = navigationContext.Parameters["BusinessProcessId"];
            if (this.CurrentItem != null && this.CurrentItem.BusinessProcessId == Convert.ToInt32(id))
            {
                bRetVal = true;
            }
            return bRetVal;

        }

        /// <summary>
        /// Leaving the view changes no state here.
        /// </summary>
        public void OnNavigatedFrom(NavigationContext navigationContext)
        {

        }

        public void OnNavigatedTo(NavigationContext navigationContext)
        {
            // When BusinessProcessId is null or empty, nothing below runs, so CurrentItem,
            // ViewTitle and the commands keep their earlier values.
            string id = navigationContext.Parameters["BusinessProcessId"];

            if (!string.IsNullOrEmpty(id))
            {
                int iValue = 0;

                // TryParse leaves iValue at 0 when the id is not a number, and its result is not
                // checked.
                Int32.TryParse(id, out iValue);

                intBusinessProcessId = iValue;
               
                BusinessProcessWise();

                 // Unlike the process id, a non-numeric DocId is not tolerated: Convert.ToInt32
                 // throws for it. An empty or missing DocId gives 0.
                 intNavFPSHeaderId = String.IsNullOrEmpty(navigationContext.Parameters["DocId"]) ? 0 : Convert.ToInt32(navigationContext.Parameters["DocId"]);
                 // Sets CurrentItem from the TryParse result, so a non-numeric id is treated as 0.
                 // FirstOrDefault yields null when no business process matches, and the title code
                 // below then keeps the title from the navigation parameters.
                 CurrentItem = commonStatic.dbmlBusinessProcessList.FirstOrDefault(item => item.BusinessProcessId == iValue);

                RaisePropertyChanged("CurrentItem");
                // For example, a Hindi parameter "A" and an English parameter "B" give "A  B" with
                // two spaces. A null parameter adds nothing to the text.
                ViewTitle = Convert.ToString(navigationContext.Parameters["ViewTitleHin"]) + "  " + Convert.ToString(navigationContext.Parameters["ViewTitleEng"]);

                // The title uses both languages only when both are present. Otherwise it falls
                // back to Hindi, then English, then the process name. When a business process was
                // found, this overrides the title built from the navigation parameters just above.
                if (CurrentItem != null && !string.IsNullOrEmpty(CurrentItem.ViewTitleHindi) && !string.IsNullOrEmpty(CurrentItem.ViewTitle))
                {
                    // For example, ViewTitleHindi "A" and ViewTitle "B" give "A / B".
                    ViewTitle = Convert.ToString(CurrentItem.ViewTitleHindi) + " / " + Convert.ToString(CurrentItem.ViewTitle);

                }
                else if (CurrentItem != null)
                {
                    ViewTitle = (!string.IsNullOrEmpty(CurrentItem.ViewTitleHindi)) ? Convert.ToString(CurrentItem.ViewTitleHindi) : (!string.IsNullOrEmpty(CurrentItem.ViewTitle)) ? Convert.ToString(CurrentItem.ViewTitle) : CurrentItem.BusinessProcessName;
                }

                // Commands are set up after CurrentItem and the title, on every navigation that
                // carries an id.
                InitializeCommands();

                // A document is loaded only when DocId was positive and objucTrack exists.
                // Otherwise the view opens without one.
                if (objucTrack != null && intNavFPSHeaderId > 0)
                {
                    GetIndentToVenderGetByAKcId();
                }

                isBusy = false;

            }
        }


        /// <summary>
        /// True when the step's Sequence equals the highest Sequence in objdbmlWorkFlow. With
        /// sequences 1, 2 and 3, only the step with 3 qualifies, and every step tied at the maximum
        /// counts as last. The maximum is recomputed on each call and needs objdbmlWorkFlow to be
        /// non-empty.
        /// </summary>
        private bool IsLastWorkFlowStep(dbmlWorkFlow itm) { return itm.Sequence == objdbmlWorkFlow.Max(seq => seq.Sequence); }


        #endregion

    }
}
