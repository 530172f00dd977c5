using System.Windows.Forms;

namespace Converter
{
    /// <summary>
    /// Opens the document viewer with the given settings.
    /// </summary>
    public class DialogLauncher
    {
        private RegistrySettings settings;

        /// <summary>
        /// Initializes the launcher with the specified settings.
        /// </summary>
        /// <param name="settings"></param>
        public DialogLauncher(RegistrySettings settings)
        {
            this.settings = settings;
        }

        /// <summary>
        /// Shows the document viewer as a modal dialog.
        /// </summary>
        public void Show()
        {
            DocumentViewerForm viewer = new DocumentViewerForm();
            // Settings must be assigned before ShowDialog, because the form's Load handler reads
            // it straight away.
            viewer.Settings = this.settings;
            viewer.ShowDialog();
            // Closing a modal form does not dispose it, so it is disposed here.
            viewer.Dispose();
        }

    }
}
