/*
 * Drives the sub-process commands through ribbon clicks: opening or creating the page linked to a
 * process shape, turning a background box or a group of selected shapes into a process with its
 * own page, linking a shape to an existing page and unlinking it, and which buttons are enabled
 * for a given selection. The commands act on the current selection, so each test selects shapes by
 * number with host.Select before clicking. A link is checked through Prop.DescriptionDocumentID,
 * which holds the target page's ID, and HyperlinkAddress, which holds the page name after an
 * exclamation mark.
 */
using System.Collections.Generic;
using System.Linq;
using Xunit;
using Visio = Microsoft.Office.Interop.Visio;

public class SubProcessTests
{
    [Fact]
    public void OpenSubProcessCreatesTheLinkedPageOnceAndTurnsToIt()
    {
        using (Host host = new Host())
        {
            host.Open();
            host.Select(2);
            host.App.Ribbon.Click("ButtonCreateNewSubprocess");
            Visio.Page page = host.App.ActivePage;
            Assert.Equal("Order Handling", page.Name);
            // The new page uses Background as its background page, and its first shape is named
            // ReferenceShape.
            Assert.Equal("Background", page.BackPage);
            Assert.Equal("ReferenceShape", page.Shapes[1].Name);
            host.App.ActiveWindow.Page = host.App.ActiveDocument.Pages["Page-1"];
            Assert.Equal(page.ID.ToString(), host.Formula(2, "Prop.DescriptionDocumentID"));
            Assert.Equal("\"!Order Handling\"", host.Formula(2, "HyperlinkAddress"));
            // A second click from Page-1 must reuse the linked page: the page list stays at three
            // and the same page becomes active.
            host.Select(2);
            host.App.Ribbon.Click("ButtonCreateNewSubprocess");
            Assert.Equal(new[] { "Background", "Page-1", "Order Handling" }, host.Pages());
            Assert.Equal("Order Handling", host.App.ActivePage.Name);
        }
    }

    [Fact]
    public void APageOpenedFromAProcessWithoutBackgroundGetsAHeaderAndAWayBack()
    {
        using (Host host = new Host())
        {
            host.Open();
            // Shape 11 lies on a process without a background; its new page gets a shape carrying
            // the page name and a Return to Process shape.
            host.Select(11);
            host.App.Ribbon.Click("ButtonCreateNewSubprocess");
            List<string> texts = host.App.ActivePage.Shapes.Cast<Visio.Shape>().Select(s => s.Text).ToList();
            Assert.Equal("Billing", host.App.ActivePage.Name);
            Assert.Contains("Billing", texts);
            Assert.Contains("Return to Process", texts);
        }
    }

    [Fact]
    public void CreateSubProcessFromABackgroundBoxMovesWhatLiesOnItToANewPage()
    {
        using (Host host = new Host())
        {
            host.Open();
            host.Select(5);
            // Clicking on background box 5 keeps Page-1 active and leaves the new process shape,
            // named Shipping, as the first selected shape.
            host.App.Ribbon.Click("ButtonCreateNewSubprocess");
            Assert.Equal("Page-1", host.App.ActivePage.Name);
            Visio.Shape process = host.App.ActiveWindow.Selection[1];
            Assert.Equal("Shipping", process.Text);
            // Because && binds tighter than ||, this fails on any other Shipping shape and on any
            // Pack Goods shape still on the page.
            Assert.DoesNotContain(host.App.ActivePage.Shapes.Cast<Visio.Shape>(), s => s.Text == "Shipping" && s != process || s.Text == "Pack Goods");
            // The connection from shape 10 is moved onto the new process.
            Assert.Contains(process.FromConnects.Cast<Visio.Connect>(), c => c.FromSheet == host.Shape(10));
            Visio.Page page = host.App.ActiveDocument.Pages["Shipping"];
            Assert.Equal(page.ID.ToString(), process.get_Cells("Prop.DescriptionDocumentID").Formula);
            // Empty texts are filtered out and the rest sorted, so only the two moved task names
            // are compared, whatever their order on the page.
            Assert.Equal(new[] { "Pack Goods", "Ship Goods" }, page.Shapes.Cast<Visio.Shape>().Select(s => s.Text).Where(t => t != "").OrderBy(t => t));
        }
    }

