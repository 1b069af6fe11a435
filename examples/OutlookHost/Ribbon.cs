using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml.Linq;
using Microsoft.Office.Core;

namespace OutlookHost
{
	/// <summary>
	/// One ribbon of the add-in's customUI XML, drawn as a tool strip in each window that shows it.
	/// As Office does, it calls the add-in's callbacks by name: onLoad once with this ribbon,
	/// onAction and getEnabled with the control, a dynamic menu's getContent each time it opens;
	/// InvalidateControl asks that control's getEnabled again in every window. The images are left
	/// out: loadImage gives OLE pictures, which Mono does not have.
	/// </summary>
	public class Ribbon : IRibbonUI
	{
		static readonly XNamespace Ns = "http://schemas.microsoft.com/office/2006/01/customui";
		readonly object addIn;
		readonly XElement customUI;
		readonly List<ToolStrip> bars = new List<ToolStrip>();

		public Ribbon(object addIn, string xml)
		{
			this.addIn = addIn;
			if (!String.IsNullOrEmpty(xml))
			{
				customUI = XElement.Parse(xml);
				Call(customUI, "onLoad", this);
			}
		}

		/// <summary>The ribbon's groups as a tool strip for the window of context; empty without customUI.</summary>
		public ToolStrip CreateBar(object context)
		{
			ToolStrip bar = new ToolStrip();
			bar.Tag = context;
			if (customUI != null)
			{
				foreach (XElement group in customUI.Descendants(Ns + "group"))
				{
					if (bar.Items.Count > 0)
						bar.Items.Add(new ToolStripSeparator());
					foreach (XElement e in group.Elements())
						bar.Items.Add(Create(e, context, false));
				}
			}
			bars.Add(bar);
			bar.Disposed += delegate { bars.Remove(bar); };
			foreach (ToolStripItem item in bar.Items)
				GetEnabled(item);
			return bar;
		}

		public void InvalidateControl(string ControlID)
		{
			foreach (ToolStrip bar in bars)
				foreach (ToolStripItem item in bar.Items.Find(ControlID, false))
					GetEnabled(item);
		}

		ToolStripItem Create(XElement e, object context, bool inMenu)
		{
			ToolStripItem item;
			if (e.Name.LocalName == "button")
			{
				item = inMenu ? (ToolStripItem)new ToolStripMenuItem() : new ToolStripButton();
				item.Click += delegate { Call(e, "onAction", Control(e, context)); };
			}
			else
			{
				ToolStripDropDownItem menu = inMenu ? (ToolStripDropDownItem)new ToolStripMenuItem() : new ToolStripDropDownButton();
				if (e.Name.LocalName == "dynamicMenu")
				{
					menu.DropDownItems.Add(new ToolStripMenuItem());
					menu.DropDownOpening += delegate
					{
						menu.DropDownItems.Clear();
						string content = (string)Call(e, "getContent", Control(e, context));
						if (!String.IsNullOrEmpty(content))
							AddItems(menu, XElement.Parse(content), context);
					};
				}
				else
					AddItems(menu, e, context);
				item = menu;
			}
			item.Name = (string)e.Attribute("id");
			item.Text = (string)e.Attribute("label");
			item.ToolTipText = (string)e.Attribute("screentip");
			item.Tag = e;
			return item;
		}

		void AddItems(ToolStripDropDownItem menu, XElement content, object context)
		{
			foreach (XElement e in content.Elements())
				menu.DropDownItems.Add(Create(e, context, true));
		}

		void GetEnabled(ToolStripItem item)
		{
			XElement e = item.Tag as XElement;
			object enabled = (e != null) ? Call(e, "getEnabled", Control(e, item.Owner.Tag)) : null;
			if (enabled != null)
				item.Enabled = (bool)enabled;
		}

		static IRibbonControl Control(XElement e, object context)
		{
			return new RibbonControl((string)e.Attribute("id"), (string)e.Attribute("tag"), context);
		}

		/// <summary>
		/// Calls the add-in's method named by the callback attribute. A callback's error is written
		/// to the standard error, as Office reports add-in errors, and gives null.
		/// </summary>
		object Call(XElement e, string callback, params object[] args)
		{
			string name = (string)e.Attribute(callback);
			if (name == null)
				return null;
			try
			{
				return addIn.GetType().GetMethod(name).Invoke(addIn, args);
			}
			catch (TargetInvocationException ex)
			{
				Console.Error.WriteLine(callback + " " + name + ": " + ex.InnerException);
				return null;
			}
		}

		class RibbonControl : IRibbonControl
		{
			public RibbonControl(string id, string tag, object context)
			{
				Id = id;
				Tag = tag;
				Context = context;
			}

			public string Id { get; private set; }
			public string Tag { get; private set; }
			public object Context { get; private set; }
		}
	}
}
