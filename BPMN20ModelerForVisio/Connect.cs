/*
 * Serves as the COM add-in entry point that Visio loads through IDTExtensibility2. OnConnection
 * reads the host version, writes a load-behavior registry value, and builds shared registry
 * settings and the web service client. It then subscribes to Visio events and either registers a
 * BPIRibbon for major version 14 and later or builds a command bar, and finally runs an update
 * check. Marker events are dispatched by context-string prefix to VisioShapeHelper operations on a
 * shape found by id. Page events enforce the background page, and window and save events refresh
 * the UI. RefreshRibbonState uses the same version number to choose between refreshing the toolbar
 * and invalidating the ribbon.
 */
using Microsoft.Office.Core;
using Microsoft.Office.Interop.Visio;
using System.Windows.Forms;
using Microsoft.Win32;

using Extensibility;
using System;
using System.Runtime.InteropServices;

using System.Collections.Generic;
using System.Reflection;

using Converter;
using Shape = Microsoft.Office.Interop.Visio.Shape;

using System.Security.Principal;

namespace BPMN20ModelerForVisio
{
    /// <summary>
    /// Office creates the add-in through this COM GUID and ProgId, so changing either detaches it
    /// from its registration.
    /// </summary>
    [GuidAttribute("97C2239F-C204-4E90-A9D0-ECA527346254"), ProgId("BPMN20ModelerForVisio.Connect")]
    public class Connect : Object, Extensibility.IDTExtensibility2
    {
        /// <summary>
        /// Assigned only on the pre-14 path in OnConnection.
        /// </summary>
        Microsoft.Office.Core.CommandBar myDrawingCommandBar;
        /// <summary>
        /// Typed as object and reached only through reflection; it is assigned only when the major
        /// version is 14 or higher.
        /// </summary>
        object ribbon;
        /// <summary>
        /// Holds the major version parsed from Visio's version string, for example 14 from "14.0".
        /// </summary>
        double visioVersionAsNumber;
        WebServiceClient businessProcessIncubatorClient;
        /// <summary>
        /// Cleared on the first DocumentOpened, so the test-run dialog check happens once per
        /// session.
        /// </summary>
        private bool firstOpen = true;
        private Microsoft.Office.Interop.Visio.Application visioApplication;
        /// <summary>
        /// The same list instance is handed to RegisterUiListeners on every refresh, so whatever it
        /// collects persists for the add-in's lifetime.
        /// </summary>
        private List<Object> contextMenuButtons = new List<Object>();
        /// <summary>
        /// Holding these delegates in fields keeps them reachable for as long as the Connect
        /// instance lives.
        /// </summary>
        private Object onDeactivateProxy;
        private Object onDocOpenedProxy;

        public Connect()
        {
            //The Add-In Constructor
        }

        private void OnWindowActivatedHandler(Microsoft.Office.Interop.Visio.Window Window)
        {
            RefreshRibbonState();
        }

        /// <summary>
        /// Each marker test is a separate if, not else-if, so a context string matching several
        /// prefixes triggers each matching action in order. The shape-data marker must match
        /// exactly; the rest are prefixes followed by a shape id that ParseTrailingId reads from
        /// the end of the string.
        /// </summary>
        void OnMarkerEventHandler(Microsoft.Office.Interop.Visio.Application app, int SequenceNum, string ContextString)
        {
            if (ResourceStrings.ActivateShapeDataMarker().Equals(ContextString))
            {
                new WindowActivator(visioApplication).ActivateWindow();
            }
            if (ContextString.StartsWith(ResourceStrings.ApplyDefaultFormulasMarker()))
            {
                int shapeId = VisioShapeHelper.ParseTrailingId(ContextString);
                // The id is resolved on the active page, so the marker must refer to a shape on
                // the page currently shown.
                Shape shape = app.ActivePage.Shapes.ItemFromID[shapeId];
                VisioShapeHelper.ApplyDefaultFormulas(shape);
            }
            if (ContextString.StartsWith(ResourceStrings.SyncConnectorFormulasMarker()))
            {
                int shapeId = VisioShapeHelper.ParseTrailingId(ContextString);
                Shape shape = app.ActivePage.Shapes.ItemFromID[shapeId];
                VisioShapeHelper.SyncConnectorFormulas(shape);
            }
            if (ContextString.StartsWith(ResourceStrings.SetSourceFormulaMarker()))
            {
                int shapeId = VisioShapeHelper.ParseTrailingId(ContextString);
                // This marker also carries a page name between delimiters. The shape is looked up
                // on that named page of the active document rather than on the active page.
                string pageName = VisioShapeHelper.ExtractBetweenDelimiters(ContextString);
                Shape shape = app.ActiveDocument.Pages.Item[pageName].Shapes.ItemFromID[shapeId];
                VisioShapeHelper.SetSourceFormula(shape);
            }
            if (ContextString.StartsWith(ResourceStrings.PickShapeColorMarker()))
            {
                int shapeId = VisioShapeHelper.ParseTrailingId(ContextString);
                Shape shape = app.ActivePage.Shapes.ItemFromID[shapeId];
                VisioShapeHelper.PickShapeColor(shape);
            }
            if (ContextString.StartsWith(ResourceStrings.OpenLinkedPageMarker()))
            {
                int shapeId = VisioShapeHelper.ParseTrailingId(ContextString);
                Shape shape = app.ActivePage.Shapes.ItemFromID[shapeId];
                string proposedTitle = shape.Text;
                // For a shape inside a group the parent group's text is proposed as the title;
                // otherwise the shape's own text is used.
                if (shape.Parent is Shape)
                {
                    proposedTitle = ((Shape) shape.Parent).Text;
                }
                VisioShapeHelper.OpenLinkedPage(shape, proposedTitle);
            }
            if (ContextString.StartsWith(ResourceStrings.LinkGroupedShapesMarker()))
            {
                int shapeId = VisioShapeHelper.ParseTrailingId(ContextString);
                Shape shape = app.ActivePage.Shapes.ItemFromID[shapeId];
                VisioShapeHelper.LinkGroupedShapes(shape);
            }

            if (ContextString.StartsWith(ResourceStrings.RefreshUiMarker()))
            {
                RefreshRibbonState();
            }
        }

