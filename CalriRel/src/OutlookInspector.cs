/*
 * Binds one open Outlook inspector to a travel record in TravelEngine.DB, and tracks that link
 * through TravelId, TravelSegId and TravelSegType. CheckLoadTravelEvent reads those ids from the
 * current item and checks them against the database. It then either shows the travel in a task
 * pane via RefreshTravel or clears the item's link with MarkItemAsTravel(false). Ribbon actions
 * build a dynamic menu with GetTravelMenuXml and route presses to AddToTravel or DelFromTravel,
 * while BookNewTravel and MoveTravel gather preferences in a dialog and hand them to a
 * FormBookingWizard. The bookingWizard field acts as a shared lock: while it is set, new searches
 * are refused, and CbkItineraryWizardClosed clears it, writes the outcome back to the item and
 * database, and refreshes the pane.
 */
using System;
using O = Microsoft.Office.Interop.Outlook;
using System.Windows.Forms;
using SelvoTix;
using Pinvoke;
using Drawing = System.Drawing;
using TravelService;
using Microsoft.Office.Core;

namespace CalriRel
{
    public partial class OutlookInspector : ITravelManager
    {
        /// <summary>
        /// The Outlook inspector this object wraps; every access to the open item goes through its
        /// CurrentItem.
        /// </summary>
        private O.Inspector inspector;
        /// <summary>
        /// Add-in that supplies the ribbon, the Outlook application and the calendar helpers used
        /// by RefreshTravel and CbkItineraryWizardClosed.
        /// </summary>
        private VelmerexOlkAddin addIn;
        /// <summary>
        /// Task pane whose content control is cast to TravelDispCtrl; ShowTravelStatus does nothing
        /// while it is null.
        /// </summary>
        private CustomTaskPane travelPane;
        private O.ItemEvents_10_Event olkItemEv = null;
        /// <summary>
        /// Cached native window handle; zero means not yet found, so Handle searches again on its
        /// next read.
        /// </summary>
        private IntPtr hWnd = IntPtr.Zero;

        /// <summary>
        /// Set while a booking, add or move wizard is running. While it is non-null, AddToTravel,
        /// DelFromTravel and MoveTravel refuse and GetTravelMenuXml returns an empty menu;
        /// CbkItineraryWizardClosed resets it to null.
        /// </summary>
        private FormBookingWizard bookingWizard = null;
        /// <summary>
        /// Tips form; CheckHideOutlookTips disposes it and resets the field so a later check sees
        /// it gone.
        /// </summary>
        private FormVelmerexRibbonNotify frmTips = null;

        internal O.Inspector Inspector
        {
            get
            {
                return inspector;
            }
        }

        internal object Item
        {
            get
            {
                // Read through the _Inspector interface on every access, so it reflects whatever
                // item the inspector shows at that moment.
                return ((O._Inspector)inspector).CurrentItem;
            }
        }

        internal CustomTaskPane TaskPane
        {
            get
            {
                return travelPane;
            }
        }

        internal IWin32Window Win32Window
        {
            get
            {
                // A new wrapper is made on each read and used as the owner for dialogs and message
                // boxes, so they open over this inspector.
                return new WindowWrapper(Handle);
            }
        }

        public IntPtr Handle
        {
            get
            {
                if (hWnd == IntPtr.Zero)
                {
                    // The caption is read late-bound and paired with the inspector window class
                    // name to find the native window by its title.
                    String caption = inspector.GetType().InvokeMember(
                        "Caption", System.Reflection.BindingFlags.GetProperty, null, inspector, null).ToString();
                    // When no window matches, FindWindow returns zero, so hWnd stays unset and the
                    // lookup is repeated on the next access.
                    hWnd = Win32.FindWindow("rctrl_renwnd32", caption);
                }
                return hWnd;
            }
        }

        public event EventHandler Close;

        public String OlkId
        {
            get
            {
                try
                {
                    // Any exception while wrapping or reading the item is logged and reported as
                    // an empty string rather than thrown.
                    OutlookItem item = new OutlookItem(Item);
                    return item.EntryID;
                }
                catch (Exception ex)
                {
                    Logger.Default.Error("Exception in GetOlkId: " + ex.Message);
                }
                return String.Empty;
            }
        }

        /// <summary>
        /// Handles the item's Close event. Closing the wizard raises its FormClosed, whose handler
        /// CbkItineraryWizardClosed sets bookingWizard to null; if the field is still set
        /// afterwards the wizard stayed open, so the inspector close is cancelled and the inspector
        /// stays open alongside it.
        /// </summary>
        public void CbkOutlookItemClose(ref bool Cancel)
        {
            if (bookingWizard != null)
            {
                bookingWizard.Close();
                Logger.Default.InfoFormat("CbkOutlookItemClose: [{0}]", bookingWizard != null);
                if (bookingWizard != null)
                {
                    Cancel = true;
                }
            }
        }

