/*
 * A clickable tile for one workflow catalog node. Its label shows the node's name attribute with
 * an image chosen by that name. It re-raises the label's click, mouse-enter and mouse-leave as its
 * own events, with the tile as sender, so handlers can read Node. IsSelected switches the label
 * background between light gray and white.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;

namespace Converter {

    public class WorkflowTile : UserControl {

        private IContainer components;

        private Label tileLabel;

        private bool selected;

        private XmlNode node;

        public event EventHandler Clicked;

        public event EventHandler MouseEntered;

        public event EventHandler MouseLeft;

        public WorkflowTile(XmlNode workflowNode) {
            this.InitializeComponent();
            tileLabel.Text = workflowNode.Attributes.GetNamedItem("name").Value;
            // The match is case-insensitive, and a name not listed keeps the default thumbnail set
            // in InitializeComponent, which is the same image used for convert.
            string name = tileLabel.Text.ToLower();
            if (name == "convert") {
                tileLabel.Image = ImageResources.ThumbnailImage();
            }
            if (name == "transform") {
                tileLabel.Image = ImageResources.TransformImage();
            }
            if (name == "verify") {
                tileLabel.Image = ImageResources.VerifyImage();
            }
            if (name == "validate") {
                tileLabel.Image = ImageResources.ValidateImage();
            }
            if (name == "simulate") {
                tileLabel.Image = ImageResources.SimulateImage();
            }
            if (name == "visualize") {
                tileLabel.Image = ImageResources.VisualizeImage();
            }
            // The node is kept so that event handlers can read the workflow's id, category and
            // formats through Node.
            node = workflowNode;
        }

        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            tileLabel = new System.Windows.Forms.Label();
            SuspendLayout();
            tileLabel.BackColor = System.Drawing.Color.White;
            tileLabel.Cursor = System.Windows.Forms.Cursors.Hand;
            tileLabel.Font = new System.Drawing.Font(Texts.TahomaFontName(), 9.75f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            tileLabel.ForeColor = System.Drawing.Color.FromArgb(((int)(64)), ((int)(64)), ((int)(64)));
            tileLabel.Image = ImageResources.ThumbnailImage();
            tileLabel.Location = new System.Drawing.Point(0, 0);
            tileLabel.Name = Texts.Label1Name();
            tileLabel.Size = new System.Drawing.Size(134, 70);
            tileLabel.TabIndex = 0;
            tileLabel.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            tileLabel.MouseLeave += new System.EventHandler(OnLabelMouseLeave);
            tileLabel.Click += new System.EventHandler(OnLabelClick);
            tileLabel.MouseEnter += new System.EventHandler(OnLabelMouseEnter);
            AutoScaleDimensions = new System.Drawing.SizeF(6.0f, 13.0f);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            BackColor = System.Drawing.Color.White;
            Controls.Add(tileLabel);
            Name = Texts.WorkflowTileName();
            Size = new System.Drawing.Size(134, 71);
            ResumeLayout(false);
        }

        public XmlNode Node {
            get {
                return node;
            }
        }

        public bool IsSelected {
            get {
                return selected;
            }
            set {
                selected = value;
                if (selected) {
                    tileLabel.BackColor = System.Drawing.Color.LightGray;
                }
                else {
                    tileLabel.BackColor = System.Drawing.Color.White;
                }
            }
        }

        private void OnLabelClick(object sender, System.EventArgs e) {
            // The tile, not the label, is passed as sender because handlers cast sender to
            // WorkflowTile.
            Clicked.Invoke(this, e);
        }

        private void OnLabelMouseEnter(object sender, System.EventArgs e) {
            MouseEntered.Invoke(this, e);
        }

        private void OnLabelMouseLeave(object sender, System.EventArgs e) {
            MouseLeft.Invoke(this, e);
        }
    }
}
