// Stand-in for the Outlook object model (Microsoft.Office.Interop.Outlook): an in-memory Outlook with a
// calendar and a Deleted Items folder, the explorer, the inspectors, a selection, the property pages of
// Tools > Options and the application's events. Events are raised as Outlook raises them: NewInspector
// inside Inspectors.Add, ItemAdd/ItemChange when an item is saved, BeforeItemMove before an item leaves
// its folder (deleting moves it to Deleted Items) and ItemRemove after, Activate when an inspector is
// displayed, the item's Close and then the inspector's Close when an inspector closes. The program
// playing Outlook's window raises the context-menu and options events through the Raise* methods, as
// Outlook's window does. Items and their properties are in OutlookItems.cs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using Microsoft.Office.Core;

namespace Microsoft.Office.Interop.Outlook
{
	public enum OlItemType { olMailItem = 0, olAppointmentItem = 1 }
	public enum OlDefaultFolders { olFolderDeletedItems = 3, olFolderCalendar = 9 }
	public enum OlContextMenu { olItemContextMenu = 0 }
	public enum OlInspectorClose { olSave = 0, olDiscard = 1 }

	public delegate void ApplicationEvents_11_ItemContextMenuDisplayEventHandler(CommandBar CommandBar, Selection Selection);
	public delegate void ApplicationEvents_11_ContextMenuCloseEventHandler(OlContextMenu ContextMenu);
	public delegate void ApplicationEvents_11_OptionsPagesAddEventHandler(PropertyPages Pages);
	public delegate void InspectorsEvents_NewInspectorEventHandler(Inspector Inspector);
	public delegate void InspectorEvents_10_ActivateEventHandler();
	public delegate void InspectorEvents_10_CloseEventHandler();
	public delegate void ItemsEvents_ItemAddEventHandler(object Item);
	public delegate void ItemsEvents_ItemChangeEventHandler(object Item);
	public delegate void ItemsEvents_ItemRemoveEventHandler();
	public delegate void MAPIFolderEvents_12_BeforeItemMoveEventHandler(object Item, MAPIFolder MoveTo, ref bool Cancel);

	public class Application
	{
		readonly NameSpace session;
		readonly Explorer explorer = new Explorer();

		public Application(string version)
		{
			Version = version;
			session = new NameSpace();
			Inspectors = new Inspectors();
			TimeZones = new TimeZones();
		}

		public string Version { get; private set; }
		public NameSpace Session { get { return session; } }
		public Inspectors Inspectors { get; private set; }
		public TimeZones TimeZones { get; private set; }

		public event ApplicationEvents_11_ItemContextMenuDisplayEventHandler ItemContextMenuDisplay;
		public event ApplicationEvents_11_ContextMenuCloseEventHandler ContextMenuClose;
		public event ApplicationEvents_11_OptionsPagesAddEventHandler OptionsPagesAdd;

		/// <summary>The one namespace, "MAPI".</summary>
		public NameSpace GetNamespace(string Type)
		{
			return session;
		}

		public Explorer ActiveExplorer()
		{
			return explorer;
		}

		/// <summary>A new, unsaved item; saving it puts it into the calendar.</summary>
		public object CreateItem(OlItemType ItemType)
		{
			if (ItemType != OlItemType.olAppointmentItem)
				throw new COMException("Only appointments can be created here.");
			return new AppointmentItem(session);
		}

		public void RaiseItemContextMenuDisplay(CommandBar commandBar, Selection selection)
		{
			if (ItemContextMenuDisplay != null)
				ItemContextMenuDisplay(commandBar, selection);
		}

		public void RaiseContextMenuClose(OlContextMenu contextMenu)
		{
			if (ContextMenuClose != null)
				ContextMenuClose(contextMenu);
		}

		public void RaiseOptionsPagesAdd(PropertyPages pages)
		{
			if (OptionsPagesAdd != null)
				OptionsPagesAdd(pages);
		}
	}

	public class NameSpace
	{
		internal readonly Folder Calendar = new Folder("Calendar");
		internal readonly Folder DeletedItems = new Folder("Deleted Items");

		public MAPIFolder GetDefaultFolder(OlDefaultFolders FolderType)
		{
			return FolderType == OlDefaultFolders.olFolderCalendar ? Calendar : DeletedItems;
		}

		/// <summary>The item of that EntryID in any folder; throws, as Outlook does, for an unknown one.</summary>
		public object GetItemFromID(string EntryIDItem)
		{
			foreach (Folder folder in new Folder[] { Calendar, DeletedItems })
				foreach (AppointmentItem item in folder.Items)
					if (item.EntryID == EntryIDItem)
						return item;
			throw new COMException("The operation failed. An object could not be found.");
		}
	}

	public interface MAPIFolder
	{
		string Name { get; }
		Items Items { get; }
	}

	public class Folder : MAPIFolder
	{
		internal Folder(string name)
		{
			Name = name;
			Items = new Items();
		}

		public string Name { get; private set; }
		public Items Items { get; private set; }

