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
        private Microsoft.Office.Core.CommandBar buildMenu;

        // Late-bound add-on window used on newer Visio versions.
        private object buildWindow;

        // Major version of the running Visio.
        private double visioVersion = 0;

        bool trace = true;

        private WebServiceClient host;
        private Microsoft.Office.Interop.Visio.Application app;

        private object documentEvents;
        private object windowEvents;
        private bool initialized;

        public Connect()
        {
        }

        private void AbortDrawingEvent(Microsoft.Office.Interop.Visio.Window Window)
        {
            refreshUI();
        }

        private void DocumentCreatedEvent(Microsoft.Office.Interop.Visio.Page Page)
        {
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
            Page.BackPage = ResourceStrings.BackgroundPageName();
            VisioShapeHelper.InitializePageShapes(app);
            VisioShapeHelper.FixLegacyFormula(app);
        }

        private void DocumentOpenedEvent(Microsoft.Office.Interop.Visio.Document doc)
        {
            // batch process on start-up
            if (VisioShapeHelper.IsValidDocument(doc))
            {

                WindowActivator installer = new WindowActivator(app);
                installer.ActivateWindow();

                // hide collapsed pool shapes
                VisioShapeHelper.HideHelperWindows();
            }

            // do start-up opening when started from command line
            if (trace)
            {
                trace = false;
                // an open file is on the command-line
                bool appStartEvent = app.CommandLine.Contains(ResourceStrings.VendorName());
                if (appStartEvent && host.Endpoints.GetValue(ResourceStrings.AutoOpenDialogKey()).Equals(ResourceStrings.TrueValue()))
                {
                    new DialogLauncher(host.Endpoints).Show();
                }
            }
        }

        private void ContextChangedEvent(Microsoft.Office.Interop.Visio.Application app, int SequenceNum, String ContextString)
        {
            if (ResourceStrings.ActivateShapeDataMarker().Equals(ContextString))
            {
                new WindowActivator(this.app).ActivateWindow();
            }
            if (ContextString.StartsWith(ResourceStrings.ApplyDefaultFormulasMarker()))
            {
                int selID = VisioShapeHelper.ParseTrailingId(ContextString);
                Shape selShape = app.ActivePage.Shapes.get_ItemFromID(selID);

                VisioShapeHelper.ApplyDefaultFormulas(selShape);
            }
            if (ContextString.StartsWith(ResourceStrings.SyncConnectorFormulasMarker()))
            {
                int selID = VisioShapeHelper.ParseTrailingId(ContextString);
                Shape selShape = app.ActivePage.Shapes.get_ItemFromID(selID);

                VisioShapeHelper.SyncConnectorFormulas(selShape);
            }
            if (ContextString.StartsWith(ResourceStrings.SetSourceFormulaMarker()))
            {
                int selID = VisioShapeHelper.ParseTrailingId(ContextString);
                String pName = VisioShapeHelper.ExtractBetweenDelimiters(ContextString);
                Shape selShape = app.ActiveDocument.Pages[pName].Shapes.get_ItemFromID(selID);

                VisioShapeHelper.SetSourceFormula(selShape);
            }
            if (ContextString.StartsWith(ResourceStrings.PickShapeColorMarker()))
            {
                int pId = VisioShapeHelper.ParseTrailingId(ContextString);
                Shape pShape = app.ActivePage.Shapes.get_ItemFromID(pId);

                VisioShapeHelper.PickShapeColor(pShape);
            }
            if (ContextString.StartsWith(ResourceStrings.OpenLinkedPageMarker()))
            {
                int pId = VisioShapeHelper.ParseTrailingId(ContextString);
                Shape pShape = app.ActivePage.Shapes.get_ItemFromID(pId);
                string pText = pShape.Text;
                if (pShape.Parent is Shape)
                {
                    pText = ((Shape)pShape.Parent).Text;
                }

                VisioShapeHelper.OpenLinkedPage(pShape, pText);
            }
            if (ContextString.StartsWith(ResourceStrings.LinkGroupedShapesMarker()))
            {
                int eId = VisioShapeHelper.ParseTrailingId(ContextString);
                Shape eShape = app.ActivePage.Shapes.get_ItemFromID(eId);

                VisioShapeHelper.LinkGroupedShapes(eShape);
            }
            if (ContextString.StartsWith(ResourceStrings.RefreshUiMarker()))
            {
                refreshUI();
            }
        }

        private void ActivateHostHandler()
        {
            host.Reload();
        }

        private void OpenBpmnModelerWindowHandler()
        {
            UpdateChecker bMportal = new UpdateChecker();
            bMportal.CurrentVersion = host.Endpoints.ProductVersion;
            bMportal.ProductId = host.Endpoints.GetValue(ResourceStrings.UpdateProductIdKey());
            bMportal.FeedUrl = host.Endpoints.GetValue(ResourceStrings.UpdateFeedUrlKey());
            bMportal.CheckForUpdates();

            if (bMportal.DownloadUrl != null) //only become active if a valid file exists
            {
                ConfigurationDialog uiMgr = new ConfigurationDialog(bMportal.NotesUrl, false);
                uiMgr.ShowDialog();
                uiMgr.Dispose();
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

        private List<object> events = new List<object>();

        private void refreshUI()
        {
            if (visioVersion < 14)
            {
                ToolbarBuilder.Refresh(buildMenu, app);
                VisioShapeHelper.RegisterUiListeners(app, events);
            }
            else
            {
                Type type = buildWindow.GetType();
                type.InvokeMember(ResourceStrings.InvalidateMethodName(),
                    BindingFlags.InvokeMethod,
                    null,
                    buildWindow,
                    null);
            }
        }
    }
}
