/*
 * Builds a MainForm from the client's settings in the constructor. It fills the form with workflow
 * tiles from the client's catalog and hides its lists when asked. Show then opens the form
 * modally, with or without an owner.
 */
using System.Windows.Forms;

namespace Converter {

    public class ServiceSelectorDialog {

        private MainForm form;

        public ServiceSelectorDialog(Microsoft.Office.Interop.Visio.Application application, WebServiceClient client, bool hideLists) {
            form = new MainForm(client.Settings);
            new WorkflowPanelBuilder(application, client, client.LoadCatalog(), form).BuildWorkflowTiles();
            if (hideLists) {
                form.HideLists();
            }
        }

        public void Show() {
            form.ShowDialog();
        }

        public void Show(IWin32Window owner) {
            form.ShowDialog(owner);
        }
    }
}
