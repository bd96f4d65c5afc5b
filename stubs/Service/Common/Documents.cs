// Stand-in for the service's document attachments (files stored per business process and document), the OData
// feed's workflow history of a document, and the report server: the report server is a renderer and is not
// rebuilt; in its place ReportRowsGetByReportNameId answers the named report's title and key and the rows stored
// for the document (every table's rows that carry the report's key with the given value).
using System;
using System.Collections;
using System.Collections.ObjectModel;
using System.Data.Services.Common;
using System.Linq;
using System.Reflection;
using Common.SmartePDSService;

namespace Common.SmartePDSService
{
    /// <summary>A file attached to a document of a business process.</summary>
    public partial class dbmlAttachment
    {
        public int AttachmentId { get; set; }
        public int BusinessProcessId { get; set; }
        public int DocId { get; set; }
        public string FileName { get; set; }
        public long FileSize { get; set; }
        public byte[] FileContent { get; set; }
        public int UserId { get; set; }
        public DateTime? CreateDate { get; set; }
    }

    public partial class returndbmlAttachment : ReturnBase
    {
        public ObservableCollection<dbmlAttachment> objdbmlAttachment { get; set; }
    }

    /// <summary>A report the report server renders: its title and the key its one parameter names.</summary>
    public partial class dbmlReportSetting
    {
        public string ReportName { get; set; }
        public string ReportTitle { get; set; }
        public string KeyName { get; set; }
    }

    /// <summary>One value of one stored row a report shows.</summary>
    public partial class dbmlReportRow
    {
        public string TableName { get; set; }
        public int RowNo { get; set; }
        public string FieldName { get; set; }
        public string FieldValue { get; set; }
    }

    public partial class returndbmlReportRow : ReturnBase
    {
        public string ReportTitle { get; set; }
        public string KeyName { get; set; }
        public ObservableCollection<dbmlReportRow> objdbmlReportRow { get; set; }
    }

    public static partial class PDSService
    {
        /// <summary>The files of a document, without their contents.</summary>
        public static returndbmlAttachment AttachmentGetByBPIdDocId(int BusinessProcessId, int DocId)
        {
            return new returndbmlAttachment
            {
                objdbmlAttachment = new ObservableCollection<dbmlAttachment>(Store.Table<dbmlAttachment>()
                    .Where(a => a.BusinessProcessId == BusinessProcessId && a.DocId == DocId)
                    .OrderBy(a => a.AttachmentId)
                    .Select(a => new dbmlAttachment { AttachmentId = a.AttachmentId, BusinessProcessId = a.BusinessProcessId, DocId = a.DocId, FileName = a.FileName, FileSize = a.FileSize, UserId = a.UserId, CreateDate = a.CreateDate }))
            };
        }

        /// <summary>One file with its contents.</summary>
        public static returndbmlAttachment AttachmentGetByAttachmentId(int AttachmentId)
        {
            var row = Store.Table<dbmlAttachment>().FirstOrDefault(a => a.AttachmentId == AttachmentId);
            if (row == null)
                return Answer.Fail<returndbmlAttachment>("The file is no longer attached.");
            return new returndbmlAttachment { objdbmlAttachment = new ObservableCollection<dbmlAttachment> { row } };
        }

        /// <summary>Stores a file for a document and answers the document's files.</summary>
        public static returndbmlAttachment AttachmentInsert(dbmlAttachment row)
        {
            if (row == null || row.DocId <= 0 || string.IsNullOrEmpty(row.FileName) || row.FileContent == null)
                return Answer.Fail<returndbmlAttachment>("A file and a saved document are needed.");
            row.AttachmentId = Store.NextId<dbmlAttachment>(a => a.AttachmentId);
            row.FileSize = row.FileContent.LongLength;
            row.CreateDate = DateTime.Now;
            Store.Table<dbmlAttachment>().Add(row);
            return AttachmentGetByBPIdDocId(row.BusinessProcessId, row.DocId);
        }

        /// <summary>Removes a file and answers the document's remaining files.</summary>
        public static returndbmlAttachment AttachmentDelete(int AttachmentId)
        {
            var row = Store.Table<dbmlAttachment>().FirstOrDefault(a => a.AttachmentId == AttachmentId);
            if (row == null)
                return Answer.Fail<returndbmlAttachment>("The file is no longer attached.");
            Store.Table<dbmlAttachment>().Remove(row);
            return AttachmentGetByBPIdDocId(row.BusinessProcessId, row.DocId);
        }

