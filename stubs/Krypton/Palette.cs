// Stand-in for ComponentFactory.Krypton.Toolkit (not served by any registry): the enums, palette and
// state objects, KryptonManager, AccurateText and the view classes that the project calls. State objects
// hold what is assigned and tell their control, which applies it where a Windows Forms property exists.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Text;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

namespace ComponentFactory.Krypton.Toolkit
{
	public enum PaletteMode { Global, Inherit, Office2007Black, Office2007Silver, Office2010Blue }
	public enum ButtonCheckState { Unchecked }
	public enum ButtonEnabled { True, Container }
	public enum ButtonOrientation { FixedTop }
	public enum ButtonStyle { Standalone, Form, LowProfile, CalendarDay = 5, NavigatorMini, InputControl = 11, ListItem }
	public enum DataGridViewStyle { Sheet }
	public enum GridStyle { Sheet }
	public enum HeaderGroupCollapsedTarget { CollapsedToPrimary }
	public enum HeaderStyle { Primary, Secondary, Calendar = 3 }
	public enum InheritBool { True, False }
	public enum InputControlStyle { Standalone }
	public enum KryptonLinkBehavior { AlwaysUnderline }
	public enum LabelStyle { AlwaysNormal, NormalControl }
	public enum PaletteBackStyle { ButtonPressed, Custom1, GridBackgroundList, GridBackgroundSheet, GridHeaderColumnList,
		HeaderPrimary, InputControlStandalone, PanelAlternate, ControlClient = 17, PanelClient = 52 }
	public enum PaletteBorderStyle { ButtonPressed, GridHeaderColumn, InputControlStandalone, ControlClient = 17 }
	public enum PaletteButtonOrientation { Inherit, FixedTop }
	public enum PaletteButtonSpecStyle { ArrowUp, ArrowDown }
	public enum PaletteButtonStyle { Standalone, ButtonSpec }
	public enum PaletteColorStyle { RibbonCheckedNormal, TabHighProfile }
	[Flags]
	public enum PaletteDrawBorders { None = 0, Top = 1, Bottom = 2, Left = 4, Right = 8, TopBottom = 3, All = 15, Inherit = 16 }
	public enum PaletteGraphicsHint { AntiAlias }
	public enum PaletteRelativeAlign { Near, Center, Far }
	public enum PaletteRelativeEdgeAlign { Inherit }
	public enum PaletteState { Normal }
	public enum PaletteTextHotkeyPrefix { Inherit, No, None }
	public enum PaletteTextTrim { Inherit }
	public enum SeparatorStyle { HighProfile, LowProfile }
	public enum TabStyle { OneNote }
	public enum VisualOrientation { Right }

	/// <summary>Values of a state object; an assignment tells the owning control.</summary>
	public abstract class PaletteValues
	{
		readonly Dictionary<string, object> values = new Dictionary<string, object>();
		internal readonly Action Changed;
		internal PaletteValues(Action changed) { Changed = changed; }
		internal T Get<T>([CallerMemberName] string name = null)
		{
			object v;
			return values.TryGetValue(name, out v) ? (T)v : default(T);
		}
		internal void Set(object value, [CallerMemberName] string name = null)
		{
			values[name] = value;
			if (Changed != null) Changed();
		}
	}

	public class PaletteBack : PaletteValues
	{
		internal PaletteBack(Action changed) : base(changed) { }
		public Color Color1 { get { return Get<Color>(); } set { Set(value); } }
		public Color Color2 { get { return Get<Color>(); } set { Set(value); } }
		public InheritBool? Draw { get { return Get<InheritBool?>(); } set { Set(value); } }
		public PaletteColorStyle? ColorStyle { get { return Get<PaletteColorStyle?>(); } set { Set(value); } }
	}

	public class PaletteBorder : PaletteBack
	{
		internal PaletteBorder(Action changed) : base(changed) { }
		public PaletteDrawBorders? DrawBorders { get { return Get<PaletteDrawBorders?>(); } set { Set(value); } }
		public int Rounding { get { return Get<int>(); } set { Set(value); } }
		public int Width { get { return Get<int?>() ?? 1; } set { Set((int?)value); } }
		public PaletteGraphicsHint? GraphicsHint { get { return Get<PaletteGraphicsHint?>(); } set { Set(value); } }

		/// <summary>The border as padding of the given width on the drawn sides.</summary>
		internal Padding Sides(int width)
		{
			PaletteDrawBorders b = DrawBorders ?? PaletteDrawBorders.All;
			if (Draw == InheritBool.False || b == PaletteDrawBorders.None) return Padding.Empty;
			if (b == PaletteDrawBorders.Inherit) b = PaletteDrawBorders.All;
			return new Padding((b & PaletteDrawBorders.Left) != 0 ? width : 0, (b & PaletteDrawBorders.Top) != 0 ? width : 0,
				(b & PaletteDrawBorders.Right) != 0 ? width : 0, (b & PaletteDrawBorders.Bottom) != 0 ? width : 0);
		}
	}

