/*
 * Runs each marker-event command against a freshly opened Host drawing and checks its effect in
 * shape cells, window state or the ribbon's invalidation count. A marker string is a command name,
 * optionally followed by a shape number, or by a page name and a shape number. The assertions come
 * straight after QueueMarkerEvent, so they rely on the event's effect being visible as soon as the
 * call returns. Within one test, later steps see the cell changes made by earlier ones; the using
 * block disposes the Host, so nothing carries over between tests.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Xunit;

public class MarkerTests
{
    [Fact]
    public void ShowPropertiesShowsTheShapeDataWindow()
    {
        using (Host host = new Host())
        {
            host.Open();
            host.App.QueueMarkerEvent("ShowProperties");
            Assert.True(host.App.ActiveWindow.Windows.get_ItemFromID(1658).Visible);
        }
    }

    [Fact]
    public void DeleteSourceOrTargetGivesTheShapeItsDefaultLink()
    {
        using (Host host = new Host())
        {
            host.Open();
            host.App.QueueMarkerEvent("DeleteSourceOrTarget 3");
            Assert.Equal("1", host.Formula(3, "HyperlinkDefault"));
            Assert.Equal("1", host.Formula(3, "HyperlinkDefaultMod"));
        }
    }

    [Fact]
    public void CheckConditionalGatewayClearsTheSubAddressOfALinkByWhatItIsGluedTo()
    {
        using (Host host = new Host())
        {
            host.Open();
            // Sets a non-empty sub-address first, so that clearing it in the next step can be
            // observed.
            host.Shape(12).get_Cells("HyperlinkSubAddress").Formula = "\"x\"";
            host.App.QueueMarkerEvent("CheckConditionalGateway 12");
            // While the link's begin is unglued, the event writes NULL into the formula.
            Assert.Equal("NULL", host.Formula(12, "HyperlinkSubAddress"));
            // Glues BeginX to a cell of shape 4; the same event then writes an empty string
            // instead of NULL, so the result depends on what the begin is glued to.
            host.Shape(12).get_Cells("BeginX").GlueTo(host.Shape(4).get_CellsSRC(1, 1, 0));
            host.App.QueueMarkerEvent("CheckConditionalGateway 12");
            Assert.Equal("\"\"", host.Formula(12, "HyperlinkSubAddress"));
        }
    }

    [Fact]
    public void UpdateTextColorSetsTheFillByTheKindOfShape()
    {
        using (Host host = new Host())
        {
            host.Open();
            // Two events on the same page, one for shape 3 and one for shape 12, show that the
            // value written to the cell at section, row and cell 3, 0, 1 depends on the shape.
            host.App.QueueMarkerEvent("UpdateTextColor Page-1 3");
            host.App.QueueMarkerEvent("UpdateTextColor Page-1 12");
            Assert.Equal("\"FLATTOP\"", host.Shape(3).get_CellsSRC(3, 0, 1).FormulaU);
            Assert.Equal("\"NO FILL\"", host.Shape(12).get_CellsSRC(3, 0, 1).FormulaU);
            // For shape 12 the event also resets the page link to NOT VALID.
            Assert.Equal("\"NOT VALID\"", host.Formula(12, "Prop.DescriptionDocumentID"));
        }
    }

    [Fact]
    public void ChangeFillColorFillsTheShapeWithThePickedColor()
    {
        using (Host host = new Host())
        {
            host.Open();
            // Dialogs.Answer runs the action and hands each form shown during it to the callback,
            // which here accepts the colour dialog with OK. Only the RGB( prefix is checked, so
            // the exact colour picked doesn't matter.
            Dialogs.Answer(() => host.App.QueueMarkerEvent("ChangeFillColor 3"), f => f.DialogResult = DialogResult.OK);
            Assert.StartsWith("RGB(", host.Shape(3).get_CellsSRC(1, 3, 0).FormulaU);
        }
    }

    [Fact]
    public void CreateOrShowTargetContentTurnsToTheLinkedPageOrSaysItIsGone()
    {
        using (Host host = new Host())
        {
            host.Open();
            // Creates the linked page through the ribbon and then returns to Page-1, so the event
            // has to turn to the page by itself.
            host.Select(2);
            host.App.Ribbon.Click("ButtonCreateNewSubprocess");
            host.App.ActiveWindow.Page = host.App.ActiveDocument.Pages["Page-1"];
            host.App.QueueMarkerEvent("CreateOrShowTargetContent 2");
            Assert.Equal("Order Handling", host.App.ActivePage.Name);
            host.App.ActiveWindow.Page = host.App.ActiveDocument.Pages["Page-1"];
            // Points the link at page ID 99, which the test expects no page in the drawing to
            // have.
            host.Shape(2).get_Cells("Prop.DescriptionDocumentID").Formula = "99";
            string message = null;
            // Captures the text of the message form and closes it so the event can return.
            Dialogs.Answer(() => host.App.QueueMarkerEvent("CreateOrShowTargetContent 2"), f => { message = Dialogs.Text(f); f.Close(); });
            Assert.Equal("The page this shape links to no longer exists.", message);
            // Shape 12 has no linked page; after it is given the text Notes, the event links it to
            // the page named Notes by storing that page's ID.
            host.Shape(12).Text = "Notes";
            host.App.QueueMarkerEvent("CreateOrShowTargetContent 12");
            Assert.Equal(host.App.ActiveDocument.Pages["Notes"].ID.ToString(), host.Formula(12, "Prop.DescriptionDocumentID"));
        }
    }

    [Fact]
    public void ChangeActivityTypeLinksTheShapesLyingOnAProcess()
    {
        using (Host host = new Host())
        {
            host.Open();
            // Moving shape 3 to PinX 2.5 places it on process shape 2. The event then guards shape
            // 3's formula on shape 2's PinX and makes shape 2 depend on Sheet.3.
            host.Shape(3).get_Cells("PinX").Formula = "2.5";
            host.App.QueueMarkerEvent("ChangeActivityType 2");
            Assert.Equal("GUARD(Sheet.2!PinX)", host.Formula(3, "User.LinkedShapes"));
            Assert.StartsWith("DEPENDSON(", host.Formula(2, "User.LinkedShapes"));
            Assert.Contains("Sheet.3", host.Formula(2, "User.LinkedShapes"));
        }
    }

    [Fact]
    public void UpdateToolbarStateRefreshesTheRibbon()
    {
        using (Host host = new Host())
        {
            host.Open();
            // The count is read first, so the assertion demands exactly one extra invalidation and
            // not merely some.
            int before = host.App.Ribbon.Invalidations;
            host.App.QueueMarkerEvent("UpdateToolbarState");
            Assert.Equal(before + 1, host.App.Ribbon.Invalidations);
        }
    }
}
