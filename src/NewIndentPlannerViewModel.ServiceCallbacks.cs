/*
 * Handles the replies of the indent planner's asynchronous service calls and its Prism navigation
 * hooks. Each reply handler treats StatusId 1 as success and stores the returned collection in a
 * view-model property. Any other status shows the status text in an error box. OnNavigatedTo reads
 * the business-process id and document id from the navigation parameters, then sets up the view,
 * its title and its commands, and loads an existing record when a document id is given. The
 * scheme-category handlers fill their lists only when intBusinessProcessId is 1094, so navigation
 * must set that id before those replies arrive.
 */
using System;
using System.Collections.ObjectModel;
using System.Data.Services.Client;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using DevExpress.Xpf.Grid;
using Common;
using Microsoft.Practices.Prism.Interactivity.InteractionRequest;
using Microsoft.Practices.Prism.Regions;
using System.Windows.Controls;
using System.Windows;
using Common.CustomControls;
using Common.SmartePDSService;
using DevExpress.Xpf.Grid.LookUp;

namespace CommodityModule.ViewModels
{
    public partial class NewIndentPlannerViewModel : VMbase, IConfirmNavigationRequest, INavigationAware
    {
        #region METHODS
        #region GENERAL METHODS
        #region Work Flow
        #region StatusEdit

        /// <summary>
        /// On success, stores the returned activity rows and enables the "accept" action. When rows
        /// came back, it refreshes the workflow link, points the workflow control at the first row
        /// and recomputes rights. Any other status clears isBusy and shows the server's status
        /// text.
        /// </summary>
        void WorkFlowActivityEditCompleted(object sender, WorkFlowActivityEditCompletedEventArgs e)
        {
            try
            {
                var result = e.Result;
                if (result != null && result.objdbmlStatus.StatusId == 1)
                {
                    objdbmlWorkFlowActivityView = result.objdbmlWorkFlowActivity;
                    objucButtonControl.EnableDisableActions("accept");
                    if (objdbmlWorkFlowActivityView != null)
                    {
                        RefreshWorkFlowElementLink();
                        // All four arguments are read from the first activity row; any later rows
                        // are not used here.
                        objucWorkFlow.SetWorkFlowByBPIdDocIdWorkFlowIdDocStatusIdUserId(intBusinessProcessId,
                                                                                        objdbmlWorkFlowActivityView.FirstOrDefault().DocId,
                                                                                        objdbmlWorkFlowActivityView.FirstOrDefault().WorkFlowId,
                                                                                        objdbmlWorkFlowActivityView.FirstOrDefault().StatusPropertyId,
                                                                                        objdbmlWorkFlowActivityView.FirstOrDefault().UserId);
                        // Runs after the workflow control has been moved to the new status.
                        SetRightsAfterChangeStatus();
                    }
                    // The success message is shown whenever the status is 1, even if the reply
                    // carried no activity rows.
                    commonStatic.MessageBoxInformation("Application Accepted Successfully!");
                }
                else
                {
                    isBusy = false;
                    commonStatic.MessageBoxError(result.objdbmlStatus.Status);
                }
            }
            catch (Exception e1)
            {
                // Reports the assembly, class and method names with the exception message; isBusy
                // is not reset on this path.
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name,
                MethodBase.GetCurrentMethod().ReflectedType.Name,
                MethodBase.GetCurrentMethod().Name, e1.Message.ToString());
            }
            finally
            {
            }
        }
        #endregion
        #endregion
        #region GodownGetAll

        /// <summary>
        /// Unlike the other loaders, this handler and the properties handler have no try/catch. Here
        /// a failed call or null reply is skipped, and a non-success status leaves the previous
        /// list in place.
        /// </summary>
        void GodownGetAllCompleted(object sender, GodownGetAllCompletedEventArgs e)
        {
            // Reading e.Result only when there is no error and no cancellation avoids the
            // exception that generated service event args throw when Result is read after a failed
            // call.
            var result = (e.Error == null && !e.Cancelled) ? e.Result : null;
            if (result != null && result.objdbmlStatus != null && result.objdbmlStatus.StatusId == 1)
            {
                // Replaces the whole list reference, so bindings see the new collection rather
                // than merged items.
                objdbmlGodownList = result.objdbmlGodown;
            }
        }
        #endregion
        #region PropertiesGetByPropertyId

        /// <summary>
        /// A failed call or non-success status is shown; the property list keeps whatever it held
        /// before.
        /// </summary>
        void PropertiesGetByPropertyIdCompleted(object sender, PropertiesGetByPropertyIdCompletedEventArgs e)
        {
            var result = (e.Error == null && !e.Cancelled) ? e.Result : null;
            if (result != null && result.objdbmlStatus != null && result.objdbmlStatus.StatusId == 1)
            {
                objdbmlPropertyList = result.objdbmlProperties;
            }
            else
            {
                // Falls back to fixed text when there is no reply or no status object to read a
                // message from.
                commonStatic.MessageBoxError(result != null && result.objdbmlStatus != null ? result.objdbmlStatus.Status : "Unable to load properties.");
            }
        }
        #endregion
        #region CommodityGetAll

