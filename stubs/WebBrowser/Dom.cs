// Stands in for the document object model of the browser engine behind Mono's
// System.Windows.Forms.WebBrowser (the Mono.WebBrowser.DOM interfaces INode, IElement, IDocument and
// their lists): a plain in-memory HTML tree with tags, ids, attributes and bubbling DOM events.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using Mono.WebBrowser.DOM;

namespace Mono.WebKit
{
    /// <summary>A list of nodes: child list, element collection and attribute collection.</summary>
    class Nodes : CollectionBase, IElementCollection, IAttributeCollection
    {
        public Nodes() { }
        public Nodes(IEnumerable<Node> items) { foreach (Node n in items) InnerList.Add(n); }
        public ArrayList Items => InnerList;
        INode INodeList.this[int i] { get => (INode)InnerList[i]; set => InnerList[i] = value; }
        IElement IElementCollection.this[int i] { get => (IElement)InnerList[i]; set => InnerList[i] = value; }
        IAttribute IAttributeCollection.this[string name] => Find(name);
        public bool Exists(string name) => Find(name) != null;
        public Attr Find(string name) =>
            InnerList.OfType<Attr>().FirstOrDefault(a => string.Equals(a.Name, name, StringComparison.OrdinalIgnoreCase));
    }

    class Node : INode
    {
        internal readonly Nodes Kids = new Nodes();
        internal Document Doc;
        internal Node ParentNode;
        readonly Dictionary<string, List<Delegate>> handlers = new Dictionary<string, List<Delegate>>();

        public Node(Document doc, NodeType type, string name) { Doc = doc; Type = type; LocalName = name; }

        public NodeType Type { get; }
        public string LocalName { get; }
        public string Value { get; set; }
        public IDocument Owner => Doc;
        public INode Parent => ParentNode;
        public INodeList ChildNodes => Kids;
        public INode FirstChild => Kids.Count > 0 ? (INode)Kids.Items[0] : null;
        public INode LastChild => Kids.Count > 0 ? (INode)Kids.Items[Kids.Count - 1] : null;
        public INode Next => Sibling(1);
        public INode Previous => Sibling(-1);
        public virtual IAttributeCollection Attributes => null;
        public IntPtr AccessibleObject => IntPtr.Zero;

        INode Sibling(int step)
        {
            if (ParentNode == null) return null;
            int i = ParentNode.Kids.Items.IndexOf(this) + step;
            return i >= 0 && i < ParentNode.Kids.Count ? (INode)ParentNode.Kids.Items[i] : null;
        }

        /// <summary>Adds a node while a tree is built, without redrawing.</summary>
        internal void Add(Node n) { n.ParentNode = this; Kids.Items.Add(n); }

        internal void Detach()
        {
            if (ParentNode == null) return;
            ParentNode.Kids.Items.Remove(this);
            ParentNode = null;
            Doc?.Changed();
        }

        public INode InsertBefore(INode newChild, INode refChild)
        {
            Node n = (Node)newChild;
            n.Detach();
            // A refChild that is not a child of this node makes the new node go last, where a DOM
            // throws a NotFoundError.
            int i = refChild == null ? -1 : Kids.Items.IndexOf(refChild);
            Kids.Items.Insert(i < 0 ? Kids.Count : i, n);
            n.ParentNode = this;
            Doc?.Changed();
            return n;
        }
        public INode AppendChild(INode child) => InsertBefore(child, null);
        /// <summary>
        /// Removing a node that is not a child leaves it where it is and returns it with no error,
        /// where a DOM throws a NotFoundError.
        /// </summary>
        public INode RemoveChild(INode child) { Node n = (Node)child; if (n.ParentNode == this) n.Detach(); return n; }
        public INode ReplaceChild(INode newChild, INode oldChild) { InsertBefore(newChild, oldChild); return RemoveChild(oldChild); }

        internal IEnumerable<Element> Descendants()
        {
            foreach (Node k in Kids.Items)
            {
                Element e = k as Element;
                if (e == null) continue;
                yield return e;
                foreach (Element d in e.Descendants()) yield return d;
            }
        }
        /// <summary>
        /// The collection is a snapshot taken at the call, so it does not follow later changes to
        /// the tree as a live DOM collection does.
        /// </summary>
        internal Nodes ByTag(string tag) =>
            new Nodes(Descendants().Where(e => tag == "*" || e.LocalName == tag.ToLowerInvariant()));

