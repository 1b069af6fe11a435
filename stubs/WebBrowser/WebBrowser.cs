// Stands in for the browser engine behind Mono's System.Windows.Forms.WebBrowser (Mono has none here).
// Mono.WebBrowser.Manager loads the assembly "mono-webkit" by name when MONO_BROWSER_ENGINE=webkit and
// creates Mono.WebKit.WebBrowser, an IWebBrowser. This one keeps one HTML document per browser; it opens
// about:blank, files and http pages (through the default proxy) and documents written by the program,
// draws the document as plain text on the control, and turns mouse clicks on the text into DOM click
// events of the elements under them. It runs no scripts.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Mono.WebBrowser;
using Mono.WebBrowser.DOM;
using Exception = System.Exception;

namespace Mono.WebKit
{
    public class WebBrowser : IWebBrowser, INavigation
    {
        const int Margin = 4;
        const TextFormatFlags Flags = TextFormatFlags.NoPadding | TextFormatFlags.NoPrefix;
        static readonly HashSet<string> Hidden = new HashSet<string> { "head", "script", "style", "title", "meta", "link", "template" };
        static readonly HashSet<string> Blocks = new HashSet<string>
        {
            "address", "article", "aside", "blockquote", "body", "caption", "center", "dd", "div", "dl", "dt",
            "fieldset", "footer", "form", "h1", "h2", "h3", "h4", "h5", "h6", "header", "hr", "html", "li", "nav",
            "ol", "option", "p", "pre", "section", "table", "tbody", "tfoot", "thead", "tr", "ul",
        };

        readonly Document doc;
        readonly List<string> history = new List<string>();
        int current = -1, loadId, scrollY;
        bool loading;
        Control view;
        Size size;
        List<Box> boxes;
        Font baseFont, boldFont;
        Element pressed;

        /// <summary>A word drawn on the control, and the innermost element it belongs to.</summary>
        struct Box
        {
            public Rectangle R;
            public string Text;
            public Element El;
            public Font Font;
            public Color Color;
        }

        public WebBrowser() { doc = new Document(this); }

        #region IWebBrowser
        public bool Load(IntPtr handle, int width, int height)
        {
            size = new Size(width, height);
            view = Control.FromHandle(handle);
            if (view != null)
            {
                view.Paint += OnPaint;
                view.MouseDown += OnMouseDown;
                view.MouseUp += OnMouseUp;
                view.MouseWheel += OnMouseWheel;
            }
            Initialized = true;
            return true;
        }

        public void Shutdown()
        {
            loadId++;
            if (view == null) return;
            view.Paint -= OnPaint;
            view.MouseDown -= OnMouseDown;
            view.MouseUp -= OnMouseUp;
            view.MouseWheel -= OnMouseWheel;
            view = null;
        }

        // Focus and visibility change nothing in a plain text view.
        public void FocusIn(FocusOption focus) { }
        public void FocusOut() { }
        public void Activate() { }
        public void Deactivate() { }

        public void Resize(int width, int height) { size = new Size(width, height); Relayout(); }

        public void Render(byte[] data) => Render(Encoding.UTF8.GetString(data));
        public void Render(string html) => Render(html, doc.Url, "text/html");
        public void Render(string html, string uri, string contentType) => doc.Open(Absolute(uri), AsHtml(html, contentType));

        // There is no script engine; scripts are not run.
        public void ExecuteScript(string script) { }

        public bool Initialized { get; private set; }
        public bool Offline { get; set; }
        public IWindow Window => null;
        public IDocument Document => doc;
        public INavigation Navigation => this;

        /// <summary>
        /// Of the events below, this stub raises only MouseDown, MouseUp, MouseClick and
        /// ContextMenuShown, plus LoadStarted, LoadCommited and LoadFinished. The key, move, enter,
        /// leave, double-click, focus, alert, new-window, progress, status, security and navigation
        /// events never fire here, unlike a full browser engine, which raises them as a page is
        /// loaded and used.
        /// </summary>
        public event NodeEventHandler KeyDown, KeyPress, KeyUp, MouseClick, MouseDoubleClick, MouseDown,
            MouseEnter, MouseLeave, MouseMove, MouseUp;
        public event EventHandler Focus;
        public event CreateNewWindowEventHandler CreateNewWindow;
        public event AlertEventHandler Alert;
        public event LoadStartedEventHandler LoadStarted;
        public event LoadCommitedEventHandler LoadCommited;
        public event ProgressChangedEventHandler ProgressChanged;
        public event LoadFinishedEventHandler LoadFinished;
        public event StatusChangedEventHandler StatusChanged;
        public event SecurityChangedEventHandler SecurityChanged;
        public event ContextMenuEventHandler ContextMenuShown;
        public event NavigationRequestedEventHandler NavigationRequested;
        #endregion

