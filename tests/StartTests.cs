/*
 * Checks how the add-in starts and what it exposes: the ribbon XML against the ribbon class's
 * callbacks, a start from a command-line switch, the newer-version check, the command bars used
 * when the host reports version 12.0, and a start through a second ProgID. Host constructor
 * options (commandLine, productVersion, version, progId) choose the start path. Dialogs.Answer
 * returns the titles of the forms that were shown and closed during an action.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml;
using Microsoft.Office.Core;
using Xunit;

public class StartTests
{
    [Fact]
    public void TheRibbonNamesEveryCallbackOfBPIRibbonAndNoOther()
    {
        using (Host host = new Host())
        {
            host.Open();
            Assert.NotNull(host.App.Ribbon);
            // Builds a second ribbon instance, wired to the host application and to a web-service
            // client made from the EndpointAddress setting, so that its XML can be generated
            // directly.
            BPMN20ModelerForVisio.BPIRibbon ribbon = new BPMN20ModelerForVisio.BPIRibbon();
            ribbon.VisioApplication = host.App;
            ribbon.BusinessProcessIncubatorClient = new Converter.WebServiceClient(Host.Setting("EndpointAddress"), host.App, Converter.VisioShapeHelper.Settings);
            HashSet<string> named = new HashSet<string>();
            // The page content is kept in a variable so that it can also be checked for the Page-1
            // tag at the end.
            string pageContent = ribbon.GetPageContent(null);
            foreach (string part in new[] { ribbon.GetCustomUI("Microsoft.Visio.Drawing"), ribbon.GetContent(null), pageContent })
            {
                XmlDocument document = new XmlDocument();
                document.LoadXml(part);
                // Collects callback names from all five callback attribute kinds in the custom UI,
                // the dynamic content and the page content; the HashSet merges a name used by
                // several controls.
                foreach (XmlAttribute attribute in document.SelectNodes("//@onLoad|//@onAction|//@getEnabled|//@getImage|//@getContent"))
                {
                    named.Add(attribute.Value);
                }
            }
            // Public methods that take one IRibbonControl or IRibbonUI parameter count as
            // callbacks. The sorted comparison fails both when a callback is never named in the
            // XML and when the XML names a method that doesn't exist.
            IEnumerable<string> callbacks = typeof(BPMN20ModelerForVisio.BPIRibbon).GetMethods().Where(m => m.GetParameters().Length == 1 && (m.GetParameters()[0].ParameterType == typeof(IRibbonControl) || m.GetParameters()[0].ParameterType == typeof(IRibbonUI))).Select(m => m.Name);
            Assert.Equal(callbacks.OrderBy(n => n), named.OrderBy(n => n));
            Assert.Contains("tag=\"Page-1\"", pageContent);
        }
    }

    [Fact]
    public void AStartFromTheTestCommandLineActivatesTheTabAndShowsTheNextTip()
    {
        Host host = null;
        // The host is assigned inside the lambda because the welcome form appears while it starts
        // and opens, and Dialogs.Answer has to be running by then to close it.
        List<string> titles = Dialogs.Answer(() => { host = new Host(commandLine: "visio.exe /Trisotech"); host.Open(); }, f => f.Close());
        using (host)
        {
            Assert.Equal("TabBusinessProcesses", host.App.Ribbon.ActiveTab);
            Assert.Equal("Welcome", titles.Single());
            // After the one tip has been shown, the stored TipPage setting reads 1.
            Assert.Equal("1", Host.Setting("TipPage"));
        }
    }

    [Fact]
    public void TheStartFindsANewerVersionAndShowsItsNotes()
    {
        Host host = null;
        // Starting with product version 5.1.0 lets the start find a newer version; the only form
        // shown is titled with the notes page under the service's base address.
        List<string> titles = Dialogs.Answer(() => host = new Host(productVersion: "5.1.0"), f => f.Close());
        using (host)
        {
            Assert.Equal(host.Service.BaseAddress + "pages/notes.html", titles.Single());
        }
    }

    [Fact]
    public void BeforeVisio14TheCommandBarAndTheContextMenuCarryTheJobs()
    {
        using (Host host = new Host(version: "12.0"))
        {
            CommandBar bar = host.App.CommandBars["BPMN Modeler for Visio"];
            // The command bar holds exactly these four captions, in this order.
            Assert.Equal(new[] { "Convert", "Register", "Shape Data", "Asset Folder" }, bar.Controls.Cast<CommandBarControl>().Select(c => c.Caption));
            // Office command bar controls are indexed from 1, so this is Convert: it is disabled
            // until a document is open and enabled once one is.
            Assert.False(bar.Controls[1].Enabled);
            host.Open();
            Assert.True(bar.Controls[1].Enabled);
            host.App.ActiveDocument.Pages.Add().Name = "Details";
            host.Select(3);
            // Once the Details page exists, the shape's context menu offers a link entry named
            // after it.
            Press(host.App.CommandBars["Drawing Object Selected"], "Link to Details");
            Assert.Equal(host.App.ActiveDocument.Pages["Details"].ID.ToString(), host.Formula(3, "Prop.DescriptionDocumentID"));
            List<string> titles = Dialogs.Answer(() => Press(bar, "Asset Folder"), f => f.Close());
            Assert.Equal(host.Service.BaseAddress + "pages/assets.html", titles.Single());
        }
    }

    [Fact]
    public void TheBpmn12StartRunsTheSameJobs()
    {
        // The progId option starts the add-in through the BPMN 1.2 entry point; the same marker
        // event and ribbon button give the same results as the default start.
        using (Host host = new Host(progId: "BPMN12ModelerForVisio.Connect"))
        {
            host.Open();
            host.App.QueueMarkerEvent("ShowProperties");
            Assert.True(host.App.ActiveWindow.Windows.get_ItemFromID(1658).Visible);
            host.Select(2);
            host.App.Ribbon.Click("ButtonCreateNewSubprocess");
            Assert.Equal("Order Handling", host.App.ActivePage.Name);
        }
    }

    /// <summary>
    /// Executes the first control whose caption matches. First throws if there is no such caption,
    /// and the cast throws if the control isn't a button.
    /// </summary>
    static void Press(CommandBar bar, string caption)
    {
        ((CommandBarButton)bar.Controls.Cast<CommandBarControl>().First(c => c.Caption == caption)).Execute();
    }
}