        /// <summary>The text of the node and its descendants, a line break for each br; no script or style.</summary>
        internal static string TextOf(Node n)
        {
            if (n.Type == NodeType.Text) return n.Value;
            if (n.LocalName == "br") return "\n";
            if (Html.IsRaw(n.LocalName)) return "";
            return string.Concat(n.Kids.Items.Cast<Node>().Select(TextOf));
        }

        // DOM events: "click" and "onclick" name the same event. An event raised on a node reaches the
        // node's handlers, then those of each ancestor up to the document, as DOM events bubble.
        static string Key(string name)
        {
            name = name.ToLowerInvariant();
            return name.StartsWith("on") ? name.Substring(2) : name;
        }
        void On(string name, Delegate d)
        {
            List<Delegate> list;
            if (d == null) return;
            if (!handlers.TryGetValue(name, out list)) handlers[name] = list = new List<Delegate>();
            list.Add(d);
        }
        void Off(string name, Delegate d)
        {
            List<Delegate> list;
            if (handlers.TryGetValue(name, out list)) list.Remove(d);
        }
        public void AttachEventHandler(string eventName, EventHandler handler) => On(Key(eventName), handler);
        public void DetachEventHandler(string eventName, EventHandler handler) => Off(Key(eventName), handler);
        public void AttachEventHandler(string eventName, Delegate handler) => On(Key(eventName), handler);
        public void DetachEventHandler(string eventName, Delegate handler) => Off(Key(eventName), handler);

        public void FireEvent(string eventName)
        {
            string key = Key(eventName);
            NodeEventArgs args = new NodeEventArgs(this);
            // Every event bubbles here, focus, blur, mouseenter and mouseleave too, which do not
            // bubble in a DOM. There is no capture phase and no way to stop propagation.
            for (Node n = this; n != null; n = n.ParentNode)
            {
                List<Delegate> list;
                if (!n.handlers.TryGetValue(key, out list)) continue;
                foreach (Delegate d in list.ToArray())
                {
                    if (d is NodeEventHandler) ((NodeEventHandler)d)(n, args);
                    else if (d is EventHandler) ((EventHandler)d)(n, args);
                    else d.DynamicInvoke(n, args);
                }
            }
        }

        public event NodeEventHandler Click { add => On("click", value); remove => Off("click", value); }
        public event NodeEventHandler DoubleClick { add => On("dblclick", value); remove => Off("dblclick", value); }
        public event NodeEventHandler KeyDown { add => On("keydown", value); remove => Off("keydown", value); }
        public event NodeEventHandler KeyPress { add => On("keypress", value); remove => Off("keypress", value); }
        public event NodeEventHandler KeyUp { add => On("keyup", value); remove => Off("keyup", value); }
        public event NodeEventHandler MouseDown { add => On("mousedown", value); remove => Off("mousedown", value); }
        public event NodeEventHandler MouseEnter { add => On("mouseenter", value); remove => Off("mouseenter", value); }
        public event NodeEventHandler MouseLeave { add => On("mouseleave", value); remove => Off("mouseleave", value); }
        public event NodeEventHandler MouseMove { add => On("mousemove", value); remove => Off("mousemove", value); }
        public event NodeEventHandler MouseOver { add => On("mouseover", value); remove => Off("mouseover", value); }
        public event NodeEventHandler MouseUp { add => On("mouseup", value); remove => Off("mouseup", value); }
        public event NodeEventHandler OnFocus { add => On("focus", value); remove => Off("focus", value); }
        public event NodeEventHandler OnBlur { add => On("blur", value); remove => Off("blur", value); }
    }

    class Attr : Node, IAttribute
    {
        public Attr(Document doc, string name) : base(doc, NodeType.Attribute, name.ToLowerInvariant()) { }
        public string Name => LocalName;
    }

    class Element : Node, IElement
    {
        internal readonly Nodes Attrs = new Nodes();

        public Element(Document doc, string tag) : base(doc, NodeType.Element, tag.ToLowerInvariant()) { }

        public override IAttributeCollection Attributes => Attrs;
        public string TagName => LocalName.ToUpperInvariant();
        public string GetAttribute(string name) => Attrs.Find(name)?.Value;
        public bool HasAttribute(string name) => Attrs.Exists(name);
        public void SetAttribute(string name, string value)
        {
            Attr a = Attrs.Find(name);
            if (a == null) Attrs.Items.Add(a = new Attr(Doc, name));
            a.Value = value;
            Doc?.Changed();
        }
        void RemoveAttribute(string name) { Attrs.Items.Remove(Attrs.Find(name)); Doc?.Changed(); }

