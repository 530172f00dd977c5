using System;
using Microsoft.Office.Core;
using System.Windows.Forms;

namespace Converter
{
    public class AssetFolderLauncher
    {
        private WebServiceClient client;

        /// <summary>
        /// Show the asset folder when the button is clicked
        /// </summary>
        /// <param name="Ctrl"></param>
        /// <param name="CancelDefault"></param>
        public void OnButtonClick(Microsoft.Office.Core.CommandBarButton Ctrl, ref bool CancelDefault)
        {
            this.ShowAssetFolder();
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="serviceClient"></param>
        public AssetFolderLauncher(WebServiceClient serviceClient)
        {
            this.client = serviceClient;
        }

        /// <summary>
        /// Show the page of the asset folder read from the configuration
        /// </summary>
        public void ShowAssetFolder()
        {
            // The wait cursor covers both the configuration load and the modal dialog, and is
            // reset only after the dialog has closed.
            Cursor.Current = Cursors.WaitCursor;
            // The XPath must match a node in the loaded configuration, because SelectSingleNode
            // returns null when nothing matches.
            string bpmnAssetFolderUrl = this.client.LoadConfig().SelectSingleNode(Texts.AssetFolderUrlXpath).Value;

            WebPageDialog dialog = new WebPageDialog(bpmnAssetFolderUrl, false);
            dialog.Width = 750;
            dialog.ShowDialog();
            // Closing a modal form does not dispose it, so it is disposed here.
            dialog.Dispose();

            Cursor.Current = Cursors.Default;
        }
    }
}
