/*
 * Builds and drives the package results grid, in which each row joins a flight pair, a hotel
 * choice and a car choice under one itinerary id. ShowNonAlacarteResults creates the columns and
 * gets one row per itinerary from GetNonAlacarteRow. It fills the hotel and car combo cells ranked
 * by score, prices each row through travRow, then sorts the grid and selects the top row. When a
 * combo cell is edited, the editing-control hook attaches CbkComboBoxSelectedIndexChanged, which
 * stores the chosen item in cbSelItem and sends it to SetTravelOption; CellParsing then writes
 * that same item back into the cell. The rest handles header-click sorting, flashing the taskbar
 * when the form opens in the background, confirming a close, and updating progress and headings
 * for each booking stage.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Globalization;
using System.Timers;
using log4net;
using TravelService;
using ComponentFactory.Krypton.Toolkit;
using System.Runtime.InteropServices;
using Pinvoke;

namespace SelvoTix
{
    public partial class FormBookingWizard : Form, ITravelManager
    {
        /// <summary>
        /// Rows come from the unconfirmed air, hotel and car rows of travRow; segId is used only to
        /// look up the travel preference.
        /// </summary>
        private void ShowNonAlacarteResults(long segId)
        {
            DataGridViewTextBoxColumn txtBoxColumn;
            KryptonDataGridViewButtonColumn btnColumn;
            DataGridViewComboBoxColumn comboColumn;

            var travelPref = GetTravelPreference(segId);

            // Show NonAlacarte results.

            this.hdrGroupResv.ValuesPrimary.Image = Resources.globe16;
            this.hdrGroupResv.ValuesPrimary.Heading = "Select your Itinerary";          

            // Columns are added in a fixed order: Id, Score, Air, Hotel, Car, Cost, Select.
            // GetNonAlacarteRow reads Cells[0] as the itinerary id and passes its row values
            // positionally, so reordering these columns breaks both.
            this.ResetDataGridResv();
            // The grid is editable so the hotel and car combo cells can be changed; the Air and
            // Cost columns are made read-only one by one.
            this.kDataGridResv.ReadOnly = false;            

            txtBoxColumn = new DataGridViewTextBoxColumn();
            // The hidden Id column holds the itinerary id that groups air, hotel and car rows into
            // one grid row.
            txtBoxColumn.Name = "Id";
            txtBoxColumn.Visible = false;
            this.kDataGridResv.Columns.Add(txtBoxColumn);

            txtBoxColumn = new DataGridViewTextBoxColumn();
            txtBoxColumn.Name = "Score";
            txtBoxColumn.HeaderText = "TripMatch";
            txtBoxColumn.Resizable = DataGridViewTriState.False;
            txtBoxColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.ColumnHeader;
            txtBoxColumn.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            // P0 shows the score as a whole percent, so 0.75 displays as 75%. The column stays
            // hidden but is still used for sorting.
            txtBoxColumn.DefaultCellStyle.Format = "P0";
            txtBoxColumn.ToolTipText = ToolTip_TripMatch;
            txtBoxColumn.CellTemplate.ToolTipText = ToolTip_TripMatch;
            txtBoxColumn.Visible = false;
            this.kDataGridResv.Columns.Add(txtBoxColumn);

            txtBoxColumn = new DataGridViewTextBoxColumn();
            txtBoxColumn.Name = "Air";
            txtBoxColumn.HeaderText = "Flight";
            txtBoxColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            txtBoxColumn.ReadOnly = true;
            txtBoxColumn.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
            txtBoxColumn.DefaultCellStyle.WrapMode = DataGridViewTriState.True;
            txtBoxColumn.ReadOnly = true;
            this.kDataGridResv.Columns.Add(txtBoxColumn);

            // Items in the hotel and car combo cells are EldeniaTagItem objects. Sorting is turned
            // off, so these columns can't be sorted by clicking their headers.
            comboColumn = new DataGridViewComboBoxColumn();
            comboColumn.Name = "Hotel";
            comboColumn.HeaderText = "Hotel";
            comboColumn.MaxDropDownItems = 10;
            comboColumn.Resizable = DataGridViewTriState.True;
            comboColumn.FlatStyle = FlatStyle.Flat;
            comboColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            comboColumn.FillWeight = 75;
            comboColumn.SortMode = DataGridViewColumnSortMode.NotSortable;

            this.kDataGridResv.Columns.Add(comboColumn);

            comboColumn = new DataGridViewComboBoxColumn();
            comboColumn.Name = "Car";
            comboColumn.HeaderText = "Car";
            comboColumn.MaxDropDownItems = 10;
            comboColumn.Resizable = DataGridViewTriState.True;
            comboColumn.FlatStyle = FlatStyle.Flat;
            comboColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            comboColumn.SortMode = DataGridViewColumnSortMode.NotSortable;
            comboColumn.FillWeight = 75;

            this.kDataGridResv.Columns.Add(comboColumn);

            txtBoxColumn = new DataGridViewTextBoxColumn();
            txtBoxColumn.Name = "Cost";
            txtBoxColumn.HeaderText = "Cost";
            txtBoxColumn.Resizable = DataGridViewTriState.False;
            txtBoxColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            
            txtBoxColumn.DefaultCellStyle.ForeColor = Color.Maroon;
            // C0 shows the cost as currency with no decimals.
            txtBoxColumn.DefaultCellStyle.Format = "C0";
            txtBoxColumn.ReadOnly = true;
            this.kDataGridResv.Columns.Add(txtBoxColumn);

            btnColumn = new KryptonDataGridViewButtonColumn();
            btnColumn.Name = "Select";
            btnColumn.HeaderText = string.Empty;
            btnColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            btnColumn.Resizable = DataGridViewTriState.False;
            this.kDataGridResv.Columns.Add(btnColumn);

            // Each flag turns true once its loop adds data, and it decides whether that column is
            // visible at the end.
            var hasAir = false;
            var hasHotel = false;
            var hasCar = false;

            //Air
            var airs = travRow.GetUnConfAirRows();
            //Hotel
            var hotels = travRow.GetUnConfHotelRows();
            //Car
            var cars = travRow.GetUnConfCarRows();
            DataGridViewRow dgr = null;
            DataGridViewComboBoxCell dgcb = null;
            CultureInfo ci = null;
            
            // Several air rows can share an itinerary. Only the first one creates the grid row and
            // fills it; later ones find the row already there and are skipped.
            for (int n = 0; n < airs.Length; n++)
            {
                dgr = this.GetNonAlacarteRow(airs[n].ItineraryId, out bool createdNew);

                if (createdNew)
                {
                    hasAir = true;

                    // Within this row's itinerary, the NODEP group match gives the first flight and
                    // any other group gives the second. Both are looked up per itinerary, so each
                    // new row gets its own pair.
                    var airRow = Array.Find(airs, (TravelDB.AirResvRow r) => { return r.ItineraryId == airs[n].ItineraryId && 0 == FormBookingWizard.EldeniaItineraryComparer.ItineraryCompare(r.ItinGrp, EldeniaItineraryGroup.NODEP); });
                    var airNRow = Array.Find(airs, (TravelDB.AirResvRow r) => { return r.ItineraryId == airs[n].ItineraryId && 0 != FormBookingWizard.EldeniaItineraryComparer.ItineraryCompare(r.ItinGrp, EldeniaItineraryGroup.NODEP); });
                    // With no NODEP flight in the itinerary, the Air cell stays null and the score
                    // stays at the 0.0f set when the row was created.
                    if (null != airRow)
                    {
                        var aStr = airRow.DataGridColumnSummary;
                        if (null != airNRow)
                        {
                            aStr += "\n" + airNRow.DataGridColumnSummary;
                        }

                        // Tag1 carries the first flight's record locator and Tag2 the second's, or
                        // null. The pricing pass later passes both to ComputeTotalPrice.
                        dgr.Cells["Air"].Value = new EldeniaTagItem(aStr, airRow.RecLocator, airNRow != null ? airNRow.RecLocator : null);
                        var aScore = airRow.AirResvData.Score;
                        var naScore = airNRow != null ? airNRow.AirResvData.Score : null;
                        // A missing score counts as 0. For example, scores of 0.40 and 0.35 sum to
                        // 0.75, which shows as 75%.
                        var score = (aScore != null ? aScore.TotalScore : 0) + (naScore != null ? naScore.TotalScore : 0);
                        dgr.Cells["Score"].Value = score;
                        dgr.Cells["Select"].Value = "Click to Price";
                    }
                }
            }

            //Hotel
            for (int n=0; n<hotels.Length; n++)
            {
                // A hotel is added to its itinerary's row, and that row is created here if no
                // flight made it.
                var trHt = hotels[n];
                var htRsp = trHt.HotelResvData;
                var htCategory = htRsp.DisplayGroup != null ? htRsp.DisplayGroup.Type : string.Empty;
                var htScore = htRsp.Score != null ? htRsp.Score.TotalScore : 0;
                // The normalized group score is stored as Tag2 and is the key the combo items are
                // ranked by.
                var htGrpScr = this.NormalizeGroupScore(htCategory, htScore);

                hasHotel = true;
                dgr = this.GetNonAlacarteRow(trHt.ItineraryId, out bool createdNew);
                dgr.Cells["Select"].Value = "Click to Price";

                dgcb = (DataGridViewComboBoxCell)dgr.Cells["Hotel"];
                var tri = new EldeniaTagItem(trHt.Vendor, trHt.RecLocator, htGrpScr);

                // The scan stops at the first item whose score is lower than the new one and
                // inserts before it, so items stay in descending order and equal scores keep their
                // arrival order. With [0.9, 0.5] and a new 0.7, the scan stops at index 1, giving
                // [0.9, 0.7, 0.5].
                int nNdx = 0;
                for (; nNdx < dgcb.Items.Count; nNdx++)
                {
                    EldeniaTagItem rti = (EldeniaTagItem)dgcb.Items[nNdx];
                    if (htGrpScr > (float)rti.Tag2)
                        break;
                }
                if (nNdx == dgcb.Items.Count)
                    dgcb.Items.Add(tri);
                else
                    dgcb.Items.Insert(nNdx, tri);
            }

            //Car
            for (int n=0; n<cars.Length; n++)
            {
                // Cars are grouped and ranked the same way as hotels; the label joins vendor and
                // type.
                var crResv = cars[n];
                var crRsp = crResv.CarResvData;
                var crCategory = crRsp.DisplayGroup != null ? crRsp.DisplayGroup.Type : string.Empty;
                var crScore = crRsp.Score != null ? crRsp.Score.TotalScore : 0;
                var crGrpScr = this.NormalizeGroupScore(crCategory, crScore);

                hasCar = true;
                dgr = this.GetNonAlacarteRow(crResv.ItineraryId, out bool createdNew);
                dgr.Cells["Select"].Value = "Click to Price";

                dgcb = (DataGridViewComboBoxCell)dgr.Cells["Car"];
                var tri = new EldeniaTagItem(crResv.Vendor + " " + crResv.Type, crResv.RecLocator, crGrpScr);

                // Same descending insertion as for hotels. Every item here has a float Tag2,
                // because the opt-out entries are only appended after both loops.
                int nNdx = 0;
                for (; nNdx < dgcb.Items.Count; nNdx++)
                {
                    EldeniaTagItem rti = (EldeniaTagItem)dgcb.Items[nNdx];
                    if (crGrpScr > (float)rti.Tag2)
                        break;
                }
                if (nNdx == dgcb.Items.Count)
                    dgcb.Items.Add(tri);
                else
                    dgcb.Items.Insert(nNdx, tri);
            }

            // Each row gets its opt-out entries, a default choice, a dropdown style and a price.
            for (int n = 0; n < this.kDataGridResv.Rows.Count; n++)
            {
                dgcb = (DataGridViewComboBoxCell)this.kDataGridResv.Rows[n].Cells["Hotel"];
                int nCount = dgcb.Items.Count;
                // The opt-out entry is added only when at least one real hotel exists and the
                // preference doesn't require one. It is appended last with an empty locator and
                // score 0, so Items[0] stays the best-scored real hotel.
                if (nCount > 0 && !travelPref.Hotel)
                {
                    dgcb.Items.Add(new EldeniaTagItem("I don't need a hotel", string.Empty, 0.0f));
                    nCount++;
                }

                // With one hotel and the opt-out, nCount is 2 and a dropdown is shown. A single
                // item gives a read-only cell with no button, and an empty list leaves the value
                // null.
                dgcb.Value = nCount > 0 ? dgcb.Items[0] : null;
                dgcb.DisplayStyle = nCount > 1 ? DataGridViewComboBoxDisplayStyle.DropDownButton : DataGridViewComboBoxDisplayStyle.Nothing;
                dgcb.ReadOnly = nCount <= 1;


                dgcb = (DataGridViewComboBoxCell)this.kDataGridResv.Rows[n].Cells["Car"];
                nCount = dgcb.Items.Count;
                if (nCount > 0 && !travelPref.Auto)
                {
                    dgcb.Items.Add(new EldeniaTagItem("I don't need a car", string.Empty, 0.0f));
                    nCount++;
                }

                dgcb.Value = nCount > 0 ? dgcb.Items[0] : null;
                dgcb.DisplayStyle = nCount > 1 ? DataGridViewComboBoxDisplayStyle.DropDownButton : DataGridViewComboBoxDisplayStyle.Nothing;
                dgcb.ReadOnly = nCount <= 1;

                // The price uses the current selections: the air item's two locators, and the
                // hotel and car locators, which are an empty string for an opt-out.
                var air = (EldeniaTagItem)this.kDataGridResv.Rows[n].Cells["Air"].Value;
                var ht = (EldeniaTagItem)this.kDataGridResv.Rows[n].Cells["Hotel"].Value;
                var cr = (EldeniaTagItem)this.kDataGridResv.Rows[n].Cells["Car"].Value;
                // A cell with no item passes null for its locator.
                var cost = travRow.ComputeTotalPrice(air != null ? (String)air.Tag1 : null, air != null ? (String)air.Tag2 : null, ht != null ? (String)ht.Tag1 : null, cr != null ? (String)cr.Tag1 : null);
                this.kDataGridResv["Cost", n].Value = cost;


            }

            // Columns with no data in any row are hidden.
            this.kDataGridResv.Columns["Air"].Visible = hasAir;
            this.kDataGridResv.Columns["Hotel"].Visible = hasHotel;
            this.kDataGridResv.Columns["Car"].Visible = hasCar;

            if (this.kDataGridResv.Rows.Count > 0)
            {
                this.kDataGridResv.Columns["Cost"].DefaultCellStyle.FormatProvider = ci;

                // Sort by score if there are scores; otherwise sort by cost.
                var scored = (float)this.kDataGridResv["Score", 0].Value > 0;
                // The choice looks only at the first row's score, before sorting. If it is 0, rows
                // are ordered by ascending cost instead of descending TripMatch.
                var dgvCol = scored ? this.kDataGridResv.Columns["Score"] : this.kDataGridResv.Columns["Cost"];
                var lsdDir = scored ? ListSortDirection.Descending : ListSortDirection.Ascending;
                var sortDir = scored ? SortOrder.Descending : SortOrder.Ascending;
                if (null != dgvCol)
                {
                    // After sorting, the header glyph is set to match the direction used.
                    this.kDataGridResv.Sort(dgvCol, lsdDir);
                    dgvCol.HeaderCell.SortGlyphDirection = sortDir;
                }

                // The top row is selected and the selection handler is called directly, so
                // whatever that handler updates reflects the initial choice.
                this.kDataGridResv.Rows[0].Selected = true;
                this.kDataGridResv_SelectionChanged(this.kDataGridResv, EventArgs.Empty);
            }

            // Switches the navigator to the reservation page.
            this.kNavMain.SelectedPage = this.kPageResv;

        }

        /// <summary>
        /// Scans every row for one whose first cell equals itId, so each call takes time in line
        /// with the row count. If none matches, it appends a row; createdNew tells the caller which
        /// case happened.
        /// </summary>
        private DataGridViewRow GetNonAlacarteRow(String itId, out bool createdNew)
        {
            int n = 0;
            for (; n < this.kDataGridResv.Rows.Count; n++)
            {
                var itin = (string)this.kDataGridResv.Rows[n].Cells[0].Value;
                if (null != itin && itin.Equals(itId))
                {
                    createdNew = false;
                    return this.kDataGridResv.Rows[n];
                }
            }

            // The values follow the column order exactly. Score starts as 0.0f so the later
            // (float) cast works for rows without a flight, and Select gets its button text here.
            n = this.kDataGridResv.Rows.Add(itId, 0.0f, null, null, null, "", "Select");
            createdNew = true;
            return this.kDataGridResv.Rows[n];
        }

        /// <summary>
        /// Runs on the grid's editing combo box. The current cell's column decides whether the
        /// choice is a hotel or a car. The item is kept in cbSelItem for CellParsing, and its Tag1
        /// locator goes to SetTravelOption; for an opt-out entry that locator is an empty string.
        /// </summary>
        private void CbkComboBoxSelectedIndexChanged(Object sender, EventArgs e)
        {
            ComboBox cb = (ComboBox)sender;
            DataGridViewCell dgvCell = this.kDataGridResv.CurrentCell;
            // The segment id comes from the current booking stage, not from the row being edited.
            long segId = curBookingStage.Key;

            if (dgvCell.ColumnIndex == this.kDataGridResv.Columns["Hotel"].Index)
            {
                this.cbSelItem = (EldeniaTagItem)cb.SelectedItem;
                if (null != this.cbSelItem)
                    this.SetTravelOption(segId, (String)this.cbSelItem.Tag1, EldeniaTravelSegType.HOTEL_IN);
            }
            else if (dgvCell.ColumnIndex == this.kDataGridResv.Columns["Car"].Index)
            {
                this.cbSelItem = (EldeniaTagItem)cb.SelectedItem;
                if (null != this.cbSelItem)
                    this.SetTravelOption(segId, (String)this.cbSelItem.Tag1, EldeniaTravelSegType.CAR_IN);
            }
        }

        /// <summary>
        /// When the form opens without being in the foreground, its taskbar button is flashed.
        /// </summary>
        private void FormItineraryWizard_Shown(object sender, EventArgs e)
        {
            if (!this.IsForegroundWindow())
                FlashWindow();
        }

        /// <summary>
        /// A minimized form never counts as foreground. Otherwise the foreground window must be
        /// this form or its owner; with no owner, the comparison is against IntPtr.Zero.
        /// </summary>
        public bool IsForegroundWindow()
        {
            if (this.WindowState == FormWindowState.Minimized)
                return false;

            IntPtr owner = (this.owner != null) ? this.owner.Handle : System.IntPtr.Zero;
            IntPtr fgwnd = Win32.GetForegroundWindow();
            return (fgwnd == this.Handle || fgwnd == owner);

        }

        public void FlashWindow()
        {
            // FlashWindowEx needs cbSize set to the marshalled size of the structure.
            FLASHWINFO fi = new FLASHWINFO();
            fi.cbSize = Convert.ToUInt32(Marshal.SizeOf(typeof(FLASHWINFO)));
            fi.hwnd = this.Handle;
            // FLASHW_TRAY | FLASHW_TIMERNOFG
            fi.dwFlags = 14;
            Win32.FlashWindowEx(ref fi);

        }
        /// <summary>
        /// The checks run in order. OK or Abort cancels pending requests and closes without asking.
        /// A missing travel record, or a Cancel during the location search, closes silently.
        /// Otherwise the user is asked to confirm the cancel.
        /// </summary>
        private void FormItineraryWizard_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (this.DialogResult == DialogResult.OK || this.DialogResult == DialogResult.Abort)
            {
                this.CancelPendingRequests();
                return;
            }

            if (null == TravelEngine.DB.Travel.FindById(travelId))
                return;

            // Ignore when we have no travel options.
            if (EldeniaBookingStage.LOCATION_SEARCH == this.GetBookingStage() && DialogResult.Cancel == this.DialogResult)
                return;


            if (null != this.travReqCtx)
            {
                // While a confirm request is still pending, a message is shown and the handler
                // returns. e.Cancel is not set, so the close goes ahead without the cancel dialog.
                if ((EldeniaReqCmd.CONFIRM_EVENT == this.travReqCtx.cmd) && "STATE_CONFIRM_QUERY_PENDING" == this.travRow.State)
                {
                    MessageBox.Show("Your travel confirmation is being processed.", TravelEngine.RSI_PRODUCT_NAME, MessageBoxButtons.OK);
                    return;
                }
            }

            FormItineraryCancel itineraryCancel = new FormItineraryCancel();
            // Cancel from the dialog means the user backed out, so e.Cancel keeps the wizard open.
            if (DialogResult.Cancel == itineraryCancel.ShowDialog(this))
            {
                itineraryCancel.Dispose();

                // Do not close if form item canabcel return value Cancel!!!
                // Hopefully the dialog return value of the itinerary cancel
                // form is Cancel because the user decided to cancel the
                // cancel operation. 

                e.Cancel = true;
                return;
            }

            //// Send Usability feedback
            this.CancelPendingRequests();
            // The feedback is read before the dialog is disposed and is tagged with the stage the
            // user left at.
            this.TravelServiceFeedback = itineraryCancel.TravelServiceFeedback;
            if (TravelServiceFeedback != null)
            {
                this.TravelServiceFeedback.ClientBookingStage = this.GetBookingStage().ToString();
            }
            itineraryCancel.Dispose();
            // Setting Cancel lets the caller of the wizard see that the booking was abandoned.
            this.DialogResult = DialogResult.Cancel;
        }

        /// <summary>
        /// The grid reuses its editing combo box, so the handler is removed before it is added to
        /// keep it attached only once. In a la carte mode no handler is attached.
        /// </summary>
        private void kDataGridResv_EditingControlShowing(object sender, DataGridViewEditingControlShowingEventArgs e)
        {
            if (this.alacarte)
                return;

            ComboBox combo = e.Control as ComboBox;

            if (combo != null)
            {
                combo.SelectedIndexChanged -= new EventHandler(CbkComboBoxSelectedIndexChanged);
                combo.SelectedIndexChanged += new EventHandler(CbkComboBoxSelectedIndexChanged);
            }
        }

        private void kDataGridResv_CellParsing(object sender, DataGridViewCellParsingEventArgs e)
        {
            if (this.alacarte)
                return;

            // Any exception is logged and parsing keeps its default result.
            try
            {
                if (e.ColumnIndex == this.kDataGridResv.Columns["Hotel"].Index ||
                    e.ColumnIndex == this.kDataGridResv.Columns["Car"].Index)
                {
                    // The displayed text cannot be parsed back into a EldeniaTagItem, so the item
                    // captured in the SelectedIndexChanged handler is written into the cell
                    // instead.
                    e.Value = this.cbSelItem;
                    e.ParsingApplied = true;
                }
            }
            catch (Exception ex)
            {
                Logger.Default.Error("Exception in kDataGridResv_CellParsing: " + ex.Message);
            }
        }

        /// <summary>
        /// Header clicks on Select do nothing. A Distance column is sorted by a custom comparer,
        /// and any other click clears the Distance glyph.
        /// </summary>
        private void kDataGridResv_ColumnHeaderMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            if (e.ColumnIndex < 0)
                return;
            
            DataGridViewColumn dgvCol = this.kDataGridResv.Columns[e.ColumnIndex];

            if (dgvCol.Name.Equals("Select"))
                return;

            SortOrder sortOrder;
            if (dgvCol.Name.Equals("Distance"))
            {
                sortOrder = dgvCol.HeaderCell.SortGlyphDirection;
                // The direction toggles: None or Descending becomes Ascending, and Ascending
                // becomes Descending.
                sortOrder = (sortOrder == SortOrder.None || sortOrder == SortOrder.Descending) ? SortOrder.Ascending : SortOrder.Descending;
                this.kDataGridResv.Sort(new EldeniaDgvProximityComparer(sortOrder));
                dgvCol.HeaderCell.SortGlyphDirection = sortOrder;
                return;
            }

            // With no state filter this takes the last column of any kind, then walks back until
            // it finds Distance or runs out of columns.
            DataGridViewColumn last = this.kDataGridResv.Columns.GetLastColumn(DataGridViewElementStates.None, DataGridViewElementStates.None);
            while (null != last && "Distance" != last.Name)
            {
                last = this.kDataGridResv.Columns.GetPreviousColumn(last, DataGridViewElementStates.None, DataGridViewElementStates.None);
            }

            if (null != last)
                last.HeaderCell.SortGlyphDirection = SortOrder.None;
        }

        /// <summary>
        /// A status other than "Progress" fills the bar and returns without changing the label or
        /// the page. A "Progress" status steps the bar, updates the label, sets the heading and
        /// skip button for the current stage, and shows the status page.
        /// </summary>
        public void ShowTravelStatus(String statusType, String statusDesc, long segId)
        {
            const bool stopProgress = true;

            // stopProgress is always true, so this test is just statusType != "Progress".
            if (stopProgress == (statusType != "Progress"))
            {
                this.progBarStatus.Value = this.progBarStatus.MaxValue;
                this.progBarStatus.Update();
                return;
            }

            // A full bar wraps back to its minimum, so repeated progress steps keep cycling.
            if (this.progBarStatus.Value >= this.progBarStatus.MaxValue)
                this.progBarStatus.Value = this.progBarStatus.MinValue;

            this.progBarStatus.PerformStep();
            this.labelStatus.Text = statusDesc;


            String sAir = null;
            String dAir = null;
            String htLoc = null;
            String crLoc = null;

            switch (GetBookingStage())
            {
                case EldeniaBookingStage.NONE:
                case EldeniaBookingStage.LOCATION_SEARCH:

                    this.hdrGroupResv.ValuesPrimary.Image = null;
                    this.hdrGroupResv.ValuesPrimary.Heading = String.Empty;
                    break;

                case EldeniaBookingStage.AIR_OUT_SEARCH:
                case EldeniaBookingStage.AIR_IN_SEARCH:

                    // The route is added only when both airports are known, giving a heading such
                    // as "Searching for Flights" followed by the two airports joined by "to".
                    this.GetDepArvAirAirports(segId, out sAir, out dAir);
                    this.hdrGroupResv.ValuesPrimary.Image = Resources.air16;
                    this.hdrGroupResv.ValuesPrimary.Heading = "Searching for Flights";
                    if (!String.IsNullOrEmpty(sAir) && !String.IsNullOrEmpty(dAir))
                        this.hdrGroupResv.ValuesPrimary.Heading += " " + sAir + " to " + dAir;
                    // For multi-city trips the skip button is hidden rather than relabelled.
                    if (travRow.MultiCity)
                        this.btnSpecSkip.Visible = false;
                    else
                        this.btnSpecSkip.Text = "Skip Flight";

                    break;
                
                case EldeniaBookingStage.HOTEL_SEARCH:

                    htLoc = this.GetHotelLocation(segId);
                    this.hdrGroupResv.ValuesPrimary.Image = Resources.hotel16;
                    this.hdrGroupResv.ValuesPrimary.Heading = "Searching for Hotels";
                    if (!String.IsNullOrEmpty(htLoc))
                        this.hdrGroupResv.ValuesPrimary.Heading += " near " + htLoc;
                    this.btnSpecSkip.Text = "Skip Hotel";

                    break;
                
                case EldeniaBookingStage.CAR_SEARCH:

                    crLoc = this.GetCarLocation(segId);
                    this.hdrGroupResv.ValuesPrimary.Image = Resources.car16;
                    this.hdrGroupResv.ValuesPrimary.Heading = "Searching for Cars";
                    if (!String.IsNullOrEmpty(crLoc))
                        this.hdrGroupResv.ValuesPrimary.Heading += " near " + crLoc;
                    this.btnSpecSkip.Text = "Skip Car";

                    break;
                
                case EldeniaBookingStage.ALL_SEARCH:
                    this.hdrGroupResv.ValuesPrimary.Image = Resources.globe16;
                    this.hdrGroupResv.ValuesPrimary.Heading = "Searching for Your Travel Options";
                    break;
                
                case EldeniaBookingStage.AIR_OUT_RESULTS:
                case EldeniaBookingStage.AIR_IN_RESULTS:
                case EldeniaBookingStage.AIR_RESULTS:
                case EldeniaBookingStage.AIR_SUMMARY:
                case EldeniaBookingStage.AIR_CONFIRMED:

                    // This should never occur!
                    return;

                case EldeniaBookingStage.AIR_OUT_PRICE:
                case EldeniaBookingStage.AIR_IN_PRICE:

                    this.hdrGroupResv.ValuesPrimary.Image = Resources.dollar16;
                    this.hdrGroupResv.ValuesPrimary.Heading = "Pricing Your Flight Selection(s)";
                    if (travRow.MultiCity)
                        this.btnSpecSkip.Visible = false;
                    else
                        this.btnSpecSkip.Text = "Skip Flight";

                    break;
                
                case EldeniaBookingStage.HOTEL_PRICE:

                    htLoc = this.GetHotelLocation(segId);
                    this.hdrGroupResv.ValuesPrimary.Image = Resources.dollar16;
                    this.hdrGroupResv.ValuesPrimary.Heading = "Pricing Your Hotel Selection";
                    if (!String.IsNullOrEmpty(htLoc))
                        this.hdrGroupResv.ValuesPrimary.Heading += " near " + htLoc;
                    this.btnSpecSkip.Text = "Skip Hotel";
                    break;
                
                case EldeniaBookingStage.HOTEL_ROOM_PRICE:
                    htLoc = this.GetHotelLocation(segId);
                    this.hdrGroupResv.ValuesPrimary.Image = Resources.hotel16;
                    this.hdrGroupResv.ValuesPrimary.Heading = "Fetching Hotel Room Information";
                    if (!String.IsNullOrEmpty(htLoc))
                        this.hdrGroupResv.ValuesPrimary.Heading += " near " + htLoc;
                    this.btnSpecSkip.Text = "Skip Hotel";
                    break;
                
                case EldeniaBookingStage.HOTEL_RESULTS:
                case EldeniaBookingStage.HOTEL_ROOM_RESULTS:
                case EldeniaBookingStage.HOTEL_SUMMARY:
                case EldeniaBookingStage.HOTEL_CONFIRMED:

                    // This should never occur!
                    return;

                case EldeniaBookingStage.CAR_PRICE:

                    crLoc = this.GetCarLocation(segId);
                    this.hdrGroupResv.ValuesPrimary.Image = Resources.dollar16;
                    this.hdrGroupResv.ValuesPrimary.Heading = "Pricing Your Car Selection";
                    if (!String.IsNullOrEmpty(crLoc))
                        this.hdrGroupResv.ValuesPrimary.Heading += " near " + crLoc;
                    this.btnSpecSkip.Text = "Skip Car";
                    break;
                
                case EldeniaBookingStage.CAR_RESULTS:
                case EldeniaBookingStage.CAR_SUMMARY:
                case EldeniaBookingStage.CAR_CONFIRMED:

                    // This should never occur!
                    return;

                case EldeniaBookingStage.ALL_PRICE:

                    this.hdrGroupResv.ValuesPrimary.Image = Resources.dollar16;
                    this.hdrGroupResv.ValuesPrimary.Heading = "Pricing Your Selection";
                    break;
                
                case EldeniaBookingStage.ALL_RESULTS:
                case EldeniaBookingStage.ALL_SUMMARY:

                    // This should never occur!
                    return;

                case EldeniaBookingStage.AIR_CONFIRMING:
                case EldeniaBookingStage.HOTEL_CONFIRMING:
                case EldeniaBookingStage.CAR_CONFIRMING:
                case EldeniaBookingStage.ALL_CONFIRMING:

                    this.hdrGroupResv.ValuesPrimary.Image = Resources.conf16;
                    this.hdrGroupResv.ValuesPrimary.Heading = "Confirming Your Itinerary";
                    break;
                
                default:
                    return;
            }

            // This is reached only for stages that end in break; results, summary, confirmed and
            // unknown stages return before the cursor is reset and the status page is shown.
            Cursor.Current = Cursors.Default;
            this.kNavMain.SelectedPage = this.kPageStatus;
        }
    }
}
