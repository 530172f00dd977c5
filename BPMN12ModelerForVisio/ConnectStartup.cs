/*
 * Starts the add-in when Visio loads it. It reads the host's major version and builds one
 * registry-backed settings object, which is shared by the shape helper and the web service client.
 * It then subscribes the class's handlers to document, page, window, marker and deactivation
 * events. Finally it builds a ribbon when the major version is 14 or later, and a command bar
 * otherwise. The initialized flag is set only after that interface exists, and the update check
 * runs last.
 */
using System.Reflection;
using Microsoft.Office.Interop.Visio;
using Extensibility;
using Converter;

namespace BPMN12ModelerForVisio
{
    public partial class Connect
    {
        /// <summary>
        ///		Implements the OnConnection method of the IDTExtensibility2 interface.
        ///		Receives notification that the Add-in is being loaded.
        /// </summary>
        /// <param name='application'>Root object of the host application.</param>
        /// <param name='connectMode'>Describes how the Add-in is being loaded.</param>
        /// <param name='addInInst'>Object representing this Add-in.</param>
        /// <param name='custom'>Array of parameters that are host application specific.</param>
        /// <seealso class='IDTExtensibility2' />
        public void OnConnection(object application, Extensibility.ext_ConnectMode connectMode, object addInInst, ref System.Array custom)
        {
            app = (Microsoft.Office.Interop.Visio.Application)application;
            // Keeps only the text before the first version separator, so with a "." separator
            // "14.0" gives 14. Version must contain the separator; otherwise IndexOf returns -1
            // and Substring throws.
            visioVersion = double.Parse(app.Version.Substring(0, app.Version.IndexOf(ResourceStrings.VersionSeparator())));

            RegistrySettings settings = new RegistrySettings();
            settings.vendorName = ResourceStrings.VendorName();
            settings.applicationName = ResourceStrings.ApplicationName();
            // The same settings instance goes to the shape helper and to the client below, so all
            // of them read and write under one registry key path.
            VisioShapeHelper.Settings = settings;
            VisioShapeHelper.VisioApp = app;
            client = new WebServiceClient(settings.GetValue(ResourceStrings.EndpointAddressKey()), app, settings);

            app.MarkerEvent += MarkerEvent;
            // One delegate instance serves both DocumentOpened and DocumentCreated. Keeping it in
            // a field lets that same instance be passed to -= for each event.
            documentEvents = new DocumentEventHandler(DocumentOpenedEvent);
            app.DocumentOpened += (DocumentEventHandler)documentEvents;
            app.DocumentCreated += (DocumentEventHandler)documentEvents;
            app.BeforeDocumentClose += DocumentBeforeCloseEventHandler;
            app.PageChanged += PageChangedEvent;
            app.PageAdded += PageAddedEvent;
            windowEvents = new WindowEventHandler(WindowChangedEvent);
            app.WindowActivated += (WindowEventHandler)windowEvents;
            app.WindowChanged += (WindowEventHandler)windowEvents;
            app.BeforeWindowClosed += WindowBeforeCloseEventHandler;
            app.AppDeactivated += AppDeactivatedHandler;

            if (visioVersion >= 14)
            {
                ribbon = new BPMN20ModelerForVisio.BPIRibbon();
                // The client and application are set by reflection, with property names taken from
                // ResourceStrings. Both must be set before the ribbon is registered in drawing
                // mode below.
                ribbon.GetType().InvokeMember(ResourceStrings.RibbonClientProperty(), BindingFlags.SetProperty, null, ribbon, new object[] { client });
                ribbon.GetType().InvokeMember(ResourceStrings.RibbonApplicationProperty(), BindingFlags.SetProperty, null, ribbon, new object[] { app });
                app.GetType().InvokeMember(ResourceStrings.RegisterRibbonMethod(), BindingFlags.InvokeMethod, null, app, new object[] { ribbon, null, VisRibbonXModes.visRXModeDrawing, ResourceStrings.ApplicationName() });
            }
            else
            {
                commandBar = ToolbarBuilder.Build(app, client);
                refreshUI();
            }
            // Set only after the ribbon or toolbar is built, just before the update check starts.
            initialized = true;
            RunUpdateCheck();
        }
    }
}
