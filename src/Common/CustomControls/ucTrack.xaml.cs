using System;
using System.Collections.Generic;
using System.Data.Services.Client;
using System.Linq;
using System.Windows.Controls;
using Common.ServiceAgent.CommonWCFAgent;

namespace Common.CustomControls
{
    /// <summary>Shows a document's workflow history: every activity stored for it, oldest first.</summary>
    public partial class ucTrack : UserControl
    {
        private readonly CommonWCFAgent AgentCommon = new CommonWCFAgent();
        private DataServiceQuery _DSQueryTrack;

        public ucTrack()
        {
            InitializeComponent();
        }

        /// <summary>The history query shown (null empties the list).</summary>
        public DataServiceQuery DSQueryTrack
        {
            get { return _DSQueryTrack; }
            set
            {
                _DSQueryTrack = value;
                try
                {
                    grdTrack.ItemsSource = value == null ? null : new List<object>(value.Execute().Cast<object>());
                }
                catch (Exception ex)
                {
                    grdTrack.ItemsSource = null;
                    commonStatic.MessageBoxError(ex.Message);
                }
            }
        }

        /// <summary>Shows the history of a document of a business process.</summary>
        public void LoadData(int BusinessProcessId, int DocId)
        {
            AgentCommon.GetDataServiceClient();
            DSQueryTrack = AgentCommon.DSWorkFlowActivityViewGetByBPIdDocId(BusinessProcessId, DocId);
        }
    }
}