        /// <summary>The report's title and key, and the stored rows of every table that carry the key with the given value.</summary>
        public static returndbmlReportRow ReportRowsGetByReportNameId(string ReportName, int Id)
        {
            var setting = Store.Table<dbmlReportSetting>().FirstOrDefault(r => r.ReportName == ReportName);
            if (setting == null)
                return Answer.Fail<returndbmlReportRow>("Report " + ReportName + " is not known.");
            var answer = new returndbmlReportRow { ReportTitle = setting.ReportTitle, KeyName = setting.KeyName, objdbmlReportRow = new ObservableCollection<dbmlReportRow>() };
            foreach (Type type in ContractTypes().Where(t => t.Namespace == typeof(Store).Namespace && t.Name.StartsWith("dbml") && t != typeof(dbmlReportRow)).OrderBy(t => t.Name))
            {
                PropertyInfo key = type.GetProperty(setting.KeyName);
                if (key == null) continue;
                var table = (IList)typeof(Store).GetMethod("Table").MakeGenericMethod(type).Invoke(null, null);
                int rowNo = 0;
                foreach (object row in table)
                {
                    if (!Equals(Convert.ToString(key.GetValue(row, null)), Id.ToString())) continue;
                    AddReportRow(answer, type.Name, ++rowNo, row);
                    // The child lists stored with the row, each under its list's name.
                    foreach (PropertyInfo list in type.GetProperties().Where(p => p.GetIndexParameters().Length == 0 && IsList(p.PropertyType)))
                    {
                        var children = list.GetValue(row, null) as IEnumerable;
                        if (children == null) continue;
                        int childNo = 0;
                        foreach (object child in children)
                            AddReportRow(answer, type.Name + "." + list.Name, ++childNo, child);
                    }
                }
            }
            return answer;
        }

        private static Type[] ContractTypes()
        {
            try { return typeof(Store).Assembly.GetTypes(); }
            catch (ReflectionTypeLoadException ex) { return ex.Types.Where(t => t != null).ToArray(); }
        }

        private static bool IsList(Type type)
        {
            return type != typeof(string) && type != typeof(byte[]) && typeof(IEnumerable).IsAssignableFrom(type);
        }

        private static void AddReportRow(returndbmlReportRow answer, string tableName, int rowNo, object row)
        {
            foreach (PropertyInfo property in row.GetType().GetProperties().Where(p => p.GetIndexParameters().Length == 0 && !IsList(p.PropertyType) && p.PropertyType != typeof(byte[])))
                answer.objdbmlReportRow.Add(new dbmlReportRow { TableName = tableName, RowNo = rowNo, FieldName = property.Name, FieldValue = Convert.ToString(property.GetValue(row, null)) });
        }
    }
}

namespace Common.WCFDataServiceRefrence
{
    /// <summary>A document's workflow history: every activity stored for it, current or closed.</summary>
    [DataServiceKey("WorkFlowActivityId")]
    public partial class edmxWorkFlowActivityView
    {
        public int WorkFlowActivityId { get; set; }
        public int BusinessProcessId { get; set; }
        public int DocId { get; set; }
        public int WorkFlowId { get; set; }
        public string WorkFlowName { get; set; }
        public string StatusName { get; set; }
        public string ActivityName { get; set; }
        public int UserId { get; set; }
        public int OfficeId { get; set; }
        public bool Active { get; set; }
        public string Remark { get; set; }
        public DateTime? CreateDate { get; set; }
    }

    public partial class PDSDataContext
    {
        public IQueryable<edmxWorkFlowActivityView> edmxWorkFlowActivityView
        {
            get
            {
                return Store.Table<dbmlWorkFlowActivityView>().Select(a => new edmxWorkFlowActivityView
                {
                    WorkFlowActivityId = a.WorkFlowActivityId, BusinessProcessId = a.BusinessProcessId, DocId = a.DocId, WorkFlowId = a.WorkFlowId,
                    WorkFlowName = a.WorkFlowName, StatusName = a.StatusName, ActivityName = a.ActivityName, UserId = a.UserId, OfficeId = a.OfficeId, Active = a.Active, Remark = a.Remark, CreateDate = a.CreateDate
                }).ToList().AsQueryable();
            }
        }
    }
}
