// Stand-in for ComponentFactory.Krypton.Navigator (not served by any registry): a page switcher on plain
// Windows Forms controls, with the members the project calls. The bar holds one check button per page
// and shows when a page has a caption; the selected page alone is visible.
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ComponentFactory.Krypton.Toolkit;

namespace ComponentFactory.Krypton.Navigator
{
	/// <summary>
	/// Keeps each page as a hidden child panel, shows only the selected one, and rebuilds a row of
	/// check buttons from the pages' text and small images whenever pages, captions or palette
	/// colours change. Adding the first page selects it. Setting SelectedPage raises Selecting
	/// first; cancelling it leaves the selection unchanged, and otherwise Selected follows once the
	/// pages and bar are updated.
	/// </summary>
	public enum ButtonDisplay { Hide }
	public enum ButtonDisplayLogic { None }
	public enum NavigatorMode { BarCheckButtonGroupOutside, BarCheckButtonOnly }

	public class KryptonPageEventArgs : EventArgs
	{
		internal KryptonPageEventArgs(KryptonPage item) { Item = item; }
		public KryptonPage Item { get; }
	}

	public class KryptonPageCancelEventArgs : CancelEventArgs
	{
		internal KryptonPageCancelEventArgs(KryptonPage item) { Item = item; }
		public KryptonPage Item { get; }
	}

	public class KryptonPage : Panel, ISupportInitialize
	{
		Image imageSmall;
		public KryptonPage()
		{
			StateCommon = new PaletteNavigator(Apply);
			Dock = DockStyle.Fill;
		}
		public Image ImageSmall { get { return imageSmall; } set { imageSmall = value; Changed(); } }
		public bool LastVisibleSet { get; set; }
		public string ToolTipTitle { get; set; }
		public string UniqueName { get; set; }
		public PaletteNavigator StateCommon { get; }

		protected override void OnTextChanged(EventArgs e) { base.OnTextChanged(e); Changed(); }
		protected override void OnEnabledChanged(EventArgs e) { base.OnEnabledChanged(e); Changed(); }
		void Changed() { KryptonNavigator n = Parent as KryptonNavigator; if (n != null) n.UpdateBar(); }
		void Apply() { if (!StateCommon.Page.Color1.IsEmpty) BackColor = StateCommon.Page.Color1; }
		void ISupportInitialize.BeginInit() { }
		void ISupportInitialize.EndInit() { }
	}

	public class KryptonPageCollection : Collection<KryptonPage>
	{
		readonly KryptonNavigator owner;
		internal KryptonPageCollection(KryptonNavigator owner) { this.owner = owner; }
		public void AddRange(KryptonPage[] pages) { foreach (KryptonPage p in pages) Add(p); }
		protected override void InsertItem(int index, KryptonPage page)
		{
			base.InsertItem(index, page);
			owner.Added(page);
		}
	}

	public class NavigatorBar
	{
		readonly FlowLayoutPanel panel;
		VisualOrientation? orientation;
		internal NavigatorBar(FlowLayoutPanel panel) { this.panel = panel; }
		public int BarFirstItemInset { get; set; }
		public ButtonOrientation ItemOrientation { get; set; }
		public TabStyle TabStyle { get; set; }
		public VisualOrientation BarOrientation
		{
			get { return orientation ?? default(VisualOrientation); }
			set
			{
				orientation = value;
				// Whatever orientation is given, this stub docks the bar on the right and stacks
				// its buttons top-down, unlike Krypton, where the bar is placed on the side the
				// orientation names.
				panel.Dock = DockStyle.Right;
				panel.FlowDirection = FlowDirection.TopDown;
			}
		}
	}

	public class NavigatorButtons
	{
		public ButtonDisplayLogic ButtonDisplayLogic { get; set; }
		public ButtonDisplay CloseButtonDisplay { get; set; }
		public ButtonDisplay ContextButtonDisplay { get; set; }
		public ButtonSpecAny CloseButton { get; } = new ButtonSpecAny();
		public ButtonSpecAny ContextButton { get; } = new ButtonSpecAny();
		public ButtonSpecAny NextButton { get; } = new ButtonSpecAny();
		public ButtonSpecAny PreviousButton { get; } = new ButtonSpecAny();
	}