        /// <summary>
        /// Subscribed to both DocumentOpened and DocumentCreated. Documents not accepted by
        /// IsValidDocument are ignored.
        /// </summary>
        void docOpenedEventEntryPoint(Microsoft.Office.Interop.Visio.Document doc)
        {
            if (VisioShapeHelper.IsValidDocument(doc))
            {
                new WindowActivator(visioApplication).ActivateWindow();
                VisioShapeHelper.HideHelperWindows();
                VisioShapeHelper.OpenRequiredWindows(visioApplication, businessProcessIncubatorClient.Settings);
                string fileVersion = VisioShapeHelper.ExtractDocumentVersion(doc);
                string libVersion = VisioShapeHelper.GetLibraryVersion();
                // Versions are compared as strings, and only a result of exactly 1 counts.
                // Example: library "2.1" against file "2.0" returns 1, so when macros are disabled
                // the user is asked about upgrading. The answer Yes runs ExportDocumentWithTool,
                // while equal or older library versions never prompt.
                if ((libVersion.CompareTo(fileVersion) == 1) && (!doc.MacrosEnabled))
                    if (MessageBox.Show(ResourceStrings.UpgradeQuestionStart() + fileVersion + ResourceStrings.UpgradeQuestionMiddle() + libVersion + ResourceStrings.UpgradeQuestionEnd(), VisioShapeHelper.Settings.GetValue(ResourceStrings.RibbonTabLabelKey()), System.Windows.Forms.MessageBoxButtons.YesNo) == DialogResult.Yes)
                    {
                        VisioShapeHelper.ExportDocumentWithTool(doc);
                    }
            }
        }

        /// <summary>
        /// Subscribed only to DocumentOpened, alongside docOpenedEventEntryPoint, so an opened
        /// valid document goes through window activation and helper hiding in both handlers. The
        /// firstOpen check runs for any document, valid or not.
        /// </summary>
        private void onDocOpenedEventEntryPoint(Microsoft.Office.Interop.Visio.Document doc)
        {
            if (VisioShapeHelper.IsValidDocument(doc))
            {
                new WindowActivator(visioApplication).ActivateWindow();
                VisioShapeHelper.HideHelperWindows();
            }
            if (firstOpen)
            {
                firstOpen = false;
                bool isTestRun = visioApplication.CommandLine.Contains(ResourceStrings.VendorName());
                // Opens the dialog only when the command line contains the vendor name and the
                // auto-open setting equals the configured true value.
                if (isTestRun && businessProcessIncubatorClient.Settings.GetValue(ResourceStrings.AutoOpenDialogKey()).Equals(ResourceStrings.TrueValue()))
                {
                    new DialogLauncher(businessProcessIncubatorClient.Settings).Show();
                }
            }
        }

