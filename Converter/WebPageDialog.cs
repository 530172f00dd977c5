/*
 * Shows a 900 by 600 window filled by a browser that opens the given address, which also becomes
 * the window's title.
 */
using System.ComponentModel;
using System.Windows.Forms;

namespace Converter {

    public class WebPageDialog : Form {

        private IContainer components;

        private WebBrowser browser;

        public WebPageDialog(string address, bool scrollBars) {
            // This must come first because it creates the browser that the next lines use.
            this.InitializeComponent();
            Text = address;
            browser.ScrollBarsEnabled = scrollBars;
            browser.Navigate(address);
        }

        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            browser = new System.Windows.Forms.WebBrowser();
            SuspendLayout();
            browser.Dock = System.Windows.Forms.DockStyle.Fill;
            browser.MinimumSize = new System.Drawing.Size(20, 20);
            browser.Name = "browser";
            browser.TabIndex = 0;
            AutoScaleDimensions = new System.Drawing.SizeF(6.0f, 13.0f);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size(900, 600);
            Controls.Add(browser);
            MinimizeBox = false;
            Name = "WebPageDialog";
            ShowIcon = false;
            ShowInTaskbar = false;
            StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            ResumeLayout(false);
        }
    }
}
