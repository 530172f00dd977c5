// Host example: does Visio's part for the add-in over the Visio/Office stand-in. It imports .reg files into the
// registry, starts the add-in by its ProgId, then runs typed commands, one a line, from stdin on the UI thread.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Office.Core;
using Microsoft.Win32;
using Extensibility;
using Visio = Microsoft.Office.Interop.Visio;

static class Program
{
    static Visio.Application app;
    static IDTExtensibility2 addin;
    static Form main;
    static readonly List<Form> seen = new List<Form>();
    static readonly object gate = new object();
    static int pending, modal;

    [STAThread]
    static int Main(string[] args)
    {
        string version = "16.0", cmdline = "", progId = "BPMN20ModelerForVisio.Connect";
        var open = new List<string>();
        for (int i = 0; i < args.Length; i++)
        {
            if (args[i] == "--version") version = args[++i];
            else if (args[i] == "--cmdline") cmdline = args[++i];
            else if (args[i] == "--addin") progId = args[++i];
            else if (args[i].EndsWith(".reg", StringComparison.OrdinalIgnoreCase)) ImportReg(args[i]);
            else open.Add(args[i]);
        }
        System.Windows.Forms.Application.SetUnhandledExceptionMode(UnhandledExceptionMode.CatchException);
        System.Windows.Forms.Application.ThreadException += (s, e) => Error(e.Exception);
        main = new Form { Text = "Visio", ShowInTaskbar = false };
        app = new Visio.Application(version, cmdline);
        app.Window.WindowHandle32 = main.Handle.ToInt32();
        var timer = new System.Windows.Forms.Timer { Interval = 100 };
        timer.Tick += (s, e) => CheckForms();
        timer.Start();
        Post(() =>
        {
            Assembly asm = Assembly.LoadFrom(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "BPMN20ModelerForVisio.dll"));
            Type type = asm.GetTypes().First(t => t.GetCustomAttributes(typeof(ProgIdAttribute), false).Cast<ProgIdAttribute>().Any(a => a.Value == progId));
            addin = (IDTExtensibility2)Activator.CreateInstance(type);
            Array custom = new object[0];
            // Office hands the add-in its COMAddIn object as AddInInst, but this host passes null.
            // This host also never calls OnStartupComplete, which Office calls after loading an
            // add-in at startup.
            addin.OnConnection(app, ext_ConnectMode.ext_cm_Startup, null, ref custom);
            Console.WriteLine("connected " + progId + " to Visio " + version);
            foreach (string f in open) Run("open " + f);
        });
        new Thread(Read) { IsBackground = true }.Start();
        System.Windows.Forms.Application.Run();
        return 0;
    }

    /// <summary>
    /// Unlike regedit, only quoted string values are set. Lines for the @ default value, dword or
    /// hex values are skipped. Every hive other than HKEY_LOCAL_MACHINE, HKEY_CLASSES_ROOT
    /// included, is written under HKEY_CURRENT_USER.
    /// </summary>
    static void ImportReg(string file)
    {
        RegistryKey key = null;
        foreach (string line in File.ReadAllLines(file))
        {
            Match m = Regex.Match(line, @"^\[(HKEY_[A-Z_]+)\\(.*)\]$");
            if (m.Success)
                key = (m.Groups[1].Value == "HKEY_LOCAL_MACHINE" ? Registry.LocalMachine : Registry.CurrentUser).CreateSubKey(m.Groups[2].Value);
            else if ((m = Regex.Match(line, "^\"((?:[^\"\\\\]|\\\\.)*)\"=\"((?:[^\"\\\\]|\\\\.)*)\"$")).Success)
                key.SetValue(Unescape(m.Groups[1].Value), Unescape(m.Groups[2].Value));
        }
        Console.WriteLine("imported " + file);
    }

    static string Unescape(string s) { return Regex.Replace(s, @"\\(.)", "$1"); }

    // Reads commands; before the next one, waits until every command has ended or waits on a modal dialog.
    static void Read()
    {
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            line = line.Trim();
            if (line == "" || line.StartsWith("#")) continue;
            string command = line;
            Post(() => Run(command));
            if (line == "quit") return;
            lock (gate) while (pending > modal) Monitor.Wait(gate);
        }
        Post(() => Run("quit"));
    }

    static void Post(Action action)
    {
        lock (gate) pending++;
        main.BeginInvoke(new Action(() =>
        {
            try { action(); }
            catch (Exception e) { Error(e); }
            CheckForms();
            lock (gate) { pending--; Monitor.PulseAll(gate); }
        }));
    }

    static void Error(Exception e)
    {
        while (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
        Console.WriteLine("error: " + e.GetType().Name + ": " + e.Message);
    }

    static void Run(string line)
    {
        Console.WriteLine("> " + line);
        List<string> a = Regex.Matches(line, "\"([^\"]*)\"|(\\S+)").Cast<Match>().Select(m => m.Groups[1].Success ? m.Groups[1].Value : m.Groups[2].Value).ToList();
        string rest = line.Contains(' ') ? line.Substring(line.IndexOf(' ') + 1).Trim() : "";
        CheckForms();
        switch (a[0])
        {
            case "open": app.Documents.Open(rest); break;
            case "new": app.Documents.Add(rest); break;
            case "page": app.ActiveDocument.Pages.Add().Name = rest; break;
            case "goto": app.ActiveWindow.Page = app.ActiveDocument.Pages[rest]; break;
            case "select":
                app.ActiveWindow.DeselectAll();
                foreach (string id in a.Skip(1)) app.ActiveWindow.Select(app.ActivePage.Shapes.get_ItemFromID(int.Parse(id)), 2);
                break;
            case "ribbon":
                Console.WriteLine("ribbon: invalidated " + app.Ribbon.Invalidations + " times, active tab " + (app.Ribbon.ActiveTab ?? "none"));
                foreach (RibbonItem c in app.Ribbon.Controls())
                    Console.WriteLine("  " + c.Kind + " " + c.Id + " \"" + c.Label + "\"" + (c.Tag != "" ? " tag=" + c.Tag : "") + (c.Enabled ? "" : " (disabled)"));
                break;
            case "click": app.Ribbon.Click(a[1], a.Count > 2 ? a[2] : null); break;
            case "menu": Console.WriteLine(app.Ribbon.Menu(a[1])); break;
            case "toolbar":
                foreach (CommandBar bar in app.CommandBars)
                {
                    Console.WriteLine("bar \"" + bar.Name + "\"" + (bar.Visible ? " visible" : ""));
                    foreach (CommandBarControl c in bar.Controls)
                        Console.WriteLine("  \"" + c.Caption + "\"" + (string.IsNullOrEmpty(c.Tag) ? "" : " tag=" + c.Tag) + (c.Enabled ? "" : " (disabled)"));
                }
                break;
            case "press":
                CommandBarButton button = app.CommandBars.Cast<CommandBar>().SelectMany(b => b.Controls.Cast<CommandBarControl>()).OfType<CommandBarButton>().FirstOrDefault(b => b.Caption == rest);
                if (button == null || !button.Enabled) throw new ArgumentException("No enabled button " + rest);
                button.Execute();
                break;
            case "marker": app.QueueMarkerEvent(rest); break;
            case "save": if (rest == "") app.ActiveDocument.Save(); else app.ActiveDocument.SaveAs(rest); break;
            case "show": Show(); break;
            case "deactivate": app.Deactivate(); break;
            case "forms": foreach (Form f in Forms()) Print(f); break;
            case "set":
                Control target = Find(a[1], a[2]);
                if (target is CheckBox) ((CheckBox)target).Checked = a[3] == "true" || a[3] == "1";
                else target.Text = a.Count > 3 ? a[3] : "";
                break;
            case "push": Push(Find(a[1], a[2])); break;
            case "close": Form(a[1]).Close(); break;
            case "quit":
                Array custom = new object[0];
                addin.OnBeginShutdown(ref custom);
                addin.OnDisconnection(ext_DisconnectMode.ext_dm_HostShutdown, ref custom);
                Environment.Exit(0);
                break;
            default: throw new ArgumentException("Unknown command " + a[0]);
        }
    }

    static void Show()
    {
        Visio.Document d = app.ActiveDocument;
        if (d == null) { Console.WriteLine("no drawing"); return; }
        Console.WriteLine("document \"" + d.Title + "\" " + d.FullName + " template=" + d.Template + (d.ReadOnly != 0 ? " read-only" : ""));
        PrintCells("  sheet:", d.DocumentSheet);
        foreach (Visio.Window w in app.ActiveWindow.Windows) Console.WriteLine("  window \"" + w.Caption + "\"" + (w.Visible ? " visible" : " hidden"));
        Console.WriteLine("  selection: " + string.Join(" ", app.ActiveWindow.Selection.Cast<Visio.Shape>().Select(s => s.ID)));
        foreach (Visio.Page p in d.Pages)
        {
            Console.WriteLine("  page " + p.ID + " \"" + p.Name + "\"" + (p.Background != 0 ? " background" : "") + (p.BackPage != null ? " backpage=" + p.BackPage : "") + (p == app.ActivePage ? " (active)" : ""));
            PrintCells("    pagesheet:", p.PageSheet);
            foreach (Visio.Shape s in p.Shapes) PrintShape(s, "    ");
            foreach (Visio.Connect c in p.Connects)
                Console.WriteLine("    connect " + c.FromSheet.ID + "." + c.FromCell.Name + " -> " + c.ToSheet.ID + "." + c.ToCell.Name);
        }
    }

    static void PrintShape(Visio.Shape s, string indent)
    {
        Console.WriteLine(indent + "shape " + s.ID + " \"" + s.Name + "\"" + (s.Master != null ? " master=" + s.Master.Name : "") + (s.OneD != 0 ? " 1-D" : "") + " text=\"" + s.Text + "\"");
        PrintCells(indent + " ", s);
        foreach (Visio.Shape sub in s.Shapes) PrintShape(sub, indent + "  ");
    }

    static void PrintCells(string head, Visio.Shape s)
    {
        if (s.AllCells.Any()) Console.WriteLine(head + " " + string.Join(" ", s.AllCells.Select(c => c.Name + "=" + c.Formula)));
    }

    static IEnumerable<Form> Forms() { return System.Windows.Forms.Application.OpenForms.Cast<Form>().Where(f => f != main && f.Visible).ToList(); }

    // Prints the dialogs that opened or closed since last time.
    static void CheckForms()
    {
        foreach (Form f in seen.Where(f => f.IsDisposed || !f.Visible).ToList())
        {
            seen.Remove(f);
            Console.WriteLine("dialog closed: \"" + f.Text + "\"");
        }
        foreach (Form f in Forms().Where(f => !seen.Contains(f)).ToList())
        {
            seen.Add(f);
            Console.Write("dialog opened: ");
            Print(f);
        }
        lock (gate) { modal = seen.Count(f => f.Modal); Monitor.PulseAll(gate); }
    }

    static void Print(Form f)
    {
        Console.WriteLine("form " + f.Name + " \"" + f.Text + "\"" + (f.Modal ? " modal" : ""));
        PrintControls(f, "  ");
    }

    static void PrintControls(Control parent, string indent)
    {
        foreach (Control c in parent.Controls)
        {
            if (!c.Visible) continue;
            string text = c is WebBrowser ? ((WebBrowser)c).Url?.ToString() : c.Text;
            Console.WriteLine(indent + c.Name + " " + c.GetType().Name + " \"" + text + "\"" + (c.Enabled ? "" : " (disabled)") + (c is CheckBox && ((CheckBox)c).Checked ? " (checked)" : ""));
            if (!(c is WebBrowser)) PrintControls(c, indent + "  ");
        }
    }

    static Form Form(string name)
    {
        List<Form> forms = Forms().ToList();
        int i;
        return (int.TryParse(name, out i) && i > 0 && i <= forms.Count ? forms[i - 1] : forms.FirstOrDefault(f => f.Name == name || f.Text == name)) ?? throw new ArgumentException("No form " + name);
    }

    static Control Find(string form, string name)
    {
        return Find(Form(form), c => c.Name == name) ?? Find(Form(form), c => c.Text == name) ?? throw new ArgumentException("No control " + name);
    }

    static Control Find(Control parent, Func<Control, bool> match)
    {
        foreach (Control c in parent.Controls)
        {
            if (c.Visible && match(c)) return c;
            Control f = Find(c, match);
            if (f != null) return f;
        }
        return null;
    }

    static void Push(Control c)
    {
        if (!c.Enabled) throw new InvalidOperationException(c.Name + " is disabled");
        if (c is LinkLabel)
        {
            LinkLabel l = (LinkLabel)c;
            Invoke(c, "OnLinkClicked", new LinkLabelLinkClickedEventArgs(l.Links.Count > 0 ? l.Links[0] : null));
        }
        else Invoke(c, "OnClick", EventArgs.Empty);
    }

    static void Invoke(Control c, string method, EventArgs e)
    {
        c.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic, null, new[] { e.GetType() }, null).Invoke(c, new object[] { e });
    }
}
