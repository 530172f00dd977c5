/*
 * Fills the main form with workflow tiles read from an XML catalog and wires the form's events to
 * handlers that use the web service client. BuildWorkflowTiles must run first: it creates one tile
 * per workflow node and hooks the tile events, the form's Load and help events, and the sign-in
 * panel events. Selecting a tile replaces the form's items with one FormatItem per format of that
 * workflow. Clicking an item saves the active drawing, uploads it to the format's address and
 * closes the form. RefreshView copies the client's user name and ID into the form after load and
 * after sign-in.
 */
using System;
using System.Windows.Forms;
using System.Xml;
using Microsoft.Office.Interop.Visio;

namespace Converter {
    internal class WorkflowPanelBuilder {

        private MainForm form;

        private XmlDocument catalog;

        private WebServiceClient client;

        private Microsoft.Office.Interop.Visio.Application visioApplication;

        public WorkflowPanelBuilder(Microsoft.Office.Interop.Visio.Application application, WebServiceClient serviceClient, XmlDocument catalogDocument, MainForm mainForm) {
            visioApplication = application;
            client = serviceClient;
            form = mainForm;
            catalog = catalogDocument;
        }

        public void BuildWorkflowTiles() {
            XmlNodeList workflows = catalog.SelectNodes(Texts.WorkflowsXpath());
            // RefreshView runs when the form raises Load, when it is first shown, and not during
            // this build.
            form.Load += new EventHandler(OnFormLoad);
            WorkflowTile tile;
            foreach (XmlNode workflow in workflows) {
                tile = new WorkflowTile(workflow);
                tile.Clicked += new EventHandler(OnWorkflowSelected);
                tile.MouseEntered += new EventHandler(OnTileMouseEntered);
                tile.MouseLeft += new EventHandler(OnTileMouseLeft);
                form.AddWorkflow(tile);
            }
            // The sign-in panel exposes registration methods instead of events, so handlers are
            // attached through them.
            form.signInPanel.AddSignInClicked(new EventHandler(OnSignInRequested));
            form.signInPanel.AddProductLinkClicked(new EventHandler(OnProductPageRequested));
            form.signInPanel.AddCompanyLinkClicked(new EventHandler(OnCompanyPageRequested));
            form.HelpRequested += new EventHandler(OnHelpRequested);
            form.Focus();
        }

        private void OnFormLoad(object sender, System.EventArgs e) {
            this.RefreshView();
        }

        /// <summary>
        /// Company, help and product pages each open an address supplied by the client in a
        /// 1100-pixel-wide WebPageDialog owned by the form.
        /// </summary>
        private void OnCompanyPageRequested(object sender, System.EventArgs e) {
            string address = client.ReadCompanyUrl();
            WebPageDialog dialog = new WebPageDialog(address, true);
            dialog.Width = 1100;
            dialog.ShowDialog(form);
        }

        private void OnHelpRequested(object sender, System.EventArgs e) {
            string address = client.ReadHelpUrl();
            WebPageDialog dialog = new WebPageDialog(address, true);
            dialog.Width = 1100;
            dialog.ShowDialog(form);
        }

        private void OnTileMouseLeft(object sender, System.EventArgs e) {
            // Clears the hint text that OnTileMouseEntered set.
            form.MessageLabel.Text = Texts.EmptyText();
        }

        private void OnTileMouseEntered(object sender, System.EventArgs e) {
            // Shows a description for the tile's category child element. The checks are
            // independent, so an unknown or missing category leaves the previous hint text in
            // place.
            XmlNode categoryNode = ((WorkflowTile)sender).Node.SelectSingleNode(Texts.CategoryElement());
            if (categoryNode != null) {
                string category = categoryNode.InnerText;
                if (Texts.ConvertCategory().Equals(category)) {
                    form.MessageLabel.Text = Texts.ConvertDescription();
                }
                if (Texts.TransformCategory().Equals(category)) {
                    form.MessageLabel.Text = Texts.TransformDescription();
                }
                if (Texts.VerifyCategory().Equals(category)) {
                    form.MessageLabel.Text = Texts.VerifyDescription();
                }
                if (Texts.ValidateCategory().Equals(category)) {
                    form.MessageLabel.Text = Texts.ValidateDescription();
                }
                if (Texts.SimulateCategory().Equals(category)) {
                    form.MessageLabel.Text = Texts.SimulateDescription();
                }
                if (Texts.VisualizeCategory().Equals(category)) {
                    form.MessageLabel.Text = Texts.VisualizeDescription();
                }
                if (Texts.PublishCategory().Equals(category)) {
                    form.MessageLabel.Text = Texts.PublishDescription();
                }
            }
        }

        private void OnProductPageRequested(object sender, System.EventArgs e) {
            string address = client.ReadProductUrl();
            WebPageDialog dialog = new WebPageDialog(address, true);
            dialog.Width = 1100;
            dialog.ShowDialog(form);
        }

