// Stand-in for the service's GOI allocation contracts and operations: the allocation header (dbmlGOIAllocation)
// with its commodity rows per ration-card category (dbmlGOILinkCommodityAllocation), stored in the in-memory tables.
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;

namespace Common.SmartePDSService
{
    /// <summary>A Government-of-India allocation letter: its file, reference, scheme, allocation type and period.</summary>
    public partial class dbmlGOIAllocation : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Raises PropertyChanged on every set, even when the new value equals the old one. The
        /// data contracts a service reference generates raise it only when the value differs, so a
        /// binding here may see change events the generated class would not send.
        /// </summary>
        private void Set<T>(ref T field, T value, string name)
        {
            field = value;
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
        }

        private int _GOIAllocationId;
        public int GOIAllocationId { get { return _GOIAllocationId; } set { Set(ref _GOIAllocationId, value, "GOIAllocationId"); } }
        private int? _DocumentNo;
        public int? DocumentNo { get { return _DocumentNo; } set { Set(ref _DocumentNo, value, "DocumentNo"); } }
        private DateTime? _DocumentDate;
        public DateTime? DocumentDate { get { return _DocumentDate; } set { Set(ref _DocumentDate, value, "DocumentDate"); } }
        private string _FileNo;
        public string FileNo { get { return _FileNo; } set { Set(ref _FileNo, value, "FileNo"); } }
        private int? _AllocationTypePropertyId;
        public int? AllocationTypePropertyId { get { return _AllocationTypePropertyId; } set { Set(ref _AllocationTypePropertyId, value, "AllocationTypePropertyId"); } }
        private int? _SchemeCategoryTypeId;
        public int? SchemeCategoryTypeId { get { return _SchemeCategoryTypeId; } set { Set(ref _SchemeCategoryTypeId, value, "SchemeCategoryTypeId"); } }
        private string _RefLetterNo;
        public string RefLetterNo { get { return _RefLetterNo; } set { Set(ref _RefLetterNo, value, "RefLetterNo"); } }
        private DateTime? _RefDate;
        public DateTime? RefDate { get { return _RefDate; } set { Set(ref _RefDate, value, "RefDate"); } }
        private DateTime? _PeriodFrom;
        public DateTime? PeriodFrom { get { return _PeriodFrom; } set { Set(ref _PeriodFrom, value, "PeriodFrom"); } }
        private DateTime? _PeriodTo;
        public DateTime? PeriodTo { get { return _PeriodTo; } set { Set(ref _PeriodTo, value, "PeriodTo"); } }