        /// <summary>
        /// On status 1, replaces the commodity list with the reply's list; otherwise shows the
        /// status text. Unlike the workflow handler, it leaves isBusy unchanged.
        /// </summary>
        void CommodityGetAllCompleted(object sender, CommodityGetAllCompletedEventArgs e)
        {
            try
            {
                var result = e.Result;
                if (result != null && result.objdbmlStatus.StatusId == 1)
                {
                    objdbmlCommodityList = result.objdbmlCommodity;
                }
                else
                {
                    commonStatic.MessageBoxError(result.objdbmlStatus.Status);
                }
            }
            catch (Exception ex)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name,
                    MethodBase.GetCurrentMethod().ReflectedType.Name,
                    MethodBase.GetCurrentMethod().Name,
                    ex.Message.ToString());
            }
        }
        #endregion
        #region UOMGetAll

        /// <summary>
        /// Same pattern as the commodity loader, for the unit-of-measure list.
        /// </summary>
        void UOMGetAllCompleted(object sender, UOMGetAllCompletedEventArgs e)
        {
            try
            {
                var result = e.Result;
                if (result != null && result.objdbmlStatus.StatusId == 1)
                {
                    objdbmlUOMList = result.objdbmlUOM;
                }
                else
                {
                    commonStatic.MessageBoxError(result.objdbmlStatus.Status);
                }
            }
            catch (Exception ex)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name,
                    MethodBase.GetCurrentMethod().ReflectedType.Name,
                    MethodBase.GetCurrentMethod().Name,
                    ex.Message.ToString());
            }
        }
        #endregion
        #region DistinctSchemeCategoryViewGetBySchemeTypeIdsInList

        void DistinctSchemeCategoryViewGetBySchemeTypeIdsInListCompleted(object sender, DistinctSchemeCategoryViewGetBySchemeTypeIdsInListCompletedEventArgs e)
        {
            try
            {
                var result = e.Result;
                if (result != null && result.objdbmlStatus.StatusId == 1)
                {
                    // The list is reset to empty first, so for any business process other than
                    // 1094 a successful reply leaves it empty.
                    objdbmlSchemeCategory = new ObservableCollection<dbmlSchemeCategory>();
                    if (intBusinessProcessId == 1094)
                    {
                        objdbmlSchemeCategory = result.objdbmlSchemeCategory;
                        if (objdbmlSchemeCategory != null && objdbmlSchemeCategory.Count > 0)
                        {
                            // Only the first category row's SchemeTypeId is kept as intSchemeId;
                            // it is left unchanged when the reply list is empty.
                            intSchemeId = Convert.ToInt32(objdbmlSchemeCategory.FirstOrDefault().SchemeTypeId);
                        }
                    }
                }
                else
                {
                    isBusy = false;
                    commonStatic.MessageBoxError(result.objdbmlStatus.Status);
                }
            }
            catch (Exception ex)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name,
                    MethodBase.GetCurrentMethod().ReflectedType.Name,
                    MethodBase.GetCurrentMethod().Name,
                    ex.Message.ToString());
            }
        }
        #endregion
        #region CommodityCategoryGetBySchemeTypeIdsInList

        void CommodityCategoryGetBySchemeTypeIdsInListCompleted(object sender, CommodityCategoryGetBySchemeTypeIdsInListCompletedEventArgs e)
        {
            try
            {
                var result = e.Result;
                if (result != null && result.objdbmlStatus.StatusId == 1)
                {
                    // Reset to empty first; only business process 1094 copies the reply's rows.
                    objdbmlSchemeCategoryView = new ObservableCollection<dbmlSchemeCategoryView>();
                    if (intBusinessProcessId == 1094)
                    {
                        objdbmlSchemeCategoryView = result.objdbmlSchemeCategoryView;
                        if (objdbmlSchemeCategoryView != null && objdbmlSchemeCategoryView.Count > 0)
                        {
                            // The commodity category list is rebuilt only when the view list has
                            // rows; with an empty reply it keeps its previous contents.
                            objdbmlCommodityCategory = new ObservableCollection<dbmlCommodityCategory>();
                            // Keeps rows whose SchemeTypeId matches the id returned by the
                            // CommonHardCodeFunctions helper, which is evaluated once per row. For
                            // example, rows with scheme types 5, 7, 5, where 5 matches, yield two
                            // commodity categories.
                            foreach (dbmlSchemeCategoryView rw in (from a in objdbmlSchemeCategoryView
                                                                   where a.SchemeTypeId == Convert.ToInt32(CommonHardCodeFunctions.GetDistinctSchemeCategoryViewGetBySchemeTypeIdsTPDS())
                                                                   select a).ToList())
                            {
                                // Each kept row becomes a commodity category that carries only its
                                // id and name.
                                objdbmlCommodityCategory.Add(new dbmlCommodityCategory { CategoryId = (int)rw.CategoryId, Category = rw.Category });
                            }
                        }
                    }
                }
                else
                {
                    isBusy = false;
                    commonStatic.MessageBoxError(result.objdbmlStatus.Status);
                }
            }
            catch (Exception ex)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name,
                   MethodBase.GetCurrentMethod().ReflectedType.Name,
                   MethodBase.GetCurrentMethod().Name,
                   ex.Message.ToString());
            }
        }
        #endregion
        #endregion
        #region INTERFACE METHODS
        #region IConfirmNavigationRequest

        /// <summary>
        /// ConfirmNavigationRequest raises this request to ask the user before leaving the view.
        /// </summary>
        public IInteractionRequest NavigationInteractionRequest
        {
            get { return this.navigationInteractionRequest; }
        }

        public bool ConfirmNavigation
        {
            get
            {
                return _confirmNavigation;
            }
            set
            {
                _confirmNavigation = value;
                RaisePropertyChanged(() => ConfirmNavigation);
            }
        }

        /// <summary>
        /// Prism waits for continuationCallback before it leaves the view. When ConfirmNavigation
        /// is set, the user's answer decides; otherwise navigation proceeds at once.
        /// </summary>
        public void ConfirmNavigationRequest(NavigationContext navigationContext, Action<bool> continuationCallback)
        {
            if (ConfirmNavigation)
            {
                navigationInteractionRequest.Raise(
                new Confirmation { Content = "Proceed with navigation?", Title = "Confirm Navigation" },
                c => { continuationCallback(c.Confirmed); });
            }
            else
            {
                continuationCallback(true);
            }
        }

        /// <summary>
        /// Lets Prism reuse this view instance only when CurrentItem is set and its
        /// BusinessProcessId equals the "BusinessProcessId" parameter. For example, a parameter of
        /// "1094" matches a CurrentItem with id 1094. A missing parameter converts to 0 and so
        /// matches only a process with id 0.
        /// </summary>
        public bool IsNavigationTarget(NavigationContext navigationContext)
        {
            bool boolValue = false;
            string id = navigationContext.Parameters["BusinessProcessId"];
            if (CurrentItem != null)
            {
                if (CurrentItem.BusinessProcessId == Convert.ToInt32(id))
                {
                    boolValue = true;
                }
            }
            return boolValue;
        }

        /// <summary>
        /// Nothing is cleaned up when navigating away.
        /// </summary>
        public void OnNavigatedFrom(NavigationContext navigationContext)
        {
        }
        #endregion

        #region INavigationAware
        /// <summary>
        /// Does nothing when the business-process id parameter is missing or empty.
        /// </summary>
        public void OnNavigatedTo(NavigationContext navigationContext)
        {
            string id = navigationContext.Parameters[Constants.AppConstants.BusinessProcessId];
            if (!string.IsNullOrEmpty(id))
            {
                int ipValue;
                // TryParse leaves 0 when the text is not a number, so intBusinessProcessId becomes
                // 0 in that case.
                int.TryParse(id, out ipValue);
                intBusinessProcessId = ipValue;
                // A missing document id gives 0, which skips loading an existing record below.
                intNavIndentPlannerId = string.IsNullOrEmpty(navigationContext.Parameters[Constants.AppConstants.KeyDocId]) ? 0 : Convert.ToInt32(navigationContext.Parameters[Constants.AppConstants.KeyDocId]);
                // Runs after intBusinessProcessId is set, because it depends on the new value.
                BusinessProcessWise();
                // CurrentItem is null when no entry in the shared business-process list has this
                // id.
                CurrentItem = commonStatic.dbmlBusinessProcessList.FirstOrDefault(item => item.BusinessProcessId == Convert.ToInt32(id));
                RaisePropertyChanged("CurrentItem");
                // This title from the navigation parameters is a fallback only; it is overwritten
                // below from CurrentItem. That step is skipped if no business process in the list
                // matches the id.
                ViewTitle = Convert.ToString(navigationContext.Parameters[Constants.AppConstants.ViewTitleHin]) + "  " + Convert.ToString(navigationContext.Parameters[Constants.AppConstants.ViewTitleEng]);
                // Both titles present gives "Hindi + splitter + English". With only one title,
                // that title is used. With neither, the business-process name is used.
                if (CurrentItem != null && !string.IsNullOrEmpty(CurrentItem.ViewTitleHindi) && !string.IsNullOrEmpty(CurrentItem.ViewTitle))
                {
                    ViewTitle = Convert.ToString(CurrentItem.ViewTitleHindi) + Constants.AppConstants.HindiEnglishSpliter + Convert.ToString(CurrentItem.ViewTitle);
                }
                else if (CurrentItem != null)
                {
                    ViewTitle = !string.IsNullOrEmpty(CurrentItem.ViewTitleHindi) ? Convert.ToString(CurrentItem.ViewTitleHindi) :
                        (!string.IsNullOrEmpty(CurrentItem.ViewTitle) ? Convert.ToString(CurrentItem.ViewTitle) : CurrentItem.BusinessProcessName);
                }
                InitializeCommands();
                // An existing indent planner is loaded only when the tracking control exists and a
                // positive document id was passed.
                if (objucTrack != null && intNavIndentPlannerId > 0)
                {
                    GetIndentPlannerByAckId();
                }
                // isBusy is cleared at the end of every navigation that carried an id.
                isBusy = false;
            }
        }
        #endregion
        #endregion
        #endregion
    }
}