        private void OnSignInRequested(object sender, System.EventArgs e) {
            Cursor.Current = Cursors.WaitCursor;
            try {
                // If SignIn throws, its message is shown in a dialog owned by the form and the
                // view is not refreshed; the cursor is reset in both cases.
                client.SignIn(form.signInPanel.UserName(), form.signInPanel.Password(), form.signInPanel.RememberMe());
                this.RefreshView();
            }
            catch (Exception exc) {
                MessageDialog.ShowMessage(exc.Message, form, false);
            }
            Cursor.Current = Cursors.Default;
        }

        public void RefreshView() {
            // A null user name leaves the form's current name unchanged, while the user ID is
            // always passed on, even when it is null.
            string userName = client.FetchUserName();
            if (userName != null) {
                form.SetUserName(userName);
            }
            form.Client(client);
            form.SetUserId(client.FetchUserId());
            form.Refresh();
        }

        public void OnWorkflowSelected(object sender, System.EventArgs e) {
            Cursor.Current = Cursors.WaitCursor;
            XmlNode workflow = ((WorkflowTile)sender).Node;
            // The tile is marked selected and the old items cleared before the new format items
            // are added.
            form.SelectWorkflow((WorkflowTile)sender);
            form.ClearItems();
            form.messagePanel.Visible = false;
            client.LoadLayout();
            // The XPath is the formats prefix, the workflow's id attribute value and the closing
            // predicate text; for a workflow with id w1 it is prefix + "w1" + end.
            XmlNodeList formats = workflow.SelectNodes(Texts.WorkflowFormatsXpath() + workflow.Attributes.GetNamedItem(Texts.IdAttribute()).Value + Texts.XpathPredicateEnd());
            FormatItem item;
            foreach (XmlNode format in formats) {
                // Each item gets the client's layout, and it raises Clicked to upload or
                // ActionRequested to show format info.
                item = new FormatItem(format, client.LoadLayout());
                item.Clicked += new EventHandler(OnSaveAndClose);
                item.ActionRequested += new EventHandler(OnFormatInfoRequested);
                form.AddItem(item);
            }
            Cursor.Current = Cursors.Default;
        }

        private void OnFormatInfoRequested(object sender, System.EventArgs e) {
            FormatItem item = (FormatItem)sender;
            // The format's info attribute holds the address shown in a 750-pixel-wide dialog.
            string address = item.FormatNode().Attributes.GetNamedItem(Texts.InfoAttribute()).Value;
            WebPageDialog dialog = new WebPageDialog(address, true);
            dialog.Width = 750;
            dialog.ShowDialog(form);
        }

        public void OnSaveAndClose(object sender, System.EventArgs e) {
            Cursor.Current = Cursors.WaitCursor;
            FormatItem item = (FormatItem)sender;
            form.SelectItem(item);
            form.Refresh();
            // With no active document there is nothing to upload, so the method returns. An
            // exception while reading ActiveDocument is ignored and the later checks go on.
            try {
                if (visioApplication.ActiveDocument == null) {
                    return;
                }
            }
            catch (Exception) {
            }
            // An upload needs a signed-in user, so a missing user ID stops here with a prompt.
            if (client.FetchUserId() == null) {
                MessageDialog.ShowMessage(Texts.SignInFirstMessage(), null, form, false);
                return;
            }
            if (client.FetchUserId() != null) {
                SaveFileDialog saveDialog;
                try {
                    // ReadOnly is a COM boolean where -1 means true, so only writable drawings are
                    // saved in place.
                    if (visioApplication.ActiveDocument.ReadOnly != -1) {
                        visioApplication.ActiveDocument.Save();
                    }
                }
                catch (Exception) {
                    // If the in-place save throws, the user is asked whether to save elsewhere.
                    // Declining, or cancelling the file dialog, ends the method without uploading.
                    if (MessageBox.Show(Texts.SaveBeforeUploadMessage(), client.Settings.GetValue(Texts.ProductNameKey()), MessageBoxButtons.YesNo) == DialogResult.Yes) {
                        saveDialog = new SaveFileDialog();
                        saveDialog.Filter = Texts.DrawingFileFilter();
                        if (saveDialog.ShowDialog() == DialogResult.OK && saveDialog.FileName.Length > 0) {
                            visioApplication.ActiveDocument.SaveAs(saveDialog.FileName);
                        }
                        else {
                            saveDialog.Dispose();
                            return;
                        }
                        saveDialog.Dispose();
                    }
                    else {
                        return;
                    }
                }
                // Progress on the item moves to 5 and then 10 before the uri is normalised and the
                // upload starts.
                item.SetProgress(5);
                string uri = item.FormatNode().Attributes.GetNamedItem(Texts.UriAttribute()).Value;
                item.SetProgress(10);
                string address = client.NormalizeUri(uri);
                // A non-null result from the upload becomes the details text of the confirmation,
                // so its link opens that result. The form closes after every upload.
                string details = client.UploadDocument(item, address, visioApplication.ActiveDocument);
                if (details != null) {
                    MessageDialog.ShowMessage(Texts.UploadedMessage(), details, form, false);
                }
                form.Close();
            }
            Cursor.Current = Cursors.Default;
        }
    }
}
