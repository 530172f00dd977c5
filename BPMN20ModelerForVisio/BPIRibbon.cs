/*
 * Acts as the Office ribbon callback object for the Visio add-in. GetCustomUI fills a ribbon XML
 * template with a tab id and label from the client's settings. Visio then calls the other public
 * methods when the ribbon loads, when a control is clicked, and when it asks whether a control is
 * enabled, what dynamic menu XML to show, or which image to draw. The client and Visio application
 * must be set through the two properties before any callback runs, because every method uses them
 * without a null check. The IRibbonUI saved in Ribbon_Load is what Invalidate needs.
 */
using Microsoft.Office.Core;
using Microsoft.Office.Interop.Visio;

using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using stdole;

using System.Windows.Forms;

using System.Collections.Generic;

using System.Diagnostics;
using Converter;
using Shape = Microsoft.Office.Interop.Visio.Shape;

namespace BPMN20ModelerForVisio
{
    /// <summary>
    /// COM visibility lets the host reach these members through COM. Office looks up ribbon
    /// callbacks by the method names given in the ribbon XML, so each public callback must keep its
    /// name and the parameter shape Office expects.
    /// </summary>
    [ComVisible(true)]
    public class BPIRibbon : IRibbonExtensibility 
    {
        /// <summary>
        /// Supplies the settings used for the tab id, tab label and documentation URL. Connect
        /// assigns it through the BusinessProcessIncubatorClient property right after construction.
        /// </summary>
        private WebServiceClient businessProcessIncubatorClient;
        private Microsoft.Office.Interop.Visio.Application visioApplication;
        /// <summary>
        /// Stays null until Ribbon_Load runs, so calling Invalidate before the ribbon has loaded
        /// throws a NullReferenceException.
        /// </summary>
        private IRibbonUI ribbon;

        /// <summary>
        /// RibbonID is ignored, so the same template is returned for every ribbon. The tab id fills
        /// placeholder {0} and the label fills {1}, which means any literal braces in the template
        /// must be doubled or string.Format throws.
        /// </summary>
        public string GetCustomUI(string RibbonID)
        {
            String ribbonXml = ResourceStrings.BusinessProcessIncubatorRibbon();
                 return string.Format(ribbonXml, new Object[] { businessProcessIncubatorClient.Settings.GetValue(ResourceStrings.RibbonTabIdKey()), businessProcessIncubatorClient.Settings.GetValue(ResourceStrings.RibbonTabLabelKey())});
        }

        public void ShowAboutDialog(IRibbonControl control)
        {
            new VisioWindowOwner(visioApplication, businessProcessIncubatorClient).Launch();
        }

        /// <summary>
        /// Like the other click handlers except LinkToExistingSubProcess, this ignores the control
        /// argument.
        /// </summary>
        public void ShowSettingDialog(IRibbonControl control)
        {
            new RegistrationCommand().ShowRegistration();
        }

        public void OpenServiceSelector(IRibbonControl control)
        {
            new ServiceSelectorDialog(visioApplication, businessProcessIncubatorClient, false).Show();
        }

        /// <summary>
        /// The URL is the configured base value followed by the documentation page. Any exception
        /// from Process.Start, for example a missing setting or no registered handler, becomes a
        /// message box instead of propagating into Visio.
        /// </summary>
        public void ShowDocumentation(IRibbonControl control)
        {
            try
            {
                System.Diagnostics.Process.Start(businessProcessIncubatorClient.Settings.GetValue(ResourceStrings.DocumentationUrlKey()) + ResourceStrings.DocumentationPage());
            }
            catch (System.Exception)
            {
                    MessageDialog.ShowMessage(ResourceStrings.ErrorCouldntLoadDocumentation());
            }
        }

