// Stands in for the HTML parser and serializer of the browser engine behind Mono's
// System.Windows.Forms.WebBrowser: reads HTML text into the plain tree of Dom.cs (tags, attributes,
// text, the end tags HTML lets a page leave out) and writes a tree back as HTML.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Text;
using Mono.WebBrowser.DOM;

namespace Mono.WebKit
{
    static class Html
    {
        static readonly HashSet<string> Void = new HashSet<string>
            { "area", "base", "br", "col", "embed", "hr", "img", "input", "link", "meta", "param", "source", "wbr" };

        // An opening tag closes the open elements named here (the innermost run of them), looking no
        // further out than the nearest list, table or select.
        static readonly Dictionary<string, string[]> Closes = new Dictionary<string, string[]>
        {
            { "p", new[] { "p" } }, { "li", new[] { "li" } }, { "option", new[] { "option" } },
            { "dt", new[] { "dt", "dd" } }, { "dd", new[] { "dt", "dd" } },
            { "tr", new[] { "tr", "td", "th" } }, { "td", new[] { "td", "th" } }, { "th", new[] { "td", "th" } },
        };
        static readonly string[] Bounds = { "table", "ul", "ol", "dl", "select" };

        /// <summary>Script and style hold raw text that is not shown.</summary>
        internal static bool IsRaw(string tag) => tag == "script" || tag == "style";

        internal static Node Text(Document doc, string text) => new Node(doc, NodeType.Text, "#text") { Value = text ?? "" };

        /// <summary>The top-level nodes of html, not attached to any parent.</summary>
        internal static List<Node> Parse(Document doc, string s)
        {
            Element top = new Element(doc, "#fragment");
            List<Element> open = new List<Element> { top };
            int i = 0;
            while (i < s.Length)
            {
                int lt = s.IndexOf('<', i);
                if (lt < 0) lt = s.Length;
                if (lt > i) open[open.Count - 1].Add(Text(doc, WebUtility.HtmlDecode(s.Substring(i, lt - i))));
                if (lt == s.Length) break;
                i = lt;
                if (string.CompareOrdinal(s, i, "<!--", 0, 4) == 0)
                {
                    int e = s.IndexOf("-->", i + 4, StringComparison.Ordinal);
                    i = e < 0 ? s.Length : e + 3;
                    continue;
                }
                if (i + 1 < s.Length && (s[i + 1] == '!' || s[i + 1] == '?'))
                {
                    i = Past(s, '>', i);
                    continue;
                }
                bool end = i + 1 < s.Length && s[i + 1] == '/';
                int j = i + (end ? 2 : 1), nameStart = j;
                while (j < s.Length && (char.IsLetterOrDigit(s[j]) || s[j] == '-' || s[j] == ':' || s[j] == '_')) j++;
                if (j == nameStart)
                {
                    open[open.Count - 1].Add(Text(doc, "<"));
                    i++;
                    continue;
                }
                string tag = s.Substring(nameStart, j - nameStart).ToLowerInvariant();
                if (end)
                {
                    i = Past(s, '>', j);
                    int k = open.FindLastIndex(e => e.LocalName == tag);
                    if (k > 0) open.RemoveRange(k, open.Count - k);
                    continue;
                }

                Element el = new Element(doc, tag);
                bool selfClosed = false;
                while (j < s.Length && s[j] != '>')
                {
                    if (char.IsWhiteSpace(s[j])) { j++; continue; }
                    if (s[j] == '/') { selfClosed = true; j++; continue; }
                    int a = j;
                    while (j < s.Length && !char.IsWhiteSpace(s[j]) && s[j] != '=' && s[j] != '>' && s[j] != '/') j++;
                    if (j == a) { j++; continue; }
                    string name = s.Substring(a, j - a), value = "";
                    while (j < s.Length && char.IsWhiteSpace(s[j])) j++;
                    if (j < s.Length && s[j] == '=')
                    {
                        j++;
                        while (j < s.Length && char.IsWhiteSpace(s[j])) j++;
                        if (j < s.Length && (s[j] == '"' || s[j] == '\''))
                        {
                            int e = s.IndexOf(s[j], j + 1);
                            if (e < 0) e = s.Length;
                            value = s.Substring(j + 1, e - j - 1);
                            j = Math.Min(e + 1, s.Length);
                        }
                        else
                        {
                            int v = j;
                            while (j < s.Length && !char.IsWhiteSpace(s[j]) && s[j] != '>') j++;
                            value = s.Substring(v, j - v);
                        }
                    }
                    if (!el.HasAttribute(name)) el.Attrs.Items.Add(new Attr(doc, name) { Value = WebUtility.HtmlDecode(value) });
                    selfClosed = false;
                }
                i = Math.Min(j + 1, s.Length);

                string[] closes;
                // Of the implied end tags, only those in Closes are kept: a browser parser also
                // closes an open p when a div, a list, a heading or another block starts.
                if (Closes.TryGetValue(tag, out closes))
                {
                    int k = -1;
                    for (int n = open.Count - 1; n > 0 && !Bounds.Contains(open[n].LocalName); n--)
                        if (closes.Contains(open[n].LocalName)) k = n;
                    if (k > 0) open.RemoveRange(k, open.Count - k);
                }
                open[open.Count - 1].Add(el);
                // A slash closes any element here, where an HTML parser ignores it on elements
                // that are not void, so in a browser a div written with a slash stays open.
                if (selfClosed || Void.Contains(tag)) continue;
                if (IsRaw(tag) || tag == "title" || tag == "textarea")
                {
                    int e = s.IndexOf("</" + tag, i, StringComparison.OrdinalIgnoreCase);
                    if (e < 0) e = s.Length;
                    string raw = s.Substring(i, e - i);
                    el.Add(Text(doc, IsRaw(tag) ? raw : WebUtility.HtmlDecode(raw)));
                    i = e < s.Length ? Past(s, '>', e) : e;
                    continue;
                }
                open.Add(el);
            }
            // The top-level nodes come back as written, with no head or body element made around
            // them as a browser parser makes them.
            List<Node> nodes = top.Kids.Items.Cast<Node>().ToList();
            foreach (Node n in nodes) n.ParentNode = null;
            return nodes;
        }

