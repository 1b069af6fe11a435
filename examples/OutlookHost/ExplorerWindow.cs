using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Office.Core;
using Microsoft.Office.Interop.Outlook;

namespace OutlookHost
{
	/// <summary>
	/// Outlook's main window on the calendar: the appointments in order of their start, opened by a
	/// double click. The context menu of the selected appointments holds the buttons that add-ins
	/// add on ItemContextMenuDisplay, then Open and Delete; Tools > Options shows the pages that
	/// add-ins add on OptionsPagesAdd; File > Exit closes Outlook.
	/// </summary>
	public class ExplorerWindow : Form
	{
		readonly Microsoft.Office.Interop.Outlook.Application outlook;
		readonly ListView list = new ListView();
		readonly ContextMenuStrip menu = new ContextMenuStrip();

		public ExplorerWindow(Host host)
		{
			outlook = host.Outlook;
			Text = outlook.ActiveExplorer().Caption;
			ClientSize = new Size(760, 400);

			list.Dock = DockStyle.Fill;
			list.View = View.Details;
			list.FullRowSelect = true;
			list.HideSelection = false;
			foreach (string column in new[] { "Start", "End", "Subject", "Location", "Categories" })
				list.Columns.Add(column, column == "Subject" ? 200 : 130);
			list.DoubleClick += delegate { Open(); };
			list.ContextMenuStrip = menu;
			menu.Opening += CbkMenuOpening;
			menu.Closed += (sender, e) =>
			{
				if (e.CloseReason != ToolStripDropDownCloseReason.ItemClicked)
					outlook.RaiseContextMenuClose(OlContextMenu.olItemContextMenu);
			};

			MenuStrip bar = new MenuStrip();
			ToolStripMenuItem file = new ToolStripMenuItem("&File");
			file.DropDownItems.Add("E&xit", null, delegate { Close(); });
			ToolStripMenuItem tools = new ToolStripMenuItem("&Tools");
			tools.DropDownItems.Add("&Options...", null, delegate { ShowOptions(); });
			bar.Items.AddRange(new ToolStripItem[] { file, tools });
			Controls.Add(list);
			Controls.Add(bar);
			MainMenuStrip = bar;
			ShowCalendar();
		}

		public void ShowCalendar()
		{
			List<object> selected = Selected;
			list.Items.Clear();
			IEnumerable<AppointmentItem> items = outlook.Session.GetDefaultFolder(OlDefaultFolders.olFolderCalendar).Items.Cast<AppointmentItem>();
			foreach (AppointmentItem item in items.OrderBy(i => i.Start))
			{
				ListViewItem row = list.Items.Add(item.Start.ToString("yyyy-MM-dd HH:mm"));
				row.SubItems.AddRange(new[] { item.End.ToString("yyyy-MM-dd HH:mm"), item.Subject, item.Location, item.Categories });
				row.Tag = item;
				row.Selected = selected.Contains(item);
			}
		}

		List<object> Selected
		{
			get { return list.SelectedItems.Cast<ListViewItem>().Select(row => row.Tag).ToList(); }
		}

		/// <summary>Selects the appointments and opens the context menu on them.</summary>
		public ContextMenuStrip ShowContextMenu(params AppointmentItem[] items)
		{
			foreach (ListViewItem row in list.Items)
				row.Selected = items.Contains(row.Tag);
			menu.Show(list, new Point(20, 20));
			return menu;
		}

		void CbkMenuOpening(object sender, System.ComponentModel.CancelEventArgs e)
		{
			menu.Items.Clear();
			List<object> selected = Selected;
			if (selected.Count == 0)
			{
				e.Cancel = true;
				return;
			}
			CommandBar commandBar = new CommandBar();
			outlook.RaiseItemContextMenuDisplay(commandBar, new Selection(selected));
			foreach (CommandBarButton button in commandBar.Controls)
				AddMenuItem(button.Caption, button.Execute);
			AddMenuItem("Open", Open);
			AddMenuItem("Delete", delegate
			{
				foreach (AppointmentItem item in selected)
					item.Delete();
			});
		}

		/// <summary>A click closes the menu, does the item's work, then tells of the close, as Outlook does.</summary>
		void AddMenuItem(string text, Action action)
		{
			ToolStripItem item = menu.Items.Add(text);
			item.Name = text;
			item.Click += delegate
			{
				menu.Close(ToolStripDropDownCloseReason.ItemClicked);
				action();
				outlook.RaiseContextMenuClose(OlContextMenu.olItemContextMenu);
			};
		}

		void Open()
		{
			foreach (object item in Selected)
				outlook.Inspectors.Add(item).Display(false);
		}

		/// <summary>
		/// Tools > Options: the pages that add-ins add, each on a tab titled by its Caption; OK
		/// applies the changed pages.
		/// </summary>
		public void ShowOptions()
		{
			PropertyPages pages = new PropertyPages();
			outlook.RaiseOptionsPagesAdd(pages);
			using (Form options = new Form())
			{
				options.Text = "Options";
				options.ClientSize = new Size(460, 300);
				TabControl tabs = new TabControl();
				tabs.Dock = DockStyle.Fill;
				for (int i = 1; i <= pages.Count; i++)
				{
					Control page = (Control)pages[i];
					TabPage tab = new TabPage(Convert.ToString(page.GetType().GetProperty("Caption").GetValue(page, null)));
					page.Dock = DockStyle.Fill;
					tab.Controls.Add(page);
					tabs.TabPages.Add(tab);
				}
				FlowLayoutPanel buttons = new FlowLayoutPanel { FlowDirection = FlowDirection.RightToLeft, Dock = DockStyle.Bottom, Height = 36 };
				Button ok = new Button { Text = "OK", DialogResult = DialogResult.OK };
				Button cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
				buttons.Controls.AddRange(new Control[] { cancel, ok });
				options.Controls.Add(tabs);
				options.Controls.Add(buttons);
				options.AcceptButton = ok;
				options.CancelButton = cancel;
				if (options.ShowDialog(this) != DialogResult.OK)
					return;
				for (int i = 1; i <= pages.Count; i++)
				{
					PropertyPage page = pages[i] as PropertyPage;
					if (page != null && page.Dirty)
						page.Apply();
				}
			}
		}
	}
}