        public void GotoMyAccount(Microsoft.Office.Core.IRibbonControl control)
        {
            try
            {
                new MyAccountLauncher(businessProcessIncubatorClient).Show();
            }
            catch (System.Exception)
            {
                MessageDialog.ShowMessage(ResourceStrings.ErrorCouldntLoadMyAccountPage());
            }
        }
        /// <summary>
        /// Acts on Selection[1], Visio's 1-based first item, and relies on GetEnabled enabling this
        /// button only when exactly one shape is selected. A shape with a background master has its
        /// overlapping shapes collected and moved to a new page. Any other shape instead navigates
        /// to its linked page.
        /// </summary>
        public void CreateNewSubProcess(Microsoft.Office.Core.IRibbonControl control)
        {
            if (VisioShapeHelper.HasBackgroundMaster(visioApplication.ActiveWindow.Selection[1]))
            {
                List<Shape> shapesInPool = null;
                Shape selectedShape = visioApplication.ActiveWindow.Selection[1];
                shapesInPool = VisioShapeHelper.FindOverlappingShapes(selectedShape);
                // The selected shape is added to the list so it is passed to the move together
                // with the shapes it overlaps.
                shapesInPool.Add(selectedShape);
                VisioShapeHelper.MoveSelectionToNewPage(visioApplication, selectedShape, shapesInPool);
                // The original is deleted only after MoveSelectionToNewPage returns, so the shape
                // is still valid while the move uses it.
                selectedShape.Delete();
            }
            else
            {
              VisioShapeHelper.NavigateToShapePage(visioApplication.ActiveWindow.Selection[1]);
            }

        }

        public void CreateSubProcessFromSelection(Microsoft.Office.Core.IRibbonControl control)
        {
            // Passes null as the anchor shape and the whole active selection as the list.
            // GetEnabled enables this only for more than one selected shape in a valid document.
            VisioShapeHelper.MoveSelectionToNewPage(visioApplication, null, VisioShapeHelper.ToShapeList(visioApplication.ActiveWindow.Selection));
        }

        public void UnlinkSubProcess(Microsoft.Office.Core.IRibbonControl control)
        {
            VisioShapeHelper.ClearPageLink(visioApplication.ActiveWindow.Selection[1]);
        }
        public void LinkToExistingSubProcess(Microsoft.Office.Core.IRibbonControl control)
        {
            // control.Tag carries whatever the dynamic menu built by GetPageContent attached to
            // the clicked button.
            VisioShapeHelper.LinkShapeToPage(visioApplication.ActiveWindow.Selection[1], control.Tag);
        }

        /// <summary>
        /// Office calls this once when the ribbon loads.
        /// </summary>
        public void Ribbon_Load(IRibbonUI ribbon)
        {
            this.ribbon = ribbon;

            // Activate the Business Process Tools Ribbon-Tab if it is command line parameteter.
            // This is used for the clean system deployment verification tests
            if (visioApplication.CommandLine.Contains(ResourceStrings.VendorName()))
            {
                // The qualified-tab form of activation needs both the tab id from settings and the
                // ribbon namespace.
                ribbon.ActivateTabQ(businessProcessIncubatorClient.Settings.GetValue(ResourceStrings.RibbonTabIdKey()), ResourceStrings.RibbonNamespace());
            }
        }

