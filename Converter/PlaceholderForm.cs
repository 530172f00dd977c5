/*
 * An empty form that only creates its component container, uses font scaling and takes its caption
 * from Texts.Form1Text().
 */
using System.ComponentModel;
using System.Windows.Forms;

namespace Converter {

    public class PlaceholderForm : Form {

        private IContainer components;

        public PlaceholderForm() {
            this.InitializeComponent();
        }

        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            components = new System.ComponentModel.Container();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Text = Texts.Form1Text();
        }

    }
}