        /// <summary>
        /// Handles the item's BeforeDelete event. Items not linked to an existing travel row are
        /// deleted without any prompt.
        /// </summary>
        public void CbkOutlookItemBeforeDelete(Object item, ref bool cancel)
        {
            bool deleteCorpTravel = true;

            cancel = false;
            if (TravelId <= 0)
            {
                return;
            }
            TravelDB.TravelRow travRow = TravelEngine.DB.Travel.FindById(TravelId);
            if (travRow == null)
            {
                return;
            }
            Logger.Default.InfoFormat("CbkOutlookItemBeforeDelete: [{0}][{1}]", travRow.Id, travRow.EldeniaId);
            // The travel is offered for cancellation unless it is confirmed and already over; a
            // confirmed trip whose EndTime has passed skips the dialog and goes straight to the
            // warning below.
            if (travRow.State != "STATE_CONFIRMED" || travRow.EndTime >= DateTime.Now)
            {
                FormTravelCancelConfirm dlgCnfm = new FormTravelCancelConfirm(TravelId, 0, EldeniaTravelSegType.Travel);
                DialogResult res = dlgCnfm.ShowDialog(Win32Window);
                if (res == DialogResult.OK && dlgCnfm.TravelDelete)
                {
                    // deleteCorpTravel stays true when the user declines or DeleteTravel reports
                    // failure, and that triggers the warning below.
                    deleteCorpTravel = !DeleteTravel();
                }
            }

            if (item != null)
            {
                // Answering No cancels the delete and keeps the appointment; Yes lets Outlook
                // delete the item while the travel stays in the database.
                if (deleteCorpTravel && MessageBox.Show(Win32Window, "You are attempting to delete this appointment, but not its associated travel. By doing so, this travel may not be accessible from Outlook. You may still use Velmerex Travel Center to access it.\n\nAre you sure you want to delete this appointment?", TravelEngine.RSI_PRODUCT_NAME, MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.No)
                {
                    cancel = true;
                }
            }
        }

        public void CbkOutlookItemOnWrite(ref bool Cancel)
        {
        }

        public void Display()
        {
            try
            {
                ((O._Inspector)inspector).Display(false);
            }
            catch (Exception ex)
            {
                Logger.Default.Error("Exception in Display: " + ex.Message);
                MessageBox.Show("Could not open outlook appointment/meeting", TravelEngine.RSI_PRODUCT_NAME, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Entry point when the inspector opens. Only appointments and meetings are examined; other
        /// items are left alone.
        /// </summary>
        public void CheckLoadTravelEvent()
        {
            OutlookItem item = new OutlookItem(((O._Inspector)inspector).CurrentItem);
            if (!item.IsApptOrMeeting)
            {
                return;
            }

            long travelId = item.TravelId;
            // Items without a stored travel id get the tips check instead and stay unlinked.
            if (travelId <= 0)
            {
                CheckLoadOutlookTips();
                return;
            }

            TravelId = travelId;
            TravelSegType = item.TravelSegType;
            TravelSegId = item.TraveSeglId;
            String olkId = item.EntryID;

            TravelDB.TravelRow travelRow = TravelEngine.DB.Travel.FindById(TravelId);
            // ValidateOlkId checks that the row still belongs to this item's EntryID for the
            // stored segment type; when the row is missing or the check fails, the item's stored
            // travel data is cleared below.
            if (travelRow != null && travelRow.ValidateOlkId(olkId, TravelSegType))
            {   // Item is valid travel item!!
                SplashScreen.ShowSplashScreen();

                RefreshTravel();
                // Item events are registered only after the item is confirmed as a travel item;
                // MarkItemAsTravel(false) makes the matching false call.
                RegOlkInspEvents(true);

                SplashScreen.CloseSplashScreen();
                return;
            }
            MarkItemAsTravel(false);
        }

        private void CheckHideOutlookTips()
        {
            if (frmTips == null)
            {
                return;
            }
            frmTips.Dispose();
            frmTips = null;
        }

        /// <summary>
        /// Writes or clears the travel link stored on the current item and saves the item. Marking
        /// needs a positive TravelId and an existing row; otherwise it returns before saving.
        /// </summary>
        private void MarkItemAsTravel(Boolean mark)
        {
            OutlookItem item = new OutlookItem(((O._Inspector)inspector).CurrentItem);
            if (mark)
            {
                if (TravelId <= 0)
                {
                    return;
                }
                TravelDB.TravelRow travRow = TravelEngine.DB.Travel.FindById(TravelId);
                if (travRow == null)
                {
                    return;
                }
                // A whole-travel item stores segment id 0, while a segment item stores its own
                // TravelSegId; the same value selects the calendar summary.
                long travSegId = TravelSegType == EldeniaTravelSegType.Travel ? 0 : TravelSegId;
                item.SetTravelApptDetails(TravelId, travSegId, TravelSegType, travRow.GetCalendarSummary(travSegId, TravelSegType));
                InvalidateRibbon();
            }
            else
            {
                // Unmarking resets all three ids, aborts any running wizard, drops the item events
                // and removes the travel display control before the save below.
                TravelId = 0;
                TravelSegId = 0;
                TravelSegType = EldeniaTravelSegType.None;
                item.SetTravelApptDetails(0, 0, EldeniaTravelSegType.None, String.Empty);
                if (bookingWizard != null)
                {
                    bookingWizard.Abort();
                    bookingWizard = null;
                }

                RegOlkInspEvents(false);
                InvalidateRibbon();
                DestroyTravelDispCtrl();
            }
            item.Save();
        }

        private void TravelPane_VisibleChanged(CustomTaskPane CustomTaskPaneInst)
        {
        }

        public void ShowTravelStatus(string statusType, string statusDescription)
        {
            if (travelPane != null)
            {
                // Assumes the pane holds a TravelDispCtrl, the same cast RefreshTravel makes.
                TravelDispCtrl dispCtrl = (TravelDispCtrl)travelPane.ContentControl;
                dispCtrl.ShowTravelStatus(statusType, statusDescription);
            }
        }

        public void ShowErr(string msg, MessageBoxIcon icon)
        {
            MessageBox.Show(Win32Window, msg, TravelEngine.RSI_PRODUCT_NAME, MessageBoxButtons.OK, icon);
        }

        public void InvalidateRibbon()
        {
            // Invalidating these three controls makes Office call their callbacks again, so the
            // change-trip menu is rebuilt by GetTravelMenuXml with the current bookings.
            if (addIn.Ribbon != null)
            {
                addIn.Ribbon.InvalidateControl("menuChangeTrip");
                addIn.Ribbon.InvalidateControl("btnDelete");
                addIn.Ribbon.InvalidateControl("menuReport");
            }
        }

        /// <summary>
        /// Builds the ribbon dynamic-menu XML for changing a trip. It returns an empty string when
        /// no travel is linked, when the row is gone, or when a wizard is running.
        /// </summary>
        public String GetTravelMenuXml()
        {
            if (TravelId <= 0)
            {
                return String.Empty;
            }

            TravelDB.TravelRow travRow = TravelEngine.DB.Travel.FindById(TravelId);
            if (travRow == null)
            {
                return String.Empty;
            }
            if (bookingWizard != null)
            {
                return String.Empty;
            }
            
            string xml = String.Empty;
            string lbl = String.Empty;
            string tip = String.Empty;
            string tag = String.Empty;

            xml = "<menu xmlns=\"http://schemas.microsoft.com/office/2006/01/customui\">";
            // Each button id ends in "_" plus the segment id, and its tag is "+" to book or "-" to
            // cancel; CbkRibbonChangeTripMenuItemPressed parses both. For example, segment 42 with
            // a confirmed hotel yields id menuItemHotel_42, tag "-" and label "Cancel Hotel".
            TravelDB.TravelSegRow[] segArr = travRow.GetTravelSegRows();
            int SegTot = segArr.Length;
            for (int i = 0; i < segArr.Length; i++)
            {
                TravelDB.TravelSegRow seg = segArr[i];
                string id = seg.Id.ToString();
                bool hasConfFlght;

                // With several segments, each segment gets its own submenu labelled by its
                // destination, and no flight booking button is offered per segment.
                if (SegTot > 1)
                {
                    // One Cancel flight button is placed before the first segment's submenu, only
                    // when the travel has any confirmed flight; it carries the first segment's id.
                    if (i == 0 && travRow.GetConfAirRows().Length > 0)
                    {
                        hasConfFlght = (travRow.GetConfAirRows(seg.Id).Length > 0);
                        lbl = "Cancel flight";
                        tip = "Cancel my flight for this trip";
                        tag = "-";
                        xml += "<button id=\"menuItemAir_" + id + "\" label=\"" + lbl + "\" " + "image=\"air16\" " + "screentip=\"" + tip + "\" tag=\"" + tag + "\"" + " onAction=\"CbkRibbonChangeTripMenuItemPressed\" />";
                    }

                    SelvoTix.Maps.KmlData dest = seg.TravelEventPreference.Travel_Dest;
                    // Falls back to "City " plus the zero-based index, for example "City 0" for a
                    // first segment without a destination.
                    string strDest = (dest != null ? dest.Location : "City " + i.ToString());

                    xml += "<menu id=\"eldenia" + id + "\" label=\"" + strDest + "\" itemSize=\"normal\">";
                }
                // A single-segment trip gets a flight button that switches between booking and
                // cancelling, depending on whether a confirmed flight exists.
                if (SegTot <= 1)
                {
                    hasConfFlght = (travRow.GetConfAirRows(seg.Id).Length > 0);
                    lbl = (hasConfFlght ? "Cancel flight" : "Book flight");
                    tip = (hasConfFlght ? "Cancel my flight for this trip" : "Add a flight to this trip");
                    tag = (hasConfFlght ? "-" : "+");
                    xml += "<button id=\"menuItemAir_" + id + "\" label=\"" + lbl + "\" " + "image=\"air16\" " + "screentip=\"" + tip + "\" tag=\"" + tag + "\"" + " onAction=\"CbkRibbonChangeTripMenuItemPressed\" />";
                }
                // Hotel and car buttons are added for every segment, inside that segment's submenu
                // when there are several.
                bool hasConfHotel = (travRow.GetConfHotelRow(seg.Id) != null);
                lbl = (hasConfHotel ? "Cancel Hotel" : "Book Hotel");
                tip = (hasConfHotel ? "Cancel my Hotel from this trip" : "Add a hotel to this trip");
                tag = (hasConfHotel ? "-" : "+");
                xml += "<button id=\"menuItemHotel_" + id + "\" label=\"" + lbl + "\" " + "image=\"hotel16\" " + "screentip=\"" + tip + "\" tag=\"" + tag + "\"" + " onAction=\"CbkRibbonChangeTripMenuItemPressed\" />";

                bool hasConfCar = (travRow.GetConfCarRow(seg.Id) != null);
                lbl = (hasConfCar ? "Cancel Car" : "Book Car");
                tip = (hasConfCar ? "Cancel my rental car from this trip" : "Add a rental car to this trip");
                tag = (hasConfCar ? "-" : "+");
                xml += "<button id=\"menuItemCar_" + id + "\" label=\"" + lbl + "\" " + "image=\"car16\" " + "screentip=\"" + tip + "\" tag=\"" + tag + "\"" + " onAction=\"CbkRibbonChangeTripMenuItemPressed\" />";

                if (SegTot > 1)
                {
                    xml += "</menu>";
                }
            }
            xml += "</menu>";
            return xml;
        }

        /// <summary>
        /// Dispatches a press on a change-trip menu button. It does nothing when the travel row is
        /// gone or a software upgrade is pending.
        /// </summary>
        public void CbkRibbonChangeTripMenuItemPressed(Microsoft.Office.Core.IRibbonControl control)
        {
            TravelDB.TravelRow travRow = TravelEngine.DB.Travel.FindById(TravelId);
            if (travRow == null)
            {
                return;
            }

            if (addIn.SoftwareUpgradePending())
            {
                return;
            }

            EldeniaTravelSegType tripType = EldeniaTravelSegType.None;
            // The id prefix picks the booking kind; presses from any other control are ignored.
            if (control.Id.StartsWith("menuItemAir_"))
            {
                tripType = EldeniaTravelSegType.Air;
            }
            else if (control.Id.StartsWith("menuItemHotel_"))
            {
                tripType = EldeniaTravelSegType.Hotel;
            }
            else if (control.Id.StartsWith("menuItemCar_"))
            {
                tripType = EldeniaTravelSegType.Auto;
            }
            else
            {   // unexpected control/menu item
                return;
            }

            string op = control.Tag;
            // Only tags that start with '+' or '-' are acted on.
            if (String.IsNullOrEmpty(op) || (op[0] != '+' && op[0] != '-'))
            {   // wrong controltag info passed in
                return;
            }

            bool add = (op[0] == '+');
            long tsId = 0;
            // The segment id is the text after the first underscore; if it does not parse, tsId
            // stays 0.
            long.TryParse(control.Id.Substring(control.Id.IndexOf('_') + 1), out tsId);

            if (add)
            {
                AddToTravel(tsId, tripType == EldeniaTravelSegType.Air, tripType == EldeniaTravelSegType.Hotel, tripType == EldeniaTravelSegType.Auto);
            }
            else
            {
                // Cancelling goes through the same confirmation dialog as deletion, narrowed to
                // this segment and kind.
                FormTravelCancelConfirm dlgCnfm = new FormTravelCancelConfirm(TravelId, tsId, tripType);
                DialogResult res = dlgCnfm.ShowDialog(Win32Window);
                if (res == DialogResult.OK && dlgCnfm.TravelDelete)
                {
                    DelFromTravel(tsId, tripType == EldeniaTravelSegType.Air, tripType == EldeniaTravelSegType.Hotel, tripType == EldeniaTravelSegType.Auto);
                }
            }
        }

        /// <summary>
        /// A TravelId of 0 or below means no travel is linked, and most methods here return early
        /// in that case.
        /// </summary>
        public long TravelId { get; set; }
        public long TravelSegId { get; set; }
        public EldeniaTravelSegType TravelSegType { get; set; }

        /// <summary>
        /// Starts booking a new travel for the current appointment. Only one travel per item is
        /// allowed.
        /// </summary>
        public void BookNewTravel()
        {
            if (TravelId > 0)
            {
                ShowErr("There is already a Travel Event associated with this calendar entry.  Please delete this Travel Event before booking a new one.", MessageBoxIcon.Error);
                return;
            }
            // When there is no traveler profile, the startup wizard must finish with OK before
            // booking continues.
            if (TravelEngine.DB.Traveler.Count == 0)
            {
                FormStartupWizard wizDlg = new FormStartupWizard();
                if (wizDlg.ShowDialog(Win32Window) != DialogResult.OK)
                {
                    return;
                }
            }

            if (addIn.SoftwareUpgradePending())
            {
                return;
            }
            try
            {
                Cursor.Current = Cursors.WaitCursor;
                OutlookItem olkApp = new OutlookItem(((O._Inspector)inspector).CurrentItem);
                // The item is saved first so that it has an EntryID to store on each new segment.
                olkApp.Save();
                
                TravelEventPreference trPref = olkApp.CreateTravelPreference();
                // Both the appointment start and the end must lie in the future.
                if (trPref.Appt_StartTime <= DateTime.Now || trPref.Appt_EndTime <= DateTime.Now)
                {
                    ShowErr("You cannot book your travel for past dates!", MessageBoxIcon.Error);
                    trPref = null;
                    return;
                }

                SplashScreen.ShowSplashScreen();
                FormTravelBook3 frmNewTrav = new FormTravelBook3(trPref, TripChangeType.NewTravel);
                SplashScreen.CloseSplashScreen();

                if (frmNewTrav.ShowDialog(Win32Window) == DialogResult.OK)
                {
                    Cursor.Current = Cursors.WaitCursor;
                }
                else
                {
                    frmNewTrav.Dispose();
                    return;
                }
                
                // Build Travel Row
                TravelDB.TravelRow travelRow = TravelEngine.DB.Travel.NewTravelRow();
                // The new row joins the table first; the segments built from the dialog's
                // preferences are then attached, each tagged with this item's EntryID.
                TravelEngine.DB.Travel.AddTravelRow(travelRow);

                foreach (TravelEventPreference pref in frmNewTrav.TravelEventPreferences)
                {
                    travelRow.AddTravelSeg(pref, olkApp.EntryID);
                }
                frmNewTrav.Dispose();
                // A new travel starts in STATE_INITD with one pending request and no external id.
                travelRow.EldeniaId = String.Empty;
                travelRow.State = "STATE_INITD";
                travelRow.ReqPending = 1;
                travelRow.ModifiedTime = DateTime.Now;

                TravelDB.TravelerRow traveler = TravelEngine.DB.Traveler[0];
                // Remembers the destination for the next search; a null destination keeps the
                // previous value.
                traveler.LastSearchedDestination = (trPref.Travel_Dest != null ? trPref.Travel_Dest.Location : traveler.LastSearchedDestination);
                TravelEngine.DB.Save(true);

                TravelId = travelRow.Id;
                TravelSegType = EldeniaTravelSegType.Travel;
                // The item is treated as the whole travel, with its first segment as the current
                // one.
                TravelSegId = travelRow.GetTravelSegRows()[0].Id;
                RegOlkInspEvents(true);

                // The wizard keeps running after this method returns; its result is handled in
                // CbkItineraryWizardClosed.
                bookingWizard = new FormBookingWizard(travelRow.Id, Win32Window);
                bookingWizard.FormClosed += new FormClosedEventHandler(CbkItineraryWizardClosed);
                bookingWizard.BookNewTravel();
            }
            catch(Exception ex)
            {
                // Any failure clears the item's travel link, which also aborts a wizard that was
                // already started.
                MarkItemAsTravel(false);
                Logger.Default.Error("Exception in BookNewTravel: " + ex.Message);
                ShowErr("Internal Error: Could Not Book Travel!", MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Starts a booking wizard for an existing row. Only TravelId is set here, so
        /// CbkItineraryWizardClosed fills in the segment type and id when the wizard succeeds.
        /// </summary>
        internal void BookNewTravel(TravelDB.TravelRow travRow)
        {
            TravelId = travRow.Id;
            RegOlkInspEvents(true);

            bookingWizard = new FormBookingWizard(travRow.Id, Win32Window);
            bookingWizard.FormClosed += new FormClosedEventHandler(CbkItineraryWizardClosed);
            bookingWizard.BookNewTravel();
        }

        public void ConfirmTravel()
        {
        }

        public bool DeleteTravel()
        {
            return DeleteTravel(null);
        }

        /// <summary>
        /// Asks the backend to delete the whole travel, closing any running wizard first. The
        /// response goes through CbkTravelEventRspHandler, which refreshes the pane; the method
        /// returns true only for a "Success" status and false on any exception.
        /// </summary>
        public bool DeleteTravel(TravelService.DeleteRequestedOptions delOpts)
        {
            bool retStat = false;
            if (bookingWizard != null)
            {
                // Closing raises the wizard's FormClosed, so CbkItineraryWizardClosed clears
                // bookingWizard before the delete request is sent.
                bookingWizard.Close();
            }
            try
            {
                Cursor.Current = Cursors.WaitCursor;

                TravelEventReqCtx reqCnxt = TravelEngine.BE.CreateContext(TravelId, 0, null);
                TravelEventRspCtx tec = TravelEngine.BE.DeleteTravel(reqCnxt, delOpts);
                CbkTravelEventRspHandler(tec);
                retStat = (tec.status.statusType == "Success");
            }
            catch (Exception ex)
            {
                Logger.Default.Error("Exception in DeleteTravel: " + ex.Message);
            }
            return retStat;
        }

        /// <summary>
        /// Opens the add dialog for one segment, then starts a wizard that searches for the chosen
        /// flight, hotel or car. It refuses while another wizard runs.
        /// </summary>
        public void AddToTravel(long travSegId, bool air, bool hotel, bool auto)
        {
            TravelDB.TravelRow travRow = TravelEngine.DB.Travel.FindById(TravelId);
            if (travRow == null)
            {
                return;
            }
            if (bookingWizard != null)
            {
                ShowErr("There is a travel search currently in progress.\nPlease cancel this search and try again!", MessageBoxIcon.Error);
                return;
            }

            try
            {
                Cursor.Current = Cursors.WaitCursor;

                long travSegId2 = travSegId;
                // Reset clears the preference for the chosen kinds, but the airports are copied
                // around the call so they survive it.
                TravelEventPreference pref = travRow.GetTravelPreference(travSegId2);
                Airport[] airportDep = pref.Air_AirportDep;
                Airport[] airportArv = pref.Air_AirportArv;
                pref.Reset(air, hotel, auto);
                pref.Air_AirportDep = airportDep;
                pref.Air_AirportArv = airportArv;

                // Hotel and car times are taken from confirmed flights. The outbound flight's
                // arrival sets check-in and a car pickup 30 minutes later, and the return flight's
                // departure sets check-out and a car return one hour before it. For example,
                // landing at 10:00 gives pickup at 10:30, and an 18:00 return gives drop-off at
                // 17:00.
                if (hotel || auto)
                {
                    TravelDB.AirResvRow[] airRows = travRow.GetConfAirRows(travSegId2);
                    foreach (TravelDB.AirResvRow airRow in airRows)
                    {
                        if (airRow.IsDeparture)
                        {
                            if (hotel)
                            {
                                pref.Hotel_DateTimeIn = airRow.EndTime;
                            }
                            if (auto)
                            {
                                pref.Auto_DateTimeIn = airRow.EndTime.AddMinutes(30);
                            }
                        }
                        else
                        {
                            if (hotel)
                            {
                                pref.Hotel_DateTimeOut = airRow.StartTime;
                            }
                            if (auto)
                            {
                                pref.Auto_DateTimeOut = airRow.StartTime.AddHours(-1);
                            }
                        }
                    }

                    // For multi-city trips, the first confirmed flight of the next segment
                    // overrides check-out and drop-off, since leaving this city ends the stay.
                    if (travRow.MultiCity)
                    {
                        long nextSegId = travRow.GetNextSegId(travSegId2);
                        if (nextSegId > 0)
                        {
                            airRows = travRow.GetConfAirRows(nextSegId);
                            foreach (TravelDB.AirResvRow airRow in airRows)
                            {
                                if (hotel)
                                {
                                    pref.Hotel_DateTimeOut = airRow.StartTime;
                                }
                                if (auto)
                                {
                                    pref.Auto_DateTimeOut = airRow.StartTime.AddHours(-1);
                                }
                                break;
                            }
                        }
                    }

                    if (hotel && pref.Hotel_DateTimeIn != DateTime.MinValue)
                    {   // if hotel checkin and checkout are on the same day then move checkout to next day
                        if (pref.Hotel_DateTimeOut.Date == pref.Hotel_DateTimeIn.Date)
                        {
                            // Check-out becomes 12:00 on the following day. For example, in at
                            // 14:00 and out at 19:00 on the same day becomes out at 12:00 the next
                            // day. No change is made when no check-in time was set.
                            pref.Hotel_DateTimeOut = pref.Hotel_DateTimeOut.AddDays(1).Date.AddHours(12);
                        }
                    }
                }

                FormTravelBook2 frmBook = new FormTravelBook2(pref, air, hotel, auto);
                // When several kinds are set, the title names the first of flight, hotel and car.
                frmBook.Text = "Add a " + (air ? "Flight" : (hotel ? "Hotel" : "Car")) + " to this trip";
                if (frmBook.ShowDialog(Win32Window) != DialogResult.OK)
                {
                    // Cancelling the dialog leaves the stored preference untouched.
                    return;
                }

                // The old preference is backed up before being overwritten, so a cancelled wizard
                // on a confirmed travel can restore it in CbkItineraryWizardClosed.
                travRow.BackupTravPref();
                pref = frmBook.TravelEventPreference;
                // The dialog's result is limited to booking only the chosen kinds.
                pref.Air = air;
                pref.Hotel = hotel;
                pref.Auto = auto;

                travRow.SetTravelPreference(travSegId2, pref);
                bookingWizard = new FormBookingWizard(TravelId, Win32Window);
                bookingWizard.FormClosed += new FormClosedEventHandler(CbkItineraryWizardClosed);
                bookingWizard.AddToTravel(travSegId2, air, hotel, auto);
            }
            catch (Exception ex)
            {
                Logger.Default.Error("Exception in AddToTravel: " + ex.Message);
                ShowErr("Error!", MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Sends a removal request for the chosen kinds on one segment; failures are logged and
        /// shown. It refuses while a wizard runs.
        /// </summary>
        public void DelFromTravel(long travSegId, bool air, bool hotel, bool auto)
        {
            if (bookingWizard != null)
            {
                ShowErr("There is a travel search currently in progress.\nPlease cancel this search and try again!", MessageBoxIcon.Error);
                return;
            }

            try
            {
                Cursor.Current = Cursors.WaitCursor;

                TravelEventReqCtx reqCnxt = TravelEngine.BE.CreateContext(TravelId, travSegId, null);
                TravelEngine.BE.DeleteFromTravel(reqCnxt, air, hotel, auto);
            }
            catch (Exception ex)
            {
                Logger.Default.Error("Exception in DelFromTravel: " + ex.Message);
                ShowErr("Error!", MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Rebooks a single-city travel to the appointment's current start and end. Multi-city
        /// travel is refused with a message.
        /// </summary>
        public void MoveTravel()
        {
            TravelDB.TravelRow travRow = TravelEngine.DB.Travel.FindById(TravelId);
            if (travRow == null)
            {
                return;
            }

            if (travRow.MultiCity)
            {
                ShowErr("Velmerex currently does not support auto rebooking of multi-city travel.\nIf you wish to change your entire itinerary please call Velmerex support at 1-800-555-0100 and an agent will assist you.", MessageBoxIcon.Error);
                return;
            }

            if (bookingWizard != null)
            {
                ShowErr("There is a travel search currently in progress.\nPlease cancel this search and try again!", MessageBoxIcon.Error);
                return;
            }

            try
            {
                Cursor.Current = Cursors.WaitCursor;

                OutlookItem olkApp = new OutlookItem(((O._Inspector)inspector).CurrentItem);

                // A copy of the whole-travel preference (segment 0) takes the appointment times,
                // and every flight, hotel and car time is cleared to DateTime.MinValue.
                TravelEventPreference pref = new TravelEventPreference(travRow.GetTravelPreference(0));
                pref.Appt_StartTime = olkApp.Start.ToUniversalTime().ToLocalTime();
                pref.Appt_EndTime = olkApp.End.ToUniversalTime().ToLocalTime();

                pref.Air_DateTimeIn = pref.Air_DateTimeOut = DateTime.MinValue;
                pref.Hotel_DateTimeIn = pref.Hotel_DateTimeOut = DateTime.MinValue;
                pref.Auto_DateTimeIn = pref.Auto_DateTimeOut = DateTime.MinValue;

                // Only the end time is checked here, so an appointment that has started but not
                // finished can still be moved.
                if (pref.Appt_EndTime <= DateTime.Now)
                {
                    ShowErr("You cannot book your travel for past dates!", MessageBoxIcon.Error);
                    pref = null;
                    return;
                }

                SplashScreen.ShowSplashScreen();
                FormTravelBook3.PropagateApptTimesToFch(pref, pref);

                FormTravelBook3 frmMovTrav = new FormTravelBook3(new TravelEventPreference[] { pref }, TripChangeType.MoveTravel);
                SplashScreen.CloseSplashScreen();
                if (frmMovTrav.ShowDialog(Win32Window) == DialogResult.OK)
                {
                    frmMovTrav.Dispose();
                    Cursor.Current = Cursors.WaitCursor;
                }
                else
                {
                    frmMovTrav.Dispose();
                    return;
                }
                
                // The backup, the store and the save all happen before the wizard opens, so
                // cancelling in a confirmed state can restore the old preference.
                travRow.BackupTravPref();

                travRow.SetTravelPreference(0, pref);
                TravelEngine.DB.Save(true);

                bookingWizard = new FormBookingWizard(travRow.Id, Win32Window);
                bookingWizard.FormClosed += new FormClosedEventHandler(CbkItineraryWizardClosed);
                bookingWizard.ChangeTravel();
            }
            catch (Exception ex)
            {
                // As in BookNewTravel, any failure clears the item's travel link.
                MarkItemAsTravel(false);
                Logger.Default.Error("Exception in MoveTravel: " + ex.Message);
                ShowErr("Internal Error: Could Not Book Travel!", MessageBoxIcon.Error);
            }
        }

        public void PrintTravel()
        {
        }

        /// <summary>
        /// Brings the pane, the item and the calendar in line with the database row. A missing row
        /// unlinks the item and purges travel appointments, saving only if any were removed.
        /// </summary>
        public void RefreshTravel()
        {
            TravelDB.TravelRow travRow = TravelEngine.DB.Travel.FindById(TravelId);
            if (travRow == null)
            {
                MarkItemAsTravel(false);
                if (addIn.PurgeTravelAppointments() > 0)
                {
                    TravelEngine.DB.Save(true);
                }
                return;
            }

            // Only confirmed travel gets a display control; if the control cannot be created, the
            // method stops, skipping the wizard check below as well.
            if (travRow.State == "STATE_CONFIRMED")
            {
                if (!CreateTravelDispCtrl())
                {
                    return;
                }
                InvalidateRibbon();
                TravelDispCtrl dispCtrl = (TravelDispCtrl)(travelPane.ContentControl);

                dispCtrl.ConfirmedOnly = true;
                dispCtrl.TravelId = TravelId;
                dispCtrl.TravelSegId = TravelSegId;
                dispCtrl.RefreshAll();
                dispCtrl.Show(TravelSegId, TravelSegType);

                OutlookItem olkItem = new OutlookItem(((O._Inspector)inspector).CurrentItem);
                // The stored summary is rewritten when it is empty or when the travel row changed
                // at or after the item's last edit; the item is saved only if the text actually
                // differs.
                if (String.IsNullOrEmpty(olkItem.TravelSummary) || olkItem.LastModificationTime <= travRow.ModifiedTime)
                {
                    long segId = TravelSegType == EldeniaTravelSegType.Travel ? 0 : TravelSegId;
                    String summary = travRow.GetCalendarSummary(segId, TravelSegType);
                    if (!summary.Equals(olkItem.TravelSummary))
                    {
                        olkItem.TravelSummary = summary;
                        olkItem.Save();
                    }
                }

                // Both helpers run before the check, and the database is saved once if either of
                // them changed anything.
                bool modified = addIn.CheckCreateTravelSubAppointments(travRow);
                bool deleted = addIn.PurgeTravelAppointments() > 0;
                if (modified || deleted)
                {
                    TravelEngine.DB.Save(true);
                }
            }

            // A running wizard is kept while options or requests are pending, and aborted once
            // nothing is pending.
            if (travRow.OptionsPending || travRow.ReqPending != 0)
            {
                if (bookingWizard != null)
                {
                    // Don't do anything if the booking wizard is up and running
                    return;
                }
            }
            else if (bookingWizard != null)
            {
                bookingWizard.Abort();
                bookingWizard = null;
            }
        }

        /// <summary>
        /// Handles the end of any booking wizard. Its results are copied and the field is cleared
        /// first, because DeleteTravel and RefreshTravel below check bookingWizard.
        /// </summary>
        public void CbkItineraryWizardClosed(object sender, FormClosedEventArgs e)
        {
            DialogResult dlgRes = bookingWizard.DialogResult;
            TravelServiceFeedback feedback = bookingWizard.TravelServiceFeedback;
            long travelId = bookingWizard.TravelId;
            bool change = bookingWizard.Change;
            bookingWizard.Hide();
            bookingWizard = null;

            // A result of Ignore skips all processing; the method only brings the inspector
            // forward.
            if (dlgRes != DialogResult.Ignore)
            {
                TravelDB.TravelRow travRow = TravelEngine.DB.Travel.FindById(travelId);
                bool delStat = false;
                if (dlgRes == DialogResult.Cancel)
                {
                    if (travRow != null)
                    {
                        // Cancelling on a confirmed travel drops the offered options and restores
                        // the preference backed up before the wizard; after a change, the user may
                        // also reset the appointment times from it.
                        if (travRow.State == "STATE_CONFIRMED")
                        {
                            travRow.ClearAllOptions();
                            travRow.RestoreBackupTravPref();
                            if (change && (MessageBox.Show(Win32Window, "Would you like to restore your Outlook appointment Start and End times to their original settings?", TravelEngine.RSI_PRODUCT_NAME, MessageBoxButtons.YesNo) == DialogResult.Yes))
                            {
                                OutlookItem olkItem = new OutlookItem(((O._Inspector)inspector).CurrentItem);
                                TravelEventPreference pref = travRow.GetTravelPreference(TravelSegId);
                                olkItem.Start = pref.Appt_StartTime;
                                olkItem.End = pref.Appt_EndTime;
                                olkItem.Save();
                            }
                        }
                        else
                        {
                            // Cancelling an unconfirmed travel deletes it, passing along any
                            // feedback from the wizard.
                            TravelService.DeleteRequestedOptions delOpts = null;
                            if (feedback != null)
                            {
                                delOpts = new TravelService.DeleteRequestedOptions();
                                delOpts.Feedback = feedback;
                            }
                            delStat = DeleteTravel(delOpts);
                        }
                    }
                }
                else
                {
                    // Any other result except Abort links the item to the travel; Abort only
                    // refreshes and saves.
                    if (dlgRes != DialogResult.Abort)
                    {
                        if (travRow != null)
                        {
                            TravelId = travelId;
                            // A newly linked item becomes the whole travel. Its segment is found
                            // by matching this item's EntryID, or set to 0 if none matches.
                            TravelSegType = TravelSegType == EldeniaTravelSegType.None ? EldeniaTravelSegType.Travel : TravelSegType;
                            if (TravelSegId <= 0)
                            {
                                TravelDB.TravelSegRow[] travSegRows = travRow.GetTravelSegRows();
                                TravelDB.TravelSegRow segRow = Array.Find<TravelDB.TravelSegRow>(travSegRows, r => r.OlkId.Equals(OlkId));
                                TravelSegId = (segRow != null ? segRow.Id : 0);
                            }
                            MarkItemAsTravel(true);

                            // if multicity, then mark other items as multi-city member trips as well
                            if (travRow.MultiCity)
                            {
                                String olkId = OlkId;
                                String summary = travRow.GetCalendarSummary(0, EldeniaTravelSegType.Travel);
                                TravelDB.TravelSegRow[] travSegRows = travRow.GetTravelSegRows();
                                foreach (TravelDB.TravelSegRow segRow in travSegRows)
                                {
                                    // Segments with no item, segments for this item, and segments
                                    // with the "RSISYNC" marker are skipped.
                                    if (segRow.OlkId == string.Empty || segRow.OlkId == olkId || segRow.OlkId == "RSISYNC")
                                    {
                                        continue;
                                    }
                                    OutlookItem olkItem = OutlookItem.GetFromEntryId(addIn.OlkApp, segRow.OlkId);
                                    // Each other item is saved with this travel's summary and its
                                    // own segment id.
                                    if (olkItem != null && !olkItem.Equals(((O._Inspector)inspector).CurrentItem))
                                    {
                                        olkItem.SetTravelApptDetails(travRow.Id, segRow.Id, EldeniaTravelSegType.Travel, summary);
                                        olkItem.Save();
                                    }
                                }
                            }
                        }
                    }
                }
                RefreshTravel();
                // The database is saved unless the row is gone or the delete above succeeded.
                if (travRow != null && !delStat)
                {
                    TravelEngine.DB.Save(true);
                }
            }

            try
            {
                // As per HC-938 "... once the Wizard has been canceled, ensure the form is returned to the foreground".
                Win32.BringWindowToTop(Handle);
            }
            catch (Exception ex)
            {
                Logger.Default.Error("Exception in CbkItineraryWizardClosed: " + ex.Message);
            }
        }

        /// <summary>
        /// Receives backend responses. Progress updates only show a status in the pane; any other
        /// status refreshes the travel first.
        /// </summary>
        public void CbkTravelEventRspHandler(TravelEventRspCtx tec)
        {
            if (tec.status.statusType == "Progress")
            {
                ShowTravelStatus(tec.status.statusType, tec.status.statusDescription);
                return;
            }

            RefreshTravel();

            string msg = string.Empty;
            MessageBoxIcon msgIcon = MessageBoxIcon.None;
            // Messages are shown only for shop responses and option select or release: warnings
            // and errors with their description, success only for SelOpt, and nothing at all when
            // the description is empty.
            switch (tec.req.cmd)
            {
                case EldeniaReqCmd.GetAirShopRsp:
                case EldeniaReqCmd.GetAutoShopRsp:
                case EldeniaReqCmd.GetHotelShopRsp:
                case EldeniaReqCmd.SelOpt:
                case EldeniaReqCmd.RelOpt:
                    switch (tec.status.statusType)
                    {
                        case "Success":
                            if (tec.req.cmd == EldeniaReqCmd.SelOpt)
                            {
                                msg = tec.status.statusDescription;
                                msgIcon = MessageBoxIcon.Information;
                            }
                            break;
                        case "Warning":
                            msg = tec.status.statusDescription;
                            msgIcon = MessageBoxIcon.Warning;
                            break;
                        case "Error":
                            msg = tec.status.statusDescription;
                            msgIcon = MessageBoxIcon.Error;
                            break;
                    }
                    break;
            }
            if (msg != string.Empty)
            {
                ShowErr(msg, msgIcon);
            }
        }
    }
}