        /// <summary>
        /// A page with no background page, or with the designated no-back-page name, gets the
        /// configured background page. This is set before the helpers run so they see the
        /// assignment.
        /// </summary>
        private void OnPageChangedHandler(Microsoft.Office.Interop.Visio.Page Page)
        {
            if (Page.BackPage == null)
            {
                Page.BackPage = ResourceStrings.BackgroundPageName();
            }
            else if (Page.BackPage.Equals(ResourceStrings.NoBackPageName()))
            {
                Page.BackPage = ResourceStrings.BackgroundPageName();
            }
            VisioShapeHelper.InitializePageShapes(visioApplication);
            // Both helpers receive the application rather than this page.
            VisioShapeHelper.FixLegacyFormula(visioApplication);
        }

        void OnPageAddedHandler(Microsoft.Office.Interop.Visio.Page Page)
        {
            // Unlike OnPageChangedHandler, a newly added page gets the background page
            // unconditionally.
            Page.BackPage = ResourceStrings.BackgroundPageName();
            VisioShapeHelper.InitializePageShapes(visioApplication);
            VisioShapeHelper.FixLegacyFormula(visioApplication);
        }

        void OnDocumentSaveHandler(Microsoft.Office.Interop.Visio.Document doc)
        {
            RefreshRibbonState();
        }

        private void OnWindowChangedHandler(Microsoft.Office.Interop.Visio.Window Window)
        {
            RefreshRibbonState();
        }

        /// <summary>
        /// Implements the OnConnection method of the IDTExtensibility2 interface. Receives notification that the Add-in is being loaded.
        /// </summary>
        /// <param name='application'>Root object of the host application</param>
        /// <param name='connectMode'>Describes how the Add-in is being loaded</param>
        /// <param name='addInInst'>Object representing this Add-in</param>
        /// <param name='custom'>Array of parameters that are host application specific</param>
        /// <returns></returns>
        /// <remarks></remarks>
        public void OnConnection(object application, Extensibility.ext_ConnectMode connectMode, object addInInst, ref System.Array custom)
        {
            // Throws InvalidCastException if the host is not Visio.
            visioApplication = (Microsoft.Office.Interop.Visio.Application)application;
            string version = visioApplication.Version;
            // Takes the text before the first separator, so "14.0" gives 14. If the separator is
            // absent, IndexOf returns -1 and Substring throws ArgumentOutOfRangeException.
            visioVersionAsNumber = double.Parse(version.Substring(0, version.IndexOf(ResourceStrings.VersionSeparator())));
            // CreateSubKey opens or creates the key under HKEY_CURRENT_USER, and using disposes
            // it. The parsed int is written as a DWORD value.
            using (RegistryKey addinKey = Registry.CurrentUser.CreateSubKey(ResourceStrings.AddinKeyPath()))
            {
                addinKey.SetValue(ResourceStrings.LoadBehaviorName(), int.Parse(ResourceStrings.LoadBehaviorValue()));
            }

            // This single settings instance is shared by the static VisioShapeHelper and the
            // client, and the client is built with the endpoint address read from it.
            RegistrySettings settings = new RegistrySettings();
            settings.vendorName = ResourceStrings.VendorName();
            settings.applicationName = ResourceStrings.ApplicationName();
            VisioShapeHelper.Settings = settings;
            VisioShapeHelper.VisioApp = visioApplication;
            businessProcessIncubatorClient = new WebServiceClient(settings.GetValue(ResourceStrings.EndpointAddressKey()), visioApplication, settings);

            visioApplication.MarkerEvent += OnMarkerEventHandler;
            // docOpenedEventEntryPoint handles both created and opened documents, while
            // onDocOpenedEventEntryPoint below handles opened ones only.
            visioApplication.DocumentOpened += docOpenedEventEntryPoint;
            visioApplication.DocumentCreated += docOpenedEventEntryPoint;
            onDocOpenedProxy = new DocumentEventHandler(onDocOpenedEventEntryPoint);
            visioApplication.DocumentOpened += (DocumentEventHandler)onDocOpenedProxy;
            visioApplication.PageChanged += OnPageChangedHandler;
            visioApplication.PageAdded += OnPageAddedHandler;
            visioApplication.DocumentSaved += OnDocumentSaveHandler;
            visioApplication.WindowChanged += OnWindowChangedHandler;
            visioApplication.WindowActivated += OnWindowActivatedHandler;
            onDeactivateProxy = new AppEventHandler(OnDeactivate);
            // When Visio loses activation, OnDeactivate reloads the client.
            visioApplication.AppDeactivated += (AppEventHandler)onDeactivateProxy;

            // Sets the ribbon's client and application properties, then calls the registration
            // method, all by name through reflection, passing the drawing mode and the application
            // name. The properties must be set before registration because GetCustomUI reads the
            // client's settings.
            if (visioVersionAsNumber >= 14)
            {
                ribbon = new BPIRibbon();
                ribbon.GetType().InvokeMember(ResourceStrings.RibbonClientProperty(), BindingFlags.SetProperty, null, ribbon, new object[] { businessProcessIncubatorClient });
                ribbon.GetType().InvokeMember(ResourceStrings.RibbonApplicationProperty(), BindingFlags.SetProperty, null, ribbon, new object[] { visioApplication });
                visioApplication.GetType().InvokeMember(ResourceStrings.RegisterRibbonMethod(), BindingFlags.InvokeMethod, null, visioApplication, new object[] { ribbon, null, VisRibbonXModes.visRXModeDrawing, ResourceStrings.ApplicationName() });
            }
            else
            {
                // On the toolbar path the UI is refreshed once right after the command bar is
                // built.
                myDrawingCommandBar = ToolbarBuilder.Build(visioApplication, businessProcessIncubatorClient);
                RefreshRibbonState();
            }
            // Runs synchronously inside OnConnection, so a modal release-notes dialog can appear
            // while the add-in is still loading.
            RunUpdateCheck();
        }