        static int Past(string s, char c, int from)
        {
            int e = s.IndexOf(c, from);
            return e < 0 ? s.Length : e + 1;
        }

        internal static string Write(IEnumerable nodes)
        {
            StringBuilder sb = new StringBuilder();
            foreach (Node n in nodes) Write(n, sb);
            return sb.ToString();
        }

        static void Write(Node n, StringBuilder sb)
        {
            if (n.Type == NodeType.Text)
            {
                sb.Append(n.ParentNode != null && IsRaw(n.ParentNode.LocalName) ? n.Value : Encode(n.Value, false));
                return;
            }
            Element e = n as Element;
            if (e == null) return;
            sb.Append('<').Append(e.LocalName);
            foreach (Attr a in e.Attrs.Items) sb.Append(' ').Append(a.Name).Append("=\"").Append(Encode(a.Value, true)).Append('"');
            sb.Append('>');
            if (Void.Contains(e.LocalName)) return;
            foreach (Node k in e.Kids.Items) Write(k, sb);
            sb.Append("</").Append(e.LocalName).Append('>');
        }

        /// <summary>Escapes text as a browser writes it back: &amp;, no-break spaces, and &lt; &gt; in text or " in attributes.</summary>
        internal static string Encode(string s, bool attribute)
        {
            s = (s ?? "").Replace("&", "&amp;").Replace("\u00A0", "&nbsp;");
            return attribute ? s.Replace("\"", "&quot;") : s.Replace("<", "&lt;").Replace(">", "&gt;");
        }
    }
}
