/*
 * Implements an Outlook COM add-in that connects travel booking to calendar appointments.
 * OnConnection initializes the add-in, and Initd then gates the ribbon XML and shutdown. Each open
 * appointment or meeting window gets an OutlookInspector wrapper in InspectorList, and the ribbon,
 * context-menu, delete and travel-event callbacks find their window by searching that list.
 * Booking starts from the selected appointments and runs through a wizard into a new travel row. A
 * periodic database sync creates calendar entries for confirmed trips, creates air/hotel/car
 * sub-appointments and purges unlinked ones. Edits to linked calendar items are compared against
 * stored reservation times and answered with warnings or a change wizard.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Forms;
using System.Diagnostics;
using System.Runtime.InteropServices;

using Outlook = Microsoft.Office.Interop.Outlook;
using Microsoft.Office.Core;

using SelvoTix;
using stdole;

using System.Runtime.Serialization.Formatters;


namespace CalriRel
{
	[ComVisible(true), ProgId("CalriRel.VelmerexOlkAddin"), Guid("2D99BF10-E5AF-4fb2-9E5B-A12E2FA089A7")]
	public partial class VelmerexOlkAddin : IRibbonExtensibility, ICustomTaskPaneConsumer, Extensibility.IDTExtensibility2
	{
		private const string ELDENIA_IT_ADJ_REG = "EldeniaTravelAdjoiningRegion";
		private const string ELDENIA_IT_SEP_REG = "EldeniaTravelRegion";

		/// <summary>
		/// Handed in by Office through CTPFactoryAvailable; nothing in this class reads it.
		/// </summary>
		public ICTPFactory CTPFactoryInst;
		/// <summary>
		/// Stored by CbkRibbonLoaded when Office loads the custom ribbon.
		/// </summary>
		public IRibbonUI Ribbon;
		Outlook.Explorer ActiveExplorer;
		Outlook.Inspectors Inspectors;
		Outlook.Selection Selection;
		/// <summary>
		/// Wrappers for open appointment and meeting windows. CbkOnNewInspector adds them and their
		/// Close event removes them. Every lookup scans this list linearly and returns the first
		/// match.
		/// </summary>
		List<OutlookInspector> InspectorList;
		List<Outlook.Folder> CalendarFolders; 
		List<Outlook.Items> CalendarItems;
		/// <summary>
		/// Holds at most one upgrade notifier at a time; CbkSoftwareUpgradeAlertClosed sets it back
		/// to null so the next notification builds a new form.
		/// </summary>
		SelvoTix.SoftwareUpgradeAlert upgradeAlert;

		public Outlook.Application OlkApp;
		public Outlook.NameSpace OlkSession;
		public Microsoft.Office.Core.COMAddIn AddInInstance;
		/// <summary>
		/// True only once InitializeAddin has succeeded on a supported Outlook version. GetCustomUI
		/// returns no ribbon and OnDisconnection skips ShutdownAddin while it is false.
		/// </summary>
		public Boolean Initd = false;

		/// <summary>
		/// Reacts only to mail items. It shows the subject and then releases this reference to the
		/// COM object. Any exception is logged and reported to the user rather than passed back to
		/// Outlook.
		/// </summary>
		void Items_ItemAdd(object Item)
		{
			try
			{
				if (Item is Outlook.MailItem)
				{
					Outlook.MailItem olkMI = (Outlook.MailItem)Item;
					MessageBox.Show(olkMI.Subject);
					
                    if (Marshal.IsComObject(olkMI)) Marshal.ReleaseComObject(olkMI);
				}
			}
			catch (Exception e)
			{
				Logger.Default.Error("Exception in Items_ItemAdd: " + e.Message);
				ShowErr(e.Message, MessageBoxIcon.Error);
			}

		}
		
		/// <summary>
		/// Matches by reference equality against each wrapper's Inspector. Ribbon callbacks pass
		/// control.Context here, so a window that CbkOnNewInspector never wrapped yields null and
		/// the callback does nothing.
		/// </summary>
		OutlookInspector FindOutlookInspector(object window)
		{
			foreach (OutlookInspector olkInsp in InspectorList)
			{
				if (olkInsp.Inspector == window)
					return olkInsp;
			}
			return null;
		}

		/// <summary>
		/// Reference equality on the wrapped item, so the caller must pass the same COM object the
		/// wrapper holds.
		/// </summary>
		OutlookInspector FindOutlookInspectorByOutlookItem(object item)
		{
			foreach (OutlookInspector olkInsp in InspectorList)
			{
				if (olkInsp.Item == item)
					return olkInsp;
			}
			return null;
		}

		/// <summary>
		/// Returns the existing wrapper or opens a new inspector for the item. After
		/// Inspectors.Add, the last list entry is taken as the new wrapper, because the
		/// new-inspector handler appends during that call. It returns null if the list is still
		/// empty or Add throws; the exception is only logged.
		/// </summary>
		OutlookInspector GetOutlookInspectorByOutlookItem(object item)
		{
			OutlookInspector olkInsp = FindOutlookInspectorByOutlookItem(item);
			if (olkInsp == null)
			{
				try
				{
					Inspectors.Add(item);
					if (InspectorList.Count > 0)
						olkInsp = InspectorList[InspectorList.Count - 1];
				}
				catch (Exception e)
				{
					Logger.Default.Error("Exception in GetOutlookInspectorByOutlookItem: " + e.Message);
				}
			}
			
			return olkInsp;
		}

		/// <summary>
		/// Returns the first open window whose wrapper carries this travel id, or null.
		/// CbkTravelEventRspHandler uses it to route a server response to a window that is already
		/// showing the trip.
		/// </summary>
		public OutlookInspector FindOutlookInspectorByTravelId(Int64 travId)
		{
			foreach (OutlookInspector olkInsp in InspectorList)
			{
				if (olkInsp.TravelId == travId)
					return olkInsp;
			}
			return null;
		}

		public void CTPFactoryAvailable(ICTPFactory CTPFactoryInst)
		{
			this.CTPFactoryInst = CTPFactoryInst;
		}

		/// <summary>
		/// Only appointment and meeting windows are wrapped, and a window that is already in the
		/// list is not added twice.
		/// </summary>
		void CbkOnNewInspector(Outlook.Inspector Inspector)
		{
			if ((Inspector.CurrentItem is Outlook.AppointmentItem) ||
				(Inspector.CurrentItem is Outlook.MeetingItem))
			{
				OutlookInspector olkInsp = FindOutlookInspector(Inspector);
				if (olkInsp == null)
				{
					olkInsp = new OutlookInspector(this, Inspector);
					InspectorList.Add(olkInsp);
					// On close the wrapper removes itself from the list, so later lookups cannot
					// return a closed window; a garbage collection is then forced.
					olkInsp.Close += delegate (object sender, EventArgs e) {
						OutlookInspector oi = (OutlookInspector)sender;
						InspectorList.Remove(oi);
						GC.Collect();
					};
				}
			}
		}

		/// <summary>
		/// A move with no target folder, or into the folder named "Deleted Items", counts as a
		/// deletion. For travel-linked items the item is opened in a window and that wrapper's
		/// before-delete handler decides Cancel. Every other move leaves Cancel false.
		/// </summary>
		public void CbkFolderBeforeItemMove(object Item, Outlook.MAPIFolder MoveTo, ref bool Cancel)
		{
			bool value = false;
			if ((MoveTo == null) || (MoveTo.Name == "Deleted Items"))
			{
				OutlookItem olkAppt = new OutlookItem(Item);
				if (olkAppt.IsTravelItem)
				{
					Logger.Default.InfoFormat("CbkFolderBeforeItemMove");
					Inspectors.Add(Item);
					if (InspectorList.Count > 0)
					{
						OutlookInspector olkInsp = InspectorList[InspectorList.Count - 1];
						// The last wrapper is used only if it holds this exact item, so a window
						// opened by some other path is never asked to handle the delete.
						if (olkInsp.Item == Item)
						{
							olkInsp.Display();
							olkInsp.CbkOutlookItemBeforeDelete(Item, ref value);
						}
					}
				}
			}
			Cancel = value;
		}

		void CbkAppContextMenuClose(Outlook.OlContextMenu ContextMenu)
		{
			Selection = null;
		}

		/// <summary>
		/// Only the "Book Trip" menu entry is handled here; any other caption returns at once.
		/// </summary>
		void CbkApptContextMenuSelect(Microsoft.Office.Core.CommandBarButton Ctrl, ref bool CancelDefault)
		{
			if (!Ctrl.Caption.Equals("Book Trip"))
				return;

            // With no traveler profile on record, the startup wizard must complete with OK first;
            // cancelling it aborts the booking.
            if(TravelEngine.DB.Traveler.Count == 0){
                FormStartupWizard frm = new FormStartupWizard();
			    if (frm.ShowDialog() != DialogResult.OK) return;
            }

            // A pending upgrade starts its install, and the booking stops.
            if (SoftwareUpgradePending()) return;

            // The first traveler row supplies the home departure airport and home airport code
            // used below.
            TravelDB.TravelerRow trav = TravelEngine.DB.Traveler[0];
            TravelCollections.AirportsRow dstAirpt = null;
			OutlookInspector olkInsp = null;
			List<TravelEventPreference> travelPrefs = new List<TravelEventPreference>();
			
			try
			{
				// Selection is a 1-based COM collection, so index i maps to Selection[i + 1].
				for (int i = 0; i < Selection.Count; i++)
				{
					OutlookItem olkAppt = new OutlookItem(Selection[i + 1]);
					// One appointment that is already linked to travel aborts the whole booking,
					// including the appointments checked before it.
					if (olkAppt.TravelId > 0)
					{
						ShowErr("One of your selected Appointments already has an associated travel event!\nCannot book travel!", MessageBoxIcon.Error);
						return;
					}

					TravelEventPreference travPref = olkAppt.CreateTravelPreference();
					if (travPref.Appt_StartTime <= DateTime.Now || travPref.Appt_EndTime <= DateTime.Now)
					{
						ShowErr("You cannot book your travel for past dates!", MessageBoxIcon.Error);
						return;
					}
					// Legs are chained. The first leg departs from the traveler's preferred
					// airport, and each later leg departs from the previous leg's arrival
					// airports. For three appointments A, B and C, B departs from A's arrival and
					// C from B's.
					travPref.Air_AirportDep = i == 0 ? trav.TravelerPreference.Air_AirportDep : travelPrefs[i - 1].Air_AirportArv;
					// The arrival becomes the closest major airport to the appointment
					// destination. If none is found it becomes an empty array, never null, so the
					// next leg's departure is still a valid array.
					dstAirpt = TravelEngine.TC.Airports.FindClosestMajorAirport(travPref.Travel_Dest);
					if (dstAirpt != null)
					{
						travPref.Air_AirportArv = new TravelService.Airport[1];
						travPref.Air_AirportArv[0] = new TravelService.Airport(dstAirpt);
					}
					else
					{
                        travPref.Air_AirportArv = new TravelService.Airport[0];
					}
					// The EntryID travels in Tag through the wizard so each returned preference
					// can be tied back to its appointment when the segments are added.
					travPref.Tag = olkAppt.EntryID;
					
					travelPrefs.Add(travPref);
					
					// Only the first appointment's window is fetched; the finished booking is
					// shown in that window.
					if (olkInsp == null)
						olkInsp = GetOutlookInspectorByOutlookItem(olkAppt.Item);
				}
				if ((travelPrefs.Count <= 0) || (olkInsp == null))
				{
					ShowErr("You need to select atleast one appointment before booking your travel.", MessageBoxIcon.Error);
					return;
				}

				// For multi-appointment trips a return leg is added as a copy of the last leg. It
				// starts when that leg ends, lasts one hour, is air only and flies from the last
				// arrival back to the home departure airport. Example: a last leg ending 17:00
				// gives a return leg from 17:00 to 18:00.
				if (travelPrefs.Count > 1)
				{
					TravelEventPreference tp = new TravelEventPreference(travelPrefs[travelPrefs.Count - 1]);
					// An empty Tag marks the return leg as having no source appointment; it is
					// stored with an empty Outlook id.
					tp.Tag = String.Empty;
					tp.Appt_StartTime = tp.Appt_EndTime;
					tp.Air_TimeInIsArrival = false;
					tp.Appt_EndTime = tp.Appt_StartTime.AddHours(1);
					tp.Air = true;
					tp.Hotel = tp.Auto = false;
					tp.Air_AirportDep = travelPrefs[travelPrefs.Count - 1].Air_AirportArv;
					tp.Air_AirportArv = trav.TravelerPreference.Air_AirportDep;
					tp.SetSearchDestination(trav.HomeAirportCode);
					tp.Appt_Subject = "Return Home";
					travelPrefs.Add(tp);
				}
				
				// set possible end time
				foreach (TravelEventPreference tp in travelPrefs)
				{
					FormTravelBook3.PropagateApptTimesToFch(tp, tp);
				}

				// Launch Book Travel Wizard
				SplashScreen.ShowSplashScreen();
				FormTravelBook3 wiz = new FormTravelBook3(travelPrefs.ToArray(), TripChangeType.ApptImport);
				SplashScreen.CloseSplashScreen();

				// Only OK goes on to save; any other result disposes the wizard and leaves the
				// database untouched.
				if (wiz.ShowDialog() == DialogResult.OK)
					Cursor.Current = Cursors.WaitCursor;
				else
				{
					wiz.Dispose();
					return;
				}
				{
                    //
                    // Process booking wizard results
                    //

                    TravelDB.TravelRow travRow = TravelEngine.DB.Travel.NewTravelRow();
					// The travel row is added to the table before its segments are attached.
					TravelEngine.DB.Travel.AddTravelRow(travRow);

                    foreach (TravelEventPreference travPref in wiz.TravelEventPreferences)
                    {
                        // A preference without a string Tag is stored with an empty Outlook id
                        // instead of null.
                        String olkId = (travPref.Tag as string);
                        if (olkId == null)
                            olkId = string.Empty;
						travRow.AddTravelSeg(travPref, olkId);
                    }
					wiz.Dispose();

                    // The trip starts with no external id, in the initial state and flagged as
                    // having a request pending, and is saved before the window is asked to book
                    // it.
                    travRow.EldeniaId = string.Empty;
					travRow.State = "STATE_INITD";
					travRow.ReqPending = 1;
					travRow.ModifiedTime = DateTime.Now;
					TravelEngine.DB.Save(true);
					
					// Open Outlook window for new trip appointment
					olkInsp.Display();
					olkInsp.BookNewTravel(travRow);
				}
			}
			catch (Exception e)
			{
				Logger.Default.Error("Exception in CbkApptContextMenuSelect: " + e.Message);
				ShowErr("Cannot book travel. " + e.Message, MessageBoxIcon.Error);
			}
		}

		/// <summary>
		/// Fires when a calendar item changes. It ignores items with no travel id, with no matching
		/// travel row, or whose EntryID and segment type fail the row's validation. What follows
		/// depends on the segment type of the item.
		/// </summary>
		public void CbkCalendarItemsItemChange(object item)
		{
			OutlookItem olkAppt = new OutlookItem(item);
			Int64 travId = olkAppt.TravelId;
			if (travId <= 0)
				return;
			String olkEntryId = olkAppt.EntryID;
			EldeniaTravelSegType segType = olkAppt.TravelSegType;
			Int64 travSegId = olkAppt.TraveSeglId;
			TravelDB.TravelRow travRow = TravelEngine.DB.Travel.FindById(travId);
			if (travRow == null)
				return;
            if (!travRow.ValidateOlkId(olkEntryId, segType))
                return;

			// validate start/end time
			DateTime apptStartTime = segType == EldeniaTravelSegType.Air ? olkAppt.Start : olkAppt.StartInStartTimeZone;
			DateTime apptEndTime = segType == EldeniaTravelSegType.Air ? olkAppt.End : olkAppt.EndInEndTimeZone;

			bool ancillaryChanged = false;
			
			switch (segType)
			{
				// For the primary segment, a change of either time triggers a response. Multi-city
				// trips only get a warning and the method returns. Other trips get the change
				// wizard, told which confirmed air, hotel and car bookings exist; on OK the item's
				// window opens and moves the travel.
				case EldeniaTravelSegType.Travel:
				case EldeniaTravelSegType.Air:
				{
					TravelEventPreference travPref = travRow.GetTravelPreference(travSegId);
					if (travPref == null)
						break;
					if ((travPref.Appt_StartTime != apptStartTime) || (travPref.Appt_EndTime != apptEndTime))
					{
						if (travRow.MultiCity)
						{
							Logger.Default.InfoFormat("CbkCalendarItemsItemChange: Multicity {0} - {1}", travRow.Id, travRow.EldeniaId);
							Logger.Default.Info("CbkCalendarItemsItemChange: travPref.Appt_StartTime: " + travPref.Appt_StartTime.ToString()
												+ "\nCbkCalendarItemsItemChange: travPref.Appt_EndTime: " + travPref.Appt_EndTime.ToString()
												+ "\nCbkCalendarItemsItemChange: startTime: " + apptStartTime.ToString()
												+ "\nCbkCalendarItemsItemChange: endTime: " + apptEndTime.ToString()
												+ "\n");
							ShowErr("Velmerex currently does NOT support changing multi-city itineraries.\n" +
									"Please ignore this message if your intention was to change calendar date/times without impacting your associated travel. " +
									"Otherwise, please call 1-800-555-0199 and a Velmerex Travel Agent will be happy to assist you.",
									MessageBoxIcon.Warning);
							return;
						}
						FormApptChangeWizard wiz = new FormApptChangeWizard(travRow.GetConfAirRows(travSegId).Length > 0,
																			travRow.GetConfHotelRow(travSegId) != null,
																			travRow.GetConfCarRow(travSegId) != null);
						if (wiz.ShowDialog(GetActiveExplorerHandle()) == DialogResult.OK)
						{
							OutlookInspector olkInspector = GetOutlookInspectorByOutlookItem(item);
							if (olkInspector != null)
							{
								olkInspector.Display();
								olkInspector.MoveTravel();
							}
						}
					}
				}
				break;

				// Only reservations with the same direction as the segment are compared; the inner
				// break leaves the foreach once one mismatch is found.
				case EldeniaTravelSegType.AirDep:
				case EldeniaTravelSegType.AirArr:
				{
					TravelDB.AirResvRow[] airResvRows = travRow.GetConfAirRows(travSegId);
					foreach (TravelDB.AirResvRow airResvRow in airResvRows)
					{
						bool iSdep = segType == EldeniaTravelSegType.AirDep;
						if (airResvRow.IsDeparture == iSdep)
						{
							if ((airResvRow.StartTime != apptStartTime) || (airResvRow.EndTime != apptEndTime))
							{
								ancillaryChanged = true;
								break;
							}
						}
					}
				}
				break;

				// Car and hotel sub-appointments start at the pick-up/check-in or
				// drop-off/check-out time and last 30 minutes. Comparing the appointment start
				// with the matching reservation time therefore detects a moved entry.
				case EldeniaTravelSegType.CarIn:
				case EldeniaTravelSegType.CarOut:
				{
					TravelDB.CarResvRow carRow = travRow.GetConfCarRow(travSegId);
					if (carRow != null)
					{
						DateTime apptTime = segType == EldeniaTravelSegType.CarIn ? carRow.StartTime : carRow.EndTime;
						ancillaryChanged = (apptTime != apptStartTime);
					}
				}
				break;

				case EldeniaTravelSegType.HotelIn:
				case EldeniaTravelSegType.HotelOut:
				{
					TravelDB.HotelResvRow hotelRow = travRow.GetConfHotelRow(travSegId);
					if (hotelRow != null)
					{
						DateTime apptTime = segType == EldeniaTravelSegType.HotelIn ? hotelRow.StartTime : hotelRow.EndTime;
						ancillaryChanged = (apptTime != apptStartTime);
					}
				}
				break;
			}

			// Ancillary appointments are informational: moving one changes nothing stored and only
			// produces this warning.
			if (ancillaryChanged)
			{
				Logger.Default.InfoFormat("CbkCalendarItemsItemChange: ancillaryChanged [{0}][{1}]", travRow.Id, travRow.EldeniaId);
				ShowErr("This Velmerex generated appointment is created for your convenience. Moving this appointment will NOT change the underlying travel times. If you wish to change your travel times, you may move the primary appointment on which this travel was created.", MessageBoxIcon.Warning);
			}
		}

		/// <summary>
		/// Adds one options page to Outlook's options dialog, with the page caption also used as
		/// its tab title.
		/// </summary>
		void CbkOptionsPagesAdd(Outlook.PropertyPages Pages)
		{
			ToolsOptionsPP pp = new ToolsOptionsPP(this);
			String caption = "Velmerex";
			pp.Caption = caption;
			Pages.Add(pp, caption);
			pp = null;
		}

		#region IRibbonExtensibility Members
		/// <summary>
		/// Supplies ribbon XML only for appointment windows and only after initialization; any
		/// other ribbon id, or an uninitialized add-in, gets an empty string.
		/// </summary>
		public string GetCustomUI(string ribbonID)
		{
            if (!Initd) return string.Empty;
			switch (ribbonID)
			{
				case "Microsoft.Outlook.Appointment":
				{
					string ribbonXmlAsString = Resources.meetingRibbonUI;
					return ribbonXmlAsString;
				}
			}
			return string.Empty;
		}
		#endregion

		public void CbkRibbonLoaded(IRibbonUI ribbon)
		{
			Ribbon = ribbon;
		}

		/// <summary>
		/// Maps image names from the ribbon XML to embedded bitmaps; an unknown name returns null.
		/// </summary>
		public stdole.IPictureDisp CbkRibbonLoadImage(string imageName)
		{
			stdole.IPictureDisp pic = null;

			switch (imageName)
			{
				case "velmerex":
                    pic = PictureDispConverter.ToIPictureDisp(Resources.velmerex48);
					break;
				case "changeTrip":
                    pic = PictureDispConverter.ToIPictureDisp(Resources.change48);
					break;
				case "cancelTrip":
                    pic = PictureDispConverter.ToIPictureDisp(Resources.x48);
					break;
				case "reports":
                    pic = PictureDispConverter.ToIPictureDisp(Resources.reports16);
					break;

				case "reviews":
                    pic = PictureDispConverter.ToIPictureDisp(Resources.review16);
					break;
				case "portfolio":
                    pic = PictureDispConverter.ToIPictureDisp(Resources.folder16);
					break;

				case "air16":
                    pic = PictureDispConverter.ToIPictureDisp(Resources.air16);
					break;
				case "hotel16":
                    pic = PictureDispConverter.ToIPictureDisp(Resources.hotel16);
					break;
				case "car16":
                    pic = PictureDispConverter.ToIPictureDisp(Resources.car16);
					break;
				case "calendar16":
                    pic = PictureDispConverter.ToIPictureDisp(Resources.ribbonCalendarSmall);
					break;
				case "check16":
                    pic = PictureDispConverter.ToIPictureDisp(Resources.check);
					break;
			}
			return pic;
		}

		/// <summary>
		/// Like the other ribbon button handlers, it resolves the window from control.Context, does
		/// nothing if no wrapper is found, and logs and shows any exception.
		/// </summary>
		public void CbkRibbonTravelBookPressed(IRibbonControl control)
		{
			try
			{
				OutlookInspector olkInsp = FindOutlookInspector(control.Context);
				if (olkInsp != null)
				{
					olkInsp.BookNewTravel();
				}
			}
			catch (Exception e)
			{
				Logger.Default.Error("Exception in CbkRibbonTravelBookPressed: " + e.Message);
				ShowErr(e.ToString(), MessageBoxIcon.Error);
			}
		}

		/// <summary>
		/// Runs the window's delete flow with no item, and the cancel flag it returns is ignored.
		/// </summary>
		public void CbkRibbonTravelDeletePressed(IRibbonControl control)
		{
			try
			{
				OutlookInspector olkInsp = FindOutlookInspector(control.Context);
				if (olkInsp != null)
				{
					bool cannel = false;
					olkInsp.CbkOutlookItemBeforeDelete(null, ref cannel);
				}
			}
			catch (Exception e)
			{
				Logger.Default.Error("Exception in CbkRibbonTravelDeletePressed: " + e.Message);
				ShowErr(e.ToString(), MessageBoxIcon.Error);
			}
		}

		public void CbkRibbonChangeTripMenuItemPressed(IRibbonControl control)
		{
			try
			{
				OutlookInspector olkInsp = FindOutlookInspector(control.Context);
				if (olkInsp != null)
				{
					olkInsp.CbkRibbonChangeTripMenuItemPressed(control);
				}
			}
			catch (Exception e)
			{
				Logger.Default.Error("Exception in CbkRibbonChangeTripMenuItemPressed: " + e.Message);
				ShowErr(e.ToString(), MessageBoxIcon.Error);
			}
		}

		/// <summary>
		/// Returns the dynamic change-trip menu XML; an empty string is returned when no wrapper is
		/// found or an error occurs.
		/// </summary>
		public String CbkChangeTravelMenuContentGet(IRibbonControl control)
		{
			try
			{
				OutlookInspector olkInsp = FindOutlookInspector(control.Context);
				if (olkInsp != null)
				{
					return olkInsp.GetTravelMenuXml();
				}
			}
			catch (Exception e)
			{
				Logger.Default.Error("Exception in CbkChangeTravelMenuContentGet: " + e.Message);
				ShowErr(e.ToString(), MessageBoxIcon.Error);
			}
			return String.Empty;
		}

		/// <summary>
		/// "btnReportSingle" reports only this window's trip. "btnReportRange" opens a selection
		/// dialog preset to the calendar month of the appointment's start; for a start on the 17th
		/// of a 30-day month it is preset to the 1st through the 30th.
		/// </summary>
		public void CbkRibbonTravelReportPressed(IRibbonControl control)
		{
			try
			{
				Int64[] travelIds = null;
				OutlookInspector olkInsp = FindOutlookInspector(control.Context);
				if (olkInsp == null)
				{
					ShowErr("Cannot find calendar entry!", MessageBoxIcon.Error);
					return;
				}

				if (control.Id == "btnReportSingle")
				{
					travelIds = new Int64[] {olkInsp.TravelId};
				}
				else if (control.Id == "btnReportRange")
				{
					OutlookItem appt = new OutlookItem(olkInsp.Item);
					DateTime dt = appt.Start;
			
					FormTravelReportSelection reportDlg = new FormTravelReportSelection();
					reportDlg.StartTime = new DateTime(dt.Year, dt.Month, 1);
					reportDlg.EndTime = new DateTime(dt.Year, dt.Month, DateTime.DaysInMonth(dt.Year, dt.Month));

					if (reportDlg.ShowDialog(olkInsp.Win32Window) != DialogResult.OK)
						return;
					travelIds = reportDlg.SelTravelIds;
				}

				// A null or empty selection, including a dialog that returned no trips, produces
				// an error message instead of a report.
				if ((travelIds != null) && (travelIds.Length > 0))
				{
					TravelExpenseReporter travelReporter = new TravelExpenseReporter();
					travelReporter.Generate(travelIds);
				}
				else
				{
					ShowErr("Please select at least one trip to generate an expense report", MessageBoxIcon.Error);
				}
			}
			catch (Exception e)
			{
				Logger.Default.Error("Exception in CbkRibbonTravelReportPressed: " + e.Message);
				ShowErr(e.Message, MessageBoxIcon.Error);
			}
		}

		public void CbkRibbonTravelFeedbackPressed(IRibbonControl control)
		{
			Helper.OpenUrl(TravelEngine.RSI_FAQ_URL);
		}

		public void CbkRibbonTravelPortfolioPressed(IRibbonControl control)
		{
			Helper.OpenUrl(TravelEngine.RSI_PORTFOLIO_URL);
		}

		/// <summary>
		/// Travel buttons are enabled only in a wrapped window whose item already carries a travel
		/// id.
		/// </summary>
		public bool CbkRibbonGetTravelEnabled(IRibbonControl control)
		{
			OutlookInspector olkInsp = FindOutlookInspector(control.Context);
			return ((olkInsp != null) && (olkInsp.TravelId > 0));
		}

		/// <summary>
		/// Responses for a trip open in a window go straight to that window. Otherwise progress
		/// updates are dropped, and a notifier appears only when the segment has a real Outlook id,
		/// meaning not empty and not "RSISYNC".
		/// </summary>
		void CbkTravelEventRspHandler(TravelEventRspCtx e)
		{
			OutlookInspector olkInsp = FindOutlookInspectorByTravelId(e.req.travelId);
			if (olkInsp != null)
			{
				olkInsp.CbkTravelEventRspHandler(e);
				return;
			}
			if (e.status.statusType == "Progress")
				return;

			TravelDB.TravelRow travRow = TravelEngine.DB.Travel.FindById(e.req.travelId);
			if (travRow == null)
				return;
			TravelDB.TravelSegRow segRow = travRow.GetTravelSegRow(e.req.travelSegId);
			if ((segRow == null) || (String.Equals(segRow.OlkId, String.Empty)) || (String.Equals(segRow.OlkId, "RSISYNC")))
				return;

			// Notify user
			String msg = "Your trip ";
			TravelEventPreference tp = segRow.TravelEventPreference;
			if (tp != null && tp.Travel_Dest != null)
			{
				msg += " to " + tp.Travel_Dest.ToString();
			}
			msg += " has changed.";

			FormTravelEventNotify eventNotifier = new FormTravelEventNotify(e, msg);
			// Choosing the notifier opens the linked appointment and replays the same response
			// there.
			eventNotifier.Selected += CbkShowTravelEventCompleted;
			eventNotifier.ShowNotifier();
		}

		/// <summary>
		/// Repeats the row and segment checks, since the data may have changed while the notifier
		/// was showing. It then finds the appointment by EntryID, opens it in a window and passes
		/// the response on.
		/// </summary>
		void CbkShowTravelEventCompleted(TravelEventRspCtx e)
		{
			TravelDB.TravelRow travRow = TravelEngine.DB.Travel.FindById(e.req.travelId);
			if (travRow == null)
				return;
			TravelDB.TravelSegRow segRow = travRow.GetTravelSegRow(e.req.travelSegId);
			if ((segRow == null) || (String.Equals(segRow.OlkId, String.Empty)) || (String.Equals(segRow.OlkId, "RSISYNC")))
				return;

			Cursor.Current = Cursors.WaitCursor;

			OutlookItem olkAppt = OutlookItem.GetFromEntryId(OlkApp, segRow.OlkId);
			if (olkAppt == null)
			{
				ShowErr("No Outlook Calendar entry was associated with this travel event!", MessageBoxIcon.Error);
				return;
			}
			
			OutlookInspector olkInsp = GetOutlookInspectorByOutlookItem(olkAppt.Item);
			if (olkInsp != null)
			{
				olkInsp.Display();
				olkInsp.CbkTravelEventRspHandler(e);
			}
		}

		/// <summary>
		/// Each open window first reloads its travel event. Confirmed new trips then get a primary
		/// appointment and their sub-appointments, and purged appointments are cleaned up. The
		/// database is saved once at the end, only if something changed; exceptions are logged but
		/// not shown.
		/// </summary>
		public void CbkDBSyncHandler(object sender)
		{
            try
            {
                foreach (OutlookInspector olkInsp in InspectorList)
                {
                    olkInsp.CheckLoadTravelEvent();
                }

                {
                    bool dbModified = false;

                    TravelDB.TravelRow[] newPnrRows = TravelEngine.DB.Travel.FindNewCalendarTravels();
                    foreach (TravelDB.TravelRow newPnrRow in newPnrRows)
                    {
                        if (newPnrRow.State != "STATE_CONFIRMED")
                            continue;
                        foreach (TravelDB.TravelSegRow segRow in newPnrRow.GetTravelSegRows())
                        {
                            TravelEventPreference travelPref = segRow.TravelEventPreference;
                            if (travelPref != null)
                            {
                                OutlookItem olkAppt = OutlookItem.CreateOutlookAppt(OlkApp);
                                if (olkAppt != null)
                                {
                                    olkAppt.SetTravelApptDetails(newPnrRow.Id, segRow.Id, EldeniaTravelSegType.Primary,
                                                                travelPref.Appt_StartTime, travelPref.Appt_EndTime, null, null,
                                                                travelPref.Appt_Subject,
                                                                (travelPref.Travel_Dest != null ? travelPref.Travel_Dest.ToString() : string.Empty),
                                                                newPnrRow.GetCalendarSummary(0, EldeniaTravelSegType.Primary));
                                    olkAppt.Save();
                                    segRow.OlkId = olkAppt.EntryID;
                                    dbModified = true;
                                    // Only the first segment that has a preference and gives a
                                    // created appointment becomes the trip's primary calendar
                                    // entry.
                                    break;
                                }
                            }
                        }
                        // Sub-appointment creation reports whether it changed the DB, and that
                        // result is folded into dbModified so the Save below covers those
                        // changes.
                        if (CheckCreateTravelSubAppointments(newPnrRow))
                            dbModified = true;
                    }

                    // Any purged record counts as a change, because its row was deleted from the
                    // purge table.
                    if (PurgeTravelAppointments() > 0)
                        dbModified = true;
                    if (dbModified)
                        TravelEngine.DB.Save(true);
                }
            }
            catch (Exception e)
            {
                Logger.Default.Error("Exception in CbkDBSyncHandler: " + e.Message);
            }
		}

        /// <summary>
        /// Creates calendar entries for confirmed air, hotel and car bookings, each kind only if
        /// the traveler's settings enable it. An entry is created only where its Outlook id is
        /// still empty, and the new EntryID is then stored on the reservation row. Returns true
        /// when at least one id was written, so the caller knows to save.
        /// </summary>
        public bool CheckCreateTravelSubAppointments(TravelDB.TravelRow travRow)
        {
			// Update "Other" Calendar details
            OutlookItem olkAppt;
            DateTime startTime;
            DateTime endTime;
            String apptSubject;
            String apptLoc;
            String apptDetail;
            EldeniaTravelSegType segType;
            bool dbModified = false;

            TravelDB.TravelerRow traveler = TravelEngine.DB.Traveler[0];
            TravelerData travelerData = traveler.TravelerData;
            // Every sub-appointment body starts with the passenger list and then the reservation's
            // own calendar summary.
            String calendarSummary = "Passengers:  " + travRow.GetPassengerNames(", ") + "\n\n";

            Outlook.TimeZone tzo;
            Outlook.TimeZone tzi;

            // air appointments
			if (travelerData.ApptAirIn == true)
			{
				foreach (TravelDB.AirResvRow airRow in travRow.GetConfAirRows())
				{
					Logger.Default.Info("CheckCreateTravelSubAppointments - AIR");
					startTime = airRow.StartTime;
                    endTime = airRow.EndTime;
                    apptSubject = airRow.Origin + "->" + airRow.Dest;
                    apptLoc = String.Empty;
                    // The reservation's departure flag decides whether the entry is tagged as a
                    // departure or an arrival segment.
                    segType = airRow.IsDeparture ? EldeniaTravelSegType.AirDep : EldeniaTravelSegType.AirArr;
                    apptDetail = calendarSummary + airRow.CalendarSummary;

					{
						if (airRow.OlkId == String.Empty)
							olkAppt = OutlookItem.CreateOutlookAppt(OlkApp);
						else
							olkAppt = null;
                        
						if (olkAppt != null)
						{
                            // Origin and destination time zones come from the reservation;
                            // GetTimeZone returns null for an empty or unknown id.
                            tzo = GetTimeZone(airRow.OrgTZId);
                            tzi = GetTimeZone(airRow.DstTZId);
                            olkAppt.SetTravelApptDetails(travRow.Id, airRow.TravelSegId, segType, startTime, endTime, tzo, tzi, apptSubject, apptLoc, apptDetail);
                            olkAppt.Save();
                            if (airRow.OlkId == String.Empty)
                            {
                                airRow.OlkId = olkAppt.EntryID;
                                dbModified = true;
                            }
						}
					}
				}
			}

            // hotel appointments
			if (travelerData.ApptHotelIn == true)
			{
				foreach (TravelDB.HotelResvRow hotelRow in travRow.GetConfHotelRows())
				{
					Logger.Default.Info("CheckCreateTravelSubAppointments - HOTEL");
					startTime = hotelRow.StartTime;
                    // Check-in and check-out entries are 30-minute markers in the hotel's zone; a
                    // 15:00 check-in becomes 15:00 to 15:30.
                    endTime = startTime.AddMinutes(30);
                    apptSubject = hotelRow.Vendor + " Check-in";
                    apptLoc = "";
                    apptDetail = calendarSummary + hotelRow.CalendarSummary;

                    if (hotelRow.OlkIdIn == String.Empty)
                        olkAppt = OutlookItem.CreateOutlookAppt(OlkApp);
                    else
                        olkAppt = null;
                    
                    if (olkAppt != null)
                    {
                        tzo = GetTimeZone(hotelRow.TZId);
                        olkAppt.SetTravelApptDetails(travRow.Id, hotelRow.TravelSegId, EldeniaTravelSegType.HotelIn, startTime, endTime, tzo, tzo, apptSubject, apptLoc, apptDetail);
                        olkAppt.Save();
                        if (hotelRow.OlkIdIn == String.Empty)
                        {
                            hotelRow.OlkIdIn = olkAppt.EntryID;
                            dbModified = true;
                        }
                    }

                    // Check-out reuses the same body and location but has its own Outlook id
                    // field, so the two entries are created independently.
                    startTime = hotelRow.EndTime;
                    endTime = startTime.AddMinutes(30);
                    apptSubject = hotelRow.Vendor + " Check-out";

                    if (hotelRow.OlkIdOut == String.Empty)
                        olkAppt = OutlookItem.CreateOutlookAppt(OlkApp);
                    else
                        olkAppt = null;
                    
                    if (olkAppt != null)
                    {
                        tzi = GetTimeZone(hotelRow.TZId);
                        olkAppt.SetTravelApptDetails(travRow.Id, hotelRow.TravelSegId, EldeniaTravelSegType.HotelOut, startTime, endTime, tzi, tzi, apptSubject, apptLoc, apptDetail);
                        olkAppt.Save();
                        if (hotelRow.OlkIdOut == String.Empty)
                        {
                            hotelRow.OlkIdOut = olkAppt.EntryID;
                            dbModified = true;
                        }
					}
				}
			}

            // car appointments
			if (travelerData.ApptCarIn == true)
			{
				foreach (TravelDB.CarResvRow carRow in travRow.GetConfCarRows())
				{
					Logger.Default.Info("CheckCreateTravelSubAppointments - CAR");
					startTime = carRow.StartTime;
                    endTime = startTime.AddMinutes(30);
                    apptSubject = carRow.Vendor + " Pick-up";
                    apptLoc = "";
                    apptDetail = calendarSummary + carRow.CalendarSummary;

                    if (carRow.OlkIdIn == String.Empty)
                        olkAppt = OutlookItem.CreateOutlookAppt(OlkApp);
                    else
                        olkAppt = null;
                    
                    if (olkAppt != null)
                    {
                        // Pick-up uses the origin time zone and drop-off the destination time
                        // zone.
                        tzo = GetTimeZone(carRow.OrgTZId);
                        olkAppt.SetTravelApptDetails(travRow.Id, carRow.TravelSegId, EldeniaTravelSegType.CarIn, startTime, endTime, tzo, tzo, apptSubject, apptLoc, apptDetail);
                        olkAppt.Save();
                        if (carRow.OlkIdIn == String.Empty)
                        {
                            carRow.OlkIdIn = olkAppt.EntryID;
                            dbModified = true;
                        }
                    }

                    startTime = carRow.EndTime;
                    endTime = startTime.AddMinutes(30);
                    apptSubject = carRow.Vendor + " Drop-off";

                    if (carRow.OlkIdOut == String.Empty)
                        olkAppt = OutlookItem.CreateOutlookAppt(OlkApp);
                    else
                        olkAppt = null;
                    
                    if (olkAppt != null)
                    {
                        tzi = GetTimeZone(carRow.DstTZId);
                        olkAppt.SetTravelApptDetails(travRow.Id, carRow.TravelSegId, EldeniaTravelSegType.CarOut, startTime, endTime, tzi, tzi, apptSubject, apptLoc, apptDetail);

                        olkAppt.Save();
                        if (carRow.OlkIdOut == String.Empty)
                        {
                            carRow.OlkIdOut = olkAppt.EntryID;
                            dbModified = true;
                        }
                    }
				}
			}

            return dbModified;
        }

		/// <summary>
		/// Processes every record queued in the purged-calendars table. A primary appointment has
		/// its window reload if one is open; otherwise its travel link and summary are cleared and
		/// it is saved. Sub-appointments are unlinked and deleted. Each record is deleted even when
		/// its Outlook work throws, and the count taken at the start is returned.
		/// </summary>
		public int PurgeTravelAppointments()
		{
			int cnt = TravelEngine.DB.PurgedCalendars.Count;
			for (int i = 0; i < cnt; i++)
			{
				TravelDB.PurgedCalendarsRow purgedRow = TravelEngine.DB.PurgedCalendars[i];
				String olkId = purgedRow.OlkId;
				EldeniaTravelSegType segType = (EldeniaTravelSegType)Enum.Parse(typeof(EldeniaTravelSegType), purgedRow.SegType);
				try
				{
                    OutlookItem olkAppt = OutlookItem.GetOutlookItem(OlkApp, olkId);
                    if (olkAppt != null)
					{
						if (segType == EldeniaTravelSegType.Primary)
						{
							OutlookInspector olkInsp = FindOutlookInspectorByOutlookItem(olkAppt.Item);
							if (olkInsp != null)
							{
								olkInsp.CheckLoadTravelEvent();
							}
							else
							{
								olkAppt.TravelId = 0;
								olkAppt.TravelSegType = 0;
								olkAppt.TravelSummary = String.Empty;
								olkAppt.Save();
							}
						}
						else
						{
							olkAppt.TravelId = 0;
							olkAppt.Delete();
						}
					}
				}
				catch (Exception e)
				{
					Logger.Default.Error("Exception in PurgeTravelAppointments: " + e.Message);
				}
				purgedRow.Delete();
			}
			return cnt;
		}

        /// <summary>
        /// Searches Outlook's 1-based TimeZones collection for an exact ID match; returns null for
        /// an empty id or when no zone matches.
        /// </summary>
        public Outlook.TimeZone GetTimeZone(string tzId)
        {
            Outlook.TimeZone tzo = null;
            if (string.IsNullOrEmpty(tzId))
                return tzo;
            Outlook.TimeZones tzs = OlkApp.TimeZones;
            for (int i = 1; i <= tzs.Count; i++)
            {
                Outlook.TimeZone tz = tzs[i];
                if (tzId.Equals(tz.ID))
                {
                    tzo = tz;
                    break;
                }
            }
            return tzo;
        }
		
		/// <summary>
		/// Reads the explorer's caption by late binding and finds the top-level window with that
		/// caption and the explorer window class, so dialogs can be owned by the main Outlook
		/// window.
		/// </summary>
		public WindowWrapper GetActiveExplorerHandle()
		{
			String ae_caption = ActiveExplorer.GetType().InvokeMember("Caption",
					   BindingFlags.GetProperty,
					   null,
					   ActiveExplorer,
					   null).ToString();

			IntPtr ieh = Pinvoke.Win32.FindWindow("rctrl_renwnd32\0", ae_caption);
			return new WindowWrapper(ieh);
		}
	
		/// <summary>
		/// Shows the upgrade notice at most once, tracked by a saved user setting. The flag is
		/// reloaded, set and saved before anything is shown; if saving fails, the method logs and
		/// returns without notifying. On success the notifier is created on the UI thread through
		/// BeginInvoke, and an alert that is already open is reused.
		/// </summary>
		public void CbkAutoUpdateComplete(bool success, string outcome)
		{

			MethodInvoker invoker = null;

			if (CalriRel.Properties.Settings.Default.OlkUpdateNotifShown)
				return;
			try
			{
				CalriRel.Properties.Settings.Default.Reload();
                CalriRel.Properties.Settings.Default.OlkUpdateNotifShown = true;
				CalriRel.Properties.Settings.Default.Save();
			}
			catch (Exception e)
			{
				Logger.Default.Error("Exception in CbkAutoUpdateComplete: " + e.Message);
				return;
			}
			if (success == true)
			{
				try
				{
					if (invoker == null)
						invoker = new MethodInvoker(delegate
						{
							if (upgradeAlert == null)
							{
								upgradeAlert = new SoftwareUpgradeAlert();
								upgradeAlert.FormClosed += new FormClosedEventHandler(CbkSoftwareUpgradeAlertClosed);
							}
							upgradeAlert.ShowNotifier();
							});
                    TravelEngine.PstCtrl.BeginInvoke(invoker);
				}
				catch (Exception e)
				{
					Logger.Default.Error("Exception in CbkAutoUpdateComplete (2): " + e.Message);
					ShowErr(e.Message, MessageBoxIcon.Error);
				}
			}
		}

		/// <summary>
		/// Clearing the field lets SoftwareUpgradePending and later notifications know no alert is
		/// open.
		/// </summary>
		void CbkSoftwareUpgradeAlertClosed(object sender, FormClosedEventArgs e)
		{
			upgradeAlert = null;
		}

		/// <summary>
		/// When an update is waiting, it closes any open alert, starts the install and returns true
		/// so callers such as booking stop their own work.
		/// </summary>
		public bool SoftwareUpgradePending()
		{
			if (AutoUpdater.Instance().UpdatePending)
			{
				if (upgradeAlert != null)
					upgradeAlert.Close();
				AutoUpdater.Instance().Install(AutoUpdater.Instance().UPDATE_ON_BOOK_NOTIF);
				return true;
			}
			return false;
		}

		/// <summary>
		/// Every message box shows the product name as its title.
		/// </summary>
		public void ShowErr(String msg, MessageBoxIcon icon)
		{
			MessageBox.Show(msg, TravelEngine.RSI_PRODUCT_NAME, MessageBoxButtons.OK, icon);
		}



        #region IDTExtensibility2 Members

        /// <summary>
        /// Stores the application, session and add-in instance, then initializes only if the
        /// version check passes. Any exception, including one from a null application, is logged
        /// and leaves Initd false.
        /// </summary>
        public void OnConnection(object application, Extensibility.ext_ConnectMode connectMode, object addInInst, ref Array custom)
        {
            try
            {
                Logger.Default.InfoFormat("Addin OnConnect");
                OlkApp = application as Outlook.Application;
                OlkSession = OlkApp.Session;
                AddInInstance = addInInst as Microsoft.Office.Core.COMAddIn;


                //
                // Compatibility test on the Outlook version number: the addin is only
                // initialized if the major version is 11 or higher (OL >= 2003)
                //
                string[] versinfo = OlkApp.Version.Split(new Char[] { '.' });
                // The first dot-separated part of the version is compared as text; for
                // "14.0.0.4760" the part "14" compares at or above "11".
                if (versinfo[0].CompareTo("11") >= 0)
                {
                    Initd = InitializeAddin();
                }
            }
            catch (System.Exception e)
            {
                Logger.Default.Error("Exception in OnConnection: " + e.Message);
            }
        }

        /// <summary>
        /// Shuts down only what was initialized, then drops the references to Outlook; errors are
        /// logged.
        /// </summary>
        public void OnDisconnection(Extensibility.ext_DisconnectMode disconnectMode, ref Array custom)
        {
            try
            {
                if (Initd)
                    ShutdownAddin();

                OlkSession = null;
                OlkApp = null;
                AddInInstance = null;
            }
            catch (System.Exception e)
            {
                Logger.Default.Error("Exception in OnDisconnection: " + e.Message);
            }
        }

        public void OnAddInsUpdate(ref Array custom)
        {

        }

        public void OnStartupComplete(ref Array custom)
        {

        }

        public void OnBeginShutdown(ref Array custom)
        {

        }

        #endregion
    }
}
