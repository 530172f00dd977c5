using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Extensibility;
using Microsoft.Win32;
using Xunit;
using Visio = Microsoft.Office.Interop.Visio;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// The add-in started the way Visio starts it, over the Visio stand-in, with the settings of its .reg file
// pointing at a stand-in web service of its own.
public sealed class Host : IDisposable
{
    /// <summary>
    /// Root is four folders above the test binary folder, and the add-in project folder sits under
    /// it.
    /// </summary>
    public static readonly string Root = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../"));
    public static readonly string AddinFolder = Path.Combine(Root, "BPMN20ModelerForVisio/");
    public readonly WebServiceStandIn.Server Service = new WebServiceStandIn.Server();
    public readonly Visio.Application App;
    public readonly IDTExtensibility2 Addin;
    public readonly string Folder = Path.Combine(Path.GetTempPath(), "bpmn-tests-" + Guid.NewGuid().ToString("N"));
    readonly Form frame = new Form();

    public Host(string version = "16.0", string commandLine = "visio.exe", string progId = "BPMN20ModelerForVisio.Connect", string productVersion = "5.2.0")
    {
        TcpListener free = new TcpListener(IPAddress.Loopback, 0);
        free.Start();
        int port = ((IPEndPoint)free.LocalEndpoint).Port;
        free.Stop();
        Service.Start(port);
        Directory.CreateDirectory(Folder);
        RegistryKey key = Registry.CurrentUser.CreateSubKey(@"Software\Trisotech\BPMN Modeler for Visio");
        foreach (Match m in Regex.Matches(File.ReadAllText(AddinFolder + "BPMN20ModelerForVisio.reg"), "^\"(.*)\"=\"(.*)\"\r?$", RegexOptions.Multiline))
        {
            key.SetValue(m.Groups[1].Value, m.Groups[2].Value.Replace("http://127.0.0.1:8731/", Service.BaseAddress).Replace("BPMN20ModelerForVisio/Resources/", Root + "BPMN20ModelerForVisio/Resources/"));
        }
        // This is written after the .reg values, so the constructor argument overrides any
        // ProductVersion from the file.
        key.SetValue("ProductVersion", productVersion);
        App = new Visio.Application(version, commandLine);
        App.Window.WindowHandle32 = frame.Handle.ToInt32();
        // The add-in class is whichever type carries a ProgId equal to progId. First throws if
        // there is none.
        Type type = typeof(Converter.WebServiceClient).Assembly.GetTypes().First(t => t.GetCustomAttributes(typeof(ProgIdAttribute), false).Any(a => ((ProgIdAttribute)a).Value == progId));
        Addin = (IDTExtensibility2)Activator.CreateInstance(type);
        Array custom = new object[0];
        // Connecting is what starts the add-in, and with Startup mode it happens before any
        // drawing is open.
        Addin.OnConnection(App, ext_ConnectMode.ext_cm_Startup, null, ref custom);
    }

    public static string Setting(string name)
    {
        // This reads the same key the constructor wrote, so it gives the value after the address
        // rewriting.
        return (string)Registry.CurrentUser.OpenSubKey(@"Software\Trisotech\BPMN Modeler for Visio").GetValue(name);
    }

    // Opens a copy of a drawing of the resource folder (the sample by default), as a user opens a file.
    public Visio.Document Open(string name = "BPMN20Sample.vsdx", Func<string, string> edit = null)
    {
        // The drawing is copied into this Host's temp folder, so edits and saves never touch the
        // resource file. The edit function can change the drawing text before it is opened.
        string copy = Path.Combine(Folder, name);
        string text = File.ReadAllText(AddinFolder + "Resources/" + name);
        File.WriteAllText(copy, edit == null ? text : edit(text));
        return App.Documents.Open(copy);
    }

    public Visio.Shape Shape(int id)
    {
        return App.ActivePage.Shapes.get_ItemFromID(id);
    }

    public string Formula(int id, string cell)
    {
        return Shape(id).get_Cells(cell).Formula;
    }

    public void Select(params int[] ids)
    {
        App.ActiveWindow.DeselectAll();
        foreach (int id in ids)
        {
            App.ActiveWindow.Select(Shape(id), 2);
        }
    }

