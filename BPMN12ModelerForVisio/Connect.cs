using System;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Reflection;
using Microsoft.Office.Interop.Visio;
using Extensibility;
using Converter;
using System.Runtime.InteropServices;

namespace BPMN12ModelerForVisio
{
    /// <summary>
    ///   The object for implementing an Add-in.
    /// </summary>
    [Guid("5F338DAC-6657-4DE5-A1A2-694E13FEA57A"),
    ProgId("BPMN12ModelerForVisio.Connect")]
    public partial class Connect : IDTExtensibility2
    {
        // The add-in's command bar.
        private Microsoft.Office.Core.CommandBar commandBar;

        // Late-bound add-on window used on newer Visio versions.
        private object ribbon;

        // Major version of the running Visio.
        private double visioVersion = 0;

        bool firstOpen = true;

        private WebServiceClient client;
        private Microsoft.Office.Interop.Visio.Application app;

        /// <summary>
        /// One delegate instance serves both DocumentOpened and DocumentCreated; the field keeps a
        /// reference to it for the add-in's lifetime.
        /// </summary>
        private object documentEvents;
        /// <summary>
        /// Shared by WindowActivated and WindowChanged in the same way.
        /// </summary>
        private object windowEvents;
        private bool initialized;

        public Connect()
        {
        }

        private void WindowChangedEvent(Microsoft.Office.Interop.Visio.Window Window)
        {
            refreshUI();
        }

        private void PageChangedEvent(Microsoft.Office.Interop.Visio.Page Page)
        {
            // A page with no back page, or with the placeholder back page, gets the background
            // page; any other back page is kept. Shape initialization and formula repair run after
            // that on every change.
            if (Page.BackPage == null)
            {
                Page.BackPage = ResourceStrings.BackgroundPageName();
            }
            else
            {
                if (Page.BackPage.Equals(ResourceStrings.NoBackPageName()))
                {
                    Page.BackPage = ResourceStrings.BackgroundPageName();
                }
            }
            VisioShapeHelper.InitializePageShapes(app);
            VisioShapeHelper.FixLegacyFormula(app);
        }

        private void PageAddedEvent(Microsoft.Office.Interop.Visio.Page Page)
        {
            // New pages always get the background page, replacing whatever back page they came
            // with.
            Page.BackPage = ResourceStrings.BackgroundPageName();
            VisioShapeHelper.InitializePageShapes(app);
            VisioShapeHelper.FixLegacyFormula(app);
        }

        private void DocumentOpenedEvent(Microsoft.Office.Interop.Visio.Document doc)
        {
            // batch process on start-up
            if (VisioShapeHelper.IsValidDocument(doc))
            {

                new WindowActivator(app).ActivateWindow();

                // hide collapsed pool shapes
                VisioShapeHelper.HideHelperWindows();
            }

            // do start-up opening when started from command line
            if (firstOpen)
            {
                // Cleared before the setting is read, so only the first opened or created document
                // of the session can trigger the dialog, whether or not it is shown.
                firstOpen = false;
                // an open file is on the command-line
                bool isTestRun = app.CommandLine.Contains(ResourceStrings.VendorName());
                // The dialog opens only when the command line contains the vendor name and the
                // setting equals the true value.
                if (isTestRun && client.Settings.GetValue(ResourceStrings.AutoOpenDialogKey()).Equals(ResourceStrings.TrueValue()))
                {
                    new DialogLauncher(client.Settings).Show();
                }
            }
        }

        /// <summary>
        /// Each marker is tested on its own rather than with else-if, so a context string that
        /// matches several prefixes runs every matching action. The shape id is parsed from the end
        /// of the string and, except for the source formula marker, looked up on the active page.
        /// </summary>
        private void MarkerEvent(Microsoft.Office.Interop.Visio.Application app, int SequenceNum, String ContextString)
        {
            if (ResourceStrings.ActivateShapeDataMarker().Equals(ContextString))
            {
                // The parameter named app shadows the field, so the field is reached through this.
                new WindowActivator(this.app).ActivateWindow();
            }
            if (ContextString.StartsWith(ResourceStrings.ApplyDefaultFormulasMarker()))
            {
                int shapeId = VisioShapeHelper.ParseTrailingId(ContextString);
                Shape shape = app.ActivePage.Shapes.get_ItemFromID(shapeId);

                VisioShapeHelper.ApplyDefaultFormulas(shape);
            }
            if (ContextString.StartsWith(ResourceStrings.SyncConnectorFormulasMarker()))
            {
                int shapeId = VisioShapeHelper.ParseTrailingId(ContextString);
                Shape shape = app.ActivePage.Shapes.get_ItemFromID(shapeId);

                VisioShapeHelper.SyncConnectorFormulas(shape);
            }
            if (ContextString.StartsWith(ResourceStrings.SetSourceFormulaMarker()))
            {
                int shapeId = VisioShapeHelper.ParseTrailingId(ContextString);
                String pageName = VisioShapeHelper.ExtractBetweenDelimiters(ContextString);
                // The page is named inside the context string, so this shape need not be on the
                // active page.
                Shape shape = app.ActiveDocument.Pages[pageName].Shapes.get_ItemFromID(shapeId);

                VisioShapeHelper.SetSourceFormula(shape);
            }
            if (ContextString.StartsWith(ResourceStrings.PickShapeColorMarker()))
            {
                int shapeId = VisioShapeHelper.ParseTrailingId(ContextString);
                Shape shape = app.ActivePage.Shapes.get_ItemFromID(shapeId);

                VisioShapeHelper.PickShapeColor(shape);
            }
            if (ContextString.StartsWith(ResourceStrings.OpenLinkedPageMarker()))
            {
                int shapeId = VisioShapeHelper.ParseTrailingId(ContextString);
                Shape shape = app.ActivePage.Shapes.get_ItemFromID(shapeId);
                string proposedTitle = shape.Text;
                // For a shape inside a group, the group's text is offered as the page title
                // instead of the shape's own text.
                if (shape.Parent is Shape)
                {
                    proposedTitle = ((Shape)shape.Parent).Text;
                }

                VisioShapeHelper.OpenLinkedPage(shape, proposedTitle);
            }
            if (ContextString.StartsWith(ResourceStrings.LinkGroupedShapesMarker()))
            {
                int shapeId = VisioShapeHelper.ParseTrailingId(ContextString);
                Shape shape = app.ActivePage.Shapes.get_ItemFromID(shapeId);

                VisioShapeHelper.LinkGroupedShapes(shape);
            }
            if (ContextString.StartsWith(ResourceStrings.RefreshUiMarker()))
            {
                refreshUI();
            }
        }

