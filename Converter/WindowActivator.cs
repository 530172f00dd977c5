/*
 * Brings a child window of the active Visio window, looked up by a fixed ID, to the front and
 * gives it keyboard focus, whether called directly or from a command bar button.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Microsoft.Office.Interop.Visio;

namespace Converter {
    public class WindowActivator {

        private Microsoft.Office.Interop.Visio.Application visioApplication;

        [DllImport("user32", EntryPoint = "SetFocus", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
        internal static extern IntPtr SetFocus(IntPtr hWnd);

        public WindowActivator(Microsoft.Office.Interop.Visio.Application application){
            visioApplication = application;
        }

        public void OnCommandClicked(Microsoft.Office.Core.CommandBarButton button, ref bool cancelDefault) {
            this.ActivateWindow();
        }

        public void ActivateWindow() {
            // With no active window there is nothing to search, so it returns before the cursor
            // changes.
            if (visioApplication.ActiveWindow == null) {
                return;
            }
            Cursor.Current = Cursors.WaitCursor;
            Window shapeDataWindow = visioApplication.ActiveWindow.Windows.get_ItemFromID(1658);
            // A hidden window is first made visible and given a fixed window state, while one
            // already shown keeps its current state.
            if (!shapeDataWindow.Visible) {
                shapeDataWindow.Visible = true;
                shapeDataWindow.WindowState = 268435753;
            }
            shapeDataWindow.Activate();
            // After activation, user32 SetFocus is called on the window's 32-bit handle so that it
            // also gets keyboard focus.
            SetFocus(new IntPtr(shapeDataWindow.WindowHandle32));
            Cursor.Current = Cursors.Default;
        }
    }
}