    public List<string> Pages()
    {
        return App.ActiveDocument.Pages.Cast<Visio.Page>().Select(p => p.Name).ToList();
    }

    /// <summary>
    /// The registry key and the BPMN cache folders are left in place; only the service and the temp
    /// folder go.
    /// </summary>
    public void Dispose()
    {
        Service.Stop();
        frame.Dispose();
        Directory.Delete(Folder, true);
    }
}

// Answers the modal dialogs that a job opens, one answer a dialog, in the order they open.
public static class Dialogs
{
    /// <summary>
    /// The timer is a Windows Forms timer, so it ticks on the UI thread whenever a message loop
    /// runs, including the modal loop of a dialog the job shows. Each tick takes the newest visible
    /// modal form not yet seen, records its title, and posts the answer in the same position.
    /// Dialogs beyond the answers are closed. After the job returns, the first failure is rethrown.
    /// </summary>
    public static List<string> Answer(Action job, params Action<Form>[] answers)
    {
        List<string> titles = new List<string>();
        HashSet<Form> seen = new HashSet<Form>();
        Exception failure = null;
        DateTime deadline = DateTime.Now.AddSeconds(30);
        Timer timer = new Timer { Interval = 50 };
        timer.Tick += delegate
        {
            List<Form> open = Application.OpenForms.Cast<Form>().Where(f => f.Visible && f.Modal).ToList();
            // After 30 seconds every open modal form is closed so that the job can return, and a
            // timeout is recorded unless a failure is already held.
            if (DateTime.Now > deadline)
            {
                failure = failure ?? new TimeoutException("dialogs left open: " + string.Join(" | ", open.Select(f => f.Text)));
                open.ForEach(f => f.Close());
            }
            // Forms are taken newest first, so a dialog opened from inside an answer is handled
            // before older ones.
            Form form = open.LastOrDefault(f => !seen.Contains(f));
            if (form == null)
            {
                return;
            }
            seen.Add(form);
            titles.Add(form.Text);
            // titles.Count already includes this form, so the first dialog uses answers[0].
            Action<Form> answer = titles.Count <= answers.Length ? answers[titles.Count - 1] : f => f.Close();
            // Posting the answer lets the tick handler return first, so an answer that opens
            // another modal dialog does not run inside the tick.
            form.BeginInvoke(new Action(() =>
            {
                try
                {
                    answer(form);
                }
                catch (Exception e)
                {
                    // Closing the form lets the job continue, and only the first exception is kept
                    // to be thrown after it.
                    failure = failure ?? e;
                    form.Close();
                }
            }));
        };
        timer.Start();
        try
        {
            job();
        }
        finally
        {
            timer.Dispose();
        }
        if (failure != null)
        {
            throw failure;
        }
        // Fewer dialogs than answers means an expected dialog never opened.
        Assert.True(titles.Count >= answers.Length, "dialogs seen: " + string.Join(" | ", titles));
        return titles;
    }

    public static T Find<T>(Control root, string name) where T : Control
    {
        // The search covers nested controls. First throws when no control has the name, and the
        // cast throws when the control has another type.
        return (T)root.Controls.Find(name, true).First();
    }

    // Clicks a control as a user does, so that its handlers run.
    public static void Click(Control control)
    {
        if (control is Button)
        {
            ((Button)control).PerformClick();
        }
        else if (control is LinkLabel)
        {
            // The first link of the label is passed, which is enough for a label with a single
            // link.
            Invoke(control, "OnLinkClicked", new LinkLabelLinkClickedEventArgs(((LinkLabel)control).Links[0]));
        }
        else
        {
            Invoke(control, "OnClick", EventArgs.Empty);
        }
    }

    // The text of a dialog: a MessageDialog's message or a message box's text.
    public static string Text(Form form)
    {
        if (form is Converter.MessageDialog)
        {
            return ((Converter.MessageDialog)form).messageLabel.Text;
        }
        // Any other form is read through a non-public field named msgbox_text. GetField gives null
        // for a form without that field, and GetValue then throws.
        return (string)form.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
    }

    static void Invoke(Control control, string method, EventArgs e)
    {
        // The protected On... handlers are invoked by reflection, so the control's event handlers
        // run as they would for a real click.
        control.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(control, new object[] { e });
    }
}
