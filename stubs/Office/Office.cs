// Stand-in for Microsoft Office (Microsoft.Office.Core): the ribbon interfaces and the command bars of
// Visio before 14, plus a ribbon driver that does Office's part for a host or a test.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Xml;

namespace Microsoft.Office.Core
{
    public interface IRibbonExtensibility { string GetCustomUI(string RibbonID); }

    public interface IRibbonUI
    {
        void Invalidate();
        void InvalidateControl(string ControlID);
        void ActivateTabQ(string ControlID, string Namespace);
    }

    public interface IRibbonControl
    {
        string Id { get; }
        string Tag { get; }
        object Context { get; }
    }

    public enum MsoControlType { msoControlButton = 1 }
    public enum MsoBarPosition { msoBarTop = 1, msoBarPopup = 5 }
    public enum MsoButtonStyle { msoButtonCaption = 2, msoButtonIconAndCaption = 3 }

    public delegate void CommandBarButtonClickHandler(CommandBarButton Ctrl, ref bool CancelDefault);

    public class CommandBars : IEnumerable
    {
        readonly List<CommandBar> bars = new List<CommandBar>();

        /// <summary>
        /// The collection starts with only this one popup bar. Office's collection also holds its
        /// many built-in bars.
        /// </summary>
        public CommandBars() { Add("Drawing Object Selected", MsoBarPosition.msoBarPopup); }

        public CommandBar this[object name]
        {
            // Bars are looked up only by name here. An integer index fails the string cast,
            // whereas Office also accepts a 1-based position.
            get { return bars.Find(b => b.Name == (string)name) ?? throw new ArgumentException("No command bar " + name); }
        }

        public CommandBar Add(object Name = null, object Position = null, object MenuBar = null, object Temporary = null)
        {
            if (bars.Exists(b => b.Name == (string)Name)) throw new ArgumentException("A command bar " + Name + " exists");
            var bar = new CommandBar { Name = (string)Name, owner = this };
            bars.Add(bar);
            return bar;
        }

        internal void Remove(CommandBar bar) { bars.Remove(bar); }

        public IEnumerator GetEnumerator() => new List<CommandBar>(bars).GetEnumerator();
    }

    public class CommandBar
    {
        internal CommandBars owner;
        public string Name { get; set; }
        public bool Visible { get; set; }
        public bool Enabled { get; set; } = true;
        public CommandBarControls Controls { get; } = new CommandBarControls();
        public void Delete() { owner.Remove(this); }
    }

    public class CommandBarControls : IEnumerable
    {
        internal readonly List<CommandBarControl> list = new List<CommandBarControl>();

        public CommandBarControl Add(object Type = null, object Id = null, object Parameter = null, object Before = null, object Temporary = null)
        {
            // Every control added here is a button appended at the end, and Type, Id and Before
            // are ignored. Office builds the kind of control that Type names and inserts it before
            // the Before position.
            var c = new CommandBarButton { owner = this };
            list.Add(c);
            return c;
        }

        public int Count => list.Count;
        public CommandBarControl this[object index] => list[Convert.ToInt32(index) - 1];
        public IEnumerator GetEnumerator() => new List<CommandBarControl>(list).GetEnumerator();
    }

    public class CommandBarControl
    {
        internal CommandBarControls owner;
        public string Caption { get; set; }
        public string Tag { get; set; }
        public bool Enabled { get; set; } = true;
        public bool Visible { get; set; } = true;
        public bool BeginGroup { get; set; }
        public void Delete(object Temporary = null) { owner.list.Remove(this); }
    }

    public class CommandBarButton : CommandBarControl
    {
        public event CommandBarButtonClickHandler Click;
        public MsoButtonStyle Style { get; set; }
        public int FaceId { get; set; }

        public void Execute()
        {
            bool cancel = false;
            Click?.Invoke(this, ref cancel);
        }
    }

    public class RibbonControl : IRibbonControl
    {
        public string Id { get; set; }
        public string Tag { get; set; }
        public object Context { get; set; }
    }

    public class RibbonItem
    {
        public string Id, Label, Kind, Tag;
        public bool Enabled;
    }