        #region INavigation
        public bool CanGoBack => current > 0;
        public bool CanGoForward => current < history.Count - 1;
        public int HistoryCount => history.Count;
        public bool Back() { if (!CanGoBack) return false; Go(-1, true); return true; }
        public bool Forward() { if (!CanGoForward) return false; Go(1, true); return true; }
        public void Home() => Go("about:blank");
        public void Go(int index) => Go(index, false);
        public void Go(int index, bool relative)
        {
            int i = relative ? current + index : index;
            if (i < 0 || i >= history.Count) return;
            current = i;
            Open(history[i]);
        }
        public void Go(string url) => Go(url, LoadFlags.None);
        public void Go(string url, LoadFlags flags)
        {
            url = Absolute(url);
            if ((flags & LoadFlags.ReplaceHistory) != 0 && current >= 0)
                history[current] = url;
            else
            {
                history.RemoveRange(current + 1, history.Count - current - 1);
                history.Add(url);
                current = history.Count - 1;
            }
            Open(url);
        }
        public void Reload() => Reload(ReloadOption.None);
        public void Reload(ReloadOption option)
        {
            // A blank page holds what the program wrote into it: reloading shows that again.
            if (doc.Url == "about:blank" && !loading) { if (Start(doc.Url)) Finish(); }
            else Open(doc.Url);
        }
        public void Stop()
        {
            if (!loading) return;
            loadId++;
            Finish();
            doc.Stopped();
        }
        #endregion

        #region Loading
        /// <summary>Makes an absolute URL of what a user or program may give (empty, a path, a bare host).</summary>
        static string Absolute(string url)
        {
            Uri u;
            url = (url ?? "").Trim();
            if (url.Length == 0) return "about:blank";
            if (Uri.TryCreate(url, UriKind.Absolute, out u)) return u.AbsoluteUri;
            if (File.Exists(url)) return new Uri(Path.GetFullPath(url)).AbsoluteUri;
            return "http://" + url;
        }

        static string AsHtml(string text, string contentType) =>
            contentType == null || contentType.IndexOf("html", StringComparison.OrdinalIgnoreCase) >= 0
                ? text : "<pre>" + Html.Encode(text, false) + "</pre>";

        static string Failed(string url, Exception e) =>
            "<p>" + Html.Encode(url, false) + "</p><p>" + Html.Encode(e.Message, false) + "</p>";

        bool Start(string url)
        {
            LoadStartedEventArgs e = new LoadStartedEventArgs(url, null);
            LoadStarted?.Invoke(this, e);
            if (e.Cancel) return false;
            loading = true;
            return true;
        }

        void Finish()
        {
            loading = false;
            LoadCommited?.Invoke(this, new LoadCommitedEventArgs(doc.Url));
            LoadFinished?.Invoke(this, new LoadFinishedEventArgs(doc.Url));
        }

        void Open(string url)
        {
            if (!Start(url)) return;
            int id = ++loadId;
            scrollY = 0;
            Uri uri = new Uri(url);
            if (uri.IsFile)
            {
                string html;
                try { html = AsHtml(File.ReadAllText(uri.LocalPath), Path.GetExtension(uri.LocalPath).StartsWith(".htm") ? null : "text/plain"); }
                catch (Exception e) { html = Failed(url, e); }
                doc.Open(url, html);
            }
            else if (uri.Scheme == "about")
                doc.Open(url, "");
            else
            {
                // The address is shown until the page arrives (offline, it stays). The page is fetched on a
                // worker thread and shown on the control's thread, unless another load or Stop came first.
                doc.Open(url, "<p>" + Html.Encode(url, false) + "</p>");
                if (!Offline)
                {
                    ThreadPool.QueueUserWorkItem(_ =>
                    {
                        string html = Fetch(url);
                        Post(() => { if (id == loadId) { doc.Open(url, html); Finish(); } });
                    });
                    return;
                }
            }
            Finish();
        }

        void Post(Action action)
        {
            Control v = view;
            if (v == null || !v.IsHandleCreated) { action(); return; }
            try { v.BeginInvoke(action); }
            catch (InvalidOperationException) { }
        }

