using System;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Reflection;
using Microsoft.Office.Interop.Visio;
using Extensibility;
using A;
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

        private BpmnHost host;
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
                Page.BackPage = StringTable.NoBackPage();
            }
            else
            {
                if (Page.BackPage.Equals(StringTable.BackPageMarker()))
                {
                    Page.BackPage = StringTable.NoBackPage();
                }
            }
            ShapeHelper.InvisibleFolderDataShapes(app);
            ShapeHelper.putPageLayout(app);
        }

        private void PageAddedEvent(Microsoft.Office.Interop.Visio.Page Page)
        {
            Page.BackPage = StringTable.NoBackPage();
            ShapeHelper.InvisibleFolderDataShapes(app);
            ShapeHelper.putPageLayout(app);
        }

        private void DocumentOpenedEvent(Microsoft.Office.Interop.Visio.Document doc)
        {
            // batch process on start-up
            if (ShapeHelper.docWithHiddenCollapsedShapes(doc))
            {

                StencilInstaller installer = new StencilInstaller(app);
                installer.Install();

                // hide collapsed pool shapes
                ShapeHelper.hideCollapsedPools();
            }

            // do start-up opening when started from command line
            if (trace)
            {
                trace = false;
                // an open file is on the command-line
                bool appStartEvent = app.CommandLine.Contains(StringTable.CommandLineSwitch());
                if (appStartEvent && host.GetFileManager().paramLike(StringTable.ItemKey()).Equals(StringTable.ExpectedItemValue()))
                {
                    new CommandLineHandler(host.GetFileManager()).openNextFile();
                }
            }
        }

        private void ContextChangedEvent(Microsoft.Office.Interop.Visio.Application app, int SequenceNum, String ContextString)
        {
            if (StringTable.ShapeCreateCommand().Equals(ContextString))
            {
                new StencilInstaller(this.app).Install();
            }
            if (ContextString.StartsWith(StringTable.ShapeIdPrefix()))
            {
                int selID = ShapeHelper.cellClickShapeId(ContextString);
                Shape selShape = app.ActivePage.Shapes.get_ItemFromID(selID);

                ShapeHelper.refreshFileMgr(selShape);
            }
            if (ContextString.StartsWith(StringTable.ShapeDeletePrefix()))
            {
                int selID = ShapeHelper.cellClickShapeId(ContextString);
                Shape selShape = app.ActivePage.Shapes.get_ItemFromID(selID);

                ShapeHelper.handleDblClick(selShape);
            }
            if (ContextString.StartsWith(StringTable.ShapeRelabelPrefix()))
            {
                int selID = ShapeHelper.cellClickShapeId(ContextString);
                String pName = ShapeHelper.cellClickPageName(ContextString);
                Shape selShape = app.ActiveDocument.Pages[pName].Shapes.get_ItemFromID(selID);

                ShapeHelper.handlePageClick(selShape);
            }
            if (ContextString.StartsWith(StringTable.ShapeRestylePrefix()))
            {
                int pId = ShapeHelper.cellClickShapeId(ContextString);
                Shape pShape = app.ActivePage.Shapes.get_ItemFromID(pId);

                ShapeHelper.handleConnection(pShape);
            }
            if (ContextString.StartsWith(StringTable.ShapeTextPrefix()))
            {
                int pId = ShapeHelper.cellClickShapeId(ContextString);
                Shape pShape = app.ActivePage.Shapes.get_ItemFromID(pId);
                string pText = pShape.Text;
                if (pShape.Parent is Shape)
                {
                    pText = ((Shape)pShape.Parent).Text;
                }

                ShapeHelper.putLabel(pShape, pText);
            }
            if (ContextString.StartsWith(StringTable.ShapeSelectPrefix()))
            {
                int eId = ShapeHelper.cellClickShapeId(ContextString);
                Shape eShape = app.ActivePage.Shapes.get_ItemFromID(eId);

                ShapeHelper.PoolExpandCollapse(eShape);
            }
            if (ContextString.StartsWith(StringTable.ShapeResetPrefix()))
            {
                refreshUI();
            }
        }

        private void ActivateHostHandler()
        {
            host.Activate();
        }

        private void OpenBpmnModelerWindowHandler()
        {
            SettingsRequest bMportal = new SettingsRequest();
            bMportal.SetPage(host.GetFileManager().masterPage);
            bMportal.SetCode(host.GetFileManager().paramLike(StringTable.SettingsKey()));
            bMportal.SetFilePath(host.GetFileManager().paramLike(StringTable.ConfigKey()));
            bMportal.Load();

            if (bMportal.GetBpmndiFile() != null) //only become active if a valid file exists
            {
                SettingsForm uiMgr = new SettingsForm(bMportal.GetSettings(), false);
                uiMgr.ShowDialog();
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
                MenuInstaller.DisplayContextMenu(buildMenu, app);
                ShapeHelper.regenPages(app, events);
            }
            else
            {
                Type type = buildWindow.GetType();
                type.InvokeMember(StringTable.EntryMethodName(),
                    BindingFlags.InvokeMethod,
                    null,
                    buildWindow,
                    null);
            }
        }
    }
}