    [Fact]
    public void CreateSubProcessFromAnEmptyBackgroundBoxGivesALinkedProcessAndAnEmptyPage()
    {
        using (Host host = new Host())
        {
            host.Open();
            // Setting PinY to 1 moves the box away from the shapes that lay on it, so the command
            // finds nothing to move and the new page stays empty.
            host.Shape(5).get_Cells("PinY").Formula = "1";
            host.Select(5);
            host.App.Ribbon.Click("ButtonCreateNewSubprocess");
            Visio.Shape process = host.App.ActiveWindow.Selection[1];
            Assert.Equal("Shipping", process.Text);
            Assert.Equal(host.App.ActiveDocument.Pages["Shipping"].ID.ToString(), process.get_Cells("Prop.DescriptionDocumentID").Formula);
            Assert.DoesNotContain(host.App.ActivePage.Shapes.Cast<Visio.Shape>(), s => s.Text == "Shipping" && s != process);
        }
    }

    [Fact]
    public void CreateSubProcessFromSelectionMovesTheSelectedShapes()
    {
        using (Host host = new Host())
        {
            host.Open();
            host.Select(6, 7, 8);
            host.App.Ribbon.Click("ButtonCreateSubprocessFromMultipleSelection");
            Visio.Shape process = host.App.ActiveWindow.Selection[1];
            // The new page is looked up by the process's text; three pages means exactly one page
            // was added.
            Visio.Page page = host.App.ActiveDocument.Pages[process.Text];
            Assert.Equal(3, host.Pages().Count);
            Assert.Contains(page.Shapes.Cast<Visio.Shape>(), s => s.Text == "Pack Goods");
            Assert.DoesNotContain(host.App.ActivePage.Shapes.Cast<Visio.Shape>(), s => s.Text == "Pack Goods");
        }
    }

    [Fact]
    public void AShapeIsLinkedToAnExistingPageAndUnlinked()
    {
        using (Host host = new Host())
        {
            host.Open();
            host.App.ActiveDocument.Pages.Add().Name = "Details";
            host.Select(3);
            // The second argument picks Details from the page list behind the button.
            host.App.Ribbon.Click("ButtonLinkPage1", "Details");
            Assert.Equal(host.App.ActiveDocument.Pages["Details"].ID.ToString(), host.Formula(3, "Prop.DescriptionDocumentID"));
            Assert.Equal("\"!Details\"", host.Formula(3, "HyperlinkAddress"));
            // Unlinking writes NOT VALID rather than clearing the cell.
            host.App.Ribbon.Click("ButtonReLinkSubprocess");
            Assert.Equal("\"NOT VALID\"", host.Formula(3, "Prop.DescriptionDocumentID"));
        }
    }

    [Fact]
    public void TheRibbonEnablesTheSubProcessCommandsThatFitTheSelection()
    {
        using (Host host = new Host())
        {
            host.Open();
            // With nothing selected, neither the create button nor the sub-process menu is
            // enabled.
            Assert.False(Enabled(host, "ButtonCreateNewSubprocess") || Enabled(host, "MenuSubProcess"));
            host.Select(2);
            Assert.True(Enabled(host, "ButtonCreateNewSubprocess"));
            // A single shape that isn't a process enables the single-selection and relink
            // commands; two shapes enable only the multiple-selection command.
            host.Select(3);
            Assert.False(Enabled(host, "ButtonCreateNewSubprocess"));
            Assert.True(Enabled(host, "ButtonCreateSubprocessFromSingleSelection") && Enabled(host, "ButtonReLinkSubprocess"));
            Assert.False(Enabled(host, "ButtonCreateSubprocessFromMultipleSelection"));
            host.Select(3, 6);
            Assert.True(Enabled(host, "ButtonCreateSubprocessFromMultipleSelection"));
            Assert.False(Enabled(host, "ButtonCreateSubprocessFromSingleSelection"));
        }
    }

    /// <summary>
    /// First throws if no ribbon control has the given id, so a renamed control fails the test
    /// instead of reading as disabled.
    /// </summary>
    static bool Enabled(Host host, string id)
    {
        return host.App.Ribbon.Controls().First(c => c.Id == id).Enabled;
    }
}
