// Stand-in for Microsoft Visio: the stand-in's own XML drawing file (drawings, stencils and templates alike).
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace Microsoft.Office.Interop.Visio
{
    internal static class DrawingFile
    {
        public static Document Read(Application app, string path)
        {
            XElement r = XDocument.Load(path).Root;
            var d = new Document(app)
            {
                Title = (string)r.Attribute("Title") ?? Path.GetFileNameWithoutExtension(path),
                Template = (string)r.Attribute("Template") ?? "",
                ReadOnly = (short)(Flag(r, "ReadOnly") ? -1 : 0),
                MacrosEnabled = Flag(r, "MacrosEnabled")
            };
            foreach (XElement e in r.Elements("DocumentSheet")) ReadCells(d.DocumentSheet, e);
            foreach (XElement e in r.Elements("Master"))
            {
                // Visio masters have a separate local Name and universal NameU. This stub keeps a
                // single name, prefers NameU when reading, and writes the same value to both
                // attributes.
                var m = new Master { Name = (string)e.Attribute("NameU") ?? (string)e.Attribute("Name") };
                if (e.Element("Shape") != null) m.shape = ReadShape(e.Element("Shape"), d, null);
                d.masters.Add(m);
            }
            foreach (XElement e in r.Elements("Page"))
            {
                var p = new Page(d) { ID = (int?)e.Attribute("ID") ?? d.pages.Count, name = (string)e.Attribute("Name"), Background = (short)(Flag(e, "Background") ? -1 : 0), backPage = (string)e.Attribute("BackPage") };
                foreach (XElement c in e.Elements("PageSheet")) ReadCells(p.PageSheet, c);
                foreach (XElement c in e.Elements("Shape")) p.shapes.Add(ReadShape(c, d, p));
                var all = new List<Shape>();
                Walk(p.shapes, all);
                foreach (Shape s in all) p.nextId = System.Math.Max(p.nextId, s.ID + 1);
                foreach (XElement c in e.Elements("Connect"))
                    p.connects.Add(new Connect(p.Shapes.get_ItemFromID((int)c.Attribute("FromSheet")).Cell((string)c.Attribute("FromCell")), p.Shapes.get_ItemFromID((int)c.Attribute("ToSheet")).Cell((string)c.Attribute("ToCell"))));
                d.pages.Add(p);
            }
            return d;
        }

        public static void Write(Document d, string path)
        {
            new XElement("Document", new XAttribute("Title", d.Title ?? ""), new XAttribute("Template", d.Template ?? ""),
                new XAttribute("ReadOnly", d.ReadOnly != 0 ? 1 : 0), new XAttribute("MacrosEnabled", d.MacrosEnabled ? 1 : 0),
                new XElement("DocumentSheet", Cells(d.DocumentSheet)),
                d.masters.Select(m => new XElement("Master", new XAttribute("Name", m.Name), new XAttribute("NameU", m.Name), ShapeXml(m.shape))),
                d.pages.Select(p => new XElement("Page", new XAttribute("ID", p.ID), new XAttribute("Name", p.Name), new XAttribute("Background", p.Background != 0 ? 1 : 0),
                    p.backPage == null ? null : new XAttribute("BackPage", p.backPage),
                    new XElement("PageSheet", Cells(p.PageSheet)), p.shapes.Select(ShapeXml),
                    p.connects.Select(c => new XElement("Connect", new XAttribute("FromSheet", c.FromSheet.ID), new XAttribute("FromCell", c.FromCell.Name),
                        new XAttribute("ToSheet", c.ToSheet.ID), new XAttribute("ToCell", c.ToCell.Name)))))).Save(path);
        }

        static bool Flag(XElement e, string name)
        {
            string v = (string)e.Attribute(name);
            return v != null && v != "0" && v != "false";
        }

        static Shape ReadShape(XElement e, Document d, object parent)
        {
            string master = (string)e.Attribute("Master");
            var s = new Shape
            {
                ID = (int?)e.Attribute("ID") ?? 0, Name = (string)e.Attribute("NameU") ?? (string)e.Attribute("Name"), Text = (string)e.Attribute("Text") ?? "",
                OneD = Flag(e, "OneD") ? -1 : 0, Parent = parent, Master = master == null ? null : d.masters.Find(m => m.Name == master) ?? new Master { Name = master }
            };
            ReadCells(s, e);
            foreach (XElement c in e.Elements("Shape")) s.subs.Add(ReadShape(c, d, s));
            return s;
        }

        static void ReadCells(Shape s, XElement e)
        {
            foreach (XElement c in e.Elements("Cell")) s.cells.Add(new Cell(s, (string)c.Attribute("N"), (string)c.Attribute("F") ?? ""));
        }

        static void Walk(List<Shape> shapes, List<Shape> all)
        {
            foreach (Shape s in shapes) { all.Add(s); Walk(s.subs, all); }
        }

        static IEnumerable<XElement> Cells(Shape s) => s.cells.Select(c => new XElement("Cell", new XAttribute("N", c.Name), new XAttribute("F", c.Formula ?? "")));

        static XElement ShapeXml(Shape s)
        {
            return new XElement("Shape", s.ID == 0 ? null : new XAttribute("ID", s.ID), new XAttribute("Name", s.Name ?? ""), new XAttribute("NameU", s.Name ?? ""),
                s.Master == null ? null : new XAttribute("Master", s.Master.Name), new XAttribute("OneD", s.OneD != 0 ? 1 : 0), new XAttribute("Text", s.Text ?? ""),
                Cells(s), s.subs.Select(ShapeXml));
        }
    }
}
