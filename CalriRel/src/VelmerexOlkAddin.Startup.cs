using System;
using System.Collections.Generic;

using Outlook = Microsoft.Office.Interop.Outlook;
using Microsoft.Office.Core;

using SelvoTix;

namespace CalriRel
{
	public partial class VelmerexOlkAddin
	{
		/// <summary>
		/// Starts the engine and hooks the add-in into Outlook: inspectors, the calendar folder and
		/// its items, the item context menu, Tools > Options, and the engine's responses, DB syncs
		/// and software updates. False if the engine cannot start.
		/// </summary>
		bool InitializeAddin()
		{
			if (!TravelEngine.Init())
				return false;

			InspectorList = new List<OutlookInspector>();
			CalendarFolders = new List<Outlook.Folder>();
			CalendarItems = new List<Outlook.Items>();

			ActiveExplorer = OlkApp.ActiveExplorer();
			Inspectors = OlkApp.Inspectors;
			Inspectors.NewInspector += CbkOnNewInspector;

			// The folder and its Items are kept in the lists so that their events stay connected
			// for as long as the add-in runs.
			Outlook.Folder calendar = (Outlook.Folder)OlkSession.GetDefaultFolder(Outlook.OlDefaultFolders.olFolderCalendar);
			calendar.BeforeItemMove += CbkFolderBeforeItemMove;
			CalendarFolders.Add(calendar);
			Outlook.Items items = calendar.Items;
			items.ItemAdd += Items_ItemAdd;
			items.ItemChange += CbkCalendarItemsItemChange;
			CalendarItems.Add(items);

			OlkApp.ItemContextMenuDisplay += CbkItemContextMenuDisplay;
			OlkApp.ContextMenuClose += CbkAppContextMenuClose;
			OlkApp.OptionsPagesAdd += CbkOptionsPagesAdd;

			TravelEngine.BE.DefaultRspHandler = CbkTravelEventRspHandler;
			TravelEngine.DB.dbSync.DBSyncd += CbkDBSyncHandler;
			AutoUpdater.Instance().OnAutoUpdateComplete += CbkAutoUpdateComplete;
			TravelEngine.BE.Start();
			AutoUpdater.Instance().Start();
			return true;
		}

		void ShutdownAddin()
		{
			AutoUpdater.Instance().OnAutoUpdateComplete -= CbkAutoUpdateComplete;
			TravelEngine.DB.dbSync.DBSyncd -= CbkDBSyncHandler;
			TravelEngine.BE.DefaultRspHandler = null;
			TravelEngine.BE.Stop();

			OlkApp.ItemContextMenuDisplay -= CbkItemContextMenuDisplay;
			OlkApp.ContextMenuClose -= CbkAppContextMenuClose;
			OlkApp.OptionsPagesAdd -= CbkOptionsPagesAdd;
			foreach (Outlook.Items items in CalendarItems)
			{
				items.ItemAdd -= Items_ItemAdd;
				items.ItemChange -= CbkCalendarItemsItemChange;
			}
			foreach (Outlook.Folder folder in CalendarFolders)
				folder.BeforeItemMove -= CbkFolderBeforeItemMove;
			Inspectors.NewInspector -= CbkOnNewInspector;

			if (upgradeAlert != null)
				upgradeAlert.Close();
			CalendarItems.Clear();
			CalendarFolders.Clear();
			InspectorList.Clear();
			Inspectors = null;
			ActiveExplorer = null;
			Selection = null;
			TravelEngine.Fini();
		}

		/// <summary>
		/// Adds "Book Trip" to the context menu of selected appointments and keeps the selection for
		/// it until the menu closes.
		/// </summary>
		void CbkItemContextMenuDisplay(CommandBar CommandBar, Outlook.Selection Selection)
		{
			this.Selection = Selection;
			if ((Selection.Count == 0) || !(Selection[1] is Outlook.AppointmentItem))
				return;
			CommandBarButton btn = (CommandBarButton)CommandBar.Controls.Add(MsoControlType.msoControlButton, Type.Missing, Type.Missing, Type.Missing, true);
			btn.Caption = "Book Trip";
			btn.Click += CbkApptContextMenuSelect;
		}
	}
}
