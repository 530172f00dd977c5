/*
 * Opens a 750-pixel-wide modal web dialog on the account URL read from the client's configuration
 * XML. The wait cursor stays until the dialog closes.
 */
using System.Windows.Forms;

namespace Converter {

    public class MyAccountLauncher {

        private WebServiceClient client;

        public MyAccountLauncher(WebServiceClient serviceClient) {
            client = serviceClient;
        }

        public void Show() {
            Cursor.Current = Cursors.WaitCursor;
            string myAccountUrl = client.LoadConfig().SelectSingleNode(Texts.MyAccountUrlXpath).Value;
            WebPageDialog dialog = new WebPageDialog(myAccountUrl, false);
            dialog.Width = 750;
            dialog.ShowDialog();
            dialog.Dispose();
            Cursor.Current = Cursors.Default;
        }
    }
}
