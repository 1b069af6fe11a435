// Stand-in for the Excel object model (Microsoft.Office.Interop.Excel): the application and its
// workbooks, a workbook's worksheets, a cell's value and interior colour, Save, SaveAs and Quit.
// A workbook is a plain text file: a "[sheet name]" line starts each sheet, then one line a cell,
// "A1=value" for its value and "A1.Interior.Color=value" for its colour. A value set as a formula
// is kept as written; "=" and a number reads back as that number, as Excel evaluates it.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;

namespace Microsoft.Office.Interop.Excel
{
    public enum XlSaveAsAccessMode { xlNoChange }

    public interface Application
    {
        Workbooks Workbooks { get; }
        void Quit();
    }

    public class ApplicationClass : Application
    {
        public ApplicationClass()
        {
            Workbooks = new Workbooks();
        }

        public Workbooks Workbooks { get; private set; }

        /// <summary>Closes the open workbooks; what was not saved is lost.</summary>
        public void Quit()
        {
            Workbooks.open.Clear();
        }
    }

    public class Workbooks
    {
        internal readonly List<_Workbook> open = new List<_Workbook>();

        /// <summary>Opens the workbook file; the other arguments (Type.Missing) change nothing here.</summary>
        public _Workbook Open(string Filename, params object[] options)
        {
            if (!File.Exists(Filename))
                throw new COMException("'" + Filename + "' could not be found.");
            _Workbook wb = new _Workbook(Filename);
            open.Add(wb);
            return wb;
        }
    }

    public class _Workbook
    {
        string path;

        internal _Workbook(string path)
        {
            this.path = path;
            Worksheets = new Sheets();
            _Worksheet sheet = null;
            foreach (string line in File.ReadAllLines(path))
            {
                if (line.StartsWith("[") && line.EndsWith("]"))
                    Worksheets.items.Add(sheet = new _Worksheet(line.Substring(1, line.Length - 2)));
                else if (line.Contains("=") && sheet != null)
                {
                    int eq = line.IndexOf('=');
                    string key = line.Substring(0, eq), text = Unescape(line.Substring(eq + 1));
                    if (key.EndsWith(".Interior.Color"))
                        sheet.colors[key.Substring(0, key.Length - 15)] = text;
                    else
                        sheet.values[key] = text;
                }
            }
        }

        public Sheets Worksheets { get; private set; }

        /// <summary>Writes the workbook to its file: each sheet, then its cells by row and column.</summary>
        public void Save()
        {
            List<string> lines = new List<string>();
            foreach (_Worksheet sheet in Worksheets.items)
            {
                lines.Add("[" + sheet.name + "]");
                foreach (string cell in sheet.values.Keys.Union(sheet.colors.Keys).OrderBy(RowOf).ThenBy(c => c.Length).ThenBy(c => c))
                {
                    if (sheet.values.ContainsKey(cell))
                        lines.Add(cell + "=" + Escape(sheet.values[cell]));
                    if (sheet.colors.ContainsKey(cell))
                        lines.Add(cell + ".Interior.Color=" + Escape(sheet.colors[cell]));
                }
            }
            File.WriteAllLines(path, lines.ToArray());
        }

        /// <summary>Writes the workbook to a new file, which it is kept under from then on; the other
        /// arguments (Type.Missing, the access mode) change nothing here.</summary>
        public void SaveAs(object Filename, params object[] options)
        {
            path = (string)Filename;
            Save();
        }

        static int RowOf(string cell)
        {
            return int.Parse(cell.TrimStart("ABCDEFGHIJKLMNOPQRSTUVWXYZ".ToCharArray()));
        }

        static string Escape(string s)
        {
            return s.Replace("\\", "\\\\").Replace("\r", "\\r").Replace("\n", "\\n");
        }

        static string Unescape(string s)
        {
            return s.Replace("\\\\", "\0").Replace("\\r", "\r").Replace("\\n", "\n").Replace("\0", "\\");
        }
    }

    public class Sheets
    {
        internal readonly List<_Worksheet> items = new List<_Worksheet>();

        /// <summary>The worksheet by its number, from 1.</summary>
        public object get_Item(object Index)
        {
            return items[Convert.ToInt32(Index) - 1];
        }
    }

    public class _Worksheet
    {
        internal readonly Dictionary<string, string> values = new Dictionary<string, string>();
        internal readonly Dictionary<string, string> colors = new Dictionary<string, string>();

        internal readonly string name;

        internal _Worksheet(string name)
        {
            this.name = name;
        }

        /// <summary>The cell at an address such as "B7".</summary>
        public Range get_Range(object Cell1, object Cell2)
        {
            return new Range(this, ((string)Cell1).ToUpperInvariant());
        }
    }

    public class Range
    {
        readonly _Worksheet sheet;
        readonly string cell;

        internal Range(_Worksheet sheet, string cell)
        {
            this.sheet = sheet;
            this.cell = cell;
        }

        /// <summary>Setting an empty text blanks the cell.</summary>
        public object Value
        {
            set
            {
                string text = Convert.ToString(value, CultureInfo.InvariantCulture);
                if (string.IsNullOrEmpty(text))
                    sheet.values.Remove(cell);
                else
                    sheet.values[cell] = text;
            }
        }

        /// <summary>The text of the cell, the number of a formula such as "=12.5", or null for a blank cell.</summary>
        public object get_Value(object RangeValueDataType)
        {
            string text;
            if (!sheet.values.TryGetValue(cell, out text))
                return null;
            double number;
            if (text.StartsWith("=") && double.TryParse(text.Substring(1), NumberStyles.Float, CultureInfo.InvariantCulture, out number))
                return number;
            return text;
        }

        public Interior Interior
        {
            get { return new Interior(sheet, cell); }
        }
    }

    public class Interior
    {
        readonly _Worksheet sheet;
        readonly string cell;

        internal Interior(_Worksheet sheet, string cell)
        {
            this.sheet = sheet;
            this.cell = cell;
        }

        /// <summary>The fill colour, a Win32 BGR value.</summary>
        public object Color
        {
            set { sheet.colors[cell] = Convert.ToString(value, CultureInfo.InvariantCulture); }
        }
    }
}
