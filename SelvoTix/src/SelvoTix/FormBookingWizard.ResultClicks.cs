/*
 * Handles the booking wizard's result grid, its side buttons and the summary page buttons, and
 * moves the wizard from one stage to the next. State is shared through `curBookingStage`, where
 * the key is the travel segment id and the value is the stage, along with `travRow`, the
 * `alacarte` flag and the last clicked cell. A grid selection change only records the chosen
 * option through `SetTravelOption`. A content click, a summary button or a side button then moves
 * the wizard on through `GoToNextStage`, `GoToPrevStage` or `ProcessStage`. `ProcessStage` either
 * starts a search or a pricing step, or stores the stage and calls `RefreshTravel`, which draws
 * the page for that stage.
 */
using System;
using System.Collections.Generic;
using System.Web.Services.Protocols;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using ComponentFactory.Krypton.Toolkit;
using ComponentFactory.Krypton.Navigator;
using log4net;

using TravelService;

namespace SelvoTix
{
    public partial class FormBookingWizard : Form, ITravelManager
    {
        /// <summary>
        /// Builds comma-separated airport code lists from the segment's preference, for example two
        /// departure entries become "A, B". Each output stays null when the segment id is -1, the
        /// segment or its preference is missing, or that airport array is null or empty.
        /// </summary>
        void GetDepArvAirAirports(long segId, out string dep, out string arv)
        {
            dep = null;
            arv = null;
            if (segId == -1)
                return;

            TravelDB.TravelSegRow seg = travRow.GetTravelSegRow(segId);
            if (seg == null)
                return;

            TravelEventPreference pref = seg.TravelEventPreference;
            if (pref == null)
                return;

            if (pref.Air_AirportDep != null && pref.Air_AirportDep.Length > 0)
                dep = string.Join(", ", Helper.GetAirportCodeList(pref.Air_AirportDep).ToArray());
            if (pref.Air_AirportArv != null && pref.Air_AirportArv.Length > 0)
                arv = string.Join(", ", Helper.GetAirportCodeList(pref.Air_AirportArv).ToArray());
        }

        /// <summary>
        /// Picks a hotel location from the segment's preference, or returns null when the segment
        /// or its preference is missing. In deduce mode it uses the destination's name when its
        /// rsiDetails is exactly "airport", and otherwise the destination's locality. Outside
        /// deduce mode it uses the first street line when the general location has an address, and
        /// otherwise its airport.
        /// </summary>
        string GetHotelLocation(long segId)
        {
            if (segId == -1)
                return null;

            TravelDB.TravelSegRow seg = travRow.GetTravelSegRow(segId);
            if (seg == null)
                return null;

            TravelEventPreference pref = seg.TravelEventPreference;
            if (pref == null)
                return null;

            if (pref.Hotel_LocationDeduce)
            {
                if (pref.Travel_Dest == null)
                    return null;
                if (pref.Travel_Dest.rsiDetails != null && pref.Travel_Dest.rsiDetails == "airport")
                    return pref.Travel_Dest.name;
                return pref.Travel_Dest.locality;
            }

            if (pref.Hotel_GeneralLocation == null)
                return null;
            if (pref.Hotel_GeneralLocation.Address != null)
                return pref.Hotel_GeneralLocation.Address.Street_1;
            return pref.Hotel_GeneralLocation.Airport;
        }

        /// <summary>
        /// Picks a car pickup location. In deduce mode it is the code of the first arrival airport,
        /// and null if that array is null, empty or starts with a null entry. Otherwise it is the
        /// pickup location's airport.
        /// </summary>
        string GetCarLocation(long segId)
        {
            if (segId == -1)
                return null;

            TravelDB.TravelSegRow seg = travRow.GetTravelSegRow(segId);
            if (seg == null)
                return null;

            TravelEventPreference pref = seg.TravelEventPreference;
            if (pref == null)
                return null;

            if (pref.Auto_LocationDeduce)
            {
                if (pref.Air_AirportArv == null)
                    return null;
                if (pref.Air_AirportArv.Length == 0)
                    return null;
                if (pref.Air_AirportArv[0] == null)
                    return null;
                return pref.Air_AirportArv[0].AirportCode;
            }

            if (pref.Auto_LocationPickup == null)
                return null;
            return pref.Auto_LocationPickup.Airport;
        }

