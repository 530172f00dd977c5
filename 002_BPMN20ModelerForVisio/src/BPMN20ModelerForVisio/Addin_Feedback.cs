using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Converter {

    public class AboutCommand {

        public AboutCommand() {
        }

        public void OnCommandClicked(Microsoft.Office.Core.CommandBarButton button, ref bool cancelDefault) {
            this.ShowAbout();
        }

        public void ShowAbout() {
            new RegistrationForm().ShowDialog();
        }
    }


    public class DocumentViewerForm : Form {

        private IContainer components;

        private WebBrowser browser;

        private CheckBox optionCheckBox;

        private Button nextButton;

        private Button previousButton;

        private Panel buttonPanel;

        private Button closeButton;

        private RegistrySettings settings;

        private int currentPage;

        private int pageCount;

        private string baseUrl;

        public DocumentViewerForm() {
            this.InitializeComponent();
        }

        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            browser = new System.Windows.Forms.WebBrowser();
            optionCheckBox = new System.Windows.Forms.CheckBox();
            nextButton = new System.Windows.Forms.Button();
            previousButton = new System.Windows.Forms.Button();
            buttonPanel = new System.Windows.Forms.Panel();
            closeButton = new System.Windows.Forms.Button();
            buttonPanel.SuspendLayout();
            SuspendLayout();
            browser.Dock = System.Windows.Forms.DockStyle.Fill;
            browser.Location = new System.Drawing.Point(0, 0);
            browser.MinimumSize = new System.Drawing.Size(20, 20);
            browser.Name = Texts.cb();
            browser.Size = new System.Drawing.Size(941, 494);
            browser.TabIndex = 0;
            browser.Url = new System.Uri(Texts.cC(), System.UriKind.Absolute);
            browser.WebBrowserShortcutsEnabled = false;
            browser.DocumentCompleted += new System.Windows.Forms.WebBrowserDocumentCompletedEventHandler(this.OnDocumentCompleted);
            optionCheckBox.AutoSize = true;
            optionCheckBox.BackColor = System.Drawing.SystemColors.Control;
            optionCheckBox.Location = new System.Drawing.Point(6, 8);
            optionCheckBox.Name = Texts.cc();
            optionCheckBox.Size = new System.Drawing.Size(126, 17);
            optionCheckBox.TabIndex = 1;
            optionCheckBox.Text = Texts.cD();
            optionCheckBox.UseVisualStyleBackColor = false;
            optionCheckBox.CheckedChanged += new System.EventHandler(this.OnOptionCheckedChanged);
            nextButton.Location = new System.Drawing.Point(770, 4);
            nextButton.Name = Texts.cd();
            nextButton.Size = new System.Drawing.Size(75, 23);
            nextButton.TabIndex = 2;
            nextButton.Text = Texts.cE();
            nextButton.UseVisualStyleBackColor = true;
            nextButton.Click += new System.EventHandler(this.OnNextClicked);
            previousButton.Location = new System.Drawing.Point(689, 4);
            previousButton.Name = Texts.ce();
            previousButton.Size = new System.Drawing.Size(75, 23);
            previousButton.TabIndex = 3;
            previousButton.Text = Texts.cF();
            previousButton.UseVisualStyleBackColor = true;
            previousButton.Click += new System.EventHandler(this.OnPreviousClicked);
            buttonPanel.Controls.Add(closeButton);
            buttonPanel.Controls.Add(previousButton);
            buttonPanel.Controls.Add(optionCheckBox);
            buttonPanel.Controls.Add(nextButton);
            buttonPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
            buttonPanel.Location = new System.Drawing.Point(0, 463);
            buttonPanel.Name = Texts.cf();
            buttonPanel.Size = new System.Drawing.Size(941, 31);
            buttonPanel.TabIndex = 4;
            closeButton.Location = new System.Drawing.Point(850, 4);
            closeButton.Name = Texts.cG();
            closeButton.Size = new System.Drawing.Size(75, 23);
            closeButton.TabIndex = 4;
            closeButton.Text = Texts.Cz();
            closeButton.UseVisualStyleBackColor = true;
            closeButton.Click += new System.EventHandler(OnCloseClicked);
            AutoScaleDimensions = new System.Drawing.SizeF(6.0f, 13.0f);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size(941, 494);
            Controls.Add(buttonPanel);
            Controls.Add(browser);
            MaximizeBox = false;
            MinimizeBox = false;
            Name = Texts.cg();
            ShowIcon = false;
            StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            Text = Texts.CF();
            Load += new System.EventHandler(OnFormLoad);
            buttonPanel.ResumeLayout(false);
            buttonPanel.PerformLayout();
            ResumeLayout(false);
        }

        private void OnFormLoad(object sender, System.EventArgs e) {
            optionCheckBox.Checked = settings.GetValue(Texts.CX()).Equals(Texts.ai());
            baseUrl = settings.GetValue(Texts.W());
            currentPage = int.Parse(settings.GetValue(Texts.cH()));
            pageCount = int.Parse(settings.GetValue(Texts.ch()));
            if (currentPage >= pageCount) {
                currentPage = 1;
            }
            else {
                currentPage++;
            }
            settings.SetValue(Texts.cH(), System.Convert.ToString(currentPage));
            ShowCurrentPage();
        }

        private void OnOptionCheckedChanged(object sender, System.EventArgs e) {
            if (optionCheckBox.Checked) {
                settings.SetValue(Texts.CX(), Texts.ai());
            }
            else {
                settings.SetValue(Texts.CX(), Texts.aJ());
            }
        }

        public RegistrySettings Settings {
            get {
                return settings;
            }
            set {
                settings = value;
            }
        }

        private void OnNextClicked(object sender, System.EventArgs e) {
            if (currentPage < pageCount) {
                currentPage++;
                settings.SetValue(Texts.cH(), System.Convert.ToString(currentPage));
                ShowCurrentPage();
            }
        }

        private void OnPreviousClicked(object sender, System.EventArgs e) {
            if (currentPage > 1) {
                currentPage--;
                settings.SetValue(Texts.cH(), System.Convert.ToString(currentPage));
                ShowCurrentPage();
            }
        }

        private void ShowCurrentPage() {
            nextButton.Enabled = (currentPage != pageCount);
            previousButton.Enabled = (currentPage != 1);
            browser.Navigate(baseUrl + currentPage + Texts.cI());
        }

        private void OnDocumentCompleted(object sender, System.Windows.Forms.WebBrowserDocumentCompletedEventArgs e) {
        }

        private void OnCloseClicked(object sender, System.EventArgs e) {
            Close();
        }
    }

    public class PageMargins {

        private double left;

        private double top;

        private double right;

        private double bottom;

        public PageMargins(double leftMargin, double topMargin, double rightMargin, double bottomMargin) {
            left = leftMargin;
            top = topMargin;
            right = rightMargin;
            bottom = bottomMargin;
        }

        public double Left {
            get {
                return left;
            }
            set {
                left = value;
            }
        }

        public double Top {
            get {
                return top;
            }
            set {
                top = value;
            }
        }

        public double Right {
            get {
                return right;
            }
            set {
                right = value;
            }
        }

        public double Bottom {
            get {
                return bottom;
            }
            set {
                bottom = value;
            }
        }
    }

    public class RegistrationForm : Form {

        private IContainer components;

        private Button cancelButton;

        private Button registerButton;

        private Label infoLabel;

        private TextBox keyTextBox;

        public RegistrationForm() {
            this.InitializeComponent();
        }

        private void OnRegisterClicked(object sender, System.EventArgs e) {
            MessageDialog.ShowMessage(Texts.cL());
            Close();
        }

        private void OnFormLoad(object sender, System.EventArgs e) {
            Rectangle bounds = Screen.PrimaryScreen.Bounds;
            int screenWidth = bounds.Width;
            int screenHeight = Screen.PrimaryScreen.Bounds.Height;
            int horizontalSpace = screenWidth - Width;
            int verticalSpace = screenHeight - Height;
            Location = new System.Drawing.Point(horizontalSpace / 2, verticalSpace / 2);
        }

        private void OnCancelClicked(object sender, System.EventArgs e) {
            Close();
        }

        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(RegistrationForm));
            cancelButton = new System.Windows.Forms.Button();
            registerButton = new System.Windows.Forms.Button();
            infoLabel = new System.Windows.Forms.Label();
            keyTextBox = new System.Windows.Forms.TextBox();
            SuspendLayout();
            resources.ApplyResources(cancelButton, Texts.N());
            cancelButton.Name = Texts.N();
            cancelButton.UseVisualStyleBackColor = true;
            cancelButton.Click += new System.EventHandler(OnCancelClicked);
            resources.ApplyResources(registerButton, Texts.cl());
            registerButton.Name = Texts.cl();
            registerButton.UseVisualStyleBackColor = true;
            registerButton.Click += new System.EventHandler(OnRegisterClicked);
            resources.ApplyResources(infoLabel, Texts.A());
            infoLabel.Name = Texts.A();
            resources.ApplyResources(keyTextBox, Texts.cM());
            keyTextBox.Name = Texts.cM();
            resources.ApplyResources(this, Texts.s());
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            BackColor = System.Drawing.Color.White;
            Controls.Add(keyTextBox);
            Controls.Add(infoLabel);
            Controls.Add(registerButton);
            Controls.Add(cancelButton);
            FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = Texts.cm();
            ShowIcon = false;
            Load += new System.EventHandler(OnFormLoad);
            ResumeLayout(false);
            PerformLayout();
        }
    }

    public class UpdateChecker {

        private string productId;

        private string currentVersion;

        private string downloadUrl;

        private string notesUrl;

        private string feedUrl;

        public UpdateChecker() {
        }

        public void CheckForUpdates() {
            try {
                System.Xml.XmlDocument q = new System.Xml.XmlDocument();
                System.Xml.XmlReaderSettings readerSettings = new System.Xml.XmlReaderSettings();
                readerSettings.DtdProcessing = System.Xml.DtdProcessing.Ignore;
                using (System.Xml.XmlReader reader = System.Xml.XmlReader.Create(string.Format(feedUrl + Texts.ci(), productId), readerSettings)) {
                    q.Load(reader);
                }
                System.Xml.XmlNode r = q.SelectSingleNode(Texts.cJ() + productId + Texts.cj());
                if ((r != null)) {
                    string s = r.InnerText;
                    if ((new Version(s).CompareTo(new Version(currentVersion)) == 1)) {
                        System.Xml.XmlNode t = q.SelectSingleNode(Texts.cJ() + productId + Texts.cK());
                        if ((t != null)) {
                            downloadUrl = t.InnerText;
                        }
                        t = q.SelectSingleNode(Texts.cJ() + productId + Texts.ck());
                        if ((t != null)) {
                            notesUrl = t.InnerText;
                        }
                    }
                }
            }
            catch (Exception) {
            }
        }

        public string ProductId {
            get {
                return productId;
            }
            set {
                productId = value;
            }
        }

        public string CurrentVersion {
            get {
                return currentVersion;
            }
            set {
                currentVersion = value;
            }
        }

        public string DownloadUrl {
            get {
                return downloadUrl;
            }
            set {
                downloadUrl = value;
            }
        }

        public string NotesUrl {
            get {
                return notesUrl;
            }
            set {
                notesUrl = value;
            }
        }

        public string FeedUrl {
            get {
                return feedUrl;
            }
            set {
                feedUrl = value;
            }
        }
    }

    public class RegistrySettings {

        public string vendorName;

        public string applicationName;

        public RegistrySettings() {
        }

        public void SetValue(string name, string value) {
            Microsoft.Win32.RegistryKey q = Microsoft.Win32.Registry.CurrentUser;
            using (Microsoft.Win32.RegistryKey r = q.CreateSubKey(this.GetKeyPath())) {
                r.SetValue(name, value, Microsoft.Win32.RegistryValueKind.String);
            }
        }

        public string GetValue(string name) {
            Microsoft.Win32.RegistryKey q = Microsoft.Win32.Registry.CurrentUser;
            using (Microsoft.Win32.RegistryKey r = q.CreateSubKey(this.GetKeyPath())) {
                return System.Convert.ToString(r.GetValue(name, 0, Microsoft.Win32.RegistryValueOptions.None));
            }
        }

        public string ProductVersion {
            get {
                return this.GetValue(ResourceStrings.ProductVersionKey());
            }
        }

        public string GetValueFromPath(string name, string keyPath) {
            Microsoft.Win32.RegistryKey q = Microsoft.Win32.Registry.CurrentUser;
            using (Microsoft.Win32.RegistryKey r = q.CreateSubKey(keyPath)) {
                return System.Convert.ToString(r.GetValue(name, 0, Microsoft.Win32.RegistryValueOptions.None));
            }
        }

        private string GetKeyPath() {
            return Texts.cz() + vendorName + Texts.DA() + applicationName;
        }
    }
}
