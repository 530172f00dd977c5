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
            XmlNodeList q = catalog.SelectNodes(Texts.WorkflowsXpath());
            form.Load += new EventHandler(OnFormLoad);
            WorkflowTile s;
            foreach (XmlNode r in q) {
                s = new WorkflowTile(r);
                s.Clicked += new EventHandler(OnWorkflowSelected);
                s.MouseEntered += new EventHandler(OnTileMouseEntered);
                s.MouseLeft += new EventHandler(OnTileMouseLeft);
                form.AddFormat(s);
            }
            form.resultPanel.eh(new EventHandler(OnSignInRequested));
            form.resultPanel.B(new EventHandler(OnProductNameRequested));
            form.resultPanel.C(new EventHandler(OnCompanyNameRequested));
            form.HelpRequested += new EventHandler(OnHelpRequested);
            form.Focus();
        }

        private void OnFormLoad(object sender, System.EventArgs e) {
            this.RefreshView();
        }

        private void OnCompanyNameRequested(object sender, System.EventArgs e) {
            string q = client.ReadCompanyName();
            ConfigurationDialog r = new ConfigurationDialog(q, true);
            r.Width = 1100;
            r.ShowDialog(form);
        }

        private void OnHelpRequested(object sender, System.EventArgs e) {
            string q = client.ReadProductVersion();
            ConfigurationDialog r = new ConfigurationDialog(q, true);
            r.Width = 1100;
            r.ShowDialog(form);
        }

        private void OnTileMouseLeft(object sender, System.EventArgs e) {
            form.MessageLabel.Text = Texts.EmptyText();
        }

        private void OnTileMouseEntered(object sender, System.EventArgs e) {
            XmlNode q = ((WorkflowTile)(sender)).Node.SelectSingleNode(Texts.CategoryElement());
            if ((q != null)) {
                string r = q.InnerText;
                if (Texts.ConvertCategory().Equals(r)) {
                    form.MessageLabel.Text = Texts.ConvertDescription();
                }
                if (Texts.TransformCategory().Equals(r)) {
                    form.MessageLabel.Text = Texts.TransformDescription();
                }
                if (Texts.VerifyCategory().Equals(r)) {
                    form.MessageLabel.Text = Texts.VerifyDescription();
                }
                if (Texts.ValidateCategory().Equals(r)) {
                    form.MessageLabel.Text = Texts.ValidateDescription();
                }
                if (Texts.SimulateCategory().Equals(r)) {
                    form.MessageLabel.Text = Texts.SimulateDescription();
                }
                if (Texts.VisualizeCategory().Equals(r)) {
                    form.MessageLabel.Text = Texts.VisualizeDescription();
                }
                if (Texts.PublishCategory().Equals(r)) {
                    form.MessageLabel.Text = Texts.PublishDescription();
                }
            }
        }

        private void OnProductNameRequested(object sender, System.EventArgs e) {
            string q = client.ReadProductName();
            ConfigurationDialog r = new ConfigurationDialog(q, true);
            r.Width = 1100;
            r.ShowDialog(form);
        }

        private void OnSignInRequested(object sender, System.EventArgs e) {
            Cursor.Current = Cursors.WaitCursor;
            try {
                client.SignIn(form.resultPanel.a(), form.resultPanel.B(), form.resultPanel.b());
                this.RefreshView();
            }
            catch (Exception exc) {
                MessageDialog.ShowMessage(exc.Message, form, false);
            }
            Cursor.Current = Cursors.Default;
        }

        public void RefreshView() {
            string q = client.FetchUserName();
            if ((q != null)) {
                form.SetStatus(q);
            }
            form.Options(client);
            form.SetError(client.FetchUserId());
            form.Refresh();
        }

        public void OnWorkflowSelected(object sender, System.EventArgs e) {
            Cursor.Current = Cursors.WaitCursor;
            XmlNode q = ((WorkflowTile)(sender)).Node;
            form.SelectFormat(((WorkflowTile)(sender)));
            form.ClearItems();
            form.messagePanel.Visible = false;
            client.LoadLayout();
            XmlNodeList r = q.SelectNodes(Texts.WorkflowFormatsXpath() + q.Attributes.GetNamedItem(Texts.IdAttribute()).Value + Texts.XpathPredicateEnd());
            FormatItem t;
            foreach (XmlNode s in r) {
                t = new FormatItem(s, client.LoadLayout());
                t.Clicked += new EventHandler(OnSaveAndClose);
                t.ActionRequested += new EventHandler(OnFormatInfoRequested);
                form.AddItem(t);
            }
            Cursor.Current = Cursors.Default;
        }

        private void OnFormatInfoRequested(object sender, System.EventArgs e) {
            FormatItem q = ((FormatItem)(sender));
            string r = q.FormatNode().Attributes.GetNamedItem(Texts.InfoAttribute()).Value;
            ConfigurationDialog s = new ConfigurationDialog(r, true);
            s.Width = 750;
            s.ShowDialog(form);
        }

        public void OnSaveAndClose(object sender, System.EventArgs e) {
            Cursor.Current = Cursors.WaitCursor;
            FormatItem q = ((FormatItem)(sender));
            form.SelectItem(q);
            form.Refresh();
            try {
                if ((visioApplication.ActiveDocument == null)) {
                    return;
                }
            }
            catch (Exception) {
            }
            if ((client.FetchUserId() == null)) {
                MessageDialog.ShowMessage(Texts.SignInFirstMessage(), null, form, false);
                return;
            }
            if ((client.FetchUserId() != null)) {
                SaveFileDialog r;
                try {
                    if ((visioApplication.ActiveDocument.ReadOnly != -1)) {
                        visioApplication.ActiveDocument.Save();
                    }
                }
                catch (Exception) {
                    if ((MessageBox.Show(Texts.SaveBeforeUploadMessage(), client.Endpoints.GetValue(Texts.ProductNameKey()), MessageBoxButtons.YesNo) == DialogResult.Yes)) {
                        r = new SaveFileDialog();
                        r.Filter = Texts.DrawingFileFilter();
                        if (r.ShowDialog() == DialogResult.OK && r.FileName.Length > 0) {
                            visioApplication.ActiveDocument.SaveAs(r.FileName);
                        }
                        else {
                            r.Dispose();
                            return;
                        }
                        r.Dispose();
                    }
                    else {
                        return;
                    }
                }
                q.SetProgress(5);
                string s = q.FormatNode().Attributes.GetNamedItem(Texts.UriAttribute()).Value;
                q.SetProgress(10);
                string t = client.GetServerValue(s);
                string u = client.UploadDocument(q, t, visioApplication.ActiveDocument);
                if ((u != null)) {
                    MessageDialog.ShowMessage(Texts.UploadedMessage(), u, form, false);
                }
                form.Close();
            }
            Cursor.Current = Cursors.Default;
        }
    }
}