        static string Fetch(string url)
        {
            try
            {
                WebRequest req = WebRequest.Create(url);
                req.Proxy = WebRequest.DefaultWebProxy;
                req.Timeout = 30000;
                WebResponse answer;
                try { answer = req.GetResponse(); }
                catch (WebException e) when (e.Response != null) { answer = e.Response; }   // the server's error page
                using (WebResponse resp = answer)
                {
                    Encoding enc = Encoding.UTF8;
                    string type = resp.ContentType ?? "";
                    int cs = type.IndexOf("charset=", StringComparison.OrdinalIgnoreCase);
                    if (cs >= 0)
                        try { enc = Encoding.GetEncoding(type.Substring(cs + 8).Trim(' ', '"', ';')); }
                        catch (ArgumentException) { }
                    using (StreamReader r = new StreamReader(resp.GetResponseStream(), enc))
                        return AsHtml(r.ReadToEnd(), type.Length == 0 ? null : type);
                }
            }
            catch (Exception e) { return Failed(url, e); }
        }
        #endregion

        #region Drawing and the mouse
        internal void Relayout()
        {
            boxes = null;
            view?.Invalidate();
        }

        Size ViewSize => view != null ? view.ClientSize : size;

        List<Box> Boxes()
        {
            if (boxes != null) return boxes;
            Font font = view?.Font ?? Control.DefaultFont;
            if (font != baseFont) boldFont = new Font(baseFont = font, FontStyle.Bold);
            Flow flow = new Flow(font, boldFont, Math.Max(1, ViewSize.Width - 2 * Margin));
            flow.Add(doc, false, false, false);
            return boxes = flow.Boxes;
        }

        /// <summary>Lays the document out as lines of words. Block elements start lines; the cells of a table
        /// row stand side by side, each wrapping its lines under its own left edge.</summary>
        sealed class Flow
        {
            public readonly List<Box> Boxes = new List<Box>();
            readonly Font font, bold;
            readonly int width, lineHeight, spaceWidth;
            int x, y, left, right, rowBottom;
            bool space;

            public Flow(Font font, Font bold, int width)
            {
                this.font = font;
                this.bold = bold;
                this.width = width;
                lineHeight = bold.Height;
                spaceWidth = Measure("a a", font) - Measure("aa", font);
            }

            static int Measure(string s, Font f) => TextRenderer.MeasureText(s, f, Size.Empty, Flags).Width;

            public void Add(Node n, bool isBold, bool isLink, bool pre)
            {
                if (n.Type == NodeType.Text)
                {
                    string text = n.Value ?? "";
                    string[] lines = pre ? text.Replace("\r", "").Split('\n') : new[] { text };
                    for (int l = 0; l < lines.Length; l++)
                    {
                        if (l > 0) NewLine();
                        Words(lines[l], n.ParentNode as Element, isBold, isLink);
                    }
                    return;
                }
                Element e = n as Element;
                string tag = n.LocalName;
                if (Hidden.Contains(tag)) return;
                if (tag == "td" || tag == "th")
                {
                    Cell(n, isBold, isLink, pre);
                    return;
                }
                bool block = Blocks.Contains(tag);
                if (block) Break();
                if (tag == "br") NewLine();
                if (tag == "li") Word("\u2022", e, isBold, isLink);
                if (tag == "img" && e.HasAttribute("alt")) Word("[" + e.GetAttribute("alt") + "]", e, isBold, isLink);
                if (tag == "input" && e.GetAttribute("type") != "hidden")
                {
                    string type = e.GetAttribute("type");
                    string shown = type == "checkbox" || type == "radio" ? (e.HasAttribute("checked") ? "x" : " ") : e.GetAttribute("value");
                    Word("[" + shown + "]", e, isBold, isLink);
                }
                isBold |= tag == "b" || tag == "strong" || (tag.Length == 2 && tag[0] == 'h' && char.IsDigit(tag[1]));
                isLink |= tag == "a" && e.HasAttribute("href");
                int outerBottom = rowBottom;
                if (tag == "tr") rowBottom = y;
                foreach (Node k in n.Kids.Items) Add(k, isBold, isLink, pre || tag == "pre");
                if (tag == "tr")
                {
                    y = Math.Max(rowBottom, y + (x > left ? lineHeight : 0));
                    x = left;
                    rowBottom = outerBottom;
                }
                if (block) Break();
            }

            /// <summary>A table cell starts where the row's previous cell ended, at the top of the row.</summary>
            void Cell(Node n, bool isBold, bool isLink, bool pre)
            {
                int top = y, outerLeft = left, outerRight = right;
                left = right = x > left ? x + 3 * spaceWidth : x;
                x = left;
                space = false;
                foreach (Node k in n.Kids.Items) Add(k, isBold || n.LocalName == "th", isLink, pre);
                rowBottom = Math.Max(rowBottom, y + (x > left ? lineHeight : 0));
                x = right;
                y = top;
                left = outerLeft;
                right = Math.Max(outerRight, x);
            }