	public class PaletteText : PaletteValues
	{
		internal PaletteText(Action changed) : base(changed) { }
		public Font Font { get { return Get<Font>(); } set { Set(value); } }
		public Color Color1 { get { return Get<Color>(); } set { Set(value); } }
		public Color Color2 { get { return Get<Color>(); } set { Set(value); } }
		public PaletteRelativeAlign? TextH { get { return Get<PaletteRelativeAlign?>(); } set { Set(value); } }
		public PaletteRelativeAlign? TextV { get { return Get<PaletteRelativeAlign?>(); } set { Set(value); } }
		public InheritBool? MultiLine { get { return Get<InheritBool?>(); } set { Set(value); } }
		public PaletteRelativeAlign? MultiLineH { get { return Get<PaletteRelativeAlign?>(); } set { Set(value); } }
		public PaletteTextHotkeyPrefix? Prefix { get { return Get<PaletteTextHotkeyPrefix?>(); } set { Set(value); } }

		/// <summary>TextRenderer flags for the alignment and line mode held here.</summary>
		internal TextFormatFlags Flags(PaletteRelativeAlign h, PaletteRelativeAlign v)
		{
			h = TextH ?? h; v = TextV ?? v;
			TextFormatFlags f = h == PaletteRelativeAlign.Center ? TextFormatFlags.HorizontalCenter
				: h == PaletteRelativeAlign.Far ? TextFormatFlags.Right : TextFormatFlags.Left;
			f |= v == PaletteRelativeAlign.Center ? TextFormatFlags.VerticalCenter
				: v == PaletteRelativeAlign.Far ? TextFormatFlags.Bottom : TextFormatFlags.Top;
			return f | (MultiLine == InheritBool.True ? TextFormatFlags.WordBreak : TextFormatFlags.SingleLine);
		}

		internal static ContentAlignment Align(PaletteRelativeAlign h, PaletteRelativeAlign v)
		{
			return (ContentAlignment)(1 << ((int)h + 4 * (int)v));
		}
	}

	public class PaletteImage : PaletteValues
	{
		internal PaletteImage(Action changed) : base(changed) { }
		public PaletteRelativeAlign? ImageH { get { return Get<PaletteRelativeAlign?>(); } set { Set(value); } }
		public PaletteRelativeAlign? ImageV { get { return Get<PaletteRelativeAlign?>(); } set { Set(value); } }
	}

	/// <summary>Content: its own text values, short and long text, image alignment, padding and gap.</summary>
	public class PaletteContent : PaletteText
	{
		internal PaletteContent(Action changed) : base(changed)
		{
			ShortText = new PaletteText(changed);
			LongText = new PaletteText(changed);
			Image = new PaletteImage(changed);
		}
		public PaletteText ShortText { get; }
		public PaletteText LongText { get; }
		public PaletteImage Image { get; }
		public Padding? Padding { get { return Get<Padding?>(); } set { Set(value); } }
		public int AdjacentGap { get { return Get<int>(); } set { Set(value); } }
	}

	public class PaletteTriple : PaletteValues
	{
		internal PaletteTriple(Action changed) : base(changed)
		{
			Back = new PaletteBack(changed);
			Border = new PaletteBorder(changed);
			Content = new PaletteContent(changed);
		}
		public PaletteBack Back { get; }
		public PaletteBorder Border { get; }
		public PaletteContent Content { get; }
	}

	public class PaletteHeaderGroup : PaletteTriple
	{
		internal PaletteHeaderGroup(Action changed) : base(changed) { HeaderPrimary = new PaletteTriple(changed); }
		public PaletteTriple HeaderPrimary { get; }
	}

	public class PaletteSplitContainer : PaletteTriple
	{
		internal PaletteSplitContainer(Action changed) : base(changed) { Separator = new PaletteTriple(changed); }
		public PaletteTriple Separator { get; }
	}

	public class PaletteComboBox : PaletteValues
	{
		internal PaletteComboBox(Action changed) : base(changed)
		{
			ComboBox = new PaletteTriple(changed);
			Item = new PaletteTriple(changed);
		}
		public PaletteTriple ComboBox { get; }
		public PaletteTriple Item { get; }
	}

	public class PaletteDataGridView : PaletteValues
	{
		internal PaletteDataGridView(Action changed) : base(changed)
		{
			Background = new PaletteBack(changed);
			DataCell = new PaletteTriple(changed);
			HeaderColumn = new PaletteTriple(changed);
			HeaderRow = new PaletteTriple(changed);
		}
		public PaletteBackStyle BackStyle { get { return Get<PaletteBackStyle>(); } set { Set(value); } }
		public PaletteBack Background { get; }
		public PaletteTriple DataCell { get; }
		public PaletteTriple HeaderColumn { get; }
		public PaletteTriple HeaderRow { get; }
	}

	public class PaletteMetrics : PaletteValues
	{
		internal PaletteMetrics(Action changed) : base(changed) { }
		public Padding PageButtonSpecPadding { get { return Get<Padding>(); } set { Set(value); } }
	}

