using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Converter;
using Xunit;

public class ConverterTests
{
    [Fact]
    public void TheConverterListsTheWorkflowsOfTheCatalogAndAWorkflowItsFormats()
    {
        using (Host host = new Host())
        {
            host.Open();
            List<string> workflows = null, formats = null;
            // The About button opens a MainForm, so its title is the single entry. Clicking the
            // first control of the first workflow fills the item list with that workflow's formats
            // before the form is closed.
            List<string> titles = Dialogs.Answer(() => host.App.Ribbon.Click("ButtonAbout"), f =>
            {
                MainForm form = (MainForm)f;
                workflows = form.Workflows().Select(t => t.Node.Attributes["name"].Value).ToList();
                Dialogs.Click(form.Workflows()[0].Controls[0]);
                formats = form.Items().Select(i => i.FormatNode().Attributes["name"].Value).ToList();
                form.Close();
            });
            Assert.Equal("BPMN Modeler for Visio", titles.Single());
            Assert.Equal(new[] { "Convert", "Transform", "Verify", "Validate", "Simulate", "Visualize" }, workflows);
            Assert.Equal(new[] { "BPMN 2.0 XML", "XPDL 2.1" }, formats);
        }
    }

    [Fact]
    public void SigningInShowsTheReasonOfAWrongPasswordThenTheUser()
    {
        using (Host host = new Host())
        {
            host.Open();
            string reason = null, user = null;
            bool panelShown = true;
            Dialogs.Answer(() => host.App.Ribbon.Click("ButtonConvert"), f =>
            {
                SignIn(f, "wrong");
                SignIn(f, "wonderland");
                user = Dialogs.Find<Label>(f, "title").Text;
                panelShown = ((MainForm)f).signInPanel.Visible;
                f.Close();
            }, f => { reason = Dialogs.Text(f); f.Close(); });
            Assert.Equal("The user name or password is incorrect.", reason);
            Assert.Equal("u1", user);
            Assert.False(panelShown);
            // a client started later for the same service is signed in by the stored session cookie
            Assert.Equal("u1", new WebServiceClient(Host.Setting("EndpointAddress"), host.App, VisioShapeHelper.Settings).FetchUserId());
        }
    }

    [Fact]
    public void ChoosingAFormatUploadsTheDrawingAndShowsWhereToReadItBack()
    {
        using (Host host = new Host())
        {
            host.Open();
            string message = null;
            // The answers map to the dialogs in order: the MainForm, then the message after the
            // upload, then the page opened by its link. That page is the third title and is the
            // new document's address.
            List<string> titles = Dialogs.Answer(() => host.App.Ribbon.Click("ButtonConvert"), f =>
            {
                SignIn(f, "wonderland");
                ChooseFirstFormat((MainForm)f);
            }, f =>
            {
                message = Dialogs.Text(f);
                Dialogs.Click(f.Controls.OfType<LinkLabel>().Single());
                f.Close();
            }, f => f.Close());
            Assert.Equal("The drawing was uploaded.", message);
            Assert.Equal(host.Service.BaseAddress + "documents/1", titles[2]);
            Assert.Contains("Order Handling", Encoding.UTF8.GetString(host.Service.LastUpload));
        }
    }

    [Fact]
    public void ChoosingAFormatWithoutSigningInAsksToSignInFirst()
    {
        using (Host host = new Host())
        {
            host.Open();
            string message = null;
            Dialogs.Answer(() => host.App.Ribbon.Click("ButtonConvert"), f =>
            {
                ChooseFirstFormat((MainForm)f);
                f.Close();
            }, f => { message = Dialogs.Text(f); f.Close(); });
            Assert.Equal("Please sign in first.", message);
            // A null LastUpload shows that no upload reached the service at all.
            Assert.Null(host.Service.LastUpload);
        }
    }

    [Fact]
    public void TheLinksOfTheConverterShowTheirPages()
    {
        using (Host host = new Host())
        {
            host.Open();
            // There are five answers: the MainForm, the three pages opened by its links, and the
            // page opened by the first format's link. titles[0] is the MainForm, which is why
            // Skip(1) is used.
            List<string> titles = Dialogs.Answer(() => host.App.Ribbon.Click("ButtonConvert"), f =>
            {
                MainForm form = (MainForm)f;
                Dialogs.Click(Dialogs.Find<LinkLabel>(form, "productLink"));
                Dialogs.Click(Dialogs.Find<LinkLabel>(form, "companyLink"));
                Dialogs.Click(Dialogs.Find<LinkLabel>(form, "linkLabel1"));
                Dialogs.Click(form.Workflows()[0].Controls[0]);
                Dialogs.Click(form.Items()[0].Controls.OfType<LinkLabel>().Single());
                form.Close();
            }, f => f.Close(), f => f.Close(), f => f.Close(), f => f.Close());
            string pages = host.Service.BaseAddress + "pages/";
            Assert.Equal(new[] { pages + "product.html", pages + "company.html", pages + "help.html" }, titles.Skip(1).Take(3));
            Assert.StartsWith(pages + "formats.html#", titles[4]);
        }
    }

