// Stand-in for Microsoft Visio (Microsoft.Office.Interop.Visio): the application, its documents and windows,
// and the events the add-in handles, raised where Visio raises them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using Microsoft.Office.Core;

namespace Microsoft.Office.Interop.Visio
{
    public enum VisSelectArgs { visSelect = 2 }
    public enum VisCutCopyPasteCodes { visCopyPasteNoTranslate = 64 }
    public enum VisOpenSaveArgs { visOpenDocked = 4, visOpenMinimized = 16, visOpenHidden = 64, visOpenMacrosDisabled = 128, visSaveAsWS = 2 }
    public enum VisRibbonXModes { visRXModeDrawing = 1 }

    public delegate void MarkerEventHandler(Application app, int SequenceNum, string text);
    public delegate void DocumentEventHandler(Document doc);
    public delegate void PageEventHandler(Page page);
    public delegate void WindowEventHandler(Window window);
    public delegate void AppEventHandler();

    public class Application
    {
        internal readonly List<Window> windows = new List<Window>();
        internal Shape clipboard;
        internal List<Connect> clipConnects;
        int markers, undoScopes;

        public Application(string version, string commandLine)
        {
            Version = version;
            CommandLine = commandLine ?? "";
            Documents = new Documents(this);
        }

        public string Version { get; }
        public string CommandLine { get; }
        public Documents Documents { get; }
        public Window Window { get; } = new Window { Caption = "Microsoft Visio" };
        public CommandBars CommandBars { get; } = new CommandBars();
        public Window ActiveWindow { get; private set; }
        public Document ActiveDocument => ActiveWindow?.Document;
        public Page ActivePage => ActiveWindow?.PageAsObj;
        // Office's part of the ribbon the add-in registered (null before RegisterRibbonX).
        public RibbonDriver Ribbon { get; private set; }

        public event MarkerEventHandler MarkerEvent;
        public event DocumentEventHandler DocumentOpened, DocumentCreated, DocumentSaved, BeforeDocumentClose;
        public event PageEventHandler PageAdded, PageChanged;
        public event WindowEventHandler WindowActivated, WindowChanged, BeforeWindowClosed;
        public event AppEventHandler AppDeactivated;

        public int BeginUndoScope(string name) => ++undoScopes;
        /// <summary>
        /// Nothing is rolled back here when commit is false. Visio discards the changes made in a
        /// scope that ends uncommitted.
        /// </summary>
        public void EndUndoScope(int id, bool commit) { }

        public void RegisterRibbonX(IRibbonExtensibility ribbon, Document TargetDocument, VisRibbonXModes Modes, string FriendlyName)
        {
            Ribbon = new RibbonDriver(ribbon, () => ActiveWindow);
        }

        public int QueueMarkerEvent(string text)
        {
            // The event is raised at once, inside this call. Visio queues the marker and raises
            // MarkerEvent later, after the events already queued.
            MarkerEvent?.Invoke(this, ++markers, text);
            return markers;
        }

        public void Deactivate() { AppDeactivated?.Invoke(); }

        internal void Activate(Window w)
        {
            ActiveWindow = w;
            if (w != null) WindowActivated?.Invoke(w);
        }

        internal void Opened(Document d, bool created) { (created ? DocumentCreated : DocumentOpened)?.Invoke(d); }
        internal void Saved(Document d) { DocumentSaved?.Invoke(d); }
        internal void Closing(Document d) { BeforeDocumentClose?.Invoke(d); }
        internal void Closing(Window w) { BeforeWindowClosed?.Invoke(w); }
        internal void Added(Page p) { PageAdded?.Invoke(p); }
        internal void Renamed(Page p) { PageChanged?.Invoke(p); }
        internal void Changed(Window w) { WindowChanged?.Invoke(w); }
    }

    public class Documents
    {
        readonly Application app;
        internal readonly List<Document> list = new List<Document>();
        int untitled;

        internal Documents(Application app) { this.app = app; }

        public Document Open(string FileName) => OpenEx(FileName, 0);

        public Document OpenEx(string FileName, short Flags)
        {
            string path = System.IO.Path.GetFullPath(FileName);
            Document d = list.Find(x => x.path == path);
            if (d != null) return d;
            d = DrawingFile.Read(app, path);
            d.path = path;
            Show(d, Flags, false);
            return d;
        }

        public Document Add(string FileName)
        {
            Document d = DrawingFile.Read(app, System.IO.Path.GetFullPath(FileName));
            d.Template = System.IO.Path.GetFileName(FileName);
            d.Title = "Drawing" + ++untitled;
            Show(d, 0, true);
            return d;
        }