	public class NavigatorHeader
	{
		public HeaderValues HeaderValuesPrimary { get; } = new HeaderValues(null);
		public HeaderValues HeaderValuesSecondary { get; } = new HeaderValues(null);
	}

	public class KryptonNavigator : Control, ISupportInitialize
	{
		readonly FlowLayoutPanel bar = new FlowLayoutPanel { Dock = DockStyle.Top, AutoSize = true,
			AutoSizeMode = AutoSizeMode.GrowAndShrink, WrapContents = false, Visible = false };
		KryptonPage selected;

		public KryptonNavigator()
		{
			Pages = new KryptonPageCollection(this);
			Bar = new NavigatorBar(bar);
			StateCommon = new PaletteNavigator(UpdateBar);
			StateTracking = new PaletteNavigator(UpdateBar);
			Controls.Add(bar);
		}
		public KryptonPageCollection Pages { get; }
		public NavigatorMode NavigatorMode { get; set; }
		public PaletteMode PaletteMode { get; set; }
		public NavigatorBar Bar { get; }
		public NavigatorButtons Button { get; } = new NavigatorButtons();
		public NavigatorHeader Header { get; } = new NavigatorHeader();
		public PaletteNavigator StateCommon { get; }
		public PaletteNavigator StateTracking { get; }
		public event EventHandler<KryptonPageCancelEventArgs> Selecting;
		public event EventHandler<KryptonPageEventArgs> Selected;

		public KryptonPage SelectedPage
		{
			get { return selected; }
			set
			{
				if (value == selected || (value != null && !Pages.Contains(value))) return;
				if (value != null && Selecting != null)
				{
					KryptonPageCancelEventArgs e = new KryptonPageCancelEventArgs(value);
					Selecting(this, e);
					if (e.Cancel) { UpdateBar(); return; }
				}
				selected = value;
				foreach (KryptonPage p in Pages) p.Visible = p == selected;
				UpdateBar();
				if (selected != null && Selected != null) Selected(this, new KryptonPageEventArgs(selected));
			}
		}

		public int SelectedIndex
		{
			get { return Pages.IndexOf(selected); }
			set { SelectedPage = value >= 0 && value < Pages.Count ? Pages[value] : null; }
		}

		internal void Added(KryptonPage page)
		{
			page.Visible = false;
			Controls.Add(page);
			page.BringToFront();
			if (selected == null) SelectedPage = page;
			else UpdateBar();
		}

		/// <summary>Rebuilds the bar: a check button per page, the selected one checked.</summary>
		internal void UpdateBar()
		{
			if (Pages == null) return;
			bar.SuspendLayout();
			while (bar.Controls.Count > Pages.Count) bar.Controls[bar.Controls.Count - 1].Dispose();
			bool captions = false;
			for (int i = 0; i < Pages.Count; i++)
			{
				if (i == bar.Controls.Count)
				{
					CheckBox b = new CheckBox { Appearance = Appearance.Button, AutoCheck = false, AutoSize = true,
						TextImageRelation = TextImageRelation.ImageBeforeText, Margin = new Padding(1) };
					b.Click += (s, e) => SelectedPage = Pages[bar.Controls.IndexOf((Control)s)];
					bar.Controls.Add(b);
				}
				CheckBox c = (CheckBox)bar.Controls[i];
				KryptonPage p = Pages[i];
				c.Text = p.Text;
				c.Image = p.ImageSmall;
				c.Checked = p == selected;
				captions |= !string.IsNullOrEmpty(p.Text) || p.ImageSmall != null;
			}
			bar.Visible = captions;
			bar.ResumeLayout();
		}

		void ISupportInitialize.BeginInit() { }
		void ISupportInitialize.EndInit() { }
	}
}