	/// <summary>State of a navigator and of its pages.</summary>
	public class PaletteNavigator : PaletteValues
	{
		internal PaletteNavigator(Action changed) : base(changed)
		{
			Metrics = new PaletteMetrics(changed);
			Tab = new PaletteTriple(changed);
			Page = new PaletteBack(changed);
		}
		public PaletteMetrics Metrics { get; }
		public PaletteTriple Tab { get; }
		public PaletteBack Page { get; }
	}

	/// <summary>The global palette: the colours of the styles, from the system colours.</summary>
	public class KryptonPalette
	{
		/// <summary>
		/// The colour here comes from the system colours by style alone, and the state argument is
		/// ignored, unlike Krypton's palettes, which take their colours from the palette's colour
		/// table and change them with the state, such as disabled or pressed.
		/// </summary>
		public Color GetBackColor1(PaletteBackStyle style, PaletteState state)
		{
			switch (style)
			{
				case PaletteBackStyle.ControlClient:
				case PaletteBackStyle.InputControlStandalone:
				case PaletteBackStyle.GridBackgroundList:
				case PaletteBackStyle.GridBackgroundSheet: return SystemColors.Window;
				case PaletteBackStyle.ButtonPressed:
				case PaletteBackStyle.HeaderPrimary: return SystemColors.GradientActiveCaption;
				case PaletteBackStyle.PanelAlternate: return SystemColors.ControlLight;
				default: return SystemColors.Control;
			}
		}
		public Color GetBackColor2(PaletteBackStyle style, PaletteState state)
		{
			return ControlPaint.Light(GetBackColor1(style, state));
		}
		/// <summary>
		/// The state argument is ignored here too: ButtonPressed gives the highlight colour and
		/// every other border style the dark control colour.
		/// </summary>
		public Color GetBorderColor1(PaletteBorderStyle style, PaletteState state)
		{
			return style == PaletteBorderStyle.ButtonPressed ? SystemColors.Highlight : SystemColors.ControlDark;
		}
	}

	public static class KryptonManager
	{
		/// <summary>
		/// This is the same palette object for the life of the process, unlike Krypton, where this
		/// property follows the global palette mode.
		/// </summary>
		public static KryptonPalette CurrentGlobalPalette { get; } = new KryptonPalette();
	}

	public class AccurateTextMemento
	{
		internal AccurateTextMemento(Size size) { Size = size; }
		public Size Size { get; }
	}

	public static class AccurateText
	{
		/// <summary>
		/// Here the rtl, trim, align, hint, composition and disposeFont arguments are ignored, only
		/// the No prefix is honoured, and the size comes from TextRenderer with no bounds, unlike
		/// Krypton, which measures through GDI+ with a string format built from the trimming,
		/// alignment and hotkey prefix.
		/// </summary>
		public static AccurateTextMemento MeasureString(Graphics g, RightToLeft rtl, string text, Font font,
			PaletteTextTrim trim, PaletteRelativeAlign align, PaletteTextHotkeyPrefix prefix,
			TextRenderingHint hint, bool composition, bool disposeFont)
		{
			TextFormatFlags f = prefix == PaletteTextHotkeyPrefix.No ? TextFormatFlags.NoPrefix : TextFormatFlags.Default;
			return new AccurateTextMemento(TextRenderer.MeasureText(g, text, font, Size.Empty, f));
		}
	}

	/// <summary>An element of a control's drawing: its rectangle and the elements inside it.</summary>
	public class ViewBase
	{
		readonly Func<Rectangle> bounds;
		internal readonly List<ViewBase> Children = new List<ViewBase>();
		internal ViewBase(Func<Rectangle> bounds) { this.bounds = bounds; }
		public Rectangle ClientRectangle { get { return bounds(); } }
		public IEnumerable<ViewBase> Recurse()
		{
			yield return this;
			foreach (ViewBase c in Children)
				foreach (ViewBase v in c.Recurse())
					yield return v;
		}
	}

	public class ViewManager
	{
		internal ViewManager(ViewBase root) { Root = root; }
		public ViewBase Root { get; }
	}

	/// <summary>The drop-down button of a date picker: pressing it opens the calendar.</summary>
	public class ViewDrawDateTimeButton : ViewBase
	{
		readonly KryptonDateTimePicker picker;
		/// <summary>
		/// Here the button is a fixed 18-pixel strip along the right edge at the picker's full
		/// height, recomputed from the picker's size on each read, unlike Krypton, whose layout
		/// places and sizes it.
		/// </summary>
		internal ViewDrawDateTimeButton(KryptonDateTimePicker picker)
			: base(() => new Rectangle(picker.Width - 18, 0, 18, picker.Height)) { this.picker = picker; }
		public void MouseDown(Point pt, MouseButtons button) { picker.PressButton(ClientRectangle, pt, button, true); }
		public void MouseUp(Point pt, MouseButtons button) { picker.PressButton(ClientRectangle, pt, button, false); }
	}
}
