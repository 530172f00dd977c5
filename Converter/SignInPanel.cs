/*
 * A user control that collects a user name, a masked password and a remember-me choice. It exposes
 * them through methods that read the controls at each call, so they always return the current
 * text. Owners attach their own handlers to the sign-in button and the two links through the Add
 * methods; nothing here checks the input.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace Converter {

    public class SignInPanel : UserControl {

        private IContainer components;

        private Label userNameLabel;

        private TextBox userNameTextBox;

        private Label passwordLabel;

        private TextBox passwordTextBox;

        private CheckBox rememberMeCheckBox;

        private Button signInButton;

        private LinkLabel productLink;

        private LinkLabel companyLink;

        public SignInPanel() {
            this.InitializeComponent();
        }

        public string UserName() {
            return userNameTextBox.Text;
        }

        public string Password() {
            return passwordTextBox.Text;
        }

        public bool RememberMe() {
            return rememberMeCheckBox.Checked;
        }

        public void AddSignInClicked(EventHandler handler) {
            signInButton.Click += handler;
        }

        public void AddProductLinkClicked(EventHandler handler) {
            // Wraps the link event so the handler gets this panel, not the link, as sender, with
            // the link event arguments passed on as plain EventArgs.
            productLink.LinkClicked += delegate(object sender, LinkLabelLinkClickedEventArgs e) { handler(this, e); };
        }

        public void AddCompanyLinkClicked(EventHandler handler) {
            companyLink.LinkClicked += delegate(object sender, LinkLabelLinkClickedEventArgs e) { handler(this, e); };
        }

        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            userNameLabel = new System.Windows.Forms.Label();
            userNameTextBox = new System.Windows.Forms.TextBox();
            passwordLabel = new System.Windows.Forms.Label();
            passwordTextBox = new System.Windows.Forms.TextBox();
            rememberMeCheckBox = new System.Windows.Forms.CheckBox();
            signInButton = new System.Windows.Forms.Button();
            productLink = new System.Windows.Forms.LinkLabel();
            companyLink = new System.Windows.Forms.LinkLabel();
            SuspendLayout();
            userNameLabel.Location = new System.Drawing.Point(8, 10);
            userNameLabel.Name = "userNameLabel";
            userNameLabel.Size = new System.Drawing.Size(80, 20);
            userNameLabel.TabIndex = 0;
            userNameLabel.Text = "User name:";
            userNameTextBox.Location = new System.Drawing.Point(94, 8);
            userNameTextBox.Name = "userNameTextBox";
            userNameTextBox.Size = new System.Drawing.Size(160, 20);
            userNameTextBox.TabIndex = 1;
            passwordLabel.Location = new System.Drawing.Point(8, 36);
            passwordLabel.Name = "passwordLabel";
            passwordLabel.Size = new System.Drawing.Size(80, 20);
            passwordLabel.TabIndex = 2;
            passwordLabel.Text = "Password:";
            passwordTextBox.Location = new System.Drawing.Point(94, 34);
            passwordTextBox.Name = "passwordTextBox";
            passwordTextBox.Size = new System.Drawing.Size(160, 20);
            passwordTextBox.TabIndex = 3;
            passwordTextBox.UseSystemPasswordChar = true;
            rememberMeCheckBox.Location = new System.Drawing.Point(94, 60);
            rememberMeCheckBox.Name = "rememberMeCheckBox";
            rememberMeCheckBox.Size = new System.Drawing.Size(160, 20);
            rememberMeCheckBox.TabIndex = 4;
            rememberMeCheckBox.Text = "Remember me";
            signInButton.Location = new System.Drawing.Point(268, 32);
            signInButton.Name = "signInButton";
            signInButton.Size = new System.Drawing.Size(75, 23);
            signInButton.TabIndex = 5;
            signInButton.Text = "Sign in";
            signInButton.UseVisualStyleBackColor = true;
            productLink.AutoSize = true;
            productLink.LinkColor = System.Drawing.Color.Gray;
            productLink.Location = new System.Drawing.Point(8, 92);
            productLink.Name = "productLink";
            productLink.TabIndex = 6;
            productLink.TabStop = true;
            productLink.Text = "About the service";
            companyLink.AutoSize = true;
            companyLink.LinkColor = System.Drawing.Color.Gray;
            companyLink.Location = new System.Drawing.Point(160, 92);
            companyLink.Name = "companyLink";
            companyLink.TabIndex = 7;
            companyLink.TabStop = true;
            companyLink.Text = "About the company";
            AutoScaleDimensions = new System.Drawing.SizeF(6.0f, 13.0f);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            Controls.Add(companyLink);
            Controls.Add(productLink);
            Controls.Add(signInButton);
            Controls.Add(rememberMeCheckBox);
            Controls.Add(passwordTextBox);
            Controls.Add(passwordLabel);
            Controls.Add(userNameTextBox);
            Controls.Add(userNameLabel);
            Name = "SignInPanel";
            Size = new System.Drawing.Size(483, 116);
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