        /// <summary>
        /// Runs each time Visio loses focus.
        /// </summary>
        private void AppDeactivatedHandler()
        {
            client.Reload();
        }

        /// <summary>
        /// Runs at the end of OnConnection. ShowDialog is modal, so startup waits until the release
        /// notes dialog is closed.
        /// </summary>
        private void RunUpdateCheck()
        {
            UpdateChecker updateChecker = new UpdateChecker();
            updateChecker.CurrentVersion = client.Settings.ProductVersion;
            updateChecker.ProductId = client.Settings.GetValue(ResourceStrings.UpdateProductIdKey());
            updateChecker.FeedUrl = client.Settings.GetValue(ResourceStrings.UpdateFeedUrlKey());
            updateChecker.CheckForUpdates();

            if (updateChecker.DownloadUrl != null) //only become active if a valid file exists
            {
                WebPageDialog notesDialog = new WebPageDialog(updateChecker.NotesUrl, false);
                notesDialog.ShowDialog();
                notesDialog.Dispose();
            }
        }

        private void DocumentBeforeCloseEventHandler(Document doc)
        {
            refreshUI();
        }

        private void WindowBeforeCloseEventHandler(Microsoft.Office.Interop.Visio.Window Window)
        {
            refreshUI();
        }

        /// <summary>
        ///		Implements the OnDisconnection method of the IDTExtensibility2 interface.
        ///		Receives notification that the Add-in is being unloaded.
        /// </summary>
        /// <param name='disconnectMode'>Describes how the Add-in is being unloaded.</param>
        /// <param name='custom'>Array of parameters that are host application specific.</param>
        /// <seealso class='IDTExtensibility2' />
        public void OnDisconnection(Extensibility.ext_DisconnectMode disconnectMode, ref System.Array custom)
        {
        }

        /// <summary>
        ///		Implements the OnAddInsUpdate method of the IDTExtensibility2 interface.
        ///		Receives notification that the collection of Add-Ins has changed.
        /// </summary>
        /// <param name='custom'>Array of parameters that are host application specific.</param>
        /// <seealso class='IDTExtensibility2' />		
        public void OnAddInsUpdate(ref System.Array custom)
        {
        }

        /// <summary>
        ///		Implements the OnStartupComplete method of the IDTExtensibility2 interface.
        ///		Receives notification that the host application has completed loading.
        /// </summary>
        /// <param name='custom'>Array of parameters that are host application specific.</param>
        /// <seealso class='IDTExtensibility2' />
        public void OnStartupComplete(ref System.Array custom)
        {
        }

        /// <summary>
        ///		Implements the OnBeginShutdown method of the IDTExtensibility2 interface.
        ///		Receives notification that the host application is being unloaded.
        /// </summary>
        /// <param name='custom'>Array of parameters that are host application specific.</param>
        /// <seealso class='IDTExtensibility2' />
        public void OnBeginShutdown(ref System.Array custom)
        {
        }

        /// <summary>
        /// Passed to RegisterUiListeners on every refresh, so it lives as long as the add-in.
        /// </summary>
        private List<object> contextMenuButtons = new List<object>();

        /// <summary>
        /// Visio below major version 14 uses the command bar, which is refreshed here. From 14 on,
        /// invalidating the ribbon makes Visio call its callbacks again. The ribbon is reached
        /// through reflection because the field is typed object.
        /// </summary>
        private void refreshUI()
        {
            if (visioVersion < 14)
            {
                ToolbarBuilder.Refresh(commandBar, app);
                VisioShapeHelper.RegisterUiListeners(app, contextMenuButtons);
            }
            else
            {
                Type type = ribbon.GetType();
                type.InvokeMember(ResourceStrings.InvalidateMethodName(),
                    BindingFlags.InvokeMethod,
                    null,
                    ribbon,
                    null);
            }
        }
    }
}
