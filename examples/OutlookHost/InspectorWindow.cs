using System;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Office.Core;
using Microsoft.Office.Interop.Outlook;

namespace OutlookHost
{
	/// <summary>
	/// The window of an appointment's inspector: the ribbon, the appointment's fields, and the task
	/// panes the add-in shows beside it. Save writes the fields into the item and saves it; closing
	/// the window closes the inspector, unless the item's Close is cancelled.
	/// </summary>
	public class InspectorWindow : Form
	{
		readonly AppointmentItem item;
		readonly TextBox subject = new TextBox();
		readonly TextBox location = new TextBox();
		readonly DateTimePicker start = new DateTimePicker();
		readonly DateTimePicker end = new DateTimePicker();
		readonly TextBox body = new TextBox();
		bool closing, inspectorClosed;

		public InspectorWindow(Inspector inspector, Ribbon ribbon)
		{
			Inspector = inspector;
			item = (AppointmentItem)inspector.CurrentItem;
			Text = inspector.Caption;
			ClientSize = new Size(900, 500);

			TableLayoutPanel fields = new TableLayoutPanel();
			fields.ColumnCount = 2;
			fields.Dock = DockStyle.Fill;
			fields.Padding = new Padding(8);
			fields.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 70));
			fields.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100));
			start.Format = end.Format = DateTimePickerFormat.Custom;
			start.CustomFormat = end.CustomFormat = "yyyy-MM-dd HH:mm";
			body.Multiline = true;
			body.ReadOnly = true;
			body.ScrollBars = ScrollBars.Vertical;
			body.Height = 260;
			foreach (Control c in new Control[] { subject, location, start, end, body })
				c.Dock = DockStyle.Fill;
			AddField(fields, "Subject", subject);
			AddField(fields, "Location", location);
			AddField(fields, "Start", start);
			AddField(fields, "End", end);
			AddField(fields, "Notes", body);
			Button save = new Button();
			save.Name = "btnSave";
			save.Text = "Save";
			save.Click += delegate { Save(); };
			fields.Controls.Add(save, 1, 5);

			Controls.Add(fields);
			Ribbon = ribbon != null ? ribbon.CreateBar(inspector) : new ToolStrip();
			Controls.Add(Ribbon);
			ShowItem();
			inspector.Close += delegate
			{
				inspectorClosed = true;
				if (!closing)
					Close();
			};
		}

		public Inspector Inspector { get; private set; }
		public ToolStrip Ribbon { get; private set; }

		static void AddField(TableLayoutPanel fields, string label, Control control)
		{
			fields.Controls.Add(new Label { Text = label, AutoSize = true, Anchor = AnchorStyles.Left });
			fields.Controls.Add(control);
		}

		/// <summary>Shows the item's current values, e.g. after the add-in changed it.</summary>
		public void ShowItem()
		{
			subject.Text = item.Subject;
			location.Text = item.Location;
			start.Value = item.Start;
			end.Value = item.End;
			body.Text = item.Body.Replace("\r\n", "\n").Replace("\n", "\r\n");
		}

		/// <summary>Writes the fields into the item and saves it; Outlook then tells the calendar's listeners.</summary>
		public void Save()
		{
			item.Subject = subject.Text;
			item.Location = location.Text;
			item.Start = start.Value;
			item.End = end.Value;
			item.Save();
		}

		/// <summary>Puts a task pane beside the item while it is visible.</summary>
		public void AddPane(CustomTaskPane pane)
		{
			Control content = (Control)pane.ContentControl;
			GroupBox box = new GroupBox();
			box.Text = pane.Title;
			box.Dock = DockStyle.Right;
			box.Width = 320;
			content.Dock = DockStyle.Fill;
			box.Controls.Add(content);
			pane.VisibleChanged += delegate
			{
				if (pane.Visible)
				{
					Controls.Add(box);
					// docked after the ribbon, before the fields
					Controls.SetChildIndex(box, 1);
				}
				else
					Controls.Remove(box);
			};
		}

		protected override void OnFormClosing(FormClosingEventArgs e)
		{
			if (!inspectorClosed)
			{
				closing = true;
				((_Inspector)Inspector).Close(OlInspectorClose.olDiscard);
				closing = false;
				// The item's Close listeners may keep the inspector open.
				e.Cancel = !inspectorClosed;
			}
			base.OnFormClosing(e);
		}
	}
}
