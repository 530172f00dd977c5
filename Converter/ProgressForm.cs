/*
 * A fixed dialog with an upgrade message above a marquee bar, which animates without a value.
 * ControlBox is false, so its title bar has no close button.
 */
using System.ComponentModel;
using System.Windows.Forms;

namespace Converter {

    public class ProgressForm : Form {

        private IContainer components;

        private Label messageLabel;

        private ProgressBar progressBar;

        public ProgressForm() {
            this.InitializeComponent();
        }

        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            messageLabel = new System.Windows.Forms.Label();
            progressBar = new System.Windows.Forms.ProgressBar();
            SuspendLayout();
            messageLabel.Location = new System.Drawing.Point(12, 9);
            messageLabel.Name = "messageLabel";
            messageLabel.Size = new System.Drawing.Size(296, 23);
            messageLabel.TabIndex = 0;
            messageLabel.Text = "Upgrading the drawing, please wait...";
            progressBar.Location = new System.Drawing.Point(12, 38);
            progressBar.Name = "progressBar";
            progressBar.Size = new System.Drawing.Size(296, 16);
            progressBar.Style = System.Windows.Forms.ProgressBarStyle.Marquee;
            progressBar.TabIndex = 1;
            AutoScaleDimensions = new System.Drawing.SizeF(6.0f, 13.0f);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size(320, 66);
            ControlBox = false;
            Controls.Add(progressBar);
            Controls.Add(messageLabel);
            FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            Name = "ProgressForm";
            ShowInTaskbar = false;
            StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            Text = "BPMN Modeler for Visio";
            ResumeLayout(false);
        }
    }
}
