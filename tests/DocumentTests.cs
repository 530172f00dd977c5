/*
 * These tests check what the add-in does to Visio drawings through Host. Opening a drawing must
 * show the stencil windows and hide one window, a new drawing's pages must get a background page
 * and a reference shape, and an older drawing must prompt for an upgrade. Deactivating Visio must
 * also fetch the configuration again into the temp cache.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;
using Visio = Microsoft.Office.Interop.Visio;

public class DocumentTests
{
    [Fact]
    public void OpeningADrawingOpensTheStencilAndHidesTheShapeDataWindow()
    {
        using (Host host = new Host())
        {
            host.Open();
            Assert.Equal("BPMN_Modeler", host.App.ActiveWindow.Windows.get_ItemEx("BPMN_Modeler").Caption);
            Assert.Equal("BPMN_Modeler_Background", host.App.ActiveWindow.Windows.get_ItemEx("BPMN_Modeler_Background").Caption);
            Assert.False(host.App.ActiveWindow.Windows.get_ItemFromID(1658).Visible);
        }
    }

    [Fact]
    public void ANewDrawingAndItsNewPagesAreSetUp()
    {
        using (Host host = new Host())
        {
            // The template is opened from the resource folder itself, not copied as Host.Open
            // does.
            host.App.Documents.Add(Host.AddinFolder + "Resources/BPMN20Template.vstx");
            Assert.Equal("BPMN_Modeler", host.App.ActiveWindow.Windows.get_ItemEx("BPMN_Modeler").Caption);
            Visio.Page page = host.App.ActiveDocument.Pages.Add();
            Assert.Equal("Background", page.BackPage);
            Assert.Equal("ReferenceShape", page.Shapes["ReferenceShape"].Name);
            Assert.Equal("\"NOT VALID\"", page.Shapes["ReferenceShape"].get_CellsSRC(1, 15, 3).FormulaU);
        }
    }

    [Fact]
    public void AnOlderDrawingAsksWhetherToUpgrade()
    {
        using (Host host = new Host())
        {
            string question = null;
            // The edit rewrites the version text in the copied drawing so it reads as 1.0.0.
            // Answering No must leave User.ProcID at that older value.
            Dialogs.Answer(() => host.Open(edit: text => text.Replace("2.0.5", "1.0.0")), f => { question = Dialogs.Text(f); f.DialogResult = DialogResult.No; });
            Assert.Contains("(1.0.0)", question);
            Assert.Contains("(2.0.5)", question);
            Assert.Equal("\"1.0.0\"", host.App.ActiveDocument.DocumentSheet.get_Cells("User.ProcID").FormulaU);
        }
    }

    [Fact]
    public void DeactivatingVisioReloadsTheConfiguration()
    {
        using (Host host = new Host())
        {
            string cache = Path.Combine(Path.GetTempPath(), "BPMN");
            // Zero is used when the cache folder does not exist yet. Deactivating must add exactly
            // one configuration.xml file beside whatever was already there.
            int before = Directory.Exists(cache) ? Directory.GetFiles(cache, "configuration.xml*").Length : 0;
            host.App.Deactivate();
            Assert.Equal(before + 1, Directory.GetFiles(cache, "configuration.xml*").Length);
        }
    }
}
