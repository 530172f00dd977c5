namespace Converter
{
    partial class FormatItem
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

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.nameLabel = new global::System.Windows.Forms.Label();
            this.imageBox = new global::System.Windows.Forms.PictureBox();
            this.downloadProgress = new global::System.Windows.Forms.ProgressBar();
            this.downloadLink = new System.Windows.Forms.LinkLabel();
            ((global::System.ComponentModel.ISupportInitialize)(this.imageBox)).BeginInit();
            this.SuspendLayout();
            //
            // label1
            //
            this.nameLabel.BackColor = global::System.Drawing.Color.Transparent;
            this.nameLabel.Cursor = global::System.Windows.Forms.Cursors.Hand;
            this.nameLabel.Font = new global::System.Drawing.Font(Texts.TahomaFontName(), 9.75F, global::System.Drawing.FontStyle.Bold, global::System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.nameLabel.ForeColor = global::System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.nameLabel.Location = new global::System.Drawing.Point(106, 0);
            this.nameLabel.Name = Texts.Label1Name();
            this.nameLabel.Size = new global::System.Drawing.Size(411, 47);
            this.nameLabel.TabIndex = 1;
            this.nameLabel.Text = Texts.Label1Name();
            this.nameLabel.TextAlign = global::System.Drawing.ContentAlignment.MiddleLeft;
            this.nameLabel.Click += new global::System.EventHandler(this.OnNameClick);
            //
            // image
            //
            this.imageBox.Cursor = global::System.Windows.Forms.Cursors.Hand;
            this.imageBox.Image = global::Converter.ImageResources.ThumbnailImage();
            this.imageBox.Location = new global::System.Drawing.Point(0, 0);
            this.imageBox.Name = Texts.ImageName();
            this.imageBox.Size = new global::System.Drawing.Size(100, 50);
            this.imageBox.SizeMode = global::System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.imageBox.TabIndex = 0;
            this.imageBox.TabStop = false;
            this.imageBox.Click += new global::System.EventHandler(this.OnImageClick);
            //
            // download
            //
            this.downloadProgress.Location = new global::System.Drawing.Point(109, 50);
            this.downloadProgress.Maximum = 120;
            this.downloadProgress.Name = Texts.DownloadName();
            this.downloadProgress.Size = new global::System.Drawing.Size(455, 16);
            this.downloadProgress.Style = global::System.Windows.Forms.ProgressBarStyle.Continuous;
            this.downloadProgress.TabIndex = 2;
            this.downloadProgress.UseWaitCursor = true;
            this.downloadProgress.Visible = false;
            //
            // linkLabel1
            //
            this.downloadLink.BackColor = global::System.Drawing.Color.Transparent;
            this.downloadLink.Font = new global::System.Drawing.Font(Texts.TahomaFontName(), 8.25F, global::System.Drawing.FontStyle.Bold, global::System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.downloadLink.Location = new global::System.Drawing.Point(514, 17);
            this.downloadLink.Name = Texts.EmptyMessageDescriptionName();
            this.downloadLink.Size = new global::System.Drawing.Size(50, 13);
            this.downloadLink.TabIndex = 3;
            this.downloadLink.TabStop = true;
            this.downloadLink.Text = Texts.DetailsText();
            this.downloadLink.TextAlign = global::System.Drawing.ContentAlignment.TopRight;
            this.downloadLink.LinkClicked += new global::System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.OnDownloadLinkClicked);
            //
            // FormatItem
            //
            this.AutoScaleDimensions = new global::System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = global::System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = global::System.Drawing.Color.White;
            this.Controls.Add(this.downloadLink);
            this.Controls.Add(this.downloadProgress);
            this.Controls.Add(this.nameLabel);
            this.Controls.Add(this.imageBox);
            this.Font = new global::System.Drawing.Font(Texts.TahomaFontName(), 8.25F, global::System.Drawing.FontStyle.Regular, global::System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Name = Texts.FormatItemName();
            this.Size = new global::System.Drawing.Size(567, 69);
            this.Load += new global::System.EventHandler(this.FormatItem_Load);
            ((global::System.ComponentModel.ISupportInitialize)(this.imageBox)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        private global::System.Windows.Forms.PictureBox imageBox;
        private global::System.Windows.Forms.Label nameLabel;
        private global::System.Windows.Forms.ProgressBar downloadProgress;
        private global::System.Windows.Forms.LinkLabel downloadLink;
    }
}