        /// <summary>
        /// Implements the OnDisconnection method of the IDTExtensibility2 interface. Receives notification that the Add-in is being unloaded.
        /// </summary>
        /// <param name='disconnectMode'>Describes how the Add-in is being unloaded</param>
        /// <param name='custom'>Array of parameters that are host application specific</param>
        /// <returns></returns>
        /// <remarks></remarks>
        public void OnDisconnection(Extensibility.ext_DisconnectMode disconnectMode, ref System.Array custom)
        {
        }

        /// <summary>
        /// Implements the OnAddInsUpdate method of the IDTExtensibility2 interface. Receives notification that the collection of Add-ins has changed.
        /// </summary>
        /// <param name='custom'>Array of parameters that are host application specific</param>
        /// <returns></returns>
        /// <remarks></remarks>
        public void OnAddInsUpdate(ref System.Array custom)
        {
        }

        /// <summary>
        /// Implements the OnStartupComplete method of the IDTExtensibility2 interface. Receives notification that the host application has completed loading.
        /// </summary>
        /// <param name='custom'>Array of parameters that are host application specific</param>
        /// <returns></returns>
        /// <remarks></remarks>
        public void OnStartupComplete(ref System.Array custom)
        {
        }

        /// <summary>
        /// Implements the OnBeginShutdown method of the IDTExtensibility2 interface. Receives notification that the host application is being unloaded.
        /// </summary>
        /// <param name='custom'>Array of parameters that are host application specific</param>
        /// <returns></returns>
        /// <remarks></remarks>
        public void OnBeginShutdown(ref System.Array custom)
        {
        }

        void OnDeactivate()
        {
            businessProcessIncubatorClient.Reload();
        }

        private void RunUpdateCheck()
        {
            UpdateChecker updateChecker = new UpdateChecker();
            updateChecker.CurrentVersion = businessProcessIncubatorClient.Settings.ProductVersion;
            updateChecker.ProductId = businessProcessIncubatorClient.Settings.GetValue(ResourceStrings.UpdateProductIdKey());
            updateChecker.FeedUrl = businessProcessIncubatorClient.Settings.GetValue(ResourceStrings.UpdateFeedUrlKey());
            updateChecker.CheckForUpdates();
            // A non-null DownloadUrl marks an available update. The notes dialog is shown modally
            // and then disposed.
            if (updateChecker.DownloadUrl != null)
            {
                WebPageDialog notesDialog = new WebPageDialog(updateChecker.NotesUrl, false);
                notesDialog.ShowDialog();
                notesDialog.Dispose();
            }
        }

        /// <summary>
        /// Below version 14 this refreshes the command bar and re-registers the UI listeners with
        /// the shared list. Otherwise it invokes the ribbon's Invalidate by reflection; if the
        /// ribbon has not loaded yet, the NullReferenceException thrown there arrives wrapped in a
        /// TargetInvocationException.
        /// </summary>
        void RefreshRibbonState()
        {
            if (visioVersionAsNumber < 14)
            {
                ToolbarBuilder.Refresh(myDrawingCommandBar, visioApplication);
                VisioShapeHelper.RegisterUiListeners(visioApplication, contextMenuButtons);
            }
            else
            {
                ribbon.GetType().InvokeMember(ResourceStrings.InvalidateMethodName(), BindingFlags.InvokeMethod, null, ribbon, null);
            }
        }
    }
} 
