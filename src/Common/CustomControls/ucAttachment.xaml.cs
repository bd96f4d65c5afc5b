/*
 * Lists, adds, opens and removes the files of one document of one business process, using
 * CommonWCFAgent calls keyed by the business process id and DocId. A screen first sets both keys
 * through LoadDocuments or GetDocumentsByBPIdDocId, and empties the list with ClearDocuments.
 * Every list, insert and delete answer goes through Show. Show puts the answer's rows in the grid
 * or shows its status message. Nothing is fetched or added while DocId is 0 or less.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Common.ServiceAgent.CommonWCFAgent;
using Common.SmartePDSService;
using Microsoft.Win32;

namespace Common.CustomControls
{
    /// <summary>The files attached to a document, stored by the service per business process and document.</summary>
    public partial class ucAttachment : UserControl
    {
        private readonly CommonWCFAgent AgentCommon = new CommonWCFAgent();
        /// <summary>
        /// This stays 0 until LoadDocuments or GetDocumentsByBPIdDocId sets it.
        /// </summary>
        private int intBusinessProcessId;
        private bool blnEnabledControl;

        public ucAttachment()
        {
            InitializeComponent();
        }

        /// <summary>The document the files belong to (0: none yet).</summary>
        public int DocId { get; set; }

        /// <summary>Whether the user may attach and remove files (the screen decides from the document's state and rights).</summary>
        public bool EnabledControl
        {
            get { return blnEnabledControl; }
            set
            {
                // This setter only switches Add and Remove. Open and double-click are left usable.
                blnEnabledControl = value;
                btnAdd.IsEnabled = value;
                btnRemove.IsEnabled = value;
            }
        }

        /// <summary>Sets the business process the screen serves and lists the current document's files, if any.</summary>
        public void LoadDocuments(int BusinessProcessId)
        {
            // DocId keeps its current value. If it is 0, Refresh simply empties the grid.
            intBusinessProcessId = BusinessProcessId;
            Refresh();
        }

        /// <summary>Lists the files of a document of a business process.</summary>
        public void GetDocumentsByBPIdDocId(int BusinessProcessId, int DocumentId)
        {
            intBusinessProcessId = BusinessProcessId;
            DocId = DocumentId;
            Refresh();
        }

        /// <summary>Empties the list: no document on the screen.</summary>
        public void ClearDocuments()
        {
            DocId = 0;
            grdDocuments.ItemsSource = null;
        }

        private void Refresh()
        {
            // A DocId of zero or less means no saved document, so the grid is emptied without a
            // service call.
            if (DocId <= 0)
            {
                grdDocuments.ItemsSource = null;
                return;
            }
            Show(AgentCommon.AttachmentGetByBPIdDocId(intBusinessProcessId, DocId));
        }

        private void Show(returndbmlAttachment objreturndbmlAttachment)
        {
            // A null answer changes nothing and shows no message. A status other than 1 keeps the
            // current rows and shows the service's message.
            if (objreturndbmlAttachment != null && objreturndbmlAttachment.objdbmlStatus.StatusId == 1)
                grdDocuments.ItemsSource = objreturndbmlAttachment.objdbmlAttachment;
            else if (objreturndbmlAttachment != null)
                commonStatic.MessageBoxError(objreturndbmlAttachment.objdbmlStatus.Status);
        }

        private void btnAdd_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (DocId <= 0)
                {
                    commonStatic.MessageBoxInformation("Save the document before attaching files. / फ़ाइल संलग्न करने से पहले दस्तावेज़ सहेजें।");
                    return;
                }
                var dialog = new OpenFileDialog { Multiselect = true };
                if (dialog.ShowDialog() != true) return;
                // Each chosen file is read whole into memory and sent as its own insert. An
                // exception stops the loop at that file, leaving earlier files stored, and the
                // catch shows its message.
                foreach (string path in dialog.FileNames)
                {
                    Show(AgentCommon.AttachmentInsert(new dbmlAttachment
                    {
                        BusinessProcessId = intBusinessProcessId,
                        DocId = DocId,
                        FileName = Path.GetFileName(path),
                        FileContent = File.ReadAllBytes(path),
                        UserId = SecurityInfoClient.UserId
                    }));
                }
            }
            catch (Exception ex)
            {
                commonStatic.MessageBoxError(ex.Message);
            }
        }

        private void btnOpen_Click(object sender, RoutedEventArgs e)
        {
            OpenSelected();
        }

        private void grdDocuments_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            OpenSelected();
        }

        /// <summary>Fetches the selected file and opens it with the program the machine has for it.</summary>
        private void OpenSelected()
        {
            try
            {
                var selected = grdDocuments.SelectedItem as dbmlAttachment;
                if (selected == null)
                {
                    commonStatic.MessageBoxInformation("Select a file. / फ़ाइल चुनें।");
                    return;
                }
                // The bytes written to disk come from the first row of this fresh answer, not from
                // the grid's row.
                returndbmlAttachment objreturndbmlAttachment = AgentCommon.AttachmentGetByAttachmentId(selected.AttachmentId);
                if (objreturndbmlAttachment == null || objreturndbmlAttachment.objdbmlStatus.StatusId != 1)
                {
                    Show(objreturndbmlAttachment);
                    return;
                }
                dbmlAttachment file = objreturndbmlAttachment.objdbmlAttachment[0];
                // Each attachment gets its own temp folder named by its AttachmentId. Equal file
                // names from different attachments do not collide, and reopening the same
                // attachment overwrites its file.
                string folder = Path.Combine(Path.GetTempPath(), "PDSAttachments", file.AttachmentId.ToString());
                Directory.CreateDirectory(folder);
                string path = Path.Combine(folder, file.FileName);
                File.WriteAllBytes(path, file.FileContent);
                // UseShellExecute lets the shell pick the program registered for the file's
                // extension.
                Process.Start(new ProcessStartInfo(path) { UseShellExecute = true });
            }
            catch (Exception ex)
            {
                commonStatic.MessageBoxError(ex.Message);
            }
        }

        private void btnRemove_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                var selected = grdDocuments.SelectedItem as dbmlAttachment;
                if (selected == null)
                {
                    commonStatic.MessageBoxInformation("Select a file. / फ़ाइल चुनें।");
                    return;
                }
                // Only a Yes answer deletes. The delete answer then goes through Show like any
                // other.
                if (commonStatic.MessageBoxConfirmation("Remove " + selected.FileName + "? / हटाएं?") == MessageBoxResult.Yes)
                    Show(AgentCommon.AttachmentDelete(selected.AttachmentId));
            }
            catch (Exception ex)
            {
                commonStatic.MessageBoxError(ex.Message);
            }
        }
    }
}