        void Show(Document d, short flags, bool created)
        {
            list.Add(d);
            // Only the docked and hidden flags change anything here. visOpenMinimized and
            // visOpenMacrosDisabled have no effect, unlike in Visio.
            if ((flags & (short)VisOpenSaveArgs.visOpenDocked) != 0)
                app.ActiveWindow?.Windows.list.Add(new Window { Caption = d.Title, Visible = true });
            else if ((flags & (short)VisOpenSaveArgs.visOpenHidden) == 0)
            {
                var w = new Window { Caption = d.Title, Document = d, Visible = true, page = d.pages.Find(p => p.Background == 0) };
                w.Windows.list.Add(new Window { Caption = "Shape Data Window", ID = 1658 });
                app.windows.Add(w);
                app.Activate(w);
            }
            app.Opened(d, created);
        }
    }

    public class Document
    {
        internal string path;
        internal readonly List<Page> pages = new List<Page>();
        internal readonly List<Master> masters = new List<Master>();

        internal Document(Application app)
        {
            Application = app;
            Pages = new Pages(this);
            Masters = new Masters(masters);
        }

        public Application Application { get; }
        public Pages Pages { get; }
        public Masters Masters { get; }
        public Shape DocumentSheet { get; } = new Shape();
        public string Title { get; set; }
        public string Template { get; set; }
        public string FullName => path ?? Title;
        public short ReadOnly { get; set; }
        public bool MacrosEnabled { get; set; }

        public void Save()
        {
            if (path == null) throw new InvalidOperationException(Title + " was never saved");
            if (ReadOnly == -1) throw new IOException(Title + " is read-only");
            DrawingFile.Write(this, path);
            Application.Saved(this);
        }

        public void SaveAs(string FileName)
        {
            path = System.IO.Path.GetFullPath(FileName);
            ReadOnly = 0;
            Save();
        }

        public void SaveAsEx(string FileName, short Flags) { SaveAs(FileName); }

        public void Close()
        {
            Application.Closing(this);
            Window w = Application.windows.Find(x => x.Document == this);
            if (w != null)
            {
                Application.Closing(w);
                Application.windows.Remove(w);
                if (Application.ActiveWindow == w) Application.Activate(Application.windows.Count > 0 ? Application.windows[Application.windows.Count - 1] : null);
            }
            Application.Documents.list.Remove(this);
        }
    }

    public class Window
    {
        internal Page page;
        internal readonly List<Shape> selected = new List<Shape>();

        public string Caption { get; set; }
        public int ID { get; internal set; }
        public bool Visible { get; set; }
        public int WindowState { get; set; }
        public int WindowHandle32 { get; set; }
        public Windows Windows { get; } = new Windows();
        public Document Document { get; internal set; }
        public Page PageAsObj => page;

        public object Page
        {
            get { return page; }
            set
            {
                page = (Page)value;
                selected.Clear();
                Document.Application.Changed(this);
            }
        }

        public Selection Selection => new Selection(this, selected.FindAll(s => s.Page == page));

        public void Select(object shape, short action)
        {
            // The action argument is ignored, so every call adds the shape to the selection. In
            // Visio, codes such as visDeselect remove the shape instead.
            if (!selected.Contains((Shape)shape)) selected.Add((Shape)shape);
            Document.Application.Changed(this);
        }

        public void DeselectAll()
        {
            selected.Clear();
            Document.Application.Changed(this);
        }

        public void Activate()
        {
            if (Document != null) Document.Application.Activate(this);
        }
    }

    public class Windows : IEnumerable
    {
        internal readonly List<Window> list = new List<Window>();

        public Window get_ItemEx(string caption) => list.Find(w => w.Caption == caption) ?? throw new ArgumentException("No window " + caption);
        public Window get_ItemFromID(int id) => list.Find(w => w.ID == id) ?? throw new ArgumentException("No window " + id);
        public IEnumerator GetEnumerator() => new List<Window>(list).GetEnumerator();
    }

    public interface IVSelection : IEnumerable
    {
        int Count { get; }
        Shape this[int index] { get; }
        Shape Group();
    }

    public class Selection : IVSelection
    {
        readonly Window window;
        readonly List<Shape> shapes;

        internal Selection(Window window, List<Shape> shapes)
        {
            this.window = window;
            this.shapes = shapes;
        }

        public int Count => shapes.Count;
        public Shape this[int index] => shapes[index - 1];
        public IEnumerator GetEnumerator() => shapes.GetEnumerator();

        public Shape Group()
        {
            Shape group = Shape.Group(window.page, shapes);
            window.selected.Clear();
            window.selected.Add(group);
            return group;
        }
    }
}