		public event MAPIFolderEvents_12_BeforeItemMoveEventHandler BeforeItemMove;

		/// <summary>Moves the item unless a BeforeItemMove listener cancels.</summary>
		internal void Move(AppointmentItem item, Folder to)
		{
			bool cancel = false;
			if (BeforeItemMove != null)
				BeforeItemMove(item, to, ref cancel);
			if (cancel)
				return;
			Items.Remove(item);
			to.Items.Add(item);
		}
	}

	/// <summary>The items of a folder.</summary>
	public class Items : IEnumerable
	{
		readonly List<object> items = new List<object>();

		public event ItemsEvents_ItemAddEventHandler ItemAdd;
		public event ItemsEvents_ItemChangeEventHandler ItemChange;
		public event ItemsEvents_ItemRemoveEventHandler ItemRemove;

		public IEnumerator GetEnumerator()
		{
			return new List<object>(items).GetEnumerator();
		}

		internal bool Contains(object item)
		{
			return items.Contains(item);
		}

		internal void Add(object item)
		{
			items.Add(item);
			if (ItemAdd != null)
				ItemAdd(item);
		}

		internal void Change(object item)
		{
			if (ItemChange != null)
				ItemChange(item);
		}

		internal void Remove(object item)
		{
			items.Remove(item);
			if (ItemRemove != null)
				ItemRemove();
		}
	}

	/// <summary>The selected items of the explorer, 1-based as in Outlook.</summary>
	public class Selection
	{
		readonly List<object> items;

		public Selection(IEnumerable<object> items)
		{
			this.items = new List<object>(items);
		}

		public int Count { get { return items.Count; } }
		public object this[object Index] { get { return items[(int)Index - 1]; } }
	}

	public class Explorer
	{
		public string Caption { get { return "Calendar - Microsoft Outlook"; } }
	}

	public class Inspectors : IEnumerable
	{
		readonly List<Inspector> inspectors = new List<Inspector>();

		public event InspectorsEvents_NewInspectorEventHandler NewInspector;

		/// <summary>
		/// The inspector of the item; a new one raises NewInspector before it is returned. It shows
		/// when displayed.
		/// </summary>
		public Inspector Add(object Item)
		{
			Inspector inspector = inspectors.Find(i => i.CurrentItem == Item);
			if (inspector == null)
			{
				inspector = new Inspector(this, Item);
				inspectors.Add(inspector);
				if (NewInspector != null)
					NewInspector(inspector);
			}
			return inspector;
		}

		public IEnumerator GetEnumerator()
		{
			return new List<Inspector>(inspectors).GetEnumerator();
		}

		internal void Remove(Inspector inspector)
		{
			inspectors.Remove(inspector);
		}
	}

	public interface _Inspector
	{
		object CurrentItem { get; }
		void Display(object Modal);
		void Close(OlInspectorClose SaveMode);
	}

	public interface InspectorEvents_10_Event
	{
		event InspectorEvents_10_ActivateEventHandler Activate;
		event InspectorEvents_10_CloseEventHandler Close;
	}

	public class Inspector : _Inspector, InspectorEvents_10_Event
	{
		readonly Inspectors inspectors;

		internal Inspector(Inspectors inspectors, object item)
		{
			this.inspectors = inspectors;
			CurrentItem = item;
		}

		public object CurrentItem { get; private set; }

		/// <summary>The window title: the subject and the kind of item, e.g. "Sales review - Appointment".</summary>
		public string Caption
		{
			get
			{
				AppointmentItem appt = CurrentItem as AppointmentItem;
				return (appt != null && appt.Subject.Length > 0 ? appt.Subject : "Untitled") + " - Appointment";
			}
		}

		public event InspectorEvents_10_ActivateEventHandler Activate;
		public event InspectorEvents_10_CloseEventHandler Close;

		public void Display(object Modal)
		{
			if (Activate != null)
				Activate();
		}

		/// <summary>
		/// The item's Close comes first and may cancel; then the item is saved or left as it is, the
		/// inspector's Close is raised and the inspector is gone.
		/// </summary>
		void _Inspector.Close(OlInspectorClose SaveMode)
		{
			AppointmentItem appt = CurrentItem as AppointmentItem;
			if (appt != null && !appt.RaiseClose())
				return;
			if (appt != null && SaveMode == OlInspectorClose.olSave)
				appt.Save();
			inspectors.Remove(this);
			if (Close != null)
				Close();
		}
	}

	public class PropertyPages
	{
		readonly List<object> pages = new List<object>();

		public int Count { get { return pages.Count; } }
		public object this[object Index] { get { return pages[(int)Index - 1]; } }

		/// <summary>Adds a page control; Outlook takes the tab's title from the page's Caption.</summary>
		public void Add(object Page, string Title)
		{
			pages.Add(Page);
		}
	}

	/// <summary>A page of Tools > Options: Outlook calls Apply when the user confirms a changed page.</summary>
	public interface PropertyPage
	{
		bool Dirty { get; }
		void Apply();
	}
}