        /// <summary>
        /// All four flags are recomputed on every call, then the control id picks one.
        /// doSubprocessOfSelection and doRelink use the same test: exactly one selected shape that
        /// is either a process shape, or an activity shape whose master name does not contain the
        /// collaboration type. doCreateNewSubProcessEnabled also requires the activity kind to
        /// equal the subprocess id. Example: one selected task activity whose kind is not a
        /// subprocess enables the menu, single-selection and relink, but not create-new.
        /// </summary>
        public bool GetEnabled(Microsoft.Office.Core.IRibbonControl control)
        {
            bool doCreateNewSubProcessEnabled = false;
            if (visioApplication.ActiveDocument != null && visioApplication.ActiveWindow.Selection.Count == 1)
            {
                Shape shape = visioApplication.ActiveWindow.Selection[1];
                string activityKind = VisioShapeHelper.GetShapeCellValue(shape, ResourceStrings.ActivityKindAttributeKey());
                // Short-circuit evaluation means shape.Master.NameU is read only when the activity
                // attribute matches the activity stencil id.
                doCreateNewSubProcessEnabled = (ResourceStrings.ProcessStencilId().Equals(VisioShapeHelper.GetShapeCellValue(shape, ResourceStrings.ShapeTypeAttribute())) || (ResourceStrings.ActivityStencilId().Equals(VisioShapeHelper.GetShapeCellValue(shape, ResourceStrings.ActivityAttributeKey())) && !shape.Master.NameU.Contains(ResourceStrings.CollaborationType())))
                            && (ResourceStrings.SubProcessStencilId().Equals(activityKind));
            }

            // Multiple selection requires more than one shape and a document that VisioShapeHelper
            // accepts as valid.
            bool doCreateSubProcessFromSelectionEnabled = visioApplication.ActiveDocument != null && VisioShapeHelper.IsValidDocument(visioApplication.ActiveDocument) && visioApplication.ActiveWindow.Selection.Count > 1;

            bool doSubprocessOfSelection = false;
            if (visioApplication.ActiveDocument != null && visioApplication.ActiveWindow.Selection.Count == 1)
            {
                Shape shape = visioApplication.ActiveWindow.Selection[1];
                doSubprocessOfSelection = ResourceStrings.ProcessStencilId().Equals(VisioShapeHelper.GetShapeCellValue(shape, ResourceStrings.ShapeTypeAttribute())) || (ResourceStrings.ActivityStencilId().Equals(VisioShapeHelper.GetShapeCellValue(shape, ResourceStrings.ActivityAttributeKey())) && !shape.Master.NameU.Contains(ResourceStrings.CollaborationType()));
            }
            bool doRelink = false;
            if (visioApplication.ActiveDocument != null && visioApplication.ActiveWindow.Selection.Count == 1)
            {
                Shape shape = visioApplication.ActiveWindow.Selection[1];
                doRelink = ResourceStrings.ProcessStencilId().Equals(VisioShapeHelper.GetShapeCellValue(shape, ResourceStrings.ShapeTypeAttribute())) || (ResourceStrings.ActivityStencilId().Equals(VisioShapeHelper.GetShapeCellValue(shape, ResourceStrings.ActivityAttributeKey())) && !shape.Master.NameU.Contains(ResourceStrings.CollaborationType()));
            }

            string controlId = control.Id;
            // The == comparison on strings checks values, not references. The sub-process menu is
            // enabled if any of its four entries would be.
            if (controlId == ResourceStrings.MenuSubProcessId())
            {
                return doCreateNewSubProcessEnabled || doCreateSubProcessFromSelectionEnabled || doSubprocessOfSelection || doRelink;
            }
            if (controlId == ResourceStrings.ButtonCreateNewSubprocessId())
            {
                return doCreateNewSubProcessEnabled;
            }
            if (controlId == ResourceStrings.ButtonCreateSubprocessFromMultipleSelectionId())
            {
                return doCreateSubProcessFromSelectionEnabled;
            }
            if (controlId == ResourceStrings.ButtonCreateSubprocessFromSingleSelectionId())
            {
                return doSubprocessOfSelection;
            }
            if (controlId == ResourceStrings.ButtonReLinkSubprocessId())
            {
                return doRelink;
            }
            // Any other control is enabled whenever a document is open.
            return visioApplication.ActiveDocument != null;
        }

        /// <summary>
        /// Connect sets both of these properties by reflection using names taken from
        /// ResourceStrings, so those names must keep matching these property names.
        /// </summary>
        public WebServiceClient BusinessProcessIncubatorClient
        {
            get
            {
                return businessProcessIncubatorClient;
            }
            set
            {
                businessProcessIncubatorClient = value;
            }
        }