    // Office's part of the ribbon: loads the add-in's customUI, lists and clicks its controls.
    public class RibbonDriver : IRibbonUI
    {
        readonly object ribbon;
        readonly Func<object> context;
        readonly XmlDocument ui = new XmlDocument();
        public int Invalidations { get; private set; }
        public string ActiveTab { get; private set; }

        public RibbonDriver(IRibbonExtensibility ribbon, Func<object> context)
        {
            this.ribbon = ribbon;
            this.context = context;
            ui.LoadXml(ribbon.GetCustomUI("Microsoft.Visio.Drawing"));
            string onLoad = ui.DocumentElement.GetAttribute("onLoad");
            if (onLoad != "") Call(onLoad, this);
        }

        /// <summary>
        /// Both invalidation calls only count. Callbacks run again on every listing, whether or not
        /// anything was invalidated, while Office caches their results until a control is
        /// invalidated.
        /// </summary>
        public void Invalidate() { Invalidations++; }
        public void InvalidateControl(string ControlID) { Invalidations++; }
        public void ActivateTabQ(string ControlID, string Namespace) { ActiveTab = ControlID; }

        // The controls of the ribbon, those in the content of its enabled dynamic menus too.
        public List<RibbonItem> Controls()
        {
            var items = new List<RibbonItem>();
            foreach (XmlElement e in Elements(ui))
                items.Add(new RibbonItem { Id = Id(e), Label = e.GetAttribute("label"), Kind = e.LocalName, Tag = e.GetAttribute("tag"), Enabled = Enabled(e) });
            return items;
        }

        // The content (menu XML) of a dynamic menu.
        public string Menu(string id)
        {
            foreach (XmlElement e in Elements(ui))
                if (Id(e) == id && e.GetAttribute("getContent") != "") return (string)Call(e.GetAttribute("getContent"), Control(e));
            throw new ArgumentException("No dynamic menu " + id);
        }

        // Does what the control's onAction names, as a click on it would.
        public void Click(string id, string tag = null)
        {
            foreach (XmlElement e in Elements(ui))
            {
                if (Id(e) != id || (tag != null && e.GetAttribute("tag") != tag)) continue;
                if (!Enabled(e)) throw new InvalidOperationException(id + " is disabled");
                if (e.GetAttribute("onAction") == "") throw new InvalidOperationException(id + " has no onAction");
                Call(e.GetAttribute("onAction"), Control(e));
                return;
            }
            throw new ArgumentException("No control " + id + (tag == null ? "" : " tagged " + tag));
        }

        IEnumerable<XmlElement> Elements(XmlNode root)
        {
            foreach (XmlElement e in root.SelectNodes("//*[@id or @idQ]")) yield return e;
            foreach (XmlElement e in root.SelectNodes("//*[local-name()='dynamicMenu' and @getContent]"))
            {
                if (!Enabled(e)) continue;
                var menu = new XmlDocument();
                menu.LoadXml((string)Call(e.GetAttribute("getContent"), Control(e)));
                foreach (XmlElement m in Elements(menu)) yield return m;
            }
        }

        static string Id(XmlElement e) => e.HasAttribute("id") ? e.GetAttribute("id") : e.GetAttribute("idQ");

        RibbonControl Control(XmlElement e) => new RibbonControl { Id = Id(e), Tag = e.GetAttribute("tag"), Context = context() };

        bool Enabled(XmlElement e)
        {
            if (e.GetAttribute("getEnabled") != "") return (bool)Call(e.GetAttribute("getEnabled"), Control(e));
            return e.GetAttribute("enabled") != "false";
        }

        object Call(string name, object arg)
        {
            // The control is passed as the only argument. A callback that Office calls with more
            // arguments, such as a toggle button's onAction with its pressed state, fails with a
            // parameter count error.
            MethodInfo m = ribbon.GetType().GetMethod(name) ?? throw new MissingMethodException(ribbon.GetType().Name, name);
            try { return m.Invoke(ribbon, new[] { arg }); }
            catch (TargetInvocationException e) { ExceptionDispatchInfo.Capture(e.InnerException).Throw(); throw; }
        }
    }
}