        /// <summary>
        /// These members and the audit members below them raise no PropertyChanged in this stub.
        /// The generated data contract raises it for each of its data members.
        /// </summary>
        public int BusinessProcessId { get; set; }
        public int OfficeId { get; set; }
        public int RecordMode { get; set; }
        public int AuditId { get; set; }
        public int DBId { get; set; }
        public int CreateId { get; set; }
        public DateTime? CreateDate { get; set; }
        public int UpdateId { get; set; }
        public DateTime? UpdateDate { get; set; }
    }

    /// <summary>One allocation row: a commodity's monthly and total quantity for a category, in a unit.</summary>
    public partial class dbmlGOILinkCommodityAllocation : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;
        private void Set<T>(ref T field, T value, string name)
        {
            field = value;
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
        }

        /// <summary>
        /// Neither id raises PropertyChanged here, unlike the same members of the generated data
        /// contract. A binding on GOILinkCommodityAllocationId or GOIAllocationId is not told when
        /// the insert or edit operation assigns them.
        /// </summary>
        public int GOILinkCommodityAllocationId { get; set; }
        public int GOIAllocationId { get; set; }
        private int? _SrNo;
        public int? SrNo { get { return _SrNo; } set { Set(ref _SrNo, value, "SrNo"); } }
        private int? _CommodityId;
        public int? CommodityId { get { return _CommodityId; } set { Set(ref _CommodityId, value, "CommodityId"); } }
        private int? _CategoryId;
        public int? CategoryId { get { return _CategoryId; } set { Set(ref _CategoryId, value, "CategoryId"); } }
        private decimal? _MonthlyQty;
        public decimal? MonthlyQty { get { return _MonthlyQty; } set { Set(ref _MonthlyQty, value, "MonthlyQty"); } }
        private decimal? _TotalQty;
        public decimal? TotalQty { get { return _TotalQty; } set { Set(ref _TotalQty, value, "TotalQty"); } }
        private int? _UOMId;
        public int? UOMId { get { return _UOMId; } set { Set(ref _UOMId, value, "UOMId"); } }

        public int CreateId { get; set; }
        public DateTime? CreateDate { get; set; }
        public int UpdateId { get; set; }
        public DateTime? UpdateDate { get; set; }
    }

    public partial class dbmlMonthYear
    {
        /// <summary>The first day of the month, the value the month look-ups give.</summary>
        public DateTime MonthDate { get { return new DateTime(Year, Month, 1); } }
    }

    public partial class returndbmlGOIAllocation : ReturnBase
    {
        public ObservableCollection<dbmlGOIAllocation> objdbmlGOIAllocation { get; set; }
        public ObservableCollection<dbmlGOILinkCommodityAllocation> objdbmlGOILinkCommodityAllocation { get; set; }
        public ObservableCollection<dbmlWorkFlowActivityView> objdbmlWorkFlowActivityView { get; set; }
        public dbmlPKTable objPKTable { get; set; }
    }

    public class GOIAllocationInsertCompletedEventArgs : CompletedEventArgs<returndbmlGOIAllocation>
    {
        public GOIAllocationInsertCompletedEventArgs(returndbmlGOIAllocation result, Exception error) : base(result, error) { }
    }

    public class GOIAllocationEditCompletedEventArgs : CompletedEventArgs<returndbmlGOIAllocation>
    {
        public GOIAllocationEditCompletedEventArgs(returndbmlGOIAllocation result, Exception error) : base(result, error) { }
    }

    public class GOIAllocationGetByGOIAllocationIdCompletedEventArgs : CompletedEventArgs<returndbmlGOIAllocation>
    {
        public GOIAllocationGetByGOIAllocationIdCompletedEventArgs(returndbmlGOIAllocation result, Exception error) : base(result, error) { }
    }

    public class GOIAllocationDeleteCompletedEventArgs : CompletedEventArgs<returndbmlStatus>
    {
        public GOIAllocationDeleteCompletedEventArgs(returndbmlStatus result, Exception error) : base(result, error) { }
    }

    public static partial class PDSService
    {
        /// <summary>
        /// Stores a new allocation: the header gets the next id and its business process's next document number, each
        /// commodity row gets its own id and the header's id, and the document opens on the first step of its business
        /// process's workflow. Answers with the stored document and its new id.
        /// </summary>
        public static returndbmlGOIAllocation GOIAllocationInsert(returndbmlGOIAllocation document)
        {
            dbmlGOIAllocation header = document == null || document.objdbmlGOIAllocation == null ? null : document.objdbmlGOIAllocation.FirstOrDefault();
            if (header == null)
                return Answer.Fail<returndbmlGOIAllocation>("No GOI allocation to save.");
            var headers = Store.Table<dbmlGOIAllocation>();
            header.GOIAllocationId = Store.NextId<dbmlGOIAllocation>(r => r.GOIAllocationId);
            header.DocumentNo = headers.Where(r => r.BusinessProcessId == header.BusinessProcessId).Select(r => r.DocumentNo ?? 0).DefaultIfEmpty(0).Max() + 1;
            headers.Add(header);
            SaveGOIAllocationRows(header.GOIAllocationId, document.objdbmlGOILinkCommodityAllocation);
            WorkFlowActivityStartDocument(header.BusinessProcessId, header.GOIAllocationId, document.objdbmlWorkFlowActivityView, header.OfficeId, header.CreateId, OpenStatus, AcceptActivity);
            var answer = GOIAllocationGetByGOIAllocationId(header.GOIAllocationId);
            answer.objPKTable = new dbmlPKTable { PKTableId = header.GOIAllocationId };
            return answer;
        }

        /// <summary>
        /// Replaces a stored allocation (header and commodity rows) by its id, and records the edit activity row sent
        /// with it as the document's current workflow row.
        /// </summary>
        public static returndbmlGOIAllocation GOIAllocationEdit(returndbmlGOIAllocation document)
        {
            dbmlGOIAllocation header = document == null || document.objdbmlGOIAllocation == null ? null : document.objdbmlGOIAllocation.FirstOrDefault();
            dbmlGOIAllocation stored = header == null ? null : Store.Table<dbmlGOIAllocation>().FirstOrDefault(r => r.GOIAllocationId == header.GOIAllocationId);
            if (stored == null)
                return Answer.Fail<returndbmlGOIAllocation>("GOI allocation not found.");
            header.DocumentNo = stored.DocumentNo;
            header.CreateId = stored.CreateId;
            header.CreateDate = stored.CreateDate;
            Store.Save(header, r => r.GOIAllocationId);
            Store.Table<dbmlGOILinkCommodityAllocation>().RemoveAll(r => r.GOIAllocationId == header.GOIAllocationId);
            SaveGOIAllocationRows(header.GOIAllocationId, document.objdbmlGOILinkCommodityAllocation);
            if (document.objdbmlWorkFlowActivityView != null && document.objdbmlWorkFlowActivityView.Count > 0)
                WorkFlowActivityInsert(document.objdbmlWorkFlowActivityView);
            var answer = GOIAllocationGetByGOIAllocationId(header.GOIAllocationId);
            answer.objPKTable = new dbmlPKTable { PKTableId = header.GOIAllocationId };
            return answer;
        }

        /// <summary>Removes an allocation with its commodity rows and workflow rows.</summary>
        public static returndbmlStatus GOIAllocationDelete(int GOIAllocationId)
        {
            dbmlGOIAllocation header = Store.Table<dbmlGOIAllocation>().FirstOrDefault(r => r.GOIAllocationId == GOIAllocationId);
            if (header == null)
                return Answer.Fail<returndbmlStatus>("GOI allocation not found.");
            Store.Table<dbmlGOIAllocation>().Remove(header);
            Store.Table<dbmlGOILinkCommodityAllocation>().RemoveAll(r => r.GOIAllocationId == GOIAllocationId);
            Store.Table<dbmlWorkFlowActivityView>().RemoveAll(a => a.BusinessProcessId == header.BusinessProcessId && a.DocId == GOIAllocationId);
            return new returndbmlStatus();
        }

        /// <summary>A stored allocation: its header, its commodity rows in serial order and its current workflow rows.</summary>
        public static returndbmlGOIAllocation GOIAllocationGetByGOIAllocationId(int GOIAllocationId)
        {
            dbmlGOIAllocation header = Store.Table<dbmlGOIAllocation>().FirstOrDefault(r => r.GOIAllocationId == GOIAllocationId);
            if (header == null)
                return Answer.Fail<returndbmlGOIAllocation>("GOI allocation not found.");
            return new returndbmlGOIAllocation
            {
                objdbmlGOIAllocation = new ObservableCollection<dbmlGOIAllocation> { header },
                objdbmlGOILinkCommodityAllocation = new ObservableCollection<dbmlGOILinkCommodityAllocation>(
                    Store.Table<dbmlGOILinkCommodityAllocation>().Where(r => r.GOIAllocationId == GOIAllocationId).OrderBy(r => r.SrNo)),
                objdbmlWorkFlowActivityView = WorkFlowActivitiesOfDocument(header.BusinessProcessId, GOIAllocationId),
            };
        }

        /// <summary>Stores the commodity rows under the header: rows already stored keep their ids, new rows get the next.</summary>
        private static void SaveGOIAllocationRows(int GOIAllocationId, ObservableCollection<dbmlGOILinkCommodityAllocation> rows)
        {
            if (rows == null) return;
            foreach (dbmlGOILinkCommodityAllocation row in rows)
            {
                row.GOIAllocationId = GOIAllocationId;
                if (row.GOILinkCommodityAllocationId <= 0)
                    row.GOILinkCommodityAllocationId = Store.NextId<dbmlGOILinkCommodityAllocation>(r => r.GOILinkCommodityAllocationId);
                Store.Table<dbmlGOILinkCommodityAllocation>().Add(row);
            }
        }
    }
}