        /// <summary>
        /// Columns whose style format is "TS" hold a TimeSpan value, which is shown as total hours
        /// and two-digit minutes. Days are folded into the hours, so 1 day, 2 hours and 5 minutes
        /// shows as "26hr 05min".
        /// </summary>
        void kDataGridResv_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            if (e.CellStyle.Format == "TS")
            {
                TimeSpan ts = (TimeSpan)kDataGridResv[e.ColumnIndex, e.RowIndex].Value;
                e.Value = ((ts.Days * 24 + ts.Hours).ToString() + "hr " + ts.Minutes.ToString("D2") + "min");
                e.FormattingApplied = true;
            }
        }

        /// <summary>
        /// Records the option picked in the grid for the current segment without changing the
        /// stage. Advancing happens separately in the content-click handler.
        /// </summary>
        void kDataGridResv_SelectionChanged(object sender, EventArgs e)
        {
            try
            {
                long segId = curBookingStage.Key;
                EldeniaBookingStage curStage = curBookingStage.Value;

                switch (curStage)
                {
                    // The purchase summary grid only displays data, so nothing is recorded.
                    case EldeniaBookingStage.PURCHASE_SUMMARY:
                        return;
                    // Car results are a grid of button cells, one per option, so the selected cell
                    // rather than the selected row decides the option.
                    case EldeniaBookingStage.CAR_RESULTS:
                        {
                            if (kDataGridResv.SelectedCells.Count <= 0)
                                return;
                            EldeniaDgvButtonCell selCell = (EldeniaDgvButtonCell)kDataGridResv.SelectedCells[0];
                            // An empty cell can't be chosen. The loop below then re-selects the
                            // first cell that still carries the highlight text and returns, which
                            // restores the previous choice.
                            if (selCell.Value == null)
                                selCell.Selected = false;
                            for (int j = 0; j < kDataGridResv.RowCount; ++j)
                                for (int i = 0; i < kDataGridResv.ColumnCount; ++i)
                                {
                                    EldeniaDgvButtonCell buttonCell = (EldeniaDgvButtonCell)kDataGridResv[i, j];
                                    if (selCell.Value == null)
                                    {
                                        if (buttonCell.ContentValues.LongText != String.Empty)
                                        {
                                            buttonCell.Selected = true;
                                            return;
                                        }
                                        continue;
                                    }
                                    // For a real choice, every cell loses its highlight and check
                                    // mark. Each column's sort glyph is reset once, on the first
                                    // row.
                                    buttonCell.Checked = false;
                                    buttonCell.ContentValues.LongText = String.Empty;
                                    buttonCell.StateCommon.Content.ShortText.Color1 = Color.Black;
                                    buttonCell.ButtonStyle = ButtonStyle.NavigatorMini;
                                    if (j == 0)
                                        kDataGridResv.Columns[i].HeaderCell.SortGlyphDirection = SortOrder.None;
                                }

                            // The cell's Tag holds the option key. A cell without a tag is still
                            // highlighted but records no option.
                            string tag = (string)selCell.Tag;

                            if (tag != null)
                                SetTravelOption(segId, tag, EldeniaTravelSegType.CAR_IN);

                            // The highlight text invites a second click on the same cell, which
                            // the content-click handler treats as the signal to advance.
                            selCell.ContentValues.LongText = "Click to Price";
                            selCell.StateCommon.Content.ShortText.Color1 = Color.Navy;
                            selCell.Checked = true;
                            selCell.ButtonStyle = ButtonStyle.Standalone;
                            selCell.Style.WrapMode = DataGridViewTriState.True;
                            kDataGridResv.Columns[selCell.ColumnIndex].HeaderCell.SortGlyphDirection = SortOrder.Descending;
                            kDataGridResv.AutoResizeRows();
                        }
                        return;
                    // Hotel room rows carry the room id in their first cell. It is stored as
                    // SelRoomId on the selected hotel before the hotel option is recorded, so the
                    // room pricing stage can later find the room by that id. Nothing happens when
                    // no hotel is selected.
                    case EldeniaBookingStage.HOTEL_ROOM_RESULTS:
                        {
                            TravelData travData = travRow.TravelData;
                            TravelDB.HotelResvRow hotRow = GetSelHotelRow(segId);
                            if (hotRow != null)
                            {
                                HotelResvData hotData = hotRow.HotelResvData;
                                hotData.SelRoomId = kDataGridResv.SelectedRows[0].Cells[0].Value as string;
                                hotRow.HotelResvData = hotData;
                                SetTravelOption(segId, hotRow.RecLocator, EldeniaTravelSegType.HOTEL_IN);
                            }
                        return;
                        }
                    default:
                        break;
                } // switch

                // The remaining stages select whole rows, and only the first selected row is used.
                int row = kDataGridResv.SelectedRows[0].Index;
                if (!alacarte)
                {
                    // Package rows hold a tag item in each of the Air, Hotel and Car columns. The
                    // Air item's Tag1 is recorded as AIR_IN and its Tag2 as AIR_OUT, and only the
                    // parts whose cell is non-null enter the dictionary.
                    EldeniaTagItem tagAir = (EldeniaTagItem)kDataGridResv.Rows[row].Cells["Air"].Value;
                    EldeniaTagItem tagHotel = (EldeniaTagItem)kDataGridResv.Rows[row].Cells["Hotel"].Value;
                    EldeniaTagItem tagCar = (EldeniaTagItem)kDataGridResv.Rows[row].Cells["Car"].Value;
                    Dictionary<EldeniaTravelSegType, string> optDict = new Dictionary<EldeniaTravelSegType, string>();
                    if (tagAir != null)
                        optDict.Add(EldeniaTravelSegType.AIR_IN, (string)tagAir.Tag1);
                    if (tagAir != null)
                        optDict.Add(EldeniaTravelSegType.AIR_OUT, (string)tagAir.Tag2);
                    if (tagHotel != null)
                        optDict.Add(EldeniaTravelSegType.HOTEL_IN, (string)tagHotel.Tag1);
                    if (tagCar != null)
                        optDict.Add(EldeniaTravelSegType.CAR_IN, (string)tagCar.Tag1);
                    SetTravelOption(segId, optDict);
                }
                else
                {
                    // In à la carte mode, the first cell of the row holds the option key as a
                    // string.
                    string sel = kDataGridResv.Rows[row].Cells[0].Value as string;
                    switch (curStage)
                    {
                        case EldeniaBookingStage.AIR_RESULTS:
                            {
                                // Grouped air rows hold two keys separated by a newline: "k1\nk2"
                                // records k1 as AIR_IN and k2 as AIR_OUT. A single key records
                                // AIR_IN only.
                                string[] opts = sel.Split("\n".ToCharArray());
                                Dictionary<EldeniaTravelSegType, string> optDict = new Dictionary<EldeniaTravelSegType, string>();
                                if (opts.Length > 0)
                                    optDict.Add(EldeniaTravelSegType.AIR_IN, opts[0]);
                                if (opts.Length > 1)
                                    optDict.Add(EldeniaTravelSegType.AIR_OUT, opts[1]);
                                SetTravelOption(segId, optDict);
                            }
                            break;
                        case EldeniaBookingStage.AIR_IN_RESULTS:
                            SetTravelOption(segId, sel, EldeniaTravelSegType.AIR_IN);
                            break;
                        case EldeniaBookingStage.AIR_OUT_RESULTS:
                            SetTravelOption(segId, sel, EldeniaTravelSegType.AIR_OUT);
                            break;
                        // Both the hotel list stage and the hotel price stage record the row's key
                        // as the hotel option.
                        case EldeniaBookingStage.HOTEL_RESULTS:
                case EldeniaBookingStage.HOTEL_PRICE:

                        SetTravelOption(segId, sel, EldeniaTravelSegType.HOTEL_IN);
                            break;
                        case EldeniaBookingStage.CAR_PRICE:
                            SetTravelOption(segId, sel, EldeniaTravelSegType.CAR_IN);
                            break;
                        default:
                            break;
                    } // switch
                } // else
            }
            catch (Exception ex)
            {
                // Any failure, such as a missing column or an empty selection, is logged with its
                // message only. It is not rethrown, so the grid keeps running.
                Logger.Default.Error("Exception in kDataGridResv_SelectionChanged: " + ex.Message);
            }
            return;
        }

