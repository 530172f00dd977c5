// Stand-in for Microsoft Visio (Microsoft.Office.Interop.Visio): pages, shapes, cells, connections and masters
// of an in-memory drawing.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Microsoft.Office.Interop.Visio
{
    // A named indexed property, as in Shapes.ItemFromID[id].
    public class Indexer<K, V>
    {
        readonly Func<K, V> get;
        internal Indexer(Func<K, V> get) { this.get = get; }
        public V this[K key] => get(key);
    }

    public class Pages : IEnumerable
    {
        readonly Document doc;
        internal Pages(Document doc) { this.doc = doc; }

        [IndexerName("Default")]
        public Page this[object index] => index is string ? get_ItemU((string)index) : doc.pages[Convert.ToInt32(index) - 1];
        public Indexer<object, Page> Item => new Indexer<object, Page>(i => this[i]);
        public Page get_ItemU(object index) => doc.pages.Find(p => p.Name == (string)index) ?? throw new COMException("No page " + index);
        public Page get_ItemFromID(int id) => doc.pages.Find(p => p.ID == id) ?? throw new COMException("No page with ID " + id);
        public IEnumerator GetEnumerator() => new List<Page>(doc.pages).GetEnumerator();

        public Page Add()
        {
            int id = 0, n = 1;
            foreach (Page p in doc.pages) id = Math.Max(id, p.ID + 1);
            while (doc.pages.Exists(p => p.Name == "Page-" + n)) n++;
            var page = new Page(doc) { ID = id, name = "Page-" + n };
            doc.pages.Add(page);
            doc.Application.Added(page);
            return page;
        }
    }

    public class Page
    {
        internal string name, backPage;
        internal int nextId = 1;
        internal readonly List<Shape> shapes = new List<Shape>();
        internal readonly List<Connect> connects = new List<Connect>();

        internal Page(Document doc)
        {
            Document = doc;
            Shapes = new Shapes(shapes);
            PageSheet = new Shape();
        }

        public Document Document { get; }
        public Application Application => Document.Application;
        public int ID { get; internal set; }
        public short Background { get; internal set; }
        public Shapes Shapes { get; }
        public Shape PageSheet { get; }
        public Connects Connects => new Connects(connects);

        public string Name
        {
            get { return name; }
            set
            {
                name = value;
                Application.Renamed(this);
            }
        }

        public object BackPage
        {
            get { return backPage; }
            set
            {
                string n = (string)value;
                if (!string.IsNullOrEmpty(n) && !Document.pages.Exists(p => p.Background != 0 && p.Name == n)) throw new COMException("No background page " + n);
                backPage = string.IsNullOrEmpty(n) ? null : n;
            }
        }

        public Shape Drop(object master, double xPos, double yPos)
        {
            Master m = (Master)master;
            Shape s = m.shape.Clone(new Dictionary<Shape, Shape>());
            s.Master = m;
            s.Name = m.Name;
            s.Cell("PinX").Formula = Num(xPos);
            s.Cell("PinY").Formula = Num(yPos);
            return Add(s);
        }

        public Shape DrawRectangle(double x1, double y1, double x2, double y2)
        {
            // Only PinX and PinY are set, so the shape gets no Width or Height cells. A rectangle
            // drawn in Visio takes its size from the given corners.
            var s = new Shape();
            s.Cell("PinX").Formula = Num((x1 + x2) / 2);
            s.Cell("PinY").Formula = Num((y1 + y2) / 2);
            return Add(s);
        }

        public void Paste(object Flags = null)
        {
            var map = new Dictionary<Shape, Shape>();
            Add((Application.clipboard ?? throw new COMException("The clipboard is empty")).Clone(map));
            connects.AddRange(Shape.Remap(Application.clipConnects, map));
        }

        internal Shape Add(Shape s)
        {
            s.Parent = this;
            Number(s);
            if (s.Name == null) s.Name = s.NameID;
            else if (shapes.Exists(x => x.Name == s.Name)) s.Name += "." + s.ID;
            shapes.Add(s);
            return s;
        }

        void Number(Shape s)
        {
            s.ID = nextId++;
            foreach (Shape sub in s.subs) Number(sub);
        }

        static string Num(double d) => d.ToString(CultureInfo.InvariantCulture);
    }

    public class Shapes : IEnumerable
    {
        readonly List<Shape> list;
        internal Shapes(List<Shape> list) { this.list = list; }

        [IndexerName("Default")]
        public Shape this[object index] => index is string ? get_ItemU(index) : list[Convert.ToInt32(index) - 1];
        public Indexer<object, Shape> ItemU => new Indexer<object, Shape>(get_ItemU);
        public Indexer<int, Shape> ItemFromID => new Indexer<int, Shape>(get_ItemFromID);
        public IEnumerator GetEnumerator() => new List<Shape>(list).GetEnumerator();

        public Shape get_ItemU(object index)
        {
            if (!(index is string)) return this[index];
            return list.Find(s => s.Name == (string)index || s.NameID == (string)index) ?? throw new COMException("No shape " + index);
        }

        public Shape get_ItemFromID(int id) => Shape.Find(list, id) ?? throw new COMException("No shape with ID " + id);
    }

    public class Shape
    {
        internal readonly List<Shape> subs = new List<Shape>();
        internal readonly List<Cell> cells = new List<Cell>();

        public Shape()
        {
            Shapes = new Shapes(subs);
            Characters = new Characters(this);
        }

        public int ID { get; internal set; }
        public string Name { get; internal set; }
        public string NameU => Name;
        public string NameID => "Sheet." + ID;
        public string Text { get; set; } = "";
        public Characters Characters { get; }
        public Master Master { get; internal set; }
        public object Parent { get; internal set; }
        public int OneD { get; set; }
        public string TextStyle { get; set; }
        public string LineStyle { get; set; }
        public string FillStyle { get; set; }
        public Shapes Shapes { get; }
        public Application Application => Page?.Application;

        internal Page Page
        {
            get
            {
                object p = Parent;
                while (p is Shape) p = ((Shape)p).Parent;
                return p as Page;
            }
        }

        // The shape's cells in order, for a host or a test.
        public IEnumerable<Cell> AllCells => cells;
        public Indexer<string, Cell> Cells => new Indexer<string, Cell>(get_Cells);
        public Cell get_CellsU(string name) => get_Cells(name);

        public Cell get_Cells(string name)
        {
            // Any other missing cell is created here on demand with an empty formula. Visio raises
            // an error for a cell name the shape does not have.
            if ((name.StartsWith("Prop.") || name.StartsWith("User.")) && get_CellExists(name, 0) == 0) throw new COMException("No cell " + name);
            return Cell(name);
        }

        public short get_CellExists(string name, short local) => (short)(cells.Exists(c => c.Name == name) ? -1 : 0);
        public short get_CellExistsU(string name, short local) => get_CellExists(name, local);

        public Cell get_CellsSRC(short Section, short Row, short Column)
        {
            if (Section == 243)
            {
                List<Cell> rows = cells.FindAll(c => c.Name.StartsWith("Prop."));
                if (Row >= rows.Count) throw new COMException("No Prop row " + Row);
                return rows[Row];
            }
            if (Section == 1 && Row == 1 && Column < 2) return Cell(Column == 0 ? "PinX" : "PinY");
            return Cell("SRC(" + Section + "," + Row + "," + Column + ")");
        }

        public short AddSection(short Section) => Section;

        public short AddRow(short Section, short Row, short RowTag)
        {
            int n = cells.FindAll(c => c.Name.StartsWith("Prop.")).Count;
            cells.Add(new Cell(this, "Prop.Row_" + (n + 1), ""));
            return (short)n;
        }

        public Connects Connects => new Connects(Page?.connects.FindAll(c => c.FromSheet == this));
        public Connects FromConnects => new Connects(Page?.connects.FindAll(c => c.ToSheet == this));

        public void Copy(object Flags = null)
        {
            var map = new Dictionary<Shape, Shape>();
            Application app = Application;
            // The copy goes to a clipboard private to this Application object, not to the system
            // clipboard that Visio uses. Connections are kept only where both ends were copied.
            app.clipboard = Clone(map);
            app.clipConnects = Remap(Page.connects, map);
        }

        public void Cut(object Flags = null)
        {
            Copy(Flags);
            Delete();
        }

        public void Delete()
        {
            Page page = Page;
            page.connects.RemoveAll(c => Holds(c.FromSheet) || Holds(c.ToSheet));
            (Parent is Shape ? ((Shape)Parent).subs : page.shapes).Remove(this);
            Parent = null;
        }

        public void Ungroup()
        {
            if (subs.Count == 0) throw new COMException("Shape " + Name + " is not a group");
            List<Shape> list = Parent is Shape ? ((Shape)Parent).subs : Page.shapes;
            list.InsertRange(list.IndexOf(this), subs);
            foreach (Shape s in subs) s.Parent = Parent;
            subs.Clear();
            Delete();
        }

        internal static Shape Group(Page page, List<Shape> shapes)
        {
            var g = new Shape();
            page.Add(g);
            foreach (Shape s in shapes)
            {
                page.shapes.Remove(s);
                s.Parent = g;
                g.subs.Add(s);
            }
            return g;
        }

        internal Cell Cell(string name)
        {
            Cell c = cells.Find(x => x.Name == name);
            if (c == null) cells.Add(c = new Cell(this, name, ""));
            return c;
        }

        internal static Shape Find(List<Shape> list, int id)
        {
            foreach (Shape s in list) { Shape f = s.ID == id ? s : Find(s.subs, id); if (f != null) return f; }
            return null;
        }

        bool Holds(Shape s)
        {
            for (object p = s; p is Shape; p = ((Shape)p).Parent) if (p == this) return true;
            return false;
        }

        // The connections among the shapes a clone copied, moved onto the copies.
        internal static List<Connect> Remap(List<Connect> list, Dictionary<Shape, Shape> map) =>
            list.FindAll(c => map.ContainsKey(c.FromSheet) && map.ContainsKey(c.ToSheet)).ConvertAll(c => new Connect(map[c.FromSheet].Cell(c.FromCell.Name), map[c.ToSheet].Cell(c.ToCell.Name)));

        internal Shape Clone(Dictionary<Shape, Shape> map)
        {
            var s = new Shape { Name = Name, Text = Text, OneD = OneD, Master = Master, TextStyle = TextStyle, LineStyle = LineStyle, FillStyle = FillStyle };
            map[this] = s;
            foreach (Cell c in cells) s.cells.Add(new Cell(s, c.Name, c.Formula));
            foreach (Shape sub in subs) { Shape t = sub.Clone(map); t.Parent = s; s.subs.Add(t); }
            return s;
        }
    }

    public class Characters
    {
        readonly Shape shape;
        internal Characters(Shape shape) { this.shape = shape; }
        public string Text { get => shape.Text; set => shape.Text = value; }
    }

    public class Cell
    {
        internal readonly Shape shape;
        internal Cell(Shape shape, string name, string formula)
        {
            this.shape = shape;
            Name = name;
            Formula = formula;
        }

        public string Name { get; private set; }
        public string LocalName => Name;
        public string Formula { get; set; }
        public string FormulaU { get => Formula; set => Formula = value; }
        public string FormulaForce { get => Formula; set => Formula = value; }
        public string FormulaForceU { get => Formula; set => Formula = value; }
        public string RowNameU { get => Name.Substring(Name.IndexOf('.') + 1); set => Name = Name.Substring(0, Name.IndexOf('.') + 1) + value; }

        public string get_ResultStr(object units)
        {
            // Formulas are not evaluated, and units are ignored. A quoted formula such as "a""b"
            // gives a"b, "2.50" gives 2.5, and an expression such as Width*2 comes back unchanged.
            // Visio would compute that expression's value.
            string f = Formula ?? "";
            double d;
            if (f.Length > 1 && f[0] == '"' && f[f.Length - 1] == '"') return f.Substring(1, f.Length - 2).Replace("\"\"", "\"");
            if (double.TryParse(f, NumberStyles.Float, CultureInfo.InvariantCulture, out d)) return d.ToString(CultureInfo.InvariantCulture);
            return f;
        }

        public double get_Result(object units)
        {
            double d;
            // Any result that is not a plain number gives 0 here, whereas Visio evaluates the
            // formula.
            return double.TryParse(get_ResultStr(0), NumberStyles.Float, CultureInfo.InvariantCulture, out d) ? d : 0;
        }

        public void GlueTo(Cell cell)
        {
            List<Connect> list = shape.Page.connects;
            list.RemoveAll(c => c.FromCell == this);
            list.Add(new Connect(this, cell));
        }
    }

    public class Connect
    {
        internal Connect(Cell from, Cell to)
        {
            FromCell = from;
            ToCell = to;
        }

        public Cell FromCell { get; }
        public Cell ToCell { get; }
        public Shape FromSheet => FromCell.shape;
        public Shape ToSheet => ToCell.shape;
    }

    public class Connects : IEnumerable
    {
        readonly List<Connect> list;
        internal Connects(List<Connect> list) { this.list = list ?? new List<Connect>(); }
        public int Count => list.Count;
        public IEnumerator GetEnumerator() => new List<Connect>(list).GetEnumerator();
    }

    public class Master
    {
        internal Shape shape = new Shape();
        public string Name { get; internal set; }
        public string NameU => Name;
    }

    public class Masters
    {
        readonly List<Master> list;
        internal Masters(List<Master> list) { this.list = list; }
        public Master get_ItemU(object name) => list.Find(m => m.Name == (string)name) ?? throw new COMException("No master " + name);
    }
}