    [Fact]
    public void WithTheServiceDownTheConverterListsTheLastCatalog()
    {
        // The first Host opens the converter while its service runs. The second Host stops its
        // service before opening the drawing, so its six workflows must come from what the first
        // run left on disk. Host.Dispose removes neither the registry key nor the cache folders.
        using (Host first = new Host())
        {
            first.Open();
            Dialogs.Answer(() => first.App.Ribbon.Click("ButtonConvert"), f => f.Close());
        }
        using (Host host = new Host())
        {
            host.Service.Stop();
            host.Open();
            int workflows = 0;
            Dialogs.Answer(() => host.App.Ribbon.Click("ButtonConvert"), f => { workflows = ((MainForm)f).Workflows().Count; f.Close(); });
            Assert.Equal(6, workflows);
        }
    }

    [Fact]
    public void TheCacheFallsBackToTheAddinFolderWhenItsFolderIsMissingAndLetsTwoReadersOpenAFile()
    {
        // FileCache is reached by type name and its methods by name. Each is invoked as a static
        // method, since the target is null, with the path as its only argument.
        Type cache = typeof(WebServiceClient).Assembly.GetType("Converter.FileCache");
        Func<string, string, Stream> open = (method, path) => (Stream)cache.GetMethod(method).Invoke(null, new object[] { path });
        // Deleting both BPMN cache folders makes the cache's own folders missing. Opening the
        // add-in assembly's file name must then still give two streams, taken from the add-in
        // folder.
        foreach (string folder in new[] { Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), Path.GetTempPath() })
        {
            if (Directory.Exists(Path.Combine(folder, "BPMN")))
            {
                Directory.Delete(Path.Combine(folder, "BPMN"), true);
            }
        }
        string addin = Path.GetFileName(typeof(WebServiceClient).Assembly.Location);
        using (Stream common = open("OpenFromCommonCache", addin))
        using (Stream temp = open("OpenFromTempCache", addin))
        {
            Assert.True(common != null && temp != null);
        }
        // After a save recreates the common cache, the same file is opened twice while both
        // streams are open. The second reader must still read from the start.
        cache.GetMethod("SaveToCommonCache").Invoke(null, new object[] { "catalog.xml", new MemoryStream(Encoding.UTF8.GetBytes("<Catalog/>")) });
        using (Stream first = open("OpenFromCommonCache", "catalog.xml"))
        using (Stream second = open("OpenFromCommonCache", "catalog.xml"))
        {
            Assert.Equal('<', second.ReadByte());
        }
    }

    [Fact]
    public void RegisteringTellsThatNoKeyIsNeededAndAcceptsNone()
    {
        using (Host host = new Host())
        {
            string message = null;
            // The Settings button opens the Register dialog. Entering any key and clicking button2
            // leads to a message that must not report the key as accepted.
            List<string> titles = Dialogs.Answer(() => host.App.Ribbon.Click("ButtonSettings"), f =>
            {
                Dialogs.Find<TextBox>(f, "textBox1").Text = "ANY-KEY";
                Dialogs.Click(Dialogs.Find<Button>(f, "button2"));
            }, f => { message = Dialogs.Text(f); f.Close(); });
            Assert.Equal("Register", titles[0]);
            Assert.DoesNotContain("accepted", message);
        }
    }

    [Fact]
    public void MyAccountShowsTheAccountPageAndDocumentationThatCannotOpenSaysSo()
    {
        using (Host host = new Host())
        {
            // My Account opens exactly one dialog, titled with the account page address of this
            // Host's service. The documentation command fails instead and reports that in a
            // message.
            List<string> titles = Dialogs.Answer(() => host.App.Ribbon.Click("ButtonMyAccount"), f => f.Close());
            Assert.Equal(host.Service.BaseAddress + "pages/account.html", titles.Single());
            string message = null;
            Dialogs.Answer(() => host.App.Ribbon.Click("ButtonDocumentation"), f => { message = Dialogs.Text(f); f.Close(); });
            Assert.Equal("The documentation could not be opened.", message);
        }
    }

    /// <summary>
    /// The test user name is alice. Only the password varies between calls; "wonderland" is the one
    /// the tests expect to succeed.
    /// </summary>
    static void SignIn(Form form, string password)
    {
        Dialogs.Find<TextBox>(form, "userNameTextBox").Text = "alice";
        Dialogs.Find<TextBox>(form, "passwordTextBox").Text = password;
        Dialogs.Click(Dialogs.Find<Button>(form, "signInButton"));
    }

    /// <summary>
    /// After the first workflow is chosen, the click goes to the first item's first plain label.
    /// LinkLabel derives from Label, so without the filter the click could hit the formats link
    /// instead of choosing the format.
    /// </summary>
    static void ChooseFirstFormat(MainForm form)
    {
        Dialogs.Click(form.Workflows()[0].Controls[0]);
        Dialogs.Click(form.Items()[0].Controls.OfType<Label>().First(l => !(l is LinkLabel)));
    }
}
