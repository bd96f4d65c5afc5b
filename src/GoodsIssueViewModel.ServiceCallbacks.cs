/*
 * Handlers for the completed events of the service calls behind the goods issue screen, together
 * with the view model's Prism navigation members. Each handler reads e.Result and treats StatusId
 * 1 as success. On success it stores the payload in a view-model list; otherwise it shows the
 * reply's own Status text, and any exception is reported through ExceptionHandleClass with names
 * read by reflection. The issue-order handlers turn indent, summary, MDM or ICDS rows into
 * goods-issue lines, either rebuilding the working list when IsAddHeader is set or appending only
 * missing commodities when blnSearchCategorywise is set, and then pass the list with its global
 * counterpart to CopyCollection. The goods-issue load handler sets workflow buttons, element
 * rights and print visibility, then runs the screen's refresh steps and closes the pop-ups.
 */
using System;
using System.Linq;
using Microsoft.Practices.Prism.Interactivity;
using Microsoft.Practices.Prism.Interactivity.InteractionRequest;
using Microsoft.Practices.Prism.Modularity;
using Microsoft.Practices.Prism.Regions;
using System.Windows;
using System.Reflection;
using Common;
using Common.SmartePDSService;
using Common.CustomControls;
using System.Collections.ObjectModel;
using Common.ServiceAgent.MasterWCFAgent;

namespace CommodityModule.ViewModels
{
    public partial class GoodsIssueViewModel : VMbase, IConfirmNavigationRequest
    {
        /// <summary>
        /// After GetAll CommodityCompleted Fill Data
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void CommodityGetAllCompleted(object sender, CommodityGetAllCompletedEventArgs e)
        {
            // Reading Result on the generated completed-event args rethrows the error of a failed
            // call, so the read sits inside the try and a failed call ends in the shared exception
            // report instead of escaping the event handler.
            try
            {
                returndbmlCommodity objdbmlCommodityCopy = e.Result;
                // A StatusId of 1 is the only value that takes the success path; any other status
                // leaves listCommodityAll untouched and shows the reply's Status text instead.
                if (objdbmlCommodityCopy != null && objdbmlCommodityCopy.objdbmlStatus.StatusId == 1)
                {
                    // Replaces the whole commodity list with the reply's collection; nothing is
                    // merged with what was there before.
                    listCommodityAll = objdbmlCommodityCopy.objdbmlCommodity;
                }
                else
                {
                    // This callback has no finally block and its success path does not touch
                    // isBusy, so this failure branch is the only place it clears the busy flag.
                    isBusy = false;
                    commonStatic.MessageBoxError(objdbmlCommodityCopy.objdbmlStatus.Status);
                }
            }
            catch (Exception ex)
            {
                // Reports the failure with the assembly name, the declaring class name and this
                // method's name, all read by reflection from the running method, plus the
                // exception message only; the same call closes every handler in this part of the
                // class.
                ExceptionHandleClass.MessageBoxExceptionHandle(MethodInfo.GetCurrentMethod().ReflectedType.Assembly.GetName().Name,
                        MethodInfo.GetCurrentMethod().ReflectedType.Name.ToString(),
                        MethodInfo.GetCurrentMethod().Name, ex.Message.ToString());
            }

        }
        /// <summary>
        /// Stores the reply's objdbmlUOM list in listUOM when the status is 1; unlike most handlers
        /// here it never changes isBusy on any path.
        /// </summary>
        void UOMGetAllCompleted(object sender, UOMGetAllCompletedEventArgs e)
        {
            try
            {
            if (e.Result.objdbmlStatus.StatusId == 1)
            {
                listUOM = e.Result.objdbmlUOM;

            }
            else
            {
                // On a status other than 1, listUOM keeps its previous contents and only the
                // reply's Status text is shown.
                commonStatic.MessageBoxError(e.Result.objdbmlStatus.Status);
            }
            }
            catch (Exception ex)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(MethodInfo.GetCurrentMethod().ReflectedType.Assembly.GetName().Name,
                        MethodInfo.GetCurrentMethod().ReflectedType.Name.ToString(),
                        MethodInfo.GetCurrentMethod().Name, ex.Message.ToString());
            }

        }
  
