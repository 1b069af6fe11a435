// Stand-in for ComponentFactory.Krypton.Toolkit (not served by any registry): the controls that the
// project uses, each on the plain Windows Forms control it stands for, with the members the project calls.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace ComponentFactory.Krypton.Toolkit
{
	/// <summary>
	/// Text and image of a control, kept in the control's own Text and Image; or, for a grid cell,
	/// held here, with the long text drawn under the short one.
	/// </summary>
	public class ContentValues
	{
		readonly Control owner;
		readonly Func<Image> getImage;
		readonly Action<Image> setImage;
		readonly Action changed;
		string text = "", longText = "";
		Image image;
		internal ContentValues(Control owner, Func<Image> getImage, Action<Image> setImage)
		{
			this.owner = owner; this.getImage = getImage; this.setImage = setImage;
		}
		internal ContentValues(Action changed)
		{
			this.changed = changed; getImage = () => image; setImage = v => { image = v; changed(); };
		}
		public string Text
		{
			get { return owner != null ? owner.Text : text; }
			set { if (owner != null) owner.Text = value; else { text = value ?? ""; changed(); } }
		}
		public string LongText { get { return longText; } set { longText = value ?? ""; if (changed != null) changed(); } }
		/// <summary>
		/// ExtraText is only stored here and never drawn, while a Krypton control draws its extra
		/// text beside the main text.
		/// </summary>
		public string ExtraText { get; set; }
		public Image Image { get { return getImage(); } set { setImage(value); } }
	}

	public class ButtonValues : ContentValues
	{
		internal ButtonValues(ButtonBase owner) : base(owner, () => owner.Image, v => owner.Image = v) { }
		/// <summary>
		/// These images are stored but never shown in this stub; Krypton uses them when a button is
		/// drawn in its checked states.
		/// </summary>
		public ImageStates ImageStates { get; } = new ImageStates();
	}

	public class ImageStates
	{
		public Image ImageCheckedNormal { get; set; }
		public Image ImageCheckedPressed { get; set; }
		public Image ImageCheckedTracking { get; set; }
	}

	static class Look
	{
		internal static KryptonPalette Palette { get { return KryptonManager.CurrentGlobalPalette; } }

		/// <summary>Font and colour of a text state onto a control, where they are set.</summary>
		internal static void Text(Control c, PaletteText t, Color color)
		{
			if (t.Font != null) c.Font = t.Font;
			if (color.IsEmpty) color = t.Color1;
			if (!color.IsEmpty) c.ForeColor = color;
		}
	}

	public class KryptonLabel : Label
	{
		public KryptonLabel()
		{
			StateCommon = new PaletteContent(Apply);
			StateNormal = new PaletteContent(Apply);
			Values = new ContentValues(this, () => Image, v => Image = v);
			AutoSize = true;
		}
		/// <summary>
		/// LabelStyle and PaletteMode are stored but have no effect on drawing here, as with the
		/// style and mode properties of every control in this stub. In Krypton, the style selects
		/// the label's font and colours and the mode selects the palette the control draws with.
		/// </summary>
		public LabelStyle LabelStyle { get; set; }
		public PaletteMode PaletteMode { get; set; }
		public ContentValues Values { get; }
		public PaletteContent StateCommon { get; }
		public PaletteContent StateNormal { get; }

		void Apply()
		{
			Look.Text(this, StateCommon.ShortText, StateNormal.ShortText.Color1);
			if (StateCommon.Padding.HasValue) Padding = StateCommon.Padding.Value;
			if (AutoSize) Size = PreferredSize;
			Invalidate();
		}

		public override Size GetPreferredSize(Size proposed)
		{
			Size s = TextRenderer.MeasureText(Text, Font);
			if (Image != null) s = new Size(s.Width + Image.Width + 2, Math.Max(s.Height, Image.Height));
			return s + Padding.Size;
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			Rectangle r = ClientRectangle;
			r = new Rectangle(r.X + Padding.Left, r.Y + Padding.Top, r.Width - Padding.Horizontal, r.Height - Padding.Vertical);
			if (Image != null)
			{
				e.Graphics.DrawImage(Image, r.X, r.Y + (r.Height - Image.Height) / 2, Image.Width, Image.Height);
				r = new Rectangle(r.X + Image.Width + 2, r.Y, r.Width - Image.Width - 2, r.Height);
			}
			TextRenderer.DrawText(e.Graphics, Text, Font, r, Enabled ? ForeColor : SystemColors.GrayText,
				StateCommon.ShortText.Flags(PaletteRelativeAlign.Near, PaletteRelativeAlign.Center));
		}
	}

	public class KryptonLinkLabel : LinkLabel
	{
		public KryptonLinkLabel()
		{
			StateCommon = new PaletteContent(Apply);
			StateDisabled = new PaletteContent(Apply);
			OverrideFocus = new PaletteContent(Apply);
			OverrideNotVisited = new PaletteContent(Apply);
			OverrideVisited = new PaletteContent(Apply);
			Values = new ContentValues(this, () => Image, v => Image = v);
			AutoSize = true;
		}
		public LabelStyle LabelStyle { get; set; }
		public PaletteMode PaletteMode { get; set; }
		public ContentValues Values { get; }
		public new KryptonLinkBehavior LinkBehavior
		{
			// The getter always gives AlwaysUnderline and the setter ignores its value, whereas
			// Krypton's link label keeps whatever behaviour it is given.
			get { return KryptonLinkBehavior.AlwaysUnderline; }
			set { base.LinkBehavior = System.Windows.Forms.LinkBehavior.AlwaysUnderline; }
		}
		public PaletteContent StateCommon { get; }
		public PaletteContent StateDisabled { get; }
		public PaletteContent OverrideFocus { get; }
		public PaletteContent OverrideNotVisited { get; }
		public PaletteContent OverrideVisited { get; }

		void Apply()
		{
			if (StateCommon.ShortText.Font != null) Font = StateCommon.ShortText.Font;
			Color c = OverrideNotVisited.ShortText.Color1.IsEmpty ? StateCommon.ShortText.Color1 : OverrideNotVisited.ShortText.Color1;
			if (!c.IsEmpty) LinkColor = c;
			if (!OverrideVisited.ShortText.Color1.IsEmpty) VisitedLinkColor = OverrideVisited.ShortText.Color1;
			if (!OverrideFocus.ShortText.Color1.IsEmpty) ActiveLinkColor = OverrideFocus.ShortText.Color1;
			if (!StateDisabled.ShortText.Color1.IsEmpty) DisabledLinkColor = StateDisabled.ShortText.Color1;
		}
	}

	public class KryptonCheckBox : CheckBox
	{
		public KryptonCheckBox()
		{
			StateCommon = new PaletteContent(Apply);
			Values = new ContentValues(this, () => Image, v => Image = v);
			TextImageRelation = TextImageRelation.ImageBeforeText;
			AutoSize = true;
		}
		public LabelStyle LabelStyle { get; set; }
		public PaletteMode PaletteMode { get; set; }
		public ContentValues Values { get; }
		public PaletteContent StateCommon { get; }
		void Apply() { Look.Text(this, StateCommon.ShortText, Color.Empty); }
	}

	public class KryptonRadioButton : RadioButton
	{
		public KryptonRadioButton()
		{
			StateCommon = new PaletteContent(Apply);
			Values = new ContentValues(this, () => Image, v => Image = v);
			TextImageRelation = TextImageRelation.ImageBeforeText;
			AutoSize = true;
		}
		public LabelStyle LabelStyle { get; set; }
		public PaletteMode PaletteMode { get; set; }
		public ContentValues Values { get; }
		public PaletteContent StateCommon { get; }
		void Apply() { Look.Text(this, StateCommon.ShortText, Color.Empty); }
	}

	public class KryptonButton : Button
	{
		public KryptonButton()
		{
			StateCommon = new PaletteTriple(Apply);
			StateTracking = new PaletteTriple(Apply);
			Values = new ButtonValues(this);
			TextImageRelation = TextImageRelation.ImageBeforeText;
		}
		/// <summary>
		/// ButtonStyle is only stored here; in Krypton it selects the look the button is drawn
		/// with.
		/// </summary>
		public ButtonStyle ButtonStyle { get; set; }
		public PaletteMode PaletteMode { get; set; }
		public ButtonValues Values { get; }
		public PaletteTriple StateCommon { get; }
		public PaletteTriple StateTracking { get; }

		void Apply()
		{
			PaletteTriple s = StateCommon;
			Look.Text(this, s.Content.ShortText, Color.Empty);
			if (s.Content.Padding.HasValue) Padding = s.Content.Padding.Value;
			if (s.Content.Image.ImageH.HasValue)
				ImageAlign = PaletteText.Align(s.Content.Image.ImageH.Value, s.Content.Image.ImageV ?? PaletteRelativeAlign.Center);
			bool noBack = s.Back.Draw == InheritBool.False, noBorder = s.Border.Draw == InheritBool.False;
			if (noBack || noBorder || !s.Back.Color1.IsEmpty || !s.Border.Color1.IsEmpty)
			{
				FlatStyle = FlatStyle.Flat;
				UseVisualStyleBackColor = false;
				BackColor = noBack ? Color.Transparent : s.Back.Color1;
				FlatAppearance.BorderSize = noBorder || s.Border.DrawBorders == PaletteDrawBorders.None ? 0 : 1;
				if (!s.Border.Color1.IsEmpty) FlatAppearance.BorderColor = s.Border.Color1;
			}
		}
	}

	/// <summary>Button specs shown as small flat buttons on the control that owns them.</summary>
	public class ButtonSpecCollection<T> : Collection<T> where T : ButtonSpecAny
	{
		readonly Control owner;
		readonly DockStyle dock;
		internal ButtonSpecCollection(Control owner, DockStyle dock) { this.owner = owner; this.dock = dock; }
		public void AddRange(T[] specs) { foreach (T s in specs) Add(s); }
		protected override void InsertItem(int index, T spec)
		{
			base.InsertItem(index, spec);
			spec.Attach(owner, dock);
		}
	}

	public class ButtonSpecAny : Component
	{
		internal readonly Button Button = new Button { FlatStyle = FlatStyle.Flat, AutoSize = true,
			AutoSizeMode = AutoSizeMode.GrowAndShrink, Margin = Padding.Empty, Padding = Padding.Empty,
			TextImageRelation = TextImageRelation.ImageBeforeText, TabStop = false,
			BackColor = Color.Transparent, UseVisualStyleBackColor = false };
		string text = "";
		bool visible = true;

		public ButtonSpecAny()
		{
			Button.FlatAppearance.BorderSize = 0;
			Button.Click += (s, e) => { if (Click != null) Click(this, e); };
		}
		public event EventHandler Click;
		public PaletteRelativeEdgeAlign Edge { get; set; }
		public PaletteButtonOrientation Orientation { get; set; }
		/// <summary>
		/// Edge, Orientation and Style are stored but do not move or restyle the button in this
		/// stub. Krypton uses Edge to place the spec at the near or far end of its owner and Style
		/// to choose its look.
		/// </summary>
		public PaletteButtonStyle Style { get; set; }
		public string ExtraText { get; set; }
		public string UniqueName { get; set; }
		public object Tag { get; set; }
		public object Owner { get; private set; }
		public string Text { get { return text; } set { text = value ?? ""; Show(); } }
		public Image Image { get { return Button.Image; } set { Button.Image = value; Show(); } }
		public bool Visible { get { return visible; } set { visible = value; Button.Visible = value; } }

		internal virtual void Show() { Button.Text = text; }

		internal void Attach(Control owner, DockStyle dock)
		{
			Owner = owner;
			Button.Dock = dock;
			owner.Controls.Add(Button);
		}
	}

	public class ButtonSpecHeaderGroup : ButtonSpecAny
	{
		PaletteButtonSpecStyle? type;
		public PaletteButtonSpecStyle Type { get { return type ?? default(PaletteButtonSpecStyle); } set { type = value; Show(); } }
		/// <summary>
		/// Checked and Enabled are stored only, so the button stays enabled and unpressed whatever
		/// they hold. In Krypton they disable the spec's button or draw it checked.
		/// </summary>
		public ButtonCheckState Checked { get; set; }
		public ButtonEnabled Enabled { get; set; }
		public ViewBase GetView() { return new ViewBase(() => Button.Bounds); }

		internal override void Show()
		{
			base.Show();
			if (Button.Text == "" && Image == null && type.HasValue)
				Button.Text = type == PaletteButtonSpecStyle.ArrowUp ? "\u25B2" : "\u25BC";
		}
	}

	public class KryptonTextBox : TextBox
	{
		public KryptonTextBox()
		{
			StateCommon = new PaletteTriple(Apply);
			ButtonSpecs = new ButtonSpecCollection<ButtonSpecAny>(this, DockStyle.Right);
		}
		public ButtonSpecCollection<ButtonSpecAny> ButtonSpecs { get; }
		public InputControlStyle InputControlStyle { get; set; }
		public PaletteMode PaletteMode { get; set; }
		public PaletteTriple StateCommon { get; }
		/// <summary>
		/// This returns the control itself. Krypton's text box is a container that hosts a separate
		/// inner TextBox, and this property returns that inner box.
		/// </summary>
		public TextBox TextBox { get { return this; } }
		public bool IsActive { get { return Focused; } }
		void Apply() { if (StateCommon.Content.Font != null) Font = StateCommon.Content.Font; }
	}

	public class KryptonComboBox : ComboBox
	{
		public KryptonComboBox() { StateCommon = new PaletteComboBox(Apply); }
		/// <summary>
		/// This returns the control itself, whereas Krypton's combo box hosts an inner ComboBox and
		/// returns that.
		/// </summary>
		public ComboBox ComboBox { get { return this; } }
		public PaletteBackStyle DropBackStyle { get; set; }
		public ButtonStyle DropButtonStyle { get; set; }
		public ButtonStyle ItemStyle { get; set; }
		public InputControlStyle InputControlStyle { get; set; }
		public PaletteMode PaletteMode { get; set; }
		public PaletteComboBox StateCommon { get; }
		void Apply() { Look.Text(this, StateCommon.ComboBox.Content, Color.Empty); }
	}

	public class KryptonNumericUpDown : NumericUpDown
	{
		public InputControlStyle InputControlStyle { get; set; }
		public PaletteMode PaletteMode { get; set; }
		public ButtonStyle UpDownButtonStyle { get; set; }
	}

	public class DateTimePickerImages
	{
		public Image Common { get; set; }
	}

	public class KryptonDateTimePicker : DateTimePicker
	{
		readonly ViewManager views;
		bool lastChecked;

		public KryptonDateTimePicker()
		{
			StateCommon = new PaletteTriple(Apply);
			ViewBase root = new ViewBase(() => ClientRectangle);
			root.Children.Add(new ViewDrawDateTimeButton(this));
			views = new ViewManager(root);
			lastChecked = base.Checked;
		}
		/// <summary>
		/// These calendar settings are stored and never reach the drop-down calendar here, while
		/// Krypton's picker draws its calendar with them.
		/// </summary>
		public ButtonStyle CalendarDayOfWeekStyle { get; set; }
		public ButtonStyle CalendarDayStyle { get; set; }
		public HeaderStyle CalendarHeaderStyle { get; set; }
		public bool CalendarShowTodayCircle { get; set; }
		public DateTime CalendarTodayDate { get; set; } = DateTime.Today;
		public ButtonStyle DropButtonStyle { get; set; }
		public ButtonStyle UpDownButtonStyle { get; set; }
		public DateTimePickerImages Images { get; } = new DateTimePickerImages();
		public InputControlStyle InputControlStyle { get; set; }
		public PaletteTriple StateCommon { get; }
		public event EventHandler CheckedChanged;

		public new bool Checked
		{
			get { return base.Checked; }
			set { base.Checked = value; NoteChecked(); }
		}

		public ViewManager GetViewManager() { return views; }

		protected virtual void OnCheckedChanged(EventArgs e) { if (CheckedChanged != null) CheckedChanged(this, e); }

		protected override void OnValueChanged(EventArgs e)
		{
			base.OnValueChanged(e);
			NoteChecked();
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown(e);
			NoteChecked();
		}

		void NoteChecked()
		{
			if (base.Checked == lastChecked) return;
			lastChecked = base.Checked;
			OnCheckedChanged(EventArgs.Empty);
		}

		/// <summary>A press or release of the drop-down button at a point inside it.</summary>
		internal void PressButton(Rectangle button, Point pt, MouseButtons mb, bool down)
		{
			MouseEventArgs e = new MouseEventArgs(mb, 1, button.X + pt.X, button.Y + pt.Y, 0);
			if (down) OnMouseDown(e); else OnMouseUp(e);
		}

		void Apply() { if (StateCommon.Content.Font != null) Font = StateCommon.Content.Font; }
	}

	public class KryptonPanel : Panel, ISupportInitialize
	{
		PaletteBackStyle backStyle = PaletteBackStyle.PanelClient;
		public KryptonPanel()
		{
			SetStyle(ControlStyles.SupportsTransparentBackColor, true);
			StateCommon = new PaletteBack(Apply);
			Apply();
		}
		public PaletteMode PaletteMode { get; set; }
		public PaletteBackStyle PanelBackStyle { get { return backStyle; } set { backStyle = value; Apply(); } }
		public PaletteBack StateCommon { get; }
		void Apply()
		{
			BackColor = StateCommon.Color1.IsEmpty ? Look.Palette.GetBackColor1(backStyle, PaletteState.Normal) : StateCommon.Color1;
		}
		void ISupportInitialize.BeginInit() { }
		void ISupportInitialize.EndInit() { }
	}

	/// <summary>A bordered group: the border is the padding around the inner panel.</summary>
	public class KryptonGroup : Control, ISupportInitialize
	{
		internal readonly PaletteTriple State;
		PaletteBackStyle backStyle = PaletteBackStyle.ControlClient;
		PaletteBorderStyle borderStyle = PaletteBorderStyle.ControlClient;

		public KryptonGroup()
		{
			SetStyle(ControlStyles.SupportsTransparentBackColor | ControlStyles.ResizeRedraw, true);
			State = NewState();
			Panel = new KryptonPanel { Dock = DockStyle.Fill };
			Controls.Add(Panel);
			Apply();
		}
		internal virtual PaletteTriple NewState() { return new PaletteTriple(Apply); }
		public KryptonPanel Panel { get; }
		public PaletteMode PaletteMode { get; set; }
		public PaletteBackStyle GroupBackStyle { get { return backStyle; } set { backStyle = value; Apply(); } }
		public PaletteBorderStyle GroupBorderStyle { get { return borderStyle; } set { borderStyle = value; Apply(); } }
		public PaletteTriple StateCommon { get { return State; } }

		/// <summary>Room above the panel, taken by a header.</summary>
		internal virtual int Top0 { get { return 0; } }

		internal void Apply()
		{
			if (Panel == null) return;
			PaletteBorder b = State.Border;
			BackColor = b.Color1.IsEmpty ? Look.Palette.GetBorderColor1(borderStyle, PaletteState.Normal) : b.Color1;
			Padding sides = b.Sides(b.Width);
			Padding = new Padding(sides.Left, sides.Top + Top0, sides.Right, sides.Bottom);
			Panel.BackColor = State.Back.Draw == InheritBool.False ? Color.Transparent
				: State.Back.Color1.IsEmpty ? Look.Palette.GetBackColor1(backStyle, PaletteState.Normal) : State.Back.Color1;
			PerformLayout();
			Invalidate();
		}
		public override Rectangle DisplayRectangle
		{
			get
			{
				Rectangle r = ClientRectangle;
				return new Rectangle(Padding.Left, Padding.Top, r.Width - Padding.Horizontal, r.Height - Padding.Vertical);
			}
		}
		void ISupportInitialize.BeginInit() { }
		void ISupportInitialize.EndInit() { }

		/// <summary>
		/// Krypton lays out its panel when the group is shown: a designer's ResumeLayout(false)
		/// leaves the panel at the size it had while the layout was suspended.
		/// </summary>
		protected override void OnCreateControl()
		{
			base.OnCreateControl();
			PerformLayout();
		}
	}

	public class HeaderValues
	{
		readonly Control owner;
		string heading = "", description = "";
		Image image;
		internal HeaderValues(Control owner) { this.owner = owner; }
		public string Heading { get { return heading; } set { heading = value ?? ""; Changed(); } }
		public string Description { get { return description; } set { description = value ?? ""; Changed(); } }
		public Image Image { get { return image; } set { image = value; Changed(); } }
		void Changed() { if (owner != null) owner.Invalidate(); }
	}

	/// <summary>A group with a header above its panel; collapsed, only the header shows.</summary>
	public class KryptonHeaderGroup : KryptonGroup
	{
		const int HeaderHeight = 29;
		bool collapsed;
		int expandedHeight;

		public KryptonHeaderGroup()
		{
			ButtonSpecs = new ButtonSpecCollection<ButtonSpecHeaderGroup>(this, DockStyle.None);
			ValuesPrimary = new HeaderValues(this);
			ValuesSecondary = new HeaderValues(this);
			Apply();
		}
		internal override PaletteTriple NewState() { return new PaletteHeaderGroup(Apply); }
		internal override int Top0 { get { return HeaderHeight; } }
		public new PaletteHeaderGroup StateCommon { get { return (PaletteHeaderGroup)State; } }
		public ButtonSpecCollection<ButtonSpecHeaderGroup> ButtonSpecs { get; }
		public HeaderValues ValuesPrimary { get; }
		public HeaderValues ValuesSecondary { get; }
		public bool AutoCollapseArrow { get; set; }
		public HeaderGroupCollapsedTarget CollapseTarget { get; set; }
		public HeaderStyle HeaderStylePrimary { get; set; }
		public HeaderStyle HeaderStyleSecondary { get; set; }
		/// <summary>
		/// This flag is ignored and no secondary header is ever drawn, whereas Krypton shows the
		/// secondary header below the panel while it is true.
		/// </summary>
		public bool HeaderVisibleSecondary { get; set; }

		public bool Collapsed
		{
			get { return collapsed; }
			set
			{
				if (value == collapsed) return;
				collapsed = value;
				if (collapsed) expandedHeight = Height;
				Panel.Visible = !collapsed;
				Height = collapsed ? CollapsedHeight : expandedHeight;
			}
		}

		int CollapsedHeight { get { return Padding.Top + Padding.Bottom; } }

		public override Size GetPreferredSize(Size proposed)
		{
			return collapsed ? new Size(Width, CollapsedHeight) : base.GetPreferredSize(proposed);
		}

		Rectangle HeaderRect
		{
			get { return new Rectangle(Padding.Left, Padding.Top - HeaderHeight, Width - Padding.Horizontal, HeaderHeight); }
		}

		protected override void OnLayout(LayoutEventArgs e)
		{
			base.OnLayout(e);
			if (ButtonSpecs == null) return;
			Rectangle h = HeaderRect;
			int x = h.Right - 2;
			for (int i = ButtonSpecs.Count - 1; i >= 0; i--)
			{
				if (!ButtonSpecs[i].Visible) continue;
				Button b = ButtonSpecs[i].Button;
				x -= b.Width + 2;
				b.Location = new Point(x, h.Y + (h.Height - b.Height) / 2);
			}
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			PaletteTriple hp = StateCommon.HeaderPrimary;
			Rectangle h = HeaderRect;
			PaletteBackStyle style = HeaderStylePrimary == HeaderStyle.Primary ? PaletteBackStyle.HeaderPrimary : PaletteBackStyle.PanelAlternate;
			using (Brush br = new SolidBrush(hp.Back.Color1.IsEmpty ? Look.Palette.GetBackColor1(style, PaletteState.Normal) : hp.Back.Color1))
				e.Graphics.FillRectangle(br, h);
			Padding pad = hp.Content.Padding ?? new Padding(5, 3, 5, 3);
			h = new Rectangle(h.X + pad.Left, h.Y, h.Width - pad.Left - Math.Max(pad.Right, 0), h.Height);
			Image img = ValuesPrimary.Image;
			if (img != null)
			{
				e.Graphics.DrawImage(img, h.X, h.Y + (h.Height - img.Height) / 2, img.Width, img.Height);
				h = new Rectangle(h.X + img.Width + 4, h.Y, h.Width - img.Width - 4, h.Height);
			}
			Font f = hp.Content.ShortText.Font ?? new Font(Font, FontStyle.Bold);
			TextRenderer.DrawText(e.Graphics, ValuesPrimary.Heading, f, h,
				hp.Content.ShortText.Color1.IsEmpty ? SystemColors.ControlText : hp.Content.ShortText.Color1, hp.Content.ShortText.Flags(PaletteRelativeAlign.Near, PaletteRelativeAlign.Center));
			if (ValuesPrimary.Description == "") return;
			int w = TextRenderer.MeasureText(ValuesPrimary.Heading, f).Width + Math.Max(hp.Content.AdjacentGap, 0);
			h = new Rectangle(h.X + w, h.Y, h.Width - w, h.Height);
			TextRenderer.DrawText(e.Graphics, ValuesPrimary.Description, hp.Content.LongText.Font ?? Font, h,
				hp.Content.LongText.Color1.IsEmpty ? SystemColors.ControlText : hp.Content.LongText.Color1, hp.Content.LongText.Flags(PaletteRelativeAlign.Near, PaletteRelativeAlign.Center));
		}
	}

	/// <summary>A thin edge: the control filled with the border colour.</summary>
	public class KryptonBorderEdge : Control
	{
		PaletteBorderStyle borderStyle = PaletteBorderStyle.ControlClient;
		public KryptonBorderEdge() { StateCommon = new PaletteBack(Apply); Apply(); }
		public PaletteBorderStyle BorderStyle { get { return borderStyle; } set { borderStyle = value; Apply(); } }
		public PaletteMode PaletteMode { get; set; }
		public PaletteBack StateCommon { get; }
		void Apply()
		{
			BackColor = StateCommon.Color1.IsEmpty ? Look.Palette.GetBorderColor1(borderStyle, PaletteState.Normal) : StateCommon.Color1;
		}
	}

	/// <summary>A split container whose two panels are Krypton panels filling the splitter panels.</summary>
	public class KryptonSplitContainer : SplitContainer, ISupportInitialize
	{
		public KryptonSplitContainer()
		{
			StateCommon = new PaletteSplitContainer(Apply);
			Panel1 = new KryptonPanel { Dock = DockStyle.Fill };
			Panel2 = new KryptonPanel { Dock = DockStyle.Fill };
			base.Panel1.Controls.Add(Panel1);
			base.Panel2.Controls.Add(Panel2);
		}
		public new KryptonPanel Panel1 { get; }
		public new KryptonPanel Panel2 { get; }
		public PaletteBackStyle ContainerBackStyle { get; set; }
		public PaletteMode PaletteMode { get; set; }
		/// <summary>
		/// ContainerBackStyle and SeparatorStyle are stored only; Krypton draws the container
		/// background and the separator with them.
		/// </summary>
		public SeparatorStyle SeparatorStyle { get; set; }
		public PaletteSplitContainer StateCommon { get; }
		void Apply()
		{
			if (!StateCommon.Separator.Back.Color1.IsEmpty) BackColor = StateCommon.Separator.Back.Color1;
		}
		void ISupportInitialize.BeginInit() { }
		void ISupportInitialize.EndInit() { }
	}

	public class DataGridViewStyles
	{
		public DataGridViewStyle Style { get; set; }
		public PaletteBackStyle StyleBackground { get; set; }
		public GridStyle StyleColumn { get; set; }
		public GridStyle StyleDataCells { get; set; }
		public GridStyle StyleRow { get; set; }
	}

	public class KryptonDataGridView : DataGridView
	{
		bool hideOuterBorders;
		public KryptonDataGridView()
		{
			StateCommon = new PaletteDataGridView(Apply);
			StateSelected = new PaletteDataGridView(Apply);
			StateTracking = new PaletteDataGridView(Apply);
			EnableHeadersVisualStyles = false;
		}
		protected override DataGridViewRowCollection CreateRowsInstance() { return new RowCollection(this); }

		internal void CellSelectionChanged() { OnSelectionChanged(EventArgs.Empty); }

		/// <summary>
		/// Mono paints a cell's content through the cell's own style, which it makes only when the
		/// style is first read (Windows falls back to the inherited one): each new cell's style is read.
		/// </summary>
		protected override void OnRowsAdded(DataGridViewRowsAddedEventArgs e)
		{
			for (int i = e.RowIndex; i < e.RowIndex + e.RowCount; i++)
				foreach (DataGridViewCell c in Rows[i].Cells)
					c.Style.ToString();
			FillColumns();
			base.OnRowsAdded(e);
		}

		protected override void OnLayout(LayoutEventArgs e) { base.OnLayout(e); FillColumns(); }
		protected override void OnResize(EventArgs e) { base.OnResize(e); FillColumns(); }
		protected override void OnColumnAdded(DataGridViewColumnEventArgs e) { FillColumns(); base.OnColumnAdded(e); }

		/// <summary>Sizes the columns to their cells, the Fill columns still sharing the width as on Windows (Mono leaves them at their cells' width).</summary>
		public new void AutoResizeColumns() { base.AutoResizeColumns(); FillColumns(); }

		/// <summary>
		/// The Fill columns share, by FillWeight and to the pixel, the width the other visible columns
		/// leave, each no narrower than its MinimumWidth, as on Windows. Mono's own fill, which runs just
		/// before this on layout, resize and a column or rows added, leaves the widths of ColumnHeader-sized
		/// columns out and rounds each share apart, so that its columns run past the grid's right edge.
		/// </summary>
		void FillColumns()
		{
			// the border, as Mono draws it, takes 0, 1 or 2 pixels a side
			int space = ClientSize.Width - (VerticalScrollBar.Visible ? VerticalScrollBar.Width : 0) - (RowHeadersVisible ? RowHeadersWidth : 0) - 2 * (int)BorderStyle;
			List<DataGridViewColumn> fill = new List<DataGridViewColumn>();
			float weight = 0, share = 0;
			foreach (DataGridViewColumn c in Columns)
			{
				if (!c.Visible) continue;
				if (c.InheritedAutoSizeMode != DataGridViewAutoSizeColumnMode.Fill) space -= c.Width;
				else { fill.Add(c); weight += c.FillWeight; }
			}
			// a column whose share is below its minimum takes the minimum, and the others share the rest anew
			for (int i = 0; i < fill.Count; i++)
			{
				if (space * fill[i].FillWeight / weight >= fill[i].MinimumWidth) continue;
				fill[i].Width = fill[i].MinimumWidth;
				space -= fill[i].Width;
				weight -= fill[i].FillWeight;
				fill.RemoveAt(i);
				i = -1;
			}
			int given = 0;
			foreach (DataGridViewColumn c in fill)
			{
				share += c.FillWeight;
				int width = (int)Math.Round(space * share / weight) - given;
				c.Width = Math.Max(width, c.MinimumWidth);
				given += width;
			}
		}

		/// <summary>Sorts the rows by the column's cell values, as Windows does (Mono parses their formatted texts).</summary>
		public override void Sort(DataGridViewColumn column, ListSortDirection direction)
		{
			int index = column.Index, sign = direction == ListSortDirection.Ascending ? 1 : -1;
			Sort(Comparer<DataGridViewRow>.Create((a, b) => sign * System.Collections.Comparer.Default.Compare(a.Cells[index].Value, b.Cells[index].Value)));
			column.HeaderCell.SortGlyphDirection = direction == ListSortDirection.Ascending ? SortOrder.Ascending : SortOrder.Descending;
		}

		/// <summary>
		/// A row added from values is filled before it joins the grid, as on Windows, so that the
		/// sizing and formatting the grid does on adding it see its values (Mono fills it after).
		/// </summary>
		class RowCollection : DataGridViewRowCollection
		{
			internal RowCollection(DataGridView grid) : base(grid) { }
			public override int Add(params object[] values)
			{
				DataGridViewRow row = (DataGridViewRow)DataGridView.RowTemplate.Clone();
				row.CreateCells(DataGridView, values);
				return Add(row);
			}
		}

		/// <summary>
		/// GridStyles is stored but never applied here, while Krypton styles the grid's background,
		/// headers and cells from it.
		/// </summary>
		public DataGridViewStyles GridStyles { get; } = new DataGridViewStyles();
		public bool HideOuterBorders { get { return hideOuterBorders; } set { hideOuterBorders = value; BorderStyle = value ? BorderStyle.None : BorderStyle.FixedSingle; } }
		public PaletteMode PaletteMode { get; set; }
		public PaletteDataGridView StateCommon { get; }
		public PaletteDataGridView StateSelected { get; }
		public PaletteDataGridView StateTracking { get; }

		IBindingList boundList;

		/// <summary>
		/// A bound grid follows its list as on Windows: an item that comes into an empty grid becomes
		/// the current, selected row (Mono's grid adds the row and leaves it unselected).
		/// </summary>
		protected override void OnDataSourceChanged(EventArgs e)
		{
			base.OnDataSourceChanged(e);
			if (boundList != null) boundList.ListChanged -= BoundListChanged;
			boundList = DataSource as IBindingList;
			if (boundList != null) boundList.ListChanged += BoundListChanged;
		}

		void BoundListChanged(object sender, ListChangedEventArgs e)
		{
			if (e.ListChangedType != ListChangedType.ItemAdded || CurrentCell != null || Rows.Count == 0) return;
			foreach (DataGridViewColumn c in Columns)
			{
				if (c.Visible)
				{
					CurrentCell = Rows[0].Cells[c.Index];
					return;
				}
			}
		}

		void Apply()
		{
			PaletteDataGridView s = StateCommon;
			BackgroundColor = s.Background.Color1.IsEmpty ? Look.Palette.GetBackColor1(s.BackStyle, PaletteState.Normal) : s.Background.Color1;
			GridColor = s.DataCell.Border.Color1.IsEmpty ? SystemColors.ControlDark : s.DataCell.Border.Color1;
			Cells(DefaultCellStyle, s.DataCell.Content);
			Cells(ColumnHeadersDefaultCellStyle, s.HeaderColumn.Content);
			if (!StateSelected.HeaderRow.Back.Color1.IsEmpty) RowHeadersDefaultCellStyle.SelectionBackColor = StateSelected.HeaderRow.Back.Color1;
		}

		static void Cells(DataGridViewCellStyle style, PaletteContent c)
		{
			if (c.Font != null) style.Font = c.Font;
			if (!c.Color1.IsEmpty) style.ForeColor = c.Color1;
			if (c.MultiLine.HasValue) style.WrapMode = c.MultiLine == InheritBool.True ? DataGridViewTriState.True : DataGridViewTriState.False;
			if (c.TextH.HasValue) style.Alignment = (DataGridViewContentAlignment)PaletteText.Align(c.TextH.Value, PaletteRelativeAlign.Center);
		}
	}

	/// <summary>
	/// A button column. ButtonStyle and StateCommon apply to its Krypton button cells (set as the
	/// cell template by a derived column): the style to new and existing cells, the state where a
	/// cell sets none of its own.
	/// </summary>
	public class KryptonDataGridViewButtonColumn : DataGridViewButtonColumn
	{
		ButtonStyle buttonStyle;
		public KryptonDataGridViewButtonColumn()
		{
			StateCommon = new PaletteTriple(() => { if (DataGridView != null) DataGridView.InvalidateColumn(Index); });
		}
		public PaletteTriple StateCommon { get; }
		public ButtonStyle ButtonStyle
		{
			get { return buttonStyle; }
			set
			{
				buttonStyle = value;
				KryptonDataGridViewButtonCell t = CellTemplate as KryptonDataGridViewButtonCell;
				if (t != null) t.ButtonStyle = value;
				if (DataGridView == null) return;
				foreach (DataGridViewRow r in DataGridView.Rows)
				{
					KryptonDataGridViewButtonCell c = r.Cells[Index] as KryptonDataGridViewButtonCell;
					if (c != null) c.ButtonStyle = value;
				}
			}
		}
	}

	/// <summary>
	/// A button cell: the value as its short text and ContentValues.LongText under it, drawn as a
	/// raised button (Standalone) or a flat one (other styles), pressed while Checked.
	/// </summary>
	public class KryptonDataGridViewButtonCell : DataGridViewButtonCell
	{
		ButtonStyle buttonStyle;
		bool isChecked;
		public KryptonDataGridViewButtonCell()
		{
			StateCommon = new PaletteTriple(Repaint);
			ContentValues = new ContentValues(Repaint);
		}
		public PaletteTriple StateCommon { get; }
		public ContentValues ContentValues { get; }
		public ButtonStyle ButtonStyle { get { return buttonStyle; } set { buttonStyle = value; Repaint(); } }
		public bool Checked { get { return isChecked; } set { isChecked = value; Repaint(); } }

		/// <summary>A cell selected or deselected in code tells its grid, as on Windows (Mono does not).</summary>
		public override bool Selected
		{
			get { return base.Selected; }
			set
			{
				bool was = base.Selected;
				base.Selected = value;
				KryptonDataGridView grid = DataGridView as KryptonDataGridView;
				if (grid != null && was != value) grid.CellSelectionChanged();
			}
		}

		void Repaint()
		{
			if (DataGridView != null && RowIndex >= 0 && ColumnIndex >= 0) DataGridView.InvalidateCell(this);
		}

		public override object Clone()
		{
			KryptonDataGridViewButtonCell c = (KryptonDataGridViewButtonCell)base.Clone();
			c.buttonStyle = buttonStyle;
			c.isChecked = isChecked;
			return c;
		}

		/// <summary>Draws a text in the cell's text state; what that leaves unset comes from the column's.</summary>
		void DrawText(Graphics g, string text, Rectangle r, DataGridViewCellStyle style, Func<PaletteContent, PaletteText> state)
		{
			KryptonDataGridViewButtonColumn col = OwningColumn as KryptonDataGridViewButtonColumn;
			PaletteText own = state(StateCommon.Content), inherited = state(col != null ? col.StateCommon.Content : StateCommon.Content);
			Color c = !own.Color1.IsEmpty ? own.Color1 : !inherited.Color1.IsEmpty ? inherited.Color1 : style.ForeColor;
			TextFormatFlags f = own.Flags(inherited.TextH ?? PaletteRelativeAlign.Center, inherited.TextV ?? PaletteRelativeAlign.Center);
			TextRenderer.DrawText(g, text, FontOf(state, style), r, c, f & ~TextFormatFlags.WordBreak | TextFormatFlags.SingleLine);
		}
		Font FontOf(Func<PaletteContent, PaletteText> state, DataGridViewCellStyle style)
		{
			KryptonDataGridViewButtonColumn col = OwningColumn as KryptonDataGridViewButtonColumn;
			return state(StateCommon.Content).Font ?? (col != null ? state(col.StateCommon.Content).Font : null) ?? style.Font;
		}

		protected override Size GetPreferredSize(Graphics graphics, DataGridViewCellStyle cellStyle, int rowIndex, Size constraintSize)
		{
			Size s = TextRenderer.MeasureText(Convert.ToString(Value), FontOf(c => c.ShortText, cellStyle));
			if (ContentValues.LongText != "")
			{
				Size l = TextRenderer.MeasureText(ContentValues.LongText, FontOf(c => c.LongText, cellStyle));
				s = new Size(Math.Max(s.Width, l.Width), s.Height + l.Height);
			}
			return new Size(s.Width + 16, s.Height + 10);
		}

		protected override void Paint(Graphics graphics, Rectangle clipBounds, Rectangle cellBounds, int rowIndex,
			DataGridViewElementStates cellState, object value, object formattedValue, string errorText,
			DataGridViewCellStyle cellStyle, DataGridViewAdvancedBorderStyle advancedBorderStyle, DataGridViewPaintParts paintParts)
		{
			using (Brush back = new SolidBrush(cellStyle.BackColor))
				graphics.FillRectangle(back, cellBounds);
			if ((paintParts & DataGridViewPaintParts.Border) != 0)
				PaintBorder(graphics, clipBounds, cellBounds, cellStyle, advancedBorderStyle);
			Rectangle r = Rectangle.Inflate(cellBounds, -3, -3);
			if (r.Width <= 0 || r.Height <= 0) return;
			if (buttonStyle == ButtonStyle.Standalone)
				ControlPaint.DrawButton(graphics, r, isChecked ? ButtonState.Pushed : ButtonState.Normal);
			else
			{
				using (Brush b = new SolidBrush(isChecked ? Look.Palette.GetBackColor1(PaletteBackStyle.ButtonPressed, PaletteState.Normal) : ControlPaint.LightLight(SystemColors.Control)))
					graphics.FillRectangle(b, r);
				using (Pen p = new Pen(Look.Palette.GetBorderColor1(isChecked ? PaletteBorderStyle.ButtonPressed : PaletteBorderStyle.ControlClient, PaletteState.Normal)))
					graphics.DrawRectangle(p, r.X, r.Y, r.Width - 1, r.Height - 1);
			}
			Rectangle top = r;
			if (ContentValues.LongText != "")
			{
				int lh = TextRenderer.MeasureText(ContentValues.LongText, FontOf(c => c.LongText, cellStyle)).Height;
				top = new Rectangle(r.X, r.Y, r.Width, r.Height - lh);
				DrawText(graphics, ContentValues.LongText, new Rectangle(r.X, r.Bottom - lh - 1, r.Width, lh), cellStyle, c => c.LongText);
			}
			DrawText(graphics, formattedValue as string, top, cellStyle, c => c.ShortText);
		}
	}

	public class KryptonDataGridViewCheckBoxColumn : DataGridViewCheckBoxColumn { }
}
