/*
 * A fixed dialog whose controls get their layout and text from the form's resources, keyed by the
 * same names given to the controls. Register only reports that no registration is needed and then
 * closes, without reading the key box.
 */
using System.ComponentModel;
using System.Windows.Forms;

namespace Converter {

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
            MessageDialog.ShowMessage(Texts.NoRegistrationNeededMessage());
            Close();
        }

        private void OnFormLoad(object sender, System.EventArgs e) {
            // Centers on the primary screen's full bounds, not its working area. For example, a
            // 1920-wide screen and a 400-wide form give x = 760.
            Location = new System.Drawing.Point((Screen.PrimaryScreen.Bounds.Width - Width) / 2, (Screen.PrimaryScreen.Bounds.Height - Height) / 2);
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
            resources.ApplyResources(cancelButton, Texts.Button1Name());
            cancelButton.Name = Texts.Button1Name();
            cancelButton.UseVisualStyleBackColor = true;
            cancelButton.Click += new System.EventHandler(OnCancelClicked);
            resources.ApplyResources(registerButton, Texts.Button2Name());
            registerButton.Name = Texts.Button2Name();
            registerButton.UseVisualStyleBackColor = true;
            registerButton.Click += new System.EventHandler(OnRegisterClicked);
            resources.ApplyResources(infoLabel, Texts.Label1Name());
            infoLabel.Name = Texts.Label1Name();
            resources.ApplyResources(keyTextBox, Texts.TextBox1Name());
            keyTextBox.Name = Texts.TextBox1Name();
            resources.ApplyResources(this, Texts.FormResourceKey());
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            BackColor = System.Drawing.Color.White;
            Controls.Add(keyTextBox);
            Controls.Add(infoLabel);
            Controls.Add(registerButton);
            Controls.Add(cancelButton);
            FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = Texts.RegistrationFormName();
            ShowIcon = false;
            Load += new System.EventHandler(OnFormLoad);
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
