using System;
using Microsoft.Office.Core;
using System.Windows.Forms;

namespace Converter
{
    public class DialogLauncher2
    {
        private WebServiceClient m_visioAdd;

        /// <summary>
        /// Show the configuration dialog when the button is clicked
        /// </summary>
        /// <param name="Ctrl"></param>
        /// <param name="CancelDefault"></param>
        public void OnButtonClick(Microsoft.Office.Core.CommandBarButton Ctrl, ref bool CancelDefault)
        {
            this.ShowPreviewDialog();
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="visioAdd"></param>
        public DialogLauncher2(WebServiceClient visioAdd)
        {
            this.m_visioAdd = visioAdd;
        }

        /// <summary>
        /// Show the configuration dialog for the asset folder read from the configuration
        /// </summary>
        public void ShowPreviewDialog()
        {
            Cursor.Current = Cursors.WaitCursor;
            string bpmnAssetFolderUrl = this.m_visioAdd.LoadConfig().SelectSingleNode(Texts.BpmnAssetFolderUrlXptr).Value;

            ConfigurationDialog bpmnAboutDlg = new ConfigurationDialog(bpmnAssetFolderUrl, false);
            bpmnAboutDlg.Width = 750;
            bpmnAboutDlg.ShowDialog();
            bpmnAboutDlg.Dispose();

            Cursor.Current = Cursors.Default;
        }
    }
}
