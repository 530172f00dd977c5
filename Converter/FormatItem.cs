using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Xml;

namespace Converter
{
    public partial class FormatItem : UserControl
    {

        /// <summary>
        /// Initializes the item for the specified format node.
        /// </summary>
        /// <param name="node"></param>
        /// <param name="fileTypes"></param>
        public FormatItem(System.Xml.XmlNode node, System.Xml.XmlDocument fileTypes)
        {
            this.InitializeComponent();

            this.formatNode = node;
            // The node must carry a "name" attribute.
            this.nameLabel.Text = node.Attributes.GetNamedItem("name").Value;

            string format = null;

            // OutputFormat takes precedence over InputFormat. One of them must exist, since its
            // text is read unconditionally.
            if (node.SelectSingleNode(".//OutputFormat/text()") != null)
            {
                format = node.SelectSingleNode(".//OutputFormat/text()").Value;
            }
            else
            {
                format = node.SelectSingleNode(".//InputFormat/text()").Value;
            }

            // The format is placed inside a single-quoted XPath literal unescaped, so it must not
            // contain a quote. A matching FileType must also exist, because the result is
            // dereferenced.
            XmlNode fileType = fileTypes.SelectSingleNode("/FileTypes/FileType[@mimetype='" + format + "']");

            // The file type's name also serves as the cache file name.
            string name = fileType.SelectSingleNode("@name").Value;
            XmlNode imageNode = fileType.SelectSingleNode("@image");
            string image = imageNode != null ? imageNode.Value : null;

            if (image != null)
            {

                // Downloading happens only when neither the cache nor the add-in folder has the
                // image.
                Stream stream = FileCache.OpenFromCommonCache(name);

                if (stream == null)
                {
                    stream = FileCache.DownloadToCache(name, image);
                }

                // The stream is still null if nothing could be obtained. The designer's thumbnail
                // then stays.
                if (stream != null)
                {
                    try
                    {
                        // copy the image, so that it no longer needs the stream
                        using (Image streamImage = Image.FromStream(stream))
                        {
                            this.imageBox.Image = new Bitmap(streamImage);
                        }
                    }
                    finally
                    {
                        // The stream is closed even when decoding fails. The exception still
                        // leaves the constructor.
                        stream.Close();
                    }
                }
            }
        }

        /// <summary>
        /// Backing field for the <see cref="M:FormatNode"/> accessor.
        /// </summary>
        private System.Xml.XmlNode formatNode = null;

        /// <summary>
        /// Gets the format node shown by this item.
        /// </summary>
        public System.Xml.XmlNode FormatNode()
        {
            return this.formatNode;
        }

        /// <summary>
        /// Forwards the <see langword="Click"/> event of the underlying
        /// drawing elements to the public <see cref="E:Clicked"/> event.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        private void OnImageClick(object sender, System.EventArgs args)
        {
            // The event is raised without a null check, so a Clicked handler must be attached
            // before the item can be clicked.
            this.clicked(this, args);
        }

        /// <summary>
        /// Backing field for the <see cref="E:Clicked"/> event.
        /// </summary>
        private global::System.EventHandler clicked;

        /// <summary>
        /// Occurs when the item is clicked.
        /// </summary>
        public event global::System.EventHandler Clicked
        {
            add { this.clicked += value; }
            remove { this.clicked -= value; }
        }

        /// <summary>
        /// Backing field for the <see cref="E:ActionRequested"/> event.
        /// </summary>
        private global::System.EventHandler actionRequested;

        /// <summary>
        /// Occurs when the download link is clicked.
        /// </summary>
        public event global::System.EventHandler ActionRequested
        {
            add { this.actionRequested += value; }
            remove { this.actionRequested -= value; }
        }

        /// <summary>
        /// Raises the <see cref="E:ActionRequested"/> event.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        private void OnDownloadLinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs args)
        {
            // The event is raised without a null check, so an ActionRequested handler must be
            // attached before the link is clicked.
            this.actionRequested(this, args);
        }


        #region IExplanation

        /// <summary>
        /// Backing field for the <see cref="M:Selected"/> accessors.  
        /// </summary>
        private bool selected = false;

        /// <summary>
        /// Gets whether the item is selected.
        /// </summary>
        public bool Selected()
        {
            return this.selected;
        }

        /// <summary>
        /// Sets whether the item is selected and updates its background.
        /// </summary>
        /// <param name="value"></param>
        public void Selected(bool value)
        {
            // The background shows the selection: light gray when selected, white otherwise.
            this.selected = value;

            if (this.selected == true)
            {
                this.BackColor = global::System.Drawing.Color.LightGray;
            }
            else
            {
                this.BackColor = global::System.Drawing.Color.White;
            }
        }

        /// <summary>
        /// Sets the download progress.
        /// </summary>
        /// <param name="percent"></param>
        public void SetProgress(int percent)
        {
            // hide the progress bar once it reaches its maximum,
            // otherwise we should show it
            this.downloadProgress.Visible = !(percent == this.downloadProgress.Maximum);

            // toggle download link visible based on download status
            this.downloadLink.Visible = !this.downloadProgress.Visible;

            // percent is measured against the bar's Maximum (120 in the designer), not 100, and
            // values outside 0 to Maximum throw. For example, 120 hides the bar and shows the
            // link.
            this.downloadProgress.Value = percent;
        }

        /// <summary>
        /// Gets the download progress.
        /// </summary>
        /// <returns></returns>
        public int Progress()
        {
            // The last value set is returned even after the bar has been hidden.
            return this.downloadProgress.Value;
        }

        #endregion


        /// <summary>
        /// The name label and the image both raise Clicked.
        /// </summary>
        private void OnNameClick(object sender, System.EventArgs args)
        {
            this.clicked(this, args);
        }

        private void FormatItem_Load(object sender, System.EventArgs args)
        {
        }
    }
}
