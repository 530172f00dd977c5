/*
 * Exposes the Visio application window as an IWin32Window so that WinForms dialogs can be owned by
 * it, and opens the service selector from a command bar button.
 */
using System;
using System.Windows.Forms;
using Microsoft.Office.Interop.Visio;

namespace Converter {

    public class VisioWindowOwner : System.Windows.Forms.IWin32Window {

        private Microsoft.Office.Interop.Visio.Application visioApplication;

        private WebServiceClient client;

        public VisioWindowOwner(Microsoft.Office.Interop.Visio.Application application, WebServiceClient serviceClient) {
            visioApplication = application;
            client = serviceClient;
        }

        public void OnCommandClicked(Microsoft.Office.Core.CommandBarButton button, ref bool cancelDefault) {
            this.Launch();
        }

        public void Launch() {
            Cursor.Current = Cursors.WaitCursor;
            // Show(this) makes the Visio window the owner of this non-modal dialog, and the wait
            // cursor covers only creating and showing it.
            new ServiceSelectorDialog(visioApplication, client, false).Show(this);
            Cursor.Current = Cursors.Default;
        }

        public IntPtr Handle {
            get {
                // The handle is read again from the application window on each call.
                return new IntPtr(visioApplication.Window.WindowHandle32);
            }
        }
    }
}