        /// <summary>
        /// Clicks on header cells have a negative row or column index and are ignored.
        /// </summary>
        private void kDataGridResv_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex < 0 || e.ColumnIndex < 0)
                return;

            try
            {
                EldeniaBookingStage curStage = GetBookingStage();

                // On car results a click first arms a cell. A second click on the same cell
                // advances the wizard and disarms it, while a click on another cell only re-arms
                // that cell.
                if (curStage == EldeniaBookingStage.CAR_RESULTS)
                {
                    if (lastClickRow == e.RowIndex && lastClickCol == e.ColumnIndex)
                    {
                        GoToNextStage();
                        lastClickRow = lastClickCol = -1;
                    }
                    else
                    {
                        lastClickRow = e.RowIndex;
                        lastClickCol = e.ColumnIndex;
                    }
                }
                else
                {
                    // On other stages, only the "Select" column advances. The move goes ahead only
                    // when the low-cost check answers Yes.
                    if (e.ColumnIndex == kDataGridResv.Columns["Select"].Index)
                    {
                        DialogResult ret = CheckLowCostCompatibility();
                        if (ret == DialogResult.Yes)
                            GoToNextStage();
                        else
                            return;
                    }
                }
            }
            catch(Exception ex)
            {
                Logger.Default.Error("Exception in kDataGridResv_CellContentClick: " + ex.Message);
            }
        }

        /// <summary>
        /// Decides whether the flight selected so far can be combined with the other selected
        /// flights, returning Yes to proceed or another result to stop. The check applies only on
        /// the inbound and outbound air result stages, and every other stage gets Yes at once.
        /// </summary>
        DialogResult CheckLowCostCompatibility()
        {
            DialogResult ret = DialogResult.Yes;

            if (curBookingStage.Value != EldeniaBookingStage.AIR_IN_RESULTS && curBookingStage.Value != EldeniaBookingStage.AIR_OUT_RESULTS)
                return ret;

            string airline = null;
            bool airSel = false;

            List<TravelDB.AirResvRow> selAirRows = new List<TravelDB.AirResvRow>();

            // On the outbound stage the counter is 1, so the first row of the current segment (its
            // inbound flight) is passed and the collection stops at the segment's second row. On
            // the inbound stage it stops at the first row.
            int curSelAir = curBookingStage.Value == EldeniaBookingStage.AIR_OUT_RESULTS ? 1 : 0;

            // The list keeps selected rows in order up to and including the current one. Rows
            // after it are left out of the check.
            foreach (TravelDB.AirResvRow selAirRow in GetSelAirRows())
            {
                selAirRows.Add(selAirRow);

                if (selAirRow.TravelSegId == curBookingStage.Key)
                {
                    if (curSelAir > 0)
                        curSelAir--;
                    else
                        break;
                }
            }

            foreach (TravelDB.AirResvRow selAirRow in selAirRows)
            {
                // Rows without a vendor are logged and skipped, so they neither allow nor block a
                // low-cost pairing.
                if (string.IsNullOrEmpty(selAirRow.Vendor))
                {
                    Logger.Default.Error("CheckLowCostCompatibility: Not all flights in results have defined vendors!");
                    continue;
                }

                string vendor = selAirRow.Vendor;

                switch (vendor)
                {
                    // The four listed vendor names count as low-cost. Any other vendor falls to
                    // the default branch.
                    case "Southwest Airlines":
                    case "JetBlue Airlines":
                    case "Spirit Airlines":
                    case "Frontier Airlines":
                        // a single (or outbound+inbound) low-cost selection should be compatible with any previously selected flight(s)
                        if (selAirRows.Count == 1)
                        {
                            airline = selAirRow.Vendor;
                            // A single flight only prompts when the trip is multi-city or not
                            // one-way. The user's Yes/No/Cancel answer is returned, and only Yes
                            // lets the caller advance. A single one-way flight returns Yes with no
                            // prompt.
                            if (travRow.MultiCity || !GetTravelPreference(curBookingStage.Key).Air_OneWay)
                                ret = MessageBox.Show("You are selecting a 'low-cost' airline. Please be aware\nthat " + airline + " cannot be paired with any other airlines.\n\n"
                                    + "Would you like to continue with this selection?", "Warning", MessageBoxButtons.YesNoCancel);
                            return ret;
                        }
                        // second check low-cost compatibility
                        if (airline != null && airline != selAirRow.Vendor)
                        {
                            airline = selAirRow.Vendor;
                            return DenySelection(airline);
                        }
                        // the previously recorded low-cost selection should be compatible with this low-cost selection
                        if (airSel)
                        {
                            airline = selAirRow.Vendor;
                            MessageBox.Show("You are selecting a 'low-cost' airline. " + airline + "\ncannot be paired with the airlines you have already selected.\n\n"
                                + "Please make a different selection.", "Make a different selection", MessageBoxButtons.OK);
                            return DialogResult.Cancel;
                        }
                        airline = selAirRow.Vendor;
                        break;
                    default:
                        // any flight can be combined with any other airline
                        airSel = true;
                        // update low-cost compatibility, if already updated
                        if (airline != null)
                            return DenySelection(airline);
                        break;
                }
            } // for
            return ret;
        }

        /// <summary>
        /// Tells the user the low-cost pairing is not allowed and returns Cancel, so the caller
        /// does not advance.
        /// </summary>
        DialogResult DenySelection(string airline)
        {
            MessageBox.Show("You have already previously selected a different 'low-cost' airline.\n" + airline + " cannot be paired with any other airlines.\n\n"
                + "Please make a different selection.", "Make a different selection", MessageBoxButtons.OK);
            return DialogResult.Cancel;
        }

        /// <summary>
        /// Side buttons do nothing while everything is being confirmed. Going back cancels pending
        /// requests before the stage changes.
        /// </summary>
        void btnSpecBack_Click(object sender, EventArgs e)
        {
            if (GetBookingStage() == EldeniaBookingStage.ALL_CONFIRMING)
                return;

            CancelPendingRequests();
            GoToPrevStage();
        }

        void btnSpecStart_Click(object sender, EventArgs e)
        {
            if (GetBookingStage() == EldeniaBookingStage.ALL_CONFIRMING)
                return;
            ShowBookingDialog();
        }

        /// <summary>
        /// In à la carte mode the change dialog is shown, and otherwise the full booking dialog is
        /// reopened.
        /// </summary>
        void btnSpecChange_Click(object sender, EventArgs e)
        {
            if (GetBookingStage() == EldeniaBookingStage.ALL_CONFIRMING)
                return;

            if (alacarte)
                ShowChangeDialog();
            else
                ShowBookingDialog();
        }

        /// <summary>
        /// The button's text decides which part is skipped. That part's options are cleared, and
        /// the next stage is computed as if its summary were already done. Any other text closes
        /// the wizard.
        /// </summary>
        void btnSpecSkip_Click(object sender, EventArgs e)
        {
            long segId = curBookingStage.Key;
            EldeniaBookingStage curStage = GetBookingStage();
            bool isError = false;

            if (curStage == EldeniaBookingStage.ALL_CONFIRMING)
                return;

            string text = btnSpecSkip.Text;
            // The default is always replaced when the text is recognised, and is not used when it
            // isn't.
            KeyValuePair<long, EldeniaBookingStage> stage = new KeyValuePair<long,EldeniaBookingStage>(segId, EldeniaBookingStage.ALL_CONFIRMING);

            if (text == "Skip Flight")
            {
                // The first three flags of ClearOptions pick the air, hotel or car part.
                travRow.ClearOptions(segId, true, false, false, true);
                stage = GetNextStage(segId, EldeniaBookingStage.AIR_SUMMARY);
            }
            else if (text == "Skip Hotel")
            {
                travRow.ClearOptions(segId, false, true, false, true);
                stage = GetNextStage(segId, EldeniaBookingStage.HOTEL_SUMMARY);
            }
            else if (text == "Skip Car")
            {
                travRow.ClearOptions(segId, false, false, true, true);
                stage = GetNextStage(segId, EldeniaBookingStage.CAR_SUMMARY);
            }
            else
                isError = true;

            if (!isError)
            {
                switch (stage.Value)
                {
                    case EldeniaBookingStage.PURCHASE_SUMMARY:
                        // Going to the purchase summary with no selected air, car or hotel rows at
                        // all counts as an error. For example, skipping the only booked part
                        // leaves a total of 0 and closes the wizard.
                        isError = GetSelAirRows().Length + GetSelCarRows().Length + GetSelHotelRows().Length <= 0;
                        break;
                    case EldeniaBookingStage.ALL_CONFIRMING:
                        // When the next stage would be confirmation and something is still
                        // selected, the wizard shows the purchase summary instead.
                        isError = GetSelAirRows().Length + GetSelCarRows().Length + GetSelHotelRows().Length <= 0;
                        if (!isError)
                            stage = new KeyValuePair<long, EldeniaBookingStage>(stage.Key, EldeniaBookingStage.PURCHASE_SUMMARY);
                        break;
                    case EldeniaBookingStage.ERROR:
                        isError = true;
                        break;
                }
            }

                if (!isError)
                {
                    CancelPendingRequests();
                    ProcessStage(stage);
                }
                else
                {
                    // Errors close the wizard with Cancel instead of processing a stage.
                    DialogResult = DialogResult.Cancel;
                    Close();
                }
        }

        /// <summary>
        /// Handles buttons inside the HTML summary page. Setting ReturnValue to true tells the
        /// browser control the click was handled. Ids other than the two checked here are ignored.
        /// </summary>
        void CbkTravelSummaryBtnClicked(object sender, HtmlElementEventArgs e)
        {
            HtmlElement elem = sender as HtmlElement;
            if (elem == null)
                return;
            e.ReturnValue = true;
            if (elem.Id == "btnNext")
                GoToNextStage();
            else if (elem.Id == "btnPsngr")
            {
                // Jumps straight to passenger info, which is redrawn from the stored stage.
                SetBookingStage(EldeniaBookingStage.PSNGR_INFO);
                RefreshTravel();
            }
        }

        /// <summary>
        /// Draws the page for the stored stage and segment. Stages not listed here, such as search,
        /// pricing or confirming, draw nothing.
        /// </summary>
        public void RefreshTravel()
        {
            Cursor.Current = Cursors.WaitCursor;

            long segId = curBookingStage.Key;
            EldeniaBookingStage stage = GetBookingStage();

            try
            {
                switch (stage)
                {
                    case EldeniaBookingStage.AIR_RESULTS:
                        ShowAirResultsGrouped(segId);
                        break;
                    case EldeniaBookingStage.AIR_IN_RESULTS:
                        ShowAirResults(segId, true);
                        break;
                    case EldeniaBookingStage.AIR_OUT_RESULTS:
                        ShowAirResults(segId, false);
                        break;
                    case EldeniaBookingStage.AIR_SUMMARY:
                        ShowAirSummary(segId);
                        break;
                    case EldeniaBookingStage.HOTEL_RESULTS:
                        ShowHotelResults(segId);
                        break;
                    case EldeniaBookingStage.HOTEL_ROOM_RESULTS:
                        ShowHotelRoomSel(segId);
                        break;
                    case EldeniaBookingStage.HOTEL_SUMMARY:
                        ShowHotelSummary(segId);
                        break;
                    case EldeniaBookingStage.CAR_RESULTS:
                        ShowCarResults(segId);
                        break;
                    case EldeniaBookingStage.CAR_SUMMARY:
                        ShowCarSummary(segId);
                        break;
                    case EldeniaBookingStage.ALL_RESULTS:
                        ShowNonAlacarteResults(segId);
                        break;
                    case EldeniaBookingStage.ALL_SUMMARY:
                    case EldeniaBookingStage.PURCHASE_SUMMARY:
                        ShowTravelSummary();
                        break;
                    case EldeniaBookingStage.PSNGR_INFO:
                        ShowPsngrInfo();
                        break;
                }
            }
            catch (Exception e)
            {
                Logger.Default.Error("Exception in RefreshTravel (3): " + e.Message);
                ShowErr(e.Message);
                DialogResult = DialogResult.Cancel;
                Close();
            }

            // Restores the wait cursor set at the start, including after a failure.
            Cursor.Current = Cursors.Default;
        }

        // Returns true if parse successful, can proceed to next stage, or false if error
        bool GoToNextStage()
        {
            Cursor.Current = Cursors.WaitCursor;
            Cursor.Show();

            return ProcessStage(GetNextStage(curBookingStage));
        }

        /// <summary>
        /// Before stepping back, the work of the current stage is undone. Air, hotel and car result
        /// stages clear that part's options, while the outbound air stage clears a selection
        /// instead.
        /// </summary>
        bool GoToPrevStage()
        {
            Cursor.Current = Cursors.WaitCursor;
            Cursor.Show();

            long segId = curBookingStage.Key;
            EldeniaBookingStage curStage = curBookingStage.Value;

            switch (curStage)
            {
                case EldeniaBookingStage.AIR_IN_RESULTS:
                case EldeniaBookingStage.AIR_RESULTS:
                    travRow.ClearOptions(segId, true, false, false, true);
                    break;
                case EldeniaBookingStage.AIR_OUT_RESULTS:
                    travRow.ClearSelection(segId, false, true, false, false);
                    break;
                case EldeniaBookingStage.HOTEL_RESULTS:
                    travRow.ClearOptions(segId, false, true, false, true);
                    break;
                case EldeniaBookingStage.CAR_RESULTS:
                    travRow.ClearOptions(segId, false, false, true, true);
                    break;
                default:
                    break;
            }

            return ProcessStage(GetPrevStage(curBookingStage));
        }

        /// <summary>
        /// Runs one stage for its segment. Search and pricing stages start that work and leave the
        /// stored stage unchanged. Result and summary stages store the stage and redraw. The result
        /// starts as true and only the ERROR stage sets it to false.
        /// </summary>
        bool ProcessStage(KeyValuePair<long, EldeniaBookingStage> stage)
        {
            bool isError = true;

            long segId = stage.Key;
            EldeniaBookingStage curStage = stage.Value;

            // Back, Start and Feedback always show, while Skip and Change show only in à la carte
            // mode.
            btnSpecBack.Visible = btnSpecStart.Visible = btnSpecFeedback.Visible = true;
            btnSpecSkip.Visible = btnSpecChange.Visible = alacarte;
            btnSpecChange.Enabled = ButtonEnabled.True;

            switch (curStage)
            {
                case EldeniaBookingStage.LOCATION_SEARCH:
                case EldeniaBookingStage.NONE:
                    ShowBookingDialog();
                    break;
                // AddInternal's three flags choose the air, hotel and car searches, in that order.
                case EldeniaBookingStage.AIR_IN_SEARCH:
                    AddInternal(segId, true, false, false);
                    break;
                case EldeniaBookingStage.AIR_OUT_SEARCH:
                    AirArvSearch();
                    break;
                case EldeniaBookingStage.AIR_IN_PRICE:
                case EldeniaBookingStage.AIR_OUT_PRICE:
                    PriceTravel(segId, true, false, false);
                    break;
                case EldeniaBookingStage.HOTEL_SEARCH:
                    AddInternal(segId, false, true, false);
                    break;
                case EldeniaBookingStage.HOTEL_PRICE:
                    TravelDB.HotelResvRow curHotRow = GetSelHotelRow(segId);
                    // Without a selected hotel the stage is left unchanged.
                    if (curHotRow == null)
                        break;
                    // An already priced hotel skips pricing and goes straight to the following
                    // stage. The result of that nested call is not passed on.
                    if (curHotRow.State == "Priced")
                    {
                        ProcessStage(GetNextStage(stage));
                        break;
                    }
                    PriceTravel(segId, false, true, false);
                    break;
                case EldeniaBookingStage.HOTEL_ROOM_PRICE:
                    TravelDB.HotelResvRow selHotRow = GetSelHotelRow(segId);
                    if (selHotRow == null)
                        break;
                    HotelResvData hotData = selHotRow.HotelResvData;
                    // Pricing needs the stored SelRoomId to match a room in the hotel's data, and
                    // otherwise nothing happens.
                    TravelService.HotelRoomInfo avlblRoom = hotData.GetRoomById(hotData.SelRoomId);
                    if (avlblRoom == null)
                        break;
                    PriceHotelRoom(selHotRow, hotData.SelRoomId);
                    break;
                case EldeniaBookingStage.CAR_SEARCH:
                    AddInternal(segId, false, false, true);
                    break;
                case EldeniaBookingStage.CAR_PRICE:
                    TravelDB.CarResvRow curCarRow = GetSelCarRow(segId);
                    if (curCarRow == null)
                        break;
                    // As with hotels, an already priced car passes straight to the next stage.
                    if (curCarRow.State == "Priced")
                    {
                        ProcessStage(GetNextStage(stage));
                        break;
                    }
                    PriceTravel(segId, false, false, true);
                    break;
                case EldeniaBookingStage.ALL_SEARCH:
                    // The segment's preference flags choose which parts the combined search
                    // covers.
                    TravelEventPreference pref = GetTravelPreference(segId);
                    AddInternal(segId, pref.Air, pref.Hotel, pref.Auto);
                    break;
                case EldeniaBookingStage.ALL_PRICE:
                   // Everything counts as priced only when each selected flight has a nonzero
                   // price with a known price rank and each hotel and car is unset, Selected or
                   // Priced. One failing row triggers pricing of all three parts.
                   bool priced = true;


                   Array.ForEach(GetSelAirRows(), airRow =>
                       {
                            TravelService.AirPriceRank priceRank;
                            if (airRow.major_Price == 0 || Helper.TryGetPriceRank(airRow.major_Price, out priceRank) == false)
                                priced = false;
                   });

                   Array.ForEach(GetSelHotelRows(), hotRow =>
                       {
                           if (hotRow.State != null && hotRow.State != TravelDB.TravelSegRow.State_Selected && hotRow.State != TravelDB.TravelSegRow.State_Priced)
                               priced = false;
                   });

                   Array.ForEach(GetSelCarRows(), carRow =>
                   {
                       if (carRow.State != null && carRow.State != TravelDB.TravelSegRow.State_Selected && carRow.State != TravelDB.TravelSegRow.State_Priced)
                           priced = false;
                   });

                    // When all is priced, the ALL_PRICE stage itself is stored and redrawn, and
                    // RefreshTravel has no page for that stage.
                    if (priced)
                    {
                        SetBookingStage(segId, curStage);
                        RefreshTravel();
                    }
                    else
                        PriceTravel(segId, true, true, true);
                    break;
                case EldeniaBookingStage.PSNGR_INFO:
                    ShowPsngrInfo();
                    break;
                // Every confirming stage runs the same confirmation.
                case EldeniaBookingStage.AIR_CONFIRMING:
                case EldeniaBookingStage.HOTEL_CONFIRMING:
                case EldeniaBookingStage.CAR_CONFIRMING:
                case EldeniaBookingStage.ALL_CONFIRMING:
                    ConfirmTravel();
                    break;
                case EldeniaBookingStage.ERROR:
                    isError = false;
                    break;
                case EldeniaBookingStage.AIR_IN_RESULTS:
                case EldeniaBookingStage.AIR_OUT_RESULTS:
                case EldeniaBookingStage.AIR_RESULTS:
                case EldeniaBookingStage.AIR_SUMMARY:
                    // For some reason, "Skip" button doesn't function properly compared to "Next>" button...
                    if (travRow.MultiCity)
                        btnSpecSkip.Visible = false;

                    // The stage must be stored before RefreshTravel, which reads it back to decide
                    // what to draw.
                    SetBookingStage(segId, curStage);
                    RefreshTravel();
                    break;
                case EldeniaBookingStage.HOTEL_RESULTS:
                case EldeniaBookingStage.HOTEL_ROOM_RESULTS:
                case EldeniaBookingStage.HOTEL_SUMMARY:
                case EldeniaBookingStage.CAR_RESULTS:
                case EldeniaBookingStage.CAR_SUMMARY:
                case EldeniaBookingStage.ALL_RESULTS:
                case EldeniaBookingStage.ALL_SUMMARY:
                case EldeniaBookingStage.PURCHASE_SUMMARY:
                    SetBookingStage(segId, curStage);
                    RefreshTravel();
                    break;
            }

            return isError;
        }

        /// <summary>
        /// Unpacks the segment id and stage and passes them to the two-argument GetNextStage.
        /// </summary>
        KeyValuePair<long, EldeniaBookingStage> GetNextStage(KeyValuePair<long, EldeniaBookingStage> curStage)
        {
            return GetNextStage(curStage.Key, curStage.Value);
        }
    }
}
