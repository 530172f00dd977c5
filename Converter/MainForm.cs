using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Converter
{
    public partial class MainForm : Form
    {
        /// <summary>
        /// Initializes the form with the specified settings.
        /// </summary>
        /// <param name="settings"></param>
        public MainForm(RegistrySettings settings)
        {
            // InitializeComponent runs first, so the panels and labels exist before anything else
            // touches them.
            this.InitializeComponent();

            this.settings = settings;
        }

        private RegistrySettings settings;

        /// <summary>
        /// The order matches the tiles' order in categoriesPanel. SelectWorkflow updates only the
        /// tiles held in this list.
        /// </summary>
        private List<WorkflowTile> workflows = new List<WorkflowTile>();

        private List<FormatItem> items = new List<FormatItem>();

        #region Category and Command access

        /// <summary>
        /// Gets all registered <see cref="FormatItem"/>.
        /// </summary>
        /// <value>
        /// A <see cref="T:System.Collections.Generic.ICollection`1"/> that contains
        /// all <see cref="FormatItem"/> registered with this <see cref="T:Form"/>
        /// </value>
        public List<FormatItem> Items()
        {
            // Returns the live list rather than a copy. Adding to it directly bypasses AddItem, so
            // the item never appears in commandsPanel.
            return this.items;
        }

        /// <summary>
        /// Gets all registered <see cref="WorkflowTile"/>.
        /// </summary>
        /// <value>
        /// A <see cref="T:System.Collections.Generic.ICollection`1"/> that contains
        /// all <see cref="WorkflowTile"/> registered with this <see cref="T:Form"/>
        /// </value>
        public List<WorkflowTile> Workflows()
        {
            return this.workflows;
        }

        /// <summary>
        /// Adds the specified <see cref="WorkflowTile"/> to this <see cref="T:Form"/>.
        /// </summary>
        /// <param name="workflow"></param>
        public void AddWorkflow(WorkflowTile workflow)
        {
            this.workflows.Add(workflow);
            // Kept in step with the list, so each tile is both displayed and reached by
            // SelectWorkflow.
            this.categoriesPanel.Controls.Add(workflow);
        }

        /// <summary>
        /// Hides the list of categories and commands.
        /// </summary>
        public void HideLists()
        {
            this.categoriesPanel.Visible = false;
            // messagePanel occupies the same bounds as commandsPanel: location 201,155 and size
            // 601 by 348.
            this.commandsPanel.Visible = false;
        }

        #endregion

        /// <summary>
        /// Shows the name of the signed-in user unless it is the anonymous one.
        /// </summary>
        public void SetUserName(string text)
        {
            // For the anonymous name the label keeps its previous text. A null text is not equal
            // to it and is written to the label.
            if (Texts.AnonymousUserName().Equals(text) == false)
            {
                this.userNameLabel.Text = text;
            }
        }

        public void SetUserId(string text)
        {
            // Null means no signed-in user: the id label hides and signInPanel shows in its place.
            // Exactly one of the two is ever visible after this call.
            this.userIdLabel.Visible = (text != null);
            this.signInPanel.Visible = !this.userIdLabel.Visible;
            this.userIdLabel.Text = text;
        }

        #region Category / Command utility methods

        /// <summary>
        /// Selects the specified <see cref="WorkflowTile"/>.
        /// </summary>
        /// <param name="workflow"></param>
        public void SelectWorkflow(WorkflowTile workflow)
        {
            // reset the appearance of all categories.
            foreach (WorkflowTile tile in this.workflows)
            {
                // Passing null, or a tile not in the list, deselects every tile, yet the header
                // still switches to the selected image.
                tile.IsSelected = (tile == workflow);
            }

            this.categoriesHeaderLabel.Image = ImageResources.SelectedImage();
        }

        /// <summary>
        /// Selects the specified <see cref="FormatItem"/>.
        /// </summary>
        /// <param name="selected"></param>
        public void SelectItem(FormatItem selected)
        {
            // reset the appearance of all commands.
            foreach (FormatItem item in this.items)
            {
                // Passing null, or an item not in the list, deselects every item, and the header
                // image still changes.
                item.Selected(item == selected);
            }

            this.commandsHeaderLabel.Image = ImageResources.SelectedImage();
        }

        /// <summary>
        /// Removes all commands in the display panel.
        /// </summary>
        internal void ClearItems()
        {
            this.items.Clear();
            // Controls.Clear removes the items without disposing them.
            this.commandsPanel.Controls.Clear();
            // Restores the placeholder, so the header shows nothing selected until SelectItem runs
            // again.
            this.commandsHeaderLabel.Image = ImageResources.PlaceholderImage();
        }

        /// <summary>
        /// Adds the specified <see cref="FormatItem"/> to the commands panel.
        /// </summary>
        /// <param name="item"></param>
        internal void AddItem(FormatItem item)
        {
            this.items.Add(item);
            this.commandsPanel.Controls.Add(item);
        }

        #endregion

        private void OnOpenLinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Subscribers receive the form as sender and the click arguments typed as plain
            // EventArgs.
            this.openRequested(this, e);
        }
        
        #region IDialog

        /// <summary>
        /// Backing field for the <see cref="M:Client"/> accessors.
        /// </summary>
        private WebServiceClient client;

        /// <summary>
        /// Gets the <see cref="WebServiceClient"/> used by this <see cref="T:Form"/>.
        /// </summary>
        /// <value>The client used by this form</value>
        public WebServiceClient Client()
        {
            return this.client;
        }

        /// <summary>
        /// Sets the <see cref="WebServiceClient"/> used by this <see cref="T:Form"/>.
        /// </summary>
        /// <param name="value">Target client</param>
        public void Client(WebServiceClient value)
        {
            this.client = value;
        }

        /// <summary>
        /// Backing field for the <see cref="E:OpenRequested"/> event.
        /// </summary>
        private global::System.EventHandler openRequested;

        /// <summary>
        /// Occurs when the user asks to open a document.
        /// </summary>
        public event global::System.EventHandler OpenRequested
        {
            add { this.openRequested += value; }
            remove { this.openRequested -= value; }
        }

        /// <summary>
        /// Backing field for the <see cref="E:HelpRequested"/> event.
        /// </summary>
        private global::System.EventHandler helpRequested;

        /// <summary>
        /// Occurs when the user clicks the help link.
        /// </summary>
        public event global::System.EventHandler HelpRequested
        {
            add { this.helpRequested += value; }
            remove { this.helpRequested -= value; }
        }

        private void OnHelpLinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Subscribers receive the form as sender rather than the link label.
            this.helpRequested(this, e);
        }

        private void OnInfoLinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            MessageDialog.ShowMessage(Texts.ServicesExplanationText(), this, true);
        }

        #endregion

    }
}