        public IElement AppendChild(IElement child) => (IElement)AppendChild((INode)child);
        public IElementCollection Children => new Nodes(Kids.Items.OfType<Element>());
        public IElementCollection All => new Nodes(Descendants());
        public IElementCollection GetElementsByTagName(string id) => ByTag(id);

        // Where the element's text is drawn, in document pixels.
        Rectangle Box => Doc?.Engine?.BoundsOf(this) ?? Rectangle.Empty;
        public int ClientWidth => Box.Width;
        public int ClientHeight => Box.Height;
        /// <summary>
        /// Client, scroll and offset sizes all give the same text box here, where a DOM tells them
        /// apart by borders, scroll bars and overflow.
        /// </summary>
        public int ScrollWidth => Box.Width;
        public int ScrollHeight => Box.Height;
        public int OffsetWidth => Box.Width;
        public int OffsetHeight => Box.Height;
        public int OffsetLeft => Box.X;
        public int OffsetTop => Box.Y;
        /// <summary>
        /// The offset parent is always the parent element, where a DOM gives the nearest positioned
        /// ancestor.
        /// </summary>
        public IElement OffsetParent => ParentNode as Element;
        // Only the page as a whole scrolls (up and down); text is wrapped, never scrolled sideways.
        bool IsPage => this == Doc?.DocumentElement || this == Doc?.Body;
        public int ScrollLeft { get => 0; set { } }
        public int ScrollTop
        {
            get => IsPage ? Doc.Engine.ScrollY : 0;
            set { if (IsPage) Doc.Engine.ScrollY = value; }
        }
        /// <summary>
        /// alignWithTop is ignored: the element's top is always brought to the top of the view.
        /// </summary>
        public void ScrollIntoView(bool alignWithTop) { if (Doc?.Engine != null) Doc.Engine.ScrollY = Box.Y; }

        public string InnerText
        {
            // The text is joined as it stands, with no line breaks added around block elements and
            // no whitespace collapsed, unlike a browser's innerText.
            get => TextOf(this);
            set => SetContent(new[] { Html.Text(Doc, value) });
        }
        public string OuterText { get => InnerText; set => ReplaceWith(new[] { Html.Text(Doc, value) }); }
        public string InnerHTML { get => Html.Write(Kids.Items); set => SetContent(Html.Parse(Doc, value ?? "")); }
        public string OuterHTML
        {
            get => Html.Write(new[] { this });
            set
            {
                // For the root element the whole document is opened anew, where a DOM refuses to
                // replace a child of the document.
                if (ParentNode == Doc) Doc.Open(Doc.Url, value ?? "");
                else ReplaceWith(Html.Parse(Doc, value ?? ""));
            }
        }
        void SetContent(IEnumerable<Node> nodes)
        {
            Kids.Clear();
            foreach (Node n in nodes) Add(n);
            Doc?.Changed();
        }
        void ReplaceWith(IEnumerable<Node> nodes)
        {
            if (ParentNode == null) return;
            foreach (Node n in nodes.ToList()) ParentNode.InsertBefore(n, this);
            Detach();
        }

        public string Style { get => GetAttribute("style"); set => SetAttribute("style", value); }
        public int TabIndex
        {
            // Elements with no tabindex give 0 here, where a DOM gives -1 for elements that cannot
            // take focus, such as div.
            get { int i; return int.TryParse(GetAttribute("tabindex"), out i) ? i : 0; }
            set => SetAttribute("tabindex", value.ToString());
        }
        public bool Disabled
        {
            get => HasAttribute("disabled");
            set { if (value) SetAttribute("disabled", "disabled"); else RemoveAttribute("disabled"); }
        }
        /// <summary>
        /// Focus and Blur only move the focused element and raise no focus or blur event, unlike a
        /// browser.
        /// </summary>
        public void Focus() { if (Doc != null) Doc.Focused = this; }
        public void Blur() { if (Doc != null && Doc.Focused == this) Doc.Focused = null; }
        public Stream ContentStream => new MemoryStream(Encoding.UTF8.GetBytes(OuterHTML));
    }

    class Document : Node, IDocument
    {
        readonly StringBuilder source = new StringBuilder();
        internal readonly WebBrowser Engine;
        internal Element Focused;

