/*
 * Shows numbered tip pages in an embedded browser; each page's address is the registry's tips URL,
 * then the page number, then ".html". Each time the form loads, it advances the stored page by one
 * and wraps to 1 past the stored count. Next and Previous step within 1..count and write each new
 * page back to the registry. The Settings property must be set before the form is shown, because
 * loading reads every value through it.
 */
using System.ComponentModel;
using System.Windows.Forms;

namespace Converter {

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
            browser.Name = Texts.WebBrowser1Name();
            browser.Size = new System.Drawing.Size(941, 494);
            browser.TabIndex = 0;
            browser.Url = new System.Uri(Texts.BlankPageUrl(), System.UriKind.Absolute);
            browser.WebBrowserShortcutsEnabled = false;
            browser.DocumentCompleted += new System.Windows.Forms.WebBrowserDocumentCompletedEventHandler(this.OnDocumentCompleted);
            optionCheckBox.AutoSize = true;
            optionCheckBox.BackColor = System.Drawing.SystemColors.Control;
            optionCheckBox.Location = new System.Drawing.Point(6, 8);
            optionCheckBox.Name = Texts.CheckBox1Name();
            optionCheckBox.Size = new System.Drawing.Size(126, 17);
            optionCheckBox.TabIndex = 1;
            optionCheckBox.Text = Texts.ShowTipsText();
            optionCheckBox.UseVisualStyleBackColor = false;
            optionCheckBox.CheckedChanged += new System.EventHandler(this.OnOptionCheckedChanged);
            nextButton.Location = new System.Drawing.Point(770, 4);
            nextButton.Name = Texts.Button1Name();
            nextButton.Size = new System.Drawing.Size(75, 23);
            nextButton.TabIndex = 2;
            nextButton.Text = Texts.NextText();
            nextButton.UseVisualStyleBackColor = true;
            nextButton.Click += new System.EventHandler(this.OnNextClicked);
            previousButton.Location = new System.Drawing.Point(689, 4);
            previousButton.Name = Texts.Button2Name();
            previousButton.Size = new System.Drawing.Size(75, 23);
            previousButton.TabIndex = 3;
            previousButton.Text = Texts.PreviousText();
            previousButton.UseVisualStyleBackColor = true;
            previousButton.Click += new System.EventHandler(this.OnPreviousClicked);
            buttonPanel.Controls.Add(closeButton);
            buttonPanel.Controls.Add(previousButton);
            buttonPanel.Controls.Add(optionCheckBox);
            buttonPanel.Controls.Add(nextButton);
            buttonPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
            buttonPanel.Location = new System.Drawing.Point(0, 463);
            buttonPanel.Name = Texts.Panel1Name();
            buttonPanel.Size = new System.Drawing.Size(941, 31);
            buttonPanel.TabIndex = 4;
            closeButton.Location = new System.Drawing.Point(850, 4);
            closeButton.Name = Texts.Button3Name();
            closeButton.Size = new System.Drawing.Size(75, 23);
            closeButton.TabIndex = 4;
            closeButton.Text = Texts.CloseText();
            closeButton.UseVisualStyleBackColor = true;
            closeButton.Click += new System.EventHandler(OnCloseClicked);
            AutoScaleDimensions = new System.Drawing.SizeF(6.0f, 13.0f);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size(941, 494);
            Controls.Add(buttonPanel);
            Controls.Add(browser);
            MaximizeBox = false;
            MinimizeBox = false;
            Name = Texts.DocumentViewerFormName();
            ShowIcon = false;
            StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            Text = Texts.WelcomeText();
            Load += new System.EventHandler(OnFormLoad);
            buttonPanel.ResumeLayout(false);
            buttonPanel.PerformLayout();
            ResumeLayout(false);
        }

        private void OnFormLoad(object sender, System.EventArgs e) {
            // Checked only when the stored text equals "1"; an absent value reads back as "0".
            // Changing Checked here fires OnOptionCheckedChanged, which writes the same value
            // back.
            optionCheckBox.Checked = settings.GetValue(Texts.ShowAtStartupKey()).Equals(Texts.SettingOn());
            baseUrl = settings.GetValue(Texts.TipsUrlKey());
            // An absent TipPage reads as "0". Text that is not an integer makes int.Parse throw.
            currentPage = int.Parse(settings.GetValue(Texts.TipPageKey()));
            pageCount = int.Parse(settings.GetValue(Texts.TipPageCountKey()));
            // With 5 pages, stored page 5 wraps to 1, stored page 2 becomes 3, and a stored 0
            // becomes 1.
            if (currentPage >= pageCount) {
                currentPage = 1;
            }
            else {
                currentPage++;
            }
            // Saved at once, so the next load continues from the page shown now.
            settings.SetValue(Texts.TipPageKey(), System.Convert.ToString(currentPage));
            ShowCurrentPage();
        }

        private void OnOptionCheckedChanged(object sender, System.EventArgs e) {
            if (optionCheckBox.Checked) {
                settings.SetValue(Texts.ShowAtStartupKey(), Texts.SettingOn());
            }
            else {
                settings.SetValue(Texts.ShowAtStartupKey(), Texts.SettingOff());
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
                settings.SetValue(Texts.TipPageKey(), System.Convert.ToString(currentPage));
                ShowCurrentPage();
            }
        }

        private void OnPreviousClicked(object sender, System.EventArgs e) {
            if (currentPage > 1) {
                currentPage--;
                settings.SetValue(Texts.TipPageKey(), System.Convert.ToString(currentPage));
                ShowCurrentPage();
            }
        }

        private void ShowCurrentPage() {
            // With a count of 3, page 3 disables Next and page 1 disables Previous. The click
            // handlers also check the bounds, so a stale button state cannot leave the range.
            nextButton.Enabled = (currentPage != pageCount);
            previousButton.Enabled = (currentPage != 1);
            browser.Navigate(baseUrl + currentPage + Texts.HtmlExtension());
        }

        private void OnDocumentCompleted(object sender, System.Windows.Forms.WebBrowserDocumentCompletedEventArgs e) {
        }

        private void OnCloseClicked(object sender, System.EventArgs e) {
            Close();
        }
    }
}
