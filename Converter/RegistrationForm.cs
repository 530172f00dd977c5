using System.ComponentModel;
using System.Drawing;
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
}