        /// <summary>
        /// Call Back Method For PendingIssueOrder
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void GetPendingIssueOrderToIssueCompleted(object sender, GetPendingIssueOrderToIssueCompletedEventArgs e)
        {
            try
            {
                // The reply object is kept in a local so its status and its list are both read
                // from the same result.
                returndbmlIssueOrderSelf objdbmlIssueOrderSelf = e.Result;
                if (objdbmlIssueOrderSelf != null && objdbmlIssueOrderSelf.objdbmlStatus.StatusId == 1)
                {
                    // Replaces listIssueOrderForFPS wholesale with the reply's
                    // objdbmlIssueOrderForFPSList.
                    listIssueOrderForFPS = objdbmlIssueOrderSelf.objdbmlIssueOrderForFPSList;
                }
                else
                {
                    // As with the commodity handler, there is no finally here, so the busy flag is
                    // cleared only on this failure branch.
                    isBusy = false;
                    commonStatic.MessageBoxError(objdbmlIssueOrderSelf.objdbmlStatus.Status);
                }
            }
            catch (Exception ex)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(MethodInfo.GetCurrentMethod().ReflectedType.Assembly.GetName().Name,
                        MethodInfo.GetCurrentMethod().ReflectedType.Name.ToString(),
                        MethodInfo.GetCurrentMethod().Name, ex.Message.ToString());
            }
        }
        /// <summary>
        /// Loads the MDM contractor list on success; the ICDS contractor handler below follows the
        /// same shape for its own list.
        /// </summary>
        void MDMContractorGetAllCompleted(object sender, MDMContractorGetAllCompletedEventArgs e)
        {
            try
            {
                returndbmlMDMContractor returnMDMContractor = e.Result;
                if (returnMDMContractor != null && returnMDMContractor.objdbmlStatus.StatusId == 1)
                {
                    listMDMContractor = new ObservableCollection<dbmlMDMContractor>();
                    listMDMContractor = returnMDMContractor.objdbmlMDMContractor;
                }
                else
                {                        
                    // On failure listMDMContractor is left as it was and the reply's Status text
                    // is shown.
                    commonStatic.MessageBoxError(returnMDMContractor.objdbmlStatus.Status);
                }
            }
            catch (Exception ex)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(MethodInfo.GetCurrentMethod().ReflectedType.Assembly.GetName().Name,
                        MethodInfo.GetCurrentMethod().ReflectedType.Name.ToString(),
                        MethodInfo.GetCurrentMethod().Name, ex.Message.ToString());
            }
        }
        /// <summary>
        /// Loads the ICDS contractor list on success, with the same status check and error
        /// reporting as the MDM handler above.
        /// </summary>
        void ICDSContractorGetAllCompleted(object sender, ICDSContractorGetAllCompletedEventArgs e)
        {
            try
            {
                returndbmlICDSContractor returnICDSContractor = e.Result;
                if (returnICDSContractor != null && returnICDSContractor.objdbmlStatus.StatusId == 1)
                {
                    listICDSContractor = new ObservableCollection<dbmlICDSContractor>();
                    listICDSContractor = returnICDSContractor.objdbmlICDSContractor;
                }
                else
                {
                    commonStatic.MessageBoxError(returnICDSContractor.objdbmlStatus.Status);
                }
            }
            catch (Exception ex)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(MethodInfo.GetCurrentMethod().ReflectedType.Assembly.GetName().Name,
                        MethodInfo.GetCurrentMethod().ReflectedType.Name.ToString(),
                        MethodInfo.GetCurrentMethod().Name, ex.Message.ToString());
            }
        }
        /// <summary>
        /// Get IssueOrder Indent Summary against issueOrder
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void GetPendingIssuOrderIndentSummaryByIssueOrderIdCompleted(object sender, GetPendingIssuOrderIndentSummaryByIssueOrderIdCompletedEventArgs e)
        {
            try
            {
                // The indent summary rows arrive for one issue order and feed both the raw list
                // and the loading-summary lines built below.
                returndbmlIssueOrderIndentSummary returndbmlIssueOrderIndentSummary = e.Result;
                if (returndbmlIssueOrderIndentSummary != null && returndbmlIssueOrderIndentSummary.objdbmlStatus.StatusId == 1)
                {
                    // Keeps the raw summary rows in listIssueOrderIndentSummary; the
                    // loading-summary lines that follow are derived from them.
                    listIssueOrderIndentSummary = returndbmlIssueOrderIndentSummary.objdbmlIssueOrderIndentList;
                    // With IsAddHeader set, the loading summary is rebuilt from scratch with one
                    // line per summary row, so any earlier lines are discarded.
                    if (IsAddHeader == true)
                    {
                        listGoodsIssueLoadingSummary = new ObservableCollection<dbmlGoodsIssueLoadingSummary>();
                        foreach (var item in listIssueOrderIndentSummary)
                        {
                            // PlanForThisToken is the quantity still open on the order:
                            // ApprovedQuantity 100 with IssuedQuantity 30 gives 70, while
                            // OrderQuantity keeps 100 and IssuedInOtherToken keeps 30. UpdateId
                            // and UpdateDate stamp the current user and today's date with the time
                            // part cut off.
                            listGoodsIssueLoadingSummary.Add(new dbmlGoodsIssueLoadingSummary
                            {
                                CommodityId = item.CommodityId,
                                OrderQuantity = item.ApprovedQuantity,
                                IssuedInOtherToken = item.IssuedQuantity,
                                PlanForThisToken = item.ApprovedQuantity - item.IssuedQuantity,
                                UOMId = item.UOMId,
                                UpdateId = SecurityInfoClient.UserId,
                                UpdateDate = DateTime.Now.Date
                            });
                        }
                        // Called only after the loop has filled the list, so the complete rebuilt
                        // set is passed to CopyCollection together with
                        // listGlobalGoodsIssueLoadingSummary.
                        GeneralColl<dbmlGoodsIssueLoadingSummary>.CopyCollection(listGoodsIssueLoadingSummary, listGlobalGoodsIssueLoadingSummary);
                    }
                    // This check is not an else of the one above, so both blocks can run for the
                    // same reply; when both flags are set, the merge finds every commodity already
                    // present and adds nothing.
                    if (blnSearchCategorywise == true)
                    {
                        foreach (var item in listIssueOrderIndentSummary)
                        {
                            // Lines are matched on CommodityId alone, so a commodity that already
                            // has a line keeps it even if the reply's quantities differ. If the
                            // list holds commodity 5 and the reply brings 5 and 7, only 7 is
                            // added.
                            if (listGoodsIssueLoadingSummary.FirstOrDefault(p => p.CommodityId == item.CommodityId) == null)
                            {
                                listGoodsIssueLoadingSummary.Add(new dbmlGoodsIssueLoadingSummary
                                {
                                    CommodityId = item.CommodityId,
                                    OrderQuantity = item.ApprovedQuantity,
                                    IssuedInOtherToken = item.IssuedQuantity,
                                    PlanForThisToken = item.ApprovedQuantity - item.IssuedQuantity,
                                    UOMId = item.UOMId,
                                    UpdateId = SecurityInfoClient.UserId,
                                    UpdateDate = DateTime.Now.Date
                                });

                            }
                        }
                        // CopyCollection runs again after the merge so it receives the list
                        // including the appended commodities.
                        GeneralColl<dbmlGoodsIssueLoadingSummary>.CopyCollection(listGoodsIssueLoadingSummary, listGlobalGoodsIssueLoadingSummary);
                    } 
                    isBusy = true;
                }
                else
                {
                    isBusy = false;
                    commonStatic.MessageBoxError(returndbmlIssueOrderIndentSummary.objdbmlStatus.Status);
                }
            }
            catch (Exception ex)
            {
                // The catch clears isBusy before reporting the error so the indicator is off while
                // the message is shown.
                isBusy = false;
                ExceptionHandleClass.MessageBoxExceptionHandle(MethodInfo.GetCurrentMethod().ReflectedType.Assembly.GetName().Name,
                        MethodInfo.GetCurrentMethod().ReflectedType.Name.ToString(),
                        MethodInfo.GetCurrentMethod().Name, ex.Message.ToString());
            }
            finally
            {
                // Runs on every path, so isBusy is false when this handler returns, whatever the
                // branches above assigned to it.
                isBusy = false;
            }
        }
        /// <summary>
        ///  Call Back Method For Issue Order Indent To Auto Populate On Load
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void GetPendingIssuOrderIndentByIssueOrderIdCompleted(object sender, GetPendingIssuOrderIndentByIssueOrderIdCompletedEventArgs e)
        {
            try
            {
                returndbmlIssueOrderIndentSelf returndbmlIssueOrderIndentSelf = e.Result;
                if (returndbmlIssueOrderIndentSelf != null && returndbmlIssueOrderIndentSelf.objdbmlStatus.StatusId == 1)
                {
                    // Each line derived from these indent rows also carries IndentId, CategoryId
                    // and Month, and the rebuild keeps one line per row, so the same commodity may
                    // appear on more than one line.
                    listIssueOrderIndent = returndbmlIssueOrderIndentSelf.objdbmlIssueOrderIndentList;
                    if (IsAddHeader == true)
                    {
                        // With IsAddHeader set, the category-wise list is replaced by a new
                        // collection, so lines from an earlier reply are dropped.
                        listGoodsIssueCommodityCategoryWise = new ObservableCollection<dbmlGoodsIssueCommodityCategoryWise>();
                        foreach (var item in listIssueOrderIndent)
                        {
                            // IndentQuantity is copied as it is and GoodsIssuedQuantity is cast to
                            // decimal for ZZIssuedQuantity. Unlike the loading summary, no open
                            // quantity is computed here.
                            listGoodsIssueCommodityCategoryWise.Add(new dbmlGoodsIssueCommodityCategoryWise
                            {
                                CommodityId = item.CommodityId,
                                IndentId = item.IndentId,
                                CategoryId = item.CategoryId,
                                ZZIndentQuantity = item.IndentQuantity,
                                ZZIssuedQuantity = (decimal)item.GoodsIssuedQuantity,
                                Month = item.Month,
                                UOMId = item.UOMId,
                                UpdateId = SecurityInfoClient.UserId,
                                UpdateDate = DateTime.Now.Date
                            });

                        }
                        // The rebuilt category-wise list is passed to CopyCollection with
                        // listGlobalGoodsIssueCommodityCategoryWise only once the loop has
                        // finished.
                        GeneralColl<dbmlGoodsIssueCommodityCategoryWise>.CopyCollection(listGoodsIssueCommodityCategoryWise, listGlobalGoodsIssueCommodityCategoryWise);
                    }
                    else
                    {
                    // Here the category-wise merge sits in the else of IsAddHeader, so a rebuild
                    // and a merge never both happen for one reply, unlike in the summary handlers.
                    if(blnSearchCategorywise == true)
                    {
                        foreach (var item in listIssueOrderIndent)
                        {
                            // The match is again on CommodityId alone, so an indent row for a
                            // commodity that already has a line is not added, even when its
                            // category or month differs.
                            if (listGoodsIssueCommodityCategoryWise.FirstOrDefault(p => p.CommodityId == item.CommodityId) == null)
                            {
                                listGoodsIssueCommodityCategoryWise.Add(new dbmlGoodsIssueCommodityCategoryWise
                                {
                                    CommodityId = item.CommodityId,
                                    IndentId = item.IndentId,
                                    CategoryId = item.CategoryId,
                                    ZZIndentQuantity = item.IndentQuantity,
                                    ZZIssuedQuantity = (decimal)item.GoodsIssuedQuantity,
                                    Month = item.Month,
                                    UOMId = item.UOMId,
                                    UpdateId = SecurityInfoClient.UserId,
                                    UpdateDate = DateTime.Now.Date
                                });
                            }

                        }
                        GeneralColl<dbmlGoodsIssueCommodityCategoryWise>.CopyCollection(listGoodsIssueCommodityCategoryWise, listGlobalGoodsIssueCommodityCategoryWise);
                    }
                    }
                    // On success the busy flag is cleared and BindCategory is called last, after
                    // the category-wise list has reached its final state for this reply.
                    isBusy = false;
                    BindCategory();
                }
                else
                {
                    isBusy = false;
                    commonStatic.MessageBoxError(returndbmlIssueOrderIndentSelf.objdbmlStatus.Status);
                }
            }
            catch (Exception ex)
            {
                isBusy = false;
                ExceptionHandleClass.MessageBoxExceptionHandle(MethodInfo.GetCurrentMethod().ReflectedType.Assembly.GetName().Name,
                        MethodInfo.GetCurrentMethod().ReflectedType.Name.ToString(),
                        MethodInfo.GetCurrentMethod().Name, ex.Message.ToString());
            }
            finally
            {
                isBusy = false;
            }
        }
        /// <summary>
        /// Applies the same rebuild-or-merge as the indent summary handler, but its rows are MDM
        /// summary rows for an issue order and contractor, and their Quantity is cast to decimal.
        /// </summary>
        void GetPendingIssueOrderForMDMSummaryByIssueOrderIdContractorIdCompleted(object sender, GetPendingIssueOrderForMDMSummaryByIssueOrderIdContractorIdCompletedEventArgs e)
        {
            try
            {
                returndbmlIssueOrderForMDMSummary returndbmlIssueOrderForMDMSummary = e.Result;
                if (returndbmlIssueOrderForMDMSummary != null && returndbmlIssueOrderForMDMSummary.objdbmlStatus.StatusId == 1)
                {
                    listIssueOrderForMDMSummary = returndbmlIssueOrderForMDMSummary.objIssueOrderForMDMSummary;

                    if (IsAddHeader == true)
                    {
                        listGoodsIssueLoadingSummary = new ObservableCollection<dbmlGoodsIssueLoadingSummary>();

                        foreach (var item in listIssueOrderForMDMSummary)
                        {
                            // The difference is taken before the cast, so Quantity 50 with
                            // IssuedQuantity 20 gives PlanForThisToken 30 and OrderQuantity 50.
                            listGoodsIssueLoadingSummary.Add(new dbmlGoodsIssueLoadingSummary
                            {
                                CommodityId = item.CommodityId,
                                OrderQuantity = (decimal)item.Quantity,
                                IssuedInOtherToken = item.IssuedQuantity,
                                PlanForThisToken = (decimal)(item.Quantity - item.IssuedQuantity),
                                UOMId = item.UOMId,
                                UpdateId = SecurityInfoClient.UserId,
                                UpdateDate = DateTime.Now.Date
                            });
                        }
                        GeneralColl<dbmlGoodsIssueLoadingSummary>.CopyCollection(listGoodsIssueLoadingSummary, listGlobalGoodsIssueLoadingSummary);
                    }
                    if (blnSearchCategorywise == true)
                    {
                        foreach (var item in listIssueOrderForMDMSummary)
                        {
                            // In the merge step, only commodities missing from
                            // listGoodsIssueLoadingSummary are appended; existing lines keep their
                            // quantities.
                            if (listGoodsIssueLoadingSummary.FirstOrDefault(p => p.CommodityId == item.CommodityId) == null)
                            {
                                listGoodsIssueLoadingSummary.Add(new dbmlGoodsIssueLoadingSummary
                                {
                                    CommodityId = item.CommodityId,
                                    OrderQuantity = (decimal)item.Quantity,
                                    IssuedInOtherToken = item.IssuedQuantity,
                                     PlanForThisToken = (decimal)(item.Quantity - item.IssuedQuantity),
                                    UOMId = item.UOMId,
                                    UpdateId = SecurityInfoClient.UserId,
                                    UpdateDate = DateTime.Now.Date
                                });
                            }
                        }
                        GeneralColl<dbmlGoodsIssueLoadingSummary>.CopyCollection(listGoodsIssueLoadingSummary, listGlobalGoodsIssueLoadingSummary);
                    }
                    isBusy = true;
                }
                else
                {
                    isBusy = false;
                    commonStatic.MessageBoxError(returndbmlIssueOrderForMDMSummary.objdbmlStatus.Status);
                }
            }
            catch (Exception ex)
            {
                isBusy = false;
                ExceptionHandleClass.MessageBoxExceptionHandle(MethodInfo.GetCurrentMethod().ReflectedType.Assembly.GetName().Name,
                        MethodInfo.GetCurrentMethod().ReflectedType.Name.ToString(),
                        MethodInfo.GetCurrentMethod().Name, ex.Message.ToString());
            }
            finally
            {
                isBusy = false;
            }
        }
        /// <summary>
        /// This is the ICDS counterpart of the MDM summary handler. It writes into the same
        /// listGoodsIssueLoadingSummary, so when IsAddHeader is set, whichever of the two replies
        /// is handled last decides the list's contents.
        /// </summary>
        void GetPendingIssueOrderForICDSSummaryByIssueOrderIdContractorIdCompleted(object sender, GetPendingIssueOrderForICDSSummaryByIssueOrderIdContractorIdCompletedEventArgs e)
        {
            try
            {
                returndbmlIssueOrderForICDSSummary returndbmlIssueOrderForICDSSummary = e.Result;
                if (returndbmlIssueOrderForICDSSummary != null && returndbmlIssueOrderForICDSSummary.objdbmlStatus.StatusId == 1)
                {
                    listIssueOrderForICDSSummary = returndbmlIssueOrderForICDSSummary.objIssueOrderForICDSSummary;
                    if (IsAddHeader == true)
                    {
                        listGoodsIssueLoadingSummary = new ObservableCollection<dbmlGoodsIssueLoadingSummary>();
                        foreach (var item in listIssueOrderForICDSSummary)
                        {
                            listGoodsIssueLoadingSummary.Add(new dbmlGoodsIssueLoadingSummary
                            {
                                CommodityId = item.CommodityId,
                                OrderQuantity = (decimal)item.Quantity,
                                IssuedInOtherToken = (item.IssuedQuantity),
                                PlanForThisToken =(decimal)(item.Quantity - item.IssuedQuantity),
                                UOMId = item.UOMId,
                                UpdateId = SecurityInfoClient.UserId,
                                UpdateDate = DateTime.Now.Date
                            });
                        }
                        GeneralColl<dbmlGoodsIssueLoadingSummary>.CopyCollection(listGoodsIssueLoadingSummary, listGlobalGoodsIssueLoadingSummary);
                    }
                    if (blnSearchCategorywise == true)
                    {
                        foreach (var item in listIssueOrderForICDSSummary)
                        {
                            // The merge again skips any commodity that already has a
                            // loading-summary line, including lines added by the MDM handler.
                            if (listGoodsIssueLoadingSummary.FirstOrDefault(p => p.CommodityId == item.CommodityId) == null)
                            {
                                listGoodsIssueLoadingSummary.Add(new dbmlGoodsIssueLoadingSummary
                                {
                                    CommodityId = item.CommodityId,
                                    OrderQuantity = (decimal)item.Quantity,
                                    IssuedInOtherToken = (item.IssuedQuantity),
                                    PlanForThisToken = (decimal)(item.Quantity - item.IssuedQuantity),
                                    UOMId = item.UOMId,
                                    UpdateId = SecurityInfoClient.UserId,
                                    UpdateDate = DateTime.Now.Date
                                });
                            }
                        }
                        GeneralColl<dbmlGoodsIssueLoadingSummary>.CopyCollection(listGoodsIssueLoadingSummary, listGlobalGoodsIssueLoadingSummary);
                    }
                    isBusy = true;
                }
                else
                {
                    isBusy = false;
                    commonStatic.MessageBoxError(returndbmlIssueOrderForICDSSummary.objdbmlStatus.Status);
                }
            }
            catch (Exception ex)
            {
                isBusy = false;
                ExceptionHandleClass.MessageBoxExceptionHandle(MethodInfo.GetCurrentMethod().ReflectedType.Assembly.GetName().Name,
                        MethodInfo.GetCurrentMethod().ReflectedType.Name.ToString(),
                        MethodInfo.GetCurrentMethod().Name, ex.Message.ToString());
            }
            finally
            {
                // As in the other summary handlers, the finally block leaves isBusy false on every
                // exit path.
                isBusy = false;
            }
        }
        /// <summary>
        /// ASSIGN distinct from view
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void DistinctSchemeCategoryViewGetBySchemeTypeIdsInListCompleted(object sender, DistinctSchemeCategoryViewGetBySchemeTypeIdsInListCompletedEventArgs e)
        {
           try
            {
                returndbmlDistinctSchemeCategory objdbmlDistinctSchemeCategory = e.Result;
                if (objdbmlDistinctSchemeCategory != null && objdbmlDistinctSchemeCategory.objdbmlStatus.StatusId == 1)
                {
                    // The list is reset to an empty collection before the process check, so any
                    // other business process sees no scheme categories instead of earlier ones.
                    objdbmlSchemeCategory = new ObservableCollection<dbmlSchemeCategory>();
                    // Only an intBusinessProcessId of 1122 takes the reply's categories; every
                    // other value keeps the empty collection from the line above.
                    if (intBusinessProcessId == 1122)
                    {
                        objdbmlSchemeCategory = objdbmlDistinctSchemeCategory.objdbmlSchemeCategory;
                    }
                }
                else
                {
                    isBusy = false;
                    commonStatic.MessageBoxError(objdbmlDistinctSchemeCategory.objdbmlStatus.Status);
                }
            }
            catch (Exception ex)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(MethodInfo.GetCurrentMethod().ReflectedType.Assembly.GetName().Name,
                 MethodInfo.GetCurrentMethod().ReflectedType.Name.ToString(),
                 MethodInfo.GetCurrentMethod().Name, ex.Message.ToString());
            }
        }
          /// <summary>
        /// ASSIGN distinct from view
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void CommodityCategoryGetBySchemeTypeIdsInListCompleted(object sender, CommodityCategoryGetBySchemeTypeIdsInListCompletedEventArgs e)
        {
            try
            {
                returndbmlCommodityCategory objdbmlCommodityCategory = e.Result;
                if (objdbmlCommodityCategory != null && objdbmlCommodityCategory.objdbmlStatus.StatusId == 1)
                {
                    // objdbmlSchemeCategoryView is reset the same way, so it stays empty unless
                    // the business process check below passes.
                    objdbmlSchemeCategoryView = new ObservableCollection<dbmlSchemeCategoryView>();
                    if (intBusinessProcessId == 1122)
                    {
                        objdbmlSchemeCategoryView = objdbmlCommodityCategory.objdbmlSchemeCategoryView;
                    }
                }
                else
                {
                    isBusy = false;
                    commonStatic.MessageBoxError(objdbmlCommodityCategory.objdbmlStatus.Status);
                }
            }
            catch (Exception ex)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(MethodInfo.GetCurrentMethod().ReflectedType.Assembly.GetName().Name,
                 MethodInfo.GetCurrentMethod().ReflectedType.Name.ToString(),
                 MethodInfo.GetCurrentMethod().Name, ex.Message.ToString());
            }
        }
      /// <summary>
      /// After GetByGoodsIssueId Completed
      /// </summary>
      /// <param name="sender"></param>
      /// <param name="e"></param>
        void GoodsIssueGetByGoodsIssueIdCompleted(object sender, GoodsIssueGetByGoodsIssueIdCompletedEventArgs e)
        {
            try
            {
                returndbmlGoodsIssue objreturndbmlGoodsIssue = e.Result;
                if (objreturndbmlGoodsIssue.objdbmlStatus.StatusId == 1)
                {
                    // The reply is stored on the view model first, so the refresh steps further
                    // down see this goods issue if they read objreturndbmlGoodsIssue.
                    this.objreturndbmlGoodsIssue = objreturndbmlGoodsIssue;
                    // Button states, element rights and print visibility are set only when the
                    // reply carries workflow activity rows; otherwise they keep their earlier
                    // values.
                    if (this.objreturndbmlGoodsIssue.objdbmlWorkFlowActivityView != null)
                    {
                        // The first workflow activity row's WorkFlowId drives both the button
                        // control and the rights lookup on the next line.
                        objucButtonControl.EnableDisableActionsPageLoad(intBusinessProcessId, this.objreturndbmlGoodsIssue.objdbmlWorkFlowActivityView.FirstOrDefault().WorkFlowId);
                        // The rights call returns its reply directly, so element rights are
                        // fetched inside this handler rather than through another completed event.
                        returndbmlBPWFElementLinkView objdbmlBPWFElementLinkView = Agent.ElementsRightsViewGetByBPIdWorkFlowIdOfficeIdUserId(intBusinessProcessId, this.objreturndbmlGoodsIssue.objdbmlWorkFlowActivityView.FirstOrDefault().WorkFlowId);
                        if (objdbmlBPWFElementLinkView != null && objdbmlBPWFElementLinkView.objdbmlStatus.StatusId == 1)
                        {
                            this.objdbmlBPWFElementLinkView = objdbmlBPWFElementLinkView.objdbmlBPWFElementLinkView;
                        }
                        else
                        {
                            // A null reply carries no status to show, so a fixed message is used
                            // in its place.
                            commonStatic.MessageBoxError(objdbmlBPWFElementLinkView != null ? objdbmlBPWFElementLinkView.objdbmlStatus.Status : "Unable to load element rights.");
                        }
                        // Print is offered only when the reply holds at least one goods-issue row;
                        // Hidden hides the button but keeps its layout space.
                        if (this.objreturndbmlGoodsIssue.objdbmlGoodsIssue.Count > 0)
                        {

                            VisibilityPrint = Visibility.Visible;

                        }
                        else
                        {
                            VisibilityPrint = Visibility.Hidden;
                        }
                    }
                    // These four refresh calls run in this order on every successful load, whether
                    // or not workflow rows were present.
                    SetSearchedDocument();
                    FilterCommodity();
                    BindCategory();
                    SetIssueOrderSummary();
                    if (IsAddHeader == true)
                    {
                        // Only when IsAddHeader is set is GoodIssueGetByTokenNo called, and only
                        // after the refreshes above.
                        GoodIssueGetByTokenNo();
                    }
                         // Both pop-up windows are closed once the document has been loaded and
                         // applied.
                         ShowPopUpFPSNoWindow(false);
                         ShowPopUpWindow(false);
                        isBusy = false;
                 
                }
                else
                {
                    commonStatic.MessageBoxError(objreturndbmlGoodsIssue.objdbmlStatus.Status);
                }
            }
            catch (Exception ex)
            {
                isBusy = false;
                ExceptionHandleClass.MessageBoxExceptionHandle(MethodInfo.GetCurrentMethod().ReflectedType.Assembly.GetName().Name,
                 MethodInfo.GetCurrentMethod().ReflectedType.Name.ToString(),
                 MethodInfo.GetCurrentMethod().Name, ex.Message.ToString());
            }
            finally
            {
                // The status-failure branch does not clear isBusy itself, so this finally block is
                // what turns the indicator off there.
                isBusy = false;
            }
        }    
        #region Event Handler

        /// <summary>
        /// Gives read-only access to navigationInteractionRequest, the request that
        /// ConfirmNavigationRequest raises when it needs the user's answer.
        /// </summary>
        public IInteractionRequest NavigationInteractionRequest
        {
            get { return this.navigationInteractionRequest; }
        }

        /// <summary>
        /// When true, leaving this view asks the user first; the setter raises PropertyChanged so
        /// bound controls follow the new value.
        /// </summary>
        public bool ConfirmNavigation
        {
            get { return _confirmNavigation; }
            set
            {
                this._confirmNavigation = value;
                RaisePropertyChanged(() => ConfirmNavigation);
            }
        }

        /// <summary>
        /// Prism calls this before navigating away and waits until continuationCallback is invoked:
        /// true lets the navigation go ahead and false cancels it.
        /// </summary>
        public void ConfirmNavigationRequest(NavigationContext navigationContext, Action<bool> continuationCallback)
        {
            if (ConfirmNavigation)
            {
                // The user's answer in the Confirmation is passed straight through as c.Confirmed,
                // so declining the prompt stops the navigation.
                navigationInteractionRequest.Raise(new Confirmation()
                {
                    Content = "Proceed with navigation?",
                    Title = "Confirm Navigation"
                },
                    // callback lambda
                    c => { continuationCallback(c.Confirmed); });
            }
            else
            {
                // With confirmation turned off, navigation proceeds at once without any prompt.
                continuationCallback(true);
            }
        }

        /// <summary>
        /// Returning true tells Prism that this existing instance handles any navigation request to
        /// this view, so it is reused instead of a new one being created.
        /// </summary>
        public bool IsNavigationTarget(NavigationContext navigationContext)
        {
            return true;
        }

        /// <summary>
        /// Leaving the view does nothing here, so the lists and flags above keep their values for
        /// as long as this instance stays alive.
        /// </summary>
        public void OnNavigatedFrom(NavigationContext navigationContext)
        {
            
        }
 
        #endregion
    }
}
