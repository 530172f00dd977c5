/*
 * Shows a modal message box with a centred message label, a Close button and an optional details
 * link. Callers use the static ShowMessage overloads, and each one passes on to the four-argument
 * version. That version treats a details string equal to Texts.EmptyText() as null, builds the
 * dialog and picks one of two shared fonts for the message. It then shows the dialog modally,
 * owned by the given window if there is one, and disposes it afterwards. Clicking the details link
 * opens the stored details text in a WebPageDialog.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Converter {

    public class MessageDialog : Form {

        private IContainer components;

        private Button closeButton;

        private LinkLabel detailsLink;

        public Label messageLabel;

        private string details;

        /// <summary>
        /// These two fonts are shared by every dialog, so ShowMessage assigns one without creating
        /// a font per call.
        /// </summary>
        private static Font largeFont = new Font("Tahoma", 14.25f);

        private static Font smallFont = new Font("Tahoma", 10.0f);

        public MessageDialog(string message, string detailsText) {
            this.InitializeComponent();
            messageLabel.Text = message;
            details = detailsText;
            // InitializeComponent leaves the link hidden, so it appears only when details were
            // given, and OnDetailsLinkClicked therefore never sees null details.
            detailsLink.Visible = (detailsText != null);
        }

        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MessageDialog));
            messageLabel = new System.Windows.Forms.Label();
            closeButton = new System.Windows.Forms.Button();
            detailsLink = new System.Windows.Forms.LinkLabel();
            SuspendLayout();
            messageLabel.BackColor = System.Drawing.Color.Transparent;
            messageLabel.Font = new System.Drawing.Font(Texts.TahomaFontName(), 14.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            messageLabel.Location = new System.Drawing.Point(11, 4);
            messageLabel.Name = Texts.Label1Name();
            messageLabel.Size = new System.Drawing.Size(457, 148);
            messageLabel.TabIndex = 0;
            messageLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            closeButton.BackColor = System.Drawing.SystemColors.ButtonFace;
            closeButton.Font = new System.Drawing.Font(Texts.TahomaFontName(), 8.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            closeButton.Location = new System.Drawing.Point(393, 155);
            closeButton.Name = Texts.Button1Name();
            closeButton.Size = new System.Drawing.Size(75, 23);
            closeButton.TabIndex = 1;
            closeButton.Text = Texts.CloseText();
            closeButton.UseVisualStyleBackColor = false;
            closeButton.Click += new System.EventHandler(OnCloseClicked);
            detailsLink.AutoSize = true;
            detailsLink.Font = new System.Drawing.Font(Texts.TahomaFontName(), 8.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            detailsLink.Location = new System.Drawing.Point(12, 170);
            detailsLink.Name = Texts.LinkLabel1Name();
            detailsLink.Size = new System.Drawing.Size(39, 13);
            detailsLink.TabIndex = 2;
            detailsLink.TabStop = true;
            detailsLink.Text = Texts.DetailsText();
            detailsLink.Visible = false;
            detailsLink.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.OnDetailsLinkClicked);
            AutoScaleDimensions = new System.Drawing.SizeF(6.0f, 13.0f);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            BackColor = System.Drawing.Color.White;
            BackgroundImage = ImageResources.MessageBackgroundImage();
            ClientSize = new System.Drawing.Size(480, 190);
            Controls.Add(detailsLink);
            Controls.Add(closeButton);
            Controls.Add(messageLabel);
            DoubleBuffered = true;
            Font = new System.Drawing.Font(Texts.TahomaFontName(), 8.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            Icon = ((System.Drawing.Icon)(resources.GetObject(Texts.IconResourceKey())));
            MaximizeBox = false;
            MinimizeBox = false;
            Name = Texts.MessageDialogName();
            ShowInTaskbar = false;
            SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            Text = Texts.DialogTitle();
            ResumeLayout(false);
            PerformLayout();
        }

        private void OnCloseClicked(object sender, System.EventArgs e) {
            Close();
        }

        public static void ShowMessage(string message) {
            ShowMessage(message, null, null, false);
        }

        public static void ShowMessage(string message, IWin32Window owner, bool useSmallFont) {
            ShowMessage(message, null, owner, useSmallFont);
        }

        public static void ShowMessage(string message, string detailsText) {
            ShowMessage(message, detailsText, null, false);
        }

        internal static void ShowMessage(string message, string detailsText, IWin32Window owner, bool useSmallFont) {
            string details = detailsText;
            // An empty details string is treated like null, so the link stays hidden.
            if (Texts.EmptyText().Equals(detailsText)) {
                details = null;
            }
            MessageDialog dialog = new MessageDialog(message, details);
            if (useSmallFont) {
                dialog.messageLabel.Font = smallFont;
            }
            else {
                dialog.messageLabel.Font = largeFont;
            }
            if (owner != null) {
                dialog.ShowDialog(owner);
            }
            else {
                dialog.ShowDialog();
            }
            // Dispose follows ShowDialog because a form shown modally is hidden, not disposed,
            // when it closes.
            dialog.Dispose();
        }

        private void OnDetailsLinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e) {
            WebPageDialog dialog = new WebPageDialog(details, false);
            dialog.ShowDialog();
            dialog.Dispose();
        }
    }
}