        public Document(WebBrowser engine) : base(null, NodeType.Document, "#document")
        {
            Doc = this;
            Engine = engine;
            Open("about:blank", "");
        }

        public string Url { get; private set; }
        public string Charset { get; set; } = "UTF-8";
        /// <summary>
        /// Cookie is a plain string, so each set replaces the whole value, where a browser adds the
        /// new cookie to those it already holds.
        /// </summary>
        public string Cookie { get; set; }

        /// <summary>Starts the document anew for url with html (navigation, document.open).</summary>
        internal void Open(string url, string html)
        {
            Url = url;
            source.Clear();
            Focused = null;
            Write(html);
        }

        /// <summary>Adds text to the document's source; the source written so far is parsed again.</summary>
        public void Write(string text)
        {
            source.Append(text);
            List<Node> nodes = Html.Parse(this, source.ToString());
            Element root = nodes.OfType<Element>().FirstOrDefault(e => e.LocalName == "html");
            if (root == null)
            {
                root = new Element(this, "html");
                foreach (Node n in nodes) root.Add(n);
                nodes = new List<Node> { root };
            }
            // Each write builds a new tree from all of the source, so nodes, handlers and the
            // focused element taken earlier no longer belong to the document. A browser keeps the
            // nodes it has already parsed.
            Kids.Clear();
            foreach (Node n in nodes) Add(n);
            Changed();
        }

        internal void Changed() => Engine?.Relayout();
        internal void Stopped() => LoadStopped?.Invoke(this, EventArgs.Empty);
        public event EventHandler LoadStopped;

        // No script engine: scripts are kept as text and never run, so there is nothing to call.
        public string InvokeScript(string script) => null;

        public IElement DocumentElement => Kids.Items.OfType<Element>().FirstOrDefault();
        public IElement Body => Descendants().FirstOrDefault(e => e.LocalName == "body") ?? DocumentElement;
        public IElement Active => Focused ?? Body;
        public IElement GetElementById(string id) => Descendants().FirstOrDefault(e => e.GetAttribute("id") == id);
        public IElementCollection GetElementsByTagName(string id) => ByTag(id);
        public IElement GetElement(int x, int y) => Engine?.ElementAt(new Point(x, y));
        public IElement CreateElement(string tagName) => new Element(this, tagName);
        public IAttribute CreateAttribute(string name) => new Attr(this, name);

        Nodes Select(Func<Element, bool> match) => new Nodes(Descendants().Where(match));
        public IElementCollection Anchors => Select(e => e.LocalName == "a" && e.HasAttribute("name"));
        public IElementCollection Applets => Select(e => e.LocalName == "applet");
        public IElementCollection Forms => Select(e => e.LocalName == "form");
        public IElementCollection Images => Select(e => e.LocalName == "img");
        public IElementCollection Links => Select(e => (e.LocalName == "a" || e.LocalName == "area") && e.HasAttribute("href"));

        public string Title
        {
            get { Element t = ByTag("title").Items.OfType<Element>().FirstOrDefault(); return t == null ? "" : t.InnerText.Trim(); }
            // With no title element nothing is set, where a browser adds a title element to the
            // head.
            set { Element t = ByTag("title").Items.OfType<Element>().FirstOrDefault(); if (t != null) t.InnerText = value; }
        }
        public string Domain { get { Uri u; return Uri.TryCreate(Url, UriKind.Absolute, out u) ? u.Host : ""; } }

        // The page colours are the body's attributes.
        string BodyAttr(string name) => Body?.GetAttribute(name);
        void SetBodyAttr(string name, string value) => Body?.SetAttribute(name, value);
        public string BackColor { get => BodyAttr("bgcolor"); set => SetBodyAttr("bgcolor", value); }
        public string ForeColor { get => BodyAttr("text"); set => SetBodyAttr("text", value); }
        public string LinkColor { get => BodyAttr("link"); set => SetBodyAttr("link", value); }
        public string ActiveLinkColor { get => BodyAttr("alink"); set => SetBodyAttr("alink", value); }
        public string VisitedLinkColor { get => BodyAttr("vlink"); set => SetBodyAttr("vlink", value); }
        public string Background { get => BodyAttr("background"); set => SetBodyAttr("background", value); }

        // A plain HTML tree keeps no document type, style sheets or window of its own.
        public IDocumentType DocType => null;
        public IWindow Window => null;
        public IDOMImplementation Implementation => throw new NotSupportedException();
        public IStylesheetList Stylesheets => throw new NotSupportedException();
    }
}