        public Microsoft.Office.Interop.Visio.Application VisioApplication
        {
            get
            {
                return visioApplication;
            }
            set
            {
                visioApplication = value;
            }
        }

        /// <summary>
        /// Makes Office re-query every callback, such as GetEnabled and GetContent. Connect calls
        /// it by reflection whenever the window, selection or save state changes.
        /// </summary>
        public void Invalidate()
        {
            ribbon.Invalidate();
        }

        
        /// <summary>
        /// Builds the static sub-process menu XML by concatenating fragments in a fixed order:
        /// header, two create buttons, separator, unlink button, link submenu, footer.
        /// </summary>
        public String GetContent(Microsoft.Office.Core.IRibbonControl control)
        {
            string content = ResourceStrings.MenuHeader();
            content += ResourceStrings.CreateSubprocessButton();
            content += ResourceStrings.CreateFromSelectionButton();
            content += ResourceStrings.MenuSeparator();
            content += ResourceStrings.UnlinkSubprocessButton();
            content += ResourceStrings.LinkSubprocessMenu();
            content += ResourceStrings.MenuFooter();
            return content;
        }

        /// <summary>
        /// Adds one LinkPageButton per foreground page, where Background == 0. The index i counts
        /// only those pages: for pages [Page-1, a background page, Page-2] the buttons get 0 and 1.
        /// Page names are XML-escaped so characters like &amp; or &lt; cannot break the menu XML.
        /// ActiveDocument must be non-null here.
        /// </summary>
        public String GetPageContent(Microsoft.Office.Core.IRibbonControl control)
        {
            string content = ResourceStrings.MenuHeader();
            content += ResourceStrings.CreateSubprocessButton();
            int i = 0;
            foreach (Microsoft.Office.Interop.Visio.Page p in visioApplication.ActiveDocument.Pages)
            {
                if (p.Background == 0)
                {
                    content += string.Format(ResourceStrings.LinkPageButton(), (i++) + "", System.Security.SecurityElement.Escape(p.Name));
                }
            }
            content += ResourceStrings.MenuFooter();
            return content;
        }


        /// <summary>
        /// Maps fixed control ids to images converted to IPictureDisp. Unknown ids return null, so
        /// Office shows no custom image for them. The relink button converts the application icon
        /// to a bitmap first.
        /// </summary>
        public stdole.IPictureDisp GetImage(Microsoft.Office.Core.IRibbonControl control)
        {
            stdole.IPictureDisp returnValue = null;

            switch (control.Id)
            {
                case "ButtonMyAccount":
                    returnValue = PictureConverter.ToPictureDisp(ImageResources.MyAccountImage());
                    break;
                case "ButtonAbout":
                    returnValue = PictureConverter.ToPictureDisp(ImageResources.AboutImage());
                    break;
                case "ButtonSettings":
                    returnValue = PictureConverter.ToPictureDisp(ImageResources.SettingsImage());
                    break;
                case "ButtonReLinkSubprocess":
                    returnValue = PictureConverter.ToPictureDisp(ImageResources.AppIcon().ToBitmap());
                    break;
                case "ButtonCreateNewSubprocess":
                    returnValue = PictureConverter.ToPictureDisp(ImageResources.OpenSubprocessImage());
                    break;
                case "ButtonCreateSubprocessFromMultipleSelection":
                    returnValue = PictureConverter.ToPictureDisp(ImageResources.CreateFromSelectionImage());
                    break;
                case "ButtonCreateSubprocessFromSingleSelection":
                    returnValue = PictureConverter.ToPictureDisp(ImageResources.CreateSubprocessImage());
                    break;
                case "ButtonDocumentation":
                    returnValue = PictureConverter.ToPictureDisp(ImageResources.DocumentationImage());
                    break;
                default:
                    returnValue = null;
                    break;
            };
            return returnValue;
        }
    }
} 
