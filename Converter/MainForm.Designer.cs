namespace Converter
{
    partial class MainForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private global::System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new global::System.ComponentModel.Container();
            global::System.ComponentModel.ComponentResourceManager resources = new global::System.ComponentModel.ComponentResourceManager(typeof(MainForm));
            this.imageList = new global::System.Windows.Forms.ImageList(this.components);
            this.commandsHeaderLabel = new global::System.Windows.Forms.Label();
            this.categoriesPanel = new global::System.Windows.Forms.FlowLayoutPanel();
            this.categoriesHeaderLabel = new global::System.Windows.Forms.Label();
            this.commandsPanel = new global::System.Windows.Forms.FlowLayoutPanel();
            this.logoPictureBox = new global::System.Windows.Forms.PictureBox();
            this.userNameLabel = new global::System.Windows.Forms.Label();
            this.captionLabel = new global::System.Windows.Forms.Label();
            this.userIdLabel = new global::System.Windows.Forms.Label();
            this.messagePanel = new global::System.Windows.Forms.Panel();
            this.MessageLabel = new global::System.Windows.Forms.Label();
            this.messageTitleLabel = new global::System.Windows.Forms.Label();
            this.helpLink = new System.Windows.Forms.LinkLabel();
            this.infoLink = new System.Windows.Forms.LinkLabel();
            this.signInPanel = new SignInPanel();
            ((global::System.ComponentModel.ISupportInitialize)(this.logoPictureBox)).BeginInit();
            this.messagePanel.SuspendLayout();
            this.SuspendLayout();
            //
            // imageList1
            //
            this.imageList.ImageStream = ((global::System.Windows.Forms.ImageListStreamer)(resources.GetObject(Texts.ImageStreamResourceKey())));
            this.imageList.TransparentColor = global::System.Drawing.Color.Transparent;
            this.imageList.Images.SetKeyName(0, Texts.ServiceImageKey());
            //
            // label3
            //
            this.commandsHeaderLabel.BackColor = global::System.Drawing.Color.FromArgb(((int)(((byte)(248)))), ((int)(((byte)(248)))), ((int)(((byte)(248)))));
            this.commandsHeaderLabel.Font = new global::System.Drawing.Font(Texts.TahomaFontName(), 9.75F, global::System.Drawing.FontStyle.Regular, global::System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.commandsHeaderLabel.ForeColor = global::System.Drawing.Color.Gray;
            this.commandsHeaderLabel.Image = global::Converter.ImageResources.PlaceholderImage();
            this.commandsHeaderLabel.ImageAlign = global::System.Drawing.ContentAlignment.MiddleLeft;
            this.commandsHeaderLabel.Location = new global::System.Drawing.Point(205, 124);
            this.commandsHeaderLabel.Name = Texts.Label3Name();
            this.commandsHeaderLabel.Size = new global::System.Drawing.Size(600, 28);
            this.commandsHeaderLabel.TabIndex = 9;
            this.commandsHeaderLabel.Text = Texts.FormatsHeaderText();
            this.commandsHeaderLabel.TextAlign = global::System.Drawing.ContentAlignment.MiddleLeft;
            //
            // categories
            //
            this.categoriesPanel.AutoScroll = true;
            this.categoriesPanel.Location = new global::System.Drawing.Point(2, 155);
            this.categoriesPanel.Name = Texts.CategoriesName();
            this.categoriesPanel.Size = new global::System.Drawing.Size(200, 348);
            this.categoriesPanel.TabIndex = 5;
            //
            // label1
            //
            this.categoriesHeaderLabel.BackColor = global::System.Drawing.Color.FromArgb(((int)(((byte)(248)))), ((int)(((byte)(248)))), ((int)(((byte)(248)))));
            this.categoriesHeaderLabel.Font = new global::System.Drawing.Font(Texts.TahomaFontName(), 9.75F, global::System.Drawing.FontStyle.Regular, global::System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.categoriesHeaderLabel.ForeColor = global::System.Drawing.Color.Gray;
            this.categoriesHeaderLabel.Image = global::Converter.ImageResources.PlaceholderImage();
            this.categoriesHeaderLabel.ImageAlign = global::System.Drawing.ContentAlignment.MiddleLeft;
            this.categoriesHeaderLabel.Location = new global::System.Drawing.Point(-1, 124);
            this.categoriesHeaderLabel.Name = Texts.Label1Name();
            this.categoriesHeaderLabel.Size = new global::System.Drawing.Size(212, 28);
            this.categoriesHeaderLabel.TabIndex = 8;
            this.categoriesHeaderLabel.Text = Texts.ServicesHeaderText();
            this.categoriesHeaderLabel.TextAlign = global::System.Drawing.ContentAlignment.MiddleLeft;
            //
            // commands
            //
            this.commandsPanel.AutoScroll = true;
            this.commandsPanel.Location = new global::System.Drawing.Point(201, 155);
            this.commandsPanel.Name = Texts.CommandsName();
            this.commandsPanel.Size = new global::System.Drawing.Size(601, 348);
            this.commandsPanel.TabIndex = 6;
            //
            // logo
            //
            this.logoPictureBox.Image = global::Converter.ImageResources.LogoImage();
            this.logoPictureBox.Location = new global::System.Drawing.Point(-2, -4);
            this.logoPictureBox.Name = Texts.LogoName();
            this.logoPictureBox.Size = new global::System.Drawing.Size(301, 112);
            this.logoPictureBox.TabIndex = 10;
            this.logoPictureBox.TabStop = false;
            //
            // close
            //
            this.userNameLabel.Image = global::Converter.ImageResources.HelpImage();
            this.userNameLabel.Location = new global::System.Drawing.Point(755, 1);
            this.userNameLabel.Name = Texts.CloseName();
            this.userNameLabel.Size = new global::System.Drawing.Size(44, 44);
            this.userNameLabel.TabIndex = 11;
            this.userNameLabel.TextAlign = global::System.Drawing.ContentAlignment.MiddleCenter;
            //
            // label4
            //
            this.captionLabel.AutoSize = true;
            this.captionLabel.Font = new global::System.Drawing.Font(Texts.TahomaFontName(), 15.75F, global::System.Drawing.FontStyle.Regular, global::System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.captionLabel.ForeColor = global::System.Drawing.Color.Gray;
            this.captionLabel.Location = new global::System.Drawing.Point(319, 9);
            this.captionLabel.Name = Texts.Label4Name();
            this.captionLabel.Size = new global::System.Drawing.Size(97, 25);
            this.captionLabel.TabIndex = 12;
            this.captionLabel.Text = Texts.WelcomeText();
            //
            // title
            //
            this.userIdLabel.Font = new global::System.Drawing.Font(Texts.ArialFontName(), 15.75F, global::System.Drawing.FontStyle.Regular, global::System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.userIdLabel.ForeColor = global::System.Drawing.Color.Gray;
            this.userIdLabel.Location = new global::System.Drawing.Point(422, 11);
            this.userIdLabel.Name = Texts.TitleName();
            this.userIdLabel.Size = new global::System.Drawing.Size(317, 25);
            this.userIdLabel.TabIndex = 13;
            //
            // emptyMessage
            //
            this.messagePanel.Controls.Add(this.MessageLabel);
            this.messagePanel.Controls.Add(this.messageTitleLabel);
            this.messagePanel.Location = new global::System.Drawing.Point(201, 155);
            this.messagePanel.Name = Texts.EmptyMessageName();
            this.messagePanel.Size = new global::System.Drawing.Size(601, 348);
            this.messagePanel.TabIndex = 0;
            //
            // emptyMessageDescription
            //
            this.MessageLabel.Font = new global::System.Drawing.Font(Texts.TahomaFontName(), 12F, global::System.Drawing.FontStyle.Regular, global::System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.MessageLabel.ForeColor = global::System.Drawing.Color.Gray;
            this.MessageLabel.Location = new global::System.Drawing.Point(3, 85);
            this.MessageLabel.Name = Texts.EmptyMessageDescriptionName();
            this.MessageLabel.Size = new global::System.Drawing.Size(595, 69);
            this.MessageLabel.TabIndex = 1;
            this.MessageLabel.TextAlign = global::System.Drawing.ContentAlignment.TopCenter;
            //
            // emptyMessageTitle
            //
            this.messageTitleLabel.AutoSize = true;
            this.messageTitleLabel.Font = new global::System.Drawing.Font(Texts.TahomaFontName(), 15.75F, global::System.Drawing.FontStyle.Regular, global::System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.messageTitleLabel.ForeColor = global::System.Drawing.Color.Gray;
            this.messageTitleLabel.Location = new global::System.Drawing.Point(232, 38);
            this.messageTitleLabel.Name = Texts.EmptyMessageTitleName();
            this.messageTitleLabel.Size = new global::System.Drawing.Size(163, 25);
            this.messageTitleLabel.TabIndex = 0;
            this.messageTitleLabel.Text = Texts.ChooseServiceText();
            //
            // linkLabel1
            //
            this.helpLink.AutoSize = true;
            this.helpLink.LinkColor = global::System.Drawing.Color.Gray;
            this.helpLink.Location = new global::System.Drawing.Point(321, 41);
            this.helpLink.Name = Texts.LinkLabel1Name();
            this.helpLink.Size = new global::System.Drawing.Size(101, 13);
            this.helpLink.TabIndex = 17;
            this.helpLink.TabStop = true;
            this.helpLink.Text = Texts.HelpText();
            this.helpLink.LinkClicked += new global::System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.OnHelpLinkClicked);
            //
            // linkLabel2
            //
            this.infoLink.AutoSize = true;
            this.infoLink.LinkColor = global::System.Drawing.Color.Gray;
            this.infoLink.Location = new global::System.Drawing.Point(222, 79);
            this.infoLink.Name = Texts.LinkLabel2Name();
            this.infoLink.Size = new global::System.Drawing.Size(68, 13);
            this.infoLink.TabIndex = 19;
            this.infoLink.TabStop = true;
            this.infoLink.Text = Texts.WhatIsThisText();
            this.infoLink.LinkClicked += new global::System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.OnInfoLinkClicked);
            //
            // explanation
            //
            this.signInPanel.BackColor = global::System.Drawing.Color.White;
            this.signInPanel.Font = new global::System.Drawing.Font(Texts.TahomaFontName(), 8.25F, global::System.Drawing.FontStyle.Regular, global::System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.signInPanel.Location = new global::System.Drawing.Point(316, 1);
            this.signInPanel.Name = Texts.ExplanationName();
            this.signInPanel.Size = new global::System.Drawing.Size(483, 116);
            this.signInPanel.TabIndex = 18;
            //
            // dialog1
            //
            this.AutoScaleDimensions = new global::System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = global::System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSizeMode = global::System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.BackColor = global::System.Drawing.Color.White;
            this.ClientSize = new global::System.Drawing.Size(805, 505);
            this.Controls.Add(this.infoLink);
            this.Controls.Add(this.signInPanel);
            this.Controls.Add(this.messagePanel);
            this.Controls.Add(this.userIdLabel);
            this.Controls.Add(this.captionLabel);
            this.Controls.Add(this.userNameLabel);
            this.Controls.Add(this.logoPictureBox);
            this.Controls.Add(this.categoriesPanel);
            this.Controls.Add(this.categoriesHeaderLabel);
            this.Controls.Add(this.commandsHeaderLabel);
            this.Controls.Add(this.commandsPanel);
            this.Controls.Add(this.helpLink);
            this.DoubleBuffered = true;
            this.Font = new global::System.Drawing.Font(Texts.TahomaFontName(), 8.25F, global::System.Drawing.FontStyle.Regular, global::System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = Texts.Dialog1Name();
            this.ShowIcon = false;
            this.SizeGripStyle = global::System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = global::System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = Texts.DialogTitle();
            ((global::System.ComponentModel.ISupportInitialize)(this.logoPictureBox)).EndInit();
            this.messagePanel.ResumeLayout(false);
            this.messagePanel.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private global::System.Windows.Forms.ImageList imageList;
        private global::System.Windows.Forms.Label commandsHeaderLabel;
        private global::System.Windows.Forms.FlowLayoutPanel categoriesPanel;
        private global::System.Windows.Forms.Label categoriesHeaderLabel;
        private global::System.Windows.Forms.FlowLayoutPanel commandsPanel;
        private global::System.Windows.Forms.PictureBox logoPictureBox;
        private global::System.Windows.Forms.Label userNameLabel;
        private global::System.Windows.Forms.Label captionLabel;
        private global::System.Windows.Forms.Label userIdLabel;
        private global::System.Windows.Forms.Label messageTitleLabel;
        public global::System.Windows.Forms.Panel messagePanel;
        public global::System.Windows.Forms.Label MessageLabel;
        private global::System.Windows.Forms.LinkLabel helpLink;
        public SignInPanel signInPanel;
        private global::System.Windows.Forms.LinkLabel infoLink;
    }
}