            void Words(string s, Element el, bool isBold, bool isLink)
            {
                for (int i = 0; i < s.Length;)
                {
                    if (IsSpace(s[i])) { space = true; i++; continue; }
                    int j = i;
                    while (j < s.Length && !IsSpace(s[j])) j++;
                    Word(s.Substring(i, j - i), el, isBold, isLink);
                    i = j;
                }
            }

            static bool IsSpace(char c) => c == ' ' || c == '\t' || c == '\n' || c == '\r' || c == '\f';

            void Word(string w, Element el, bool isBold, bool isLink)
            {
                Font f = isBold ? bold : font;
                int gap = space && x > left ? spaceWidth : 0, wide = Measure(w, f);
                space = false;
                if (x > left && x + gap + wide > width) { NewLine(); gap = 0; }
                x += gap;
                Boxes.Add(new Box
                {
                    R = new Rectangle(Margin + x, Margin + y, wide, lineHeight), Text = w, El = el, Font = f,
                    Color = isLink ? Color.Blue : Color.Black,
                });
                x += wide;
                right = Math.Max(right, x);
            }

            void Break() { if (x > left) NewLine(); }
            void NewLine() { x = left; y += lineHeight; space = false; }
        }

        /// <summary>The area the element's text takes in the document, empty when it shows none.</summary>
        internal Rectangle BoundsOf(Element el)
        {
            Rectangle r = Rectangle.Empty;
            foreach (Box b in Boxes())
            {
                Node n = b.El;
                while (n != null && n != el) n = n.ParentNode;
                if (n != null) r = r.IsEmpty ? b.R : Rectangle.Union(r, b.R);
            }
            return r;
        }

        /// <summary>The element whose text is drawn at a point of the control.</summary>
        internal Element ElementAt(Point p)
        {
            p.Offset(0, scrollY);
            foreach (Box b in Boxes())
                if (b.R.Contains(p)) return b.El;
            return null;
        }

        internal int ScrollY
        {
            get => scrollY;
            set
            {
                int bottom = Boxes().Count == 0 ? 0 : boxes.Max(b => b.R.Bottom) + Margin;
                scrollY = Math.Max(0, Math.Min(value, bottom - ViewSize.Height));
                view?.Invalidate();
            }
        }

        Color PageColor()
        {
            Element body = doc.Body as Element;
            string style = body?.GetAttribute("style") ?? "";
            string color = body?.GetAttribute("bgcolor") ?? style.Split(';')
                .Select(d => d.Split(':')).Where(d => d.Length == 2 && d[0].Trim().StartsWith("background", StringComparison.OrdinalIgnoreCase))
                .Select(d => d[1].Trim()).FirstOrDefault();
            try { return string.IsNullOrEmpty(color) ? Color.White : ColorTranslator.FromHtml(color); }
            catch (Exception) { return Color.White; }
        }

        void OnPaint(object sender, PaintEventArgs e)
        {
            e.Graphics.Clear(PageColor());
            foreach (Box b in Boxes())
            {
                Rectangle r = b.R;
                r.Offset(0, -scrollY);
                if (r.IntersectsWith(e.ClipRectangle))
                    TextRenderer.DrawText(e.Graphics, b.Text, b.Font, r.Location, b.Color, Flags);
            }
        }

        // A click is a press and a release of the left button on the same element.
        void OnMouseDown(object sender, MouseEventArgs e)
        {
            pressed = e.Button == MouseButtons.Left ? ElementAt(e.Location) : null;
            if (pressed == null) return;
            pressed.FireEvent("mousedown");
            MouseDown?.Invoke(this, new NodeEventArgs(pressed));
        }

        void OnMouseUp(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right) ContextMenuShown?.Invoke(this, new ContextMenuEventArgs(e.X, e.Y));
            Element el = e.Button == MouseButtons.Left ? ElementAt(e.Location) : null;
            Element down = pressed;
            pressed = null;
            if (el == null) return;
            el.FireEvent("mouseup");
            MouseUp?.Invoke(this, new NodeEventArgs(el));
            if (el != down) return;
            el.FireEvent("click");
            MouseClick?.Invoke(this, new NodeEventArgs(el));
        }

        void OnMouseWheel(object sender, MouseEventArgs e) => ScrollY -= e.Delta / 120 * 3 * view.Font.Height;
        #endregion
    }
}
