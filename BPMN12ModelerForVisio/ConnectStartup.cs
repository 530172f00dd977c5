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
            visioVersion = double.Parse(app.Version.Substring(0, app.Version.IndexOf(ResourceStrings.VersionSeparator())));

            RegistrySettings settings = new RegistrySettings();
            settings.vendorName = ResourceStrings.VendorName();
            settings.applicationName = ResourceStrings.ApplicationName();
            VisioShapeHelper.Resources = settings;
            VisioShapeHelper.VisioApp = app;
            host = new WebServiceClient(settings.GetValue(ResourceStrings.EndpointAddressKey()), app, settings);

            app.MarkerEvent += ContextChangedEvent;
            documentEvents = new DocumentEventHandler(DocumentOpenedEvent);
            app.DocumentOpened += (DocumentEventHandler)documentEvents;
            app.DocumentCreated += (DocumentEventHandler)documentEvents;
            app.BeforeDocumentClose += DocumentBeforeCloseEventHandler;
            app.PageChanged += DocumentCreatedEvent;
            app.PageAdded += PageAddedEvent;
            windowEvents = new WindowEventHandler(AbortDrawingEvent);
            app.WindowActivated += (WindowEventHandler)windowEvents;
            app.WindowChanged += (WindowEventHandler)windowEvents;
            app.BeforeWindowClosed += WindowBeforeCloseEventHandler;
            app.AppDeactivated += ActivateHostHandler;

            if (visioVersion >= 14)
            {
                buildWindow = new BPMN20ModelerForVisio.BPIRibbon();
                buildWindow.GetType().InvokeMember(ResourceStrings.RibbonClientProperty(), BindingFlags.SetProperty, null, buildWindow, new object[] { host });
                buildWindow.GetType().InvokeMember(ResourceStrings.RibbonApplicationProperty(), BindingFlags.SetProperty, null, buildWindow, new object[] { app });
                app.GetType().InvokeMember(ResourceStrings.RegisterRibbonMethod(), BindingFlags.InvokeMethod, null, app, new object[] { buildWindow, null, VisRibbonXModes.visRXModeDrawing, ResourceStrings.ApplicationName() });
            }
            else
            {
                buildMenu = ToolbarBuilder.Build(app, host);
                refreshUI();
            }
            initialized = true;
            OpenBpmnModelerWindowHandler();
        }
    }
}
