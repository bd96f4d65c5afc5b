using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Common.ServiceAgent.CommonWCFAgent;
using Common.SmartePDSService;

namespace Common.CustomControls
{
    /// <summary>
    /// Stand-in for the report viewer (the report server is a renderer and is not rebuilt): ReportSetting names the
    /// report and its document; ShowHandlerDialog shows the report's title and parameter and the document's stored
    /// rows as the service stand-in answers them.
    /// </summary>
    public partial class ucReportViewerView : UserControl
    {
        private readonly CommonWCFAgent AgentCommon = new CommonWCFAgent();

        public ucReportViewerView()
        {
            InitializeComponent();
        }

        /// <summary>One table of the report: its name and its rows.</summary>
        public class ReportTable
        {
            public string TableName { get; set; }
            public DataView Rows { get; set; }
        }

        /// <summary>Sets the report to show and the id of the document it is run for.</summary>
        public void ReportSetting(string ReportName, int Id)
        {
            txtReportName.Text = ReportName;
            txtReportTitle.Text = ReportName;
            txtParameter.Text = "Id = " + Id;
            icTables.ItemsSource = null;
            returndbmlReportRow objreturndbmlReportRow = AgentCommon.ReportRowsGetByReportNameId(ReportName, Id);
            if (objreturndbmlReportRow == null || objreturndbmlReportRow.objdbmlStatus.StatusId != 1)
            {
                if (objreturndbmlReportRow != null)
                    commonStatic.MessageBoxError(objreturndbmlReportRow.objdbmlStatus.Status);
                return;
            }
            txtReportTitle.Text = objreturndbmlReportRow.ReportTitle;
            txtParameter.Text = objreturndbmlReportRow.KeyName + " = " + Id;
            var tables = new List<ReportTable>();
            foreach (var group in objreturndbmlReportRow.objdbmlReportRow.GroupBy(r => r.TableName))
            {
                var table = new DataTable(group.Key);
                foreach (string field in group.Select(r => r.FieldName).Distinct())
                    table.Columns.Add(field);
                foreach (var row in group.GroupBy(r => r.RowNo))
                {
                    DataRow dataRow = table.NewRow();
                    foreach (dbmlReportRow value in row)
                        dataRow[value.FieldName] = value.FieldValue;
                    table.Rows.Add(dataRow);
                }
                tables.Add(new ReportTable { TableName = group.Key, Rows = table.DefaultView });
            }
            icTables.ItemsSource = tables;
            if (tables.Count == 0)
                txtParameter.Text += " — no stored rows / कोई संग्रहीत पंक्ति नहीं";
        }

        public void ShowHandlerDialog()
        {
            Visibility = Visibility.Visible;
        }

        public void HideHandlerDialog()
        {
            Visibility = Visibility.Collapsed;
        }

        private void btnClose_Click(object sender, RoutedEventArgs e)
        {
            HideHandlerDialog();
        }
    }
}
