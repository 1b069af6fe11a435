/*
 * Drives the booking wizard window for a single travel record. The constructor loads the travel
 * row, resets its booking stage, styles the status page and the reservation grid, and restores the
 * last saved window size. SetTravelOption stores a chosen record locator in a segment's serialized
 * data, writes that data back to the row, recomputes the total price through
 * RefreshTravelDispCtrl, and refreshes the display control. ShowAirResults rebuilds the
 * reservation grid for one segment and direction, then fills, sorts and preselects the flight rows
 * and brings the reservation page forward. All of these members work on the shared travRow, so the
 * constructor must have found it first.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Windows.Forms;
using System.Drawing;
using System.Threading;

using log4net;
using log4net.Appender;

using ComponentFactory.Krypton.Toolkit;
using ComponentFactory.Krypton.Navigator;

using TravelService;

namespace SelvoTix {
    public partial class FormBookingWizard : Form, ITravelManager {
        private const String ToolTip_TripMatch = "TripMatch is an indication of how closely Velmerex matches your preferences and meeting parameters.";

        long travelId;
        long startSegId;
        TravelDB.TravelRow travRow;
        TravelEventReqCtx travReqCtx;
        EldeniaTagItem cbSelItem;
        IWin32Window owner;
        /// <summary>
        /// Starts as true; when it is false and the booking stage is ALL_RESULTS, SetTravelOption
        /// also writes the recomputed price into the selected grid row.
        /// </summary>
        bool alacarte = true;
        bool addToTravel;
        bool changeTravel;
        /// <summary>
        /// Starts as the pair (-1, NONE), so no real stage has been recorded for any key yet.
        /// </summary>
        KeyValuePair<long, EldeniaBookingStage> curBookingStage = new KeyValuePair<long, EldeniaBookingStage>(-1, EldeniaBookingStage.NONE);
        System.Windows.Forms.Timer tmrAirArvSrch;
        bool psngrMemSaved;
        bool airItView;

        /// <summary>
        /// Only PSNGR_CREDIT_COL is initialized to -1; the other three begin at the int default of
        /// 0.
        /// </summary>
        int PSNGR_INFO_COL, PSNGR_TYPE_COL, PSNGR_CREDIT_COL = -1, PSNGR_HDR_ROW;

        /// <summary>
        /// Both start at -1, which lies outside every valid grid index.
        /// </summary>
        int lastClickRow = -1;
        int lastClickCol = -1;

        IContainer components;
        KryptonSplitContainer splitContainerResv;
        TravelDispCtrl travDispCtrl;
        KryptonDataGridView kDataGridResv;
        KryptonNavigator kNavMain;
        KryptonPage kPageResv;
        KryptonPage kPageStatus;
        TableLayoutPanel tableStatus;
        KryptonHeaderGroup hdrGroupResv;
        ButtonSpecHeaderGroup btnSpecBack;
        ButtonSpecHeaderGroup btnSpecStart;
        ButtonSpecHeaderGroup btnSpecChange;
        ButtonSpecHeaderGroup btnSpecSkip;
        TableLayoutPanel tableStatusProgBar;
        Label labelStatus;
        ProgressCtrl progBarStatus;
        ButtonSpecHeaderGroup btnSpecFeedback;
        WebBrowser webBrowser;
        KryptonNavigator kNavResv;
        KryptonPage kPageResvLst;
        KryptonPage kPageSummary;
        KryptonPage kPagePassenger;
        TableLayoutPanel tablePsngr;
        WebBrowser webBrowserTips;
        WebBrowser webBrowserFeeds;
        PictureBox pictureBox1;

        public TravelServiceFeedback TravelServiceFeedback { get; set; }

        /// <summary>
        /// The travel row is looked up and its booking stage is reset to NONE before any control
        /// exists, so the wizard always starts from the beginning.
        /// </summary>
        public FormBookingWizard(long travelId, IWin32Window owner) {
            this.owner = owner;
            this.travelId = travelId;
            this.travRow = TravelEngine.DB.Travel.FindById(this.travelId);
            this.travRow.BookingStage = EldeniaBookingStage.NONE;

            InitializeComponent();

            // Any close that never sets a result reports Cancel to the caller.
            this.DialogResult = DialogResult.Cancel;
            this.TravelServiceFeedback = null;
            // Each embedded browser is pointed at a blank page before other content is shown in
            // it.
            this.webBrowser.Navigate("about:blank");
            // Rows 0, 1 and 3 of the status table get fixed heights, and row 2 keeps its designer
            // setting.
            this.tableStatus.RowStyles[0].Height = 92;
            this.tableStatus.RowStyles[1].Height = 88;
            this.tableStatus.RowStyles[3].Height = 91;

            this.kDataGridResv.RowTemplate.MinimumHeight = 36;
            // The selected and tracking header-row colors are set to the normal grid-header
            // palette colors, so header cells look the same when selected or hovered.
            this.kDataGridResv.StateSelected.HeaderRow.Back.Color1 =
            this.kDataGridResv.StateTracking.HeaderRow.Back.Color1 =
                KryptonManager.CurrentGlobalPalette.GetBackColor1(PaletteBackStyle.GridHeaderColumnList, PaletteState.Normal);
            this.kDataGridResv.StateSelected.HeaderRow.Back.Color2 =
            this.kDataGridResv.StateTracking.HeaderRow.Back.Color2 =
                KryptonManager.CurrentGlobalPalette.GetBackColor2(PaletteBackStyle.GridHeaderColumnList, PaletteState.Normal);

            // Column headers must wrap because the Cost header built in ShowAirResults contains a
            // line break.
            this.kDataGridResv.ColumnHeadersDefaultCellStyle.WrapMode = DataGridViewTriState.True;
            this.kDataGridResv.RowTemplate.HeaderCell.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
            this.kDataGridResv.RowTemplate.HeaderCell.Style.WrapMode = DataGridViewTriState.True;

            this.webBrowserFeeds.Navigate("about:blank");
            this.webBrowserTips.Navigate("about:blank");
            this.ShowGoogRssFeedTips("http://www.travelfeeds.example/index.php?option=com_bca-rss-syndicator&feed_id=1");

            // This runs after InitializeComponent so that the saved size replaces the designer
            // size.
            this.UpdateWindowSize();
        }

        /// <summary>
        /// Reads the saved search-window size from the first traveler row, which must exist. A
        /// dimension larger than the primary screen becomes -1. If both are -1 the form is
        /// maximized; if only one is -1 it takes the full screen value; a 0 leaves the designer
        /// value in place. For example, a saved 2500 x 700 on a 1920 x 1080 screen gives 1920 x
        /// 700, and a stored -1 is handled like an oversize value.
        /// </summary>
        void UpdateWindowSize() {
            TravelDB.TravelerRow travr = TravelEngine.DB.Traveler[0];
            TravelerData tvlr_data = travr.TravelerData;
            int width = tvlr_data.LastUsedSearchWindowWidth;
            int height = tvlr_data.LastUsedSearchWindowHeight, screen_width, screen_height;

            screen_height = Screen.PrimaryScreen.Bounds.Height;
            screen_width = Screen.PrimaryScreen.Bounds.Width;

            if (width > screen_width) width = -1;
            if (height > screen_height) height = -1;

            if (width == -1 && height == -1) {
                this.WindowState = FormWindowState.Maximized;
                return;
            }

            if (width == -1) width = screen_width;
            if (height == -1) height = screen_height;

            if (width != 0) this.Width = width;
            if (height != 0) this.Height = height;
        }

        /// <summary>
        /// The status page is shown first; the reservation page is brought forward only when
        /// results are displayed.
        /// </summary>
        void FormItineraryWizard_Load(object sender, EventArgs e) {
            kNavMain.SelectedPage = kPageStatus;
        }

        void ShowErr(String str) {
            MessageBox.Show(this, str, TravelEngine.RSI_ERR_CAPTION, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        /// <summary>
        /// Rows are cleared before columns, and this runs at the start of ShowAirResults so the
        /// column set is rebuilt on every call. The grid becomes read-only with full-row selection
        /// and light-blue alternating rows, and the inner navigator returns to the list page.
        /// </summary>
        void ResetDataGridResv() {
            this.kDataGridResv.Rows.Clear();
            this.kDataGridResv.Columns.Clear();
            this.kDataGridResv.ReadOnly = true;
            this.kDataGridResv.RowHeadersVisible = false;
            this.kDataGridResv.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.kDataGridResv.StateCommon.DataCell.Content.Font = new Font("Segoe UI", 9, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.kDataGridResv.AlternatingRowsDefaultCellStyle.BackColor = Color.FromArgb(235, 245, 255);
            this.kDataGridResv.StateCommon.DataCell.Border.DrawBorders = PaletteDrawBorders.Inherit;
            this.kDataGridResv.StateCommon.DataCell.Border.Color1 = Color.Empty;

            this.kNavResv.SelectedPage = kPageResvLst;
        }

        /// <summary>
        /// Wraps one selection in a dictionary, so the main overload also calls travDispCtrl.Show
        /// for that locator.
        /// </summary>
        public bool SetTravelOption(long segId, string recLoc, EldeniaTravelSegType segType) {
            Dictionary<EldeniaTravelSegType, String> selections = new Dictionary<EldeniaTravelSegType, string>();
            selections.Add(segType, recLoc);
            return this.SetTravelOption(segId, selections);
        }

        /// <summary>
        /// Returns false, changing nothing, when there is no travel row or the segment id is not
        /// found. AIR_IN sets selAirDep and AIR_OUT sets selAirArv; both car types share selCar and
        /// both hotel types share selHotel. Any other type is ignored. If both types of one pair
        /// are passed, the entry enumerated last wins.
        /// </summary>
        public bool SetTravelOption(long segId, Dictionary<EldeniaTravelSegType, String> selections) {
            if (travRow == null)
                return false;
            TravelDB.TravelSegRow segRow = travRow.GetTravelSegRow(segId);
            if (segRow == null)
                return false;

            TravelSegData segDat = segRow.TravelSegData;     // unlike datasets, serializable datastructures need to be updated in memory
            Dictionary<EldeniaTravelSegType, String>.Enumerator enumer = selections.GetEnumerator();
            EldeniaTravelSegType segType = EldeniaTravelSegType.NONE;
            string recLoc = String.Empty;

            while (enumer.MoveNext()) {
                segType = enumer.Current.Key;
                recLoc = enumer.Current.Value;
                switch (segType) {
                    case EldeniaTravelSegType.AIR_IN:
                        segDat.selAirDep = recLoc;
                        break;
                    case EldeniaTravelSegType.AIR_OUT:
                        segDat.selAirArv = recLoc;
                        break;
                    case EldeniaTravelSegType.CAR_IN:
                    case EldeniaTravelSegType.CAR_OUT:
                        segDat.selCar = recLoc;
                        break;
                    case EldeniaTravelSegType.HOTEL_IN:
                    case EldeniaTravelSegType.HOTEL_OUT:
                        segDat.selHotel = recLoc;
                        break;
                }
            }
            segRow.TravelSegData = segDat;            // TypedDataset doesn't know about serializable datatypes such as this hence need to do save explicitly
            RefreshTravelDispCtrl();
            // recLoc still holds the last value from the loop, so it names the chosen item only
            // when exactly one selection was passed.
            if (selections.Count == 1)
                travDispCtrl.Show(recLoc);
            // Relies on at least one selected grid row, because it overwrites that row's Cost cell
            // with the new travel price.
            if (!this.alacarte && GetBookingStage() == EldeniaBookingStage.ALL_RESULTS)
                this.kDataGridResv.Rows[this.kDataGridResv.SelectedRows[0].Index].Cells["Cost"].Value = this.travRow.Price;
            return true;
        }

        /// <summary>
        /// Collects the selected air, hotel and car rows and recomputes travRow.Price from them. It
        /// then hands the same arrays to the display control, which is not limited to confirmed
        /// items. RefreshAll comes last so it sees every property already set.
        /// </summary>
        void RefreshTravelDispCtrl() {
            TravelDB.AirResvRow[] selAirs = GetSelAirRows();
            TravelDB.HotelResvRow[] selHotels = GetSelHotelRows();
            TravelDB.CarResvRow[] selCars = GetSelCarRows();

            travRow.Price = travRow.ComputeTotalPrice(selAirs, selHotels, selCars);

            travDispCtrl.AirRows = selAirs;
            travDispCtrl.HotelRows = selHotels;
            travDispCtrl.CarRows = selCars;
            travDispCtrl.TravelId = this.travRow.Id;
            travDispCtrl.ConfirmedOnly = false;
            travDispCtrl.RefreshAll();
        }

        /// <summary>
        /// dep is true for the departing leg and false for the return. Only unconfirmed flight rows
        /// for that direction are listed, and selRow is the flight currently chosen for them.
        /// </summary>
        void ShowAirResults(long segId, bool dep) {
            TravelEventPreference tp = GetTravelPreference(segId);
            TravelDB.AirResvRow[] airRows = travRow.GetUnConfAirRows(segId, dep);
            TravelDB.AirResvRow selRow = GetSelAirRow(segId, dep);
            int numTravlrs = tp.Travelers.Length;

            ResetDataGridResv();

            // header columns
            DataGridViewColumn colRec = new DataGridViewTextBoxColumn();
            colRec.Name = "Id";
            colRec.Visible = false;
            this.kDataGridResv.Columns.Add(colRec);
            colRec = new DataGridViewTextBoxColumn();
            colRec.Name = "Group";
            colRec.Visible = false;
            this.kDataGridResv.Columns.Add(colRec);
            colRec = new DataGridViewTextBoxColumn();
            colRec.Name = "Score";
            colRec.HeaderText = "TripMatch";
            colRec.Resizable = DataGridViewTriState.False;
            colRec.AutoSizeMode = DataGridViewAutoSizeColumnMode.ColumnHeader;
            colRec.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            // P0 shows the score as a whole percentage, so 0.85 appears as 85%.
            colRec.DefaultCellStyle.Format = "P0";
            colRec.ToolTipText = ToolTip_TripMatch;
            colRec.CellTemplate.ToolTipText = ToolTip_TripMatch;
            this.kDataGridResv.Columns.Add(colRec);
            EldeniaDgvTextWithHeaderColumn colSTime = new EldeniaDgvTextWithHeaderColumn();
            colSTime.Name = "STime";
            colSTime.HeaderText = "Depart";
            colSTime.MinimumWidth = 80;
            colSTime.Resizable = DataGridViewTriState.False;
            colSTime.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            colSTime.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            colSTime.DefaultCellStyle.WrapMode = DataGridViewTriState.True;
            // The newline in the format splits date and time over two lines, which appear only
            // because wrap mode is on.
            colSTime.DefaultCellStyle.Format = "d MMM yyyy\nh:mm tt";
            this.kDataGridResv.Columns.Add(colSTime);
            colSTime = new EldeniaDgvTextWithHeaderColumn();
            colSTime.Name = "ETime";
            colSTime.HeaderText = "Arrive";
            colSTime.MinimumWidth = 80;
            colSTime.Resizable = DataGridViewTriState.False;
            colSTime.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            colSTime.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            colSTime.DefaultCellStyle.WrapMode = DataGridViewTriState.True;
            colSTime.DefaultCellStyle.Format = "d MMM yyyy\nh:mm tt";
            this.kDataGridResv.Columns.Add(colSTime);
            colRec = new DataGridViewTextBoxColumn();
            colRec.Name = "Stops";
            colRec.HeaderText = "Stops";
            colRec.Resizable = DataGridViewTriState.False;
            colRec.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            this.kDataGridResv.Columns.Add(colRec);
            colRec = new DataGridViewTextBoxColumn();
            colRec.Name = "Duration";
            colRec.HeaderText = "Travel Time";
            colRec.Resizable = DataGridViewTriState.False;
            colRec.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            colRec.DefaultCellStyle.Format = "TS";
            this.kDataGridResv.Columns.Add(colRec);
            colRec = new DataGridViewTextBoxColumn();
            colRec.Name = "Airline";
            colRec.HeaderText = "Flight";
            colRec.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            this.kDataGridResv.Columns.Add(colRec);
            colRec = new DataGridViewTextBoxColumn();
            colRec.Name = "Org";
            colRec.HeaderText = "From";
            colRec.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            this.kDataGridResv.Columns.Add(colRec);
            colRec = new DataGridViewTextBoxColumn();
            colRec.Name = "Dst";
            colRec.HeaderText = "To";
            colRec.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            this.kDataGridResv.Columns.Add(colRec);
            colRec = new DataGridViewTextBoxColumn();
            colRec.Name = "Cost";
            // With two or more travelers a departing header reads "Departure Base Fare" over "Per
            // Person"; with one traveler it reads "Departure" over "Base Fare".
            colRec.HeaderText = (dep ? "Departure" : "Return") + (numTravlrs > 1 ? " Base Fare\r\nPer Person" : "\r\nBase Fare");
            colRec.Width = 65;
            colRec.Resizable = DataGridViewTriState.False;
            colRec.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            colRec.DefaultCellStyle.ForeColor = Color.Maroon;
            // C0 shows currency with no decimals; the currency format provider is attached after
            // the rows are filled.
            colRec.DefaultCellStyle.Format = "C0";
            this.kDataGridResv.Columns.Add(colRec);
            // Each row receives the text "Select" as its button label.
            KryptonDataGridViewButtonColumn colSel = new KryptonDataGridViewButtonColumn();
            colSel.Name = "Select";
            colSel.HeaderText = string.Empty;
            colSel.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            colSel.MinimumWidth = 82;
            colSel.Resizable = DataGridViewTriState.False;
            this.kDataGridResv.Columns.Add(colSel);

            // header shows airports
            String strDepAirp = string.Empty, strRetAirp = string.Empty;
            int i, numAirps;
            for (i = 0, numAirps = tp.Air_AirportDep.Length; i < numAirps; i++)
                strDepAirp += (i > 0 ? ", " : "") + tp.Air_AirportDep[i].AirportCode;
            for (i = 0, numAirps = tp.Air_AirportArv.Length; i < numAirps; i++)
                strRetAirp += (i > 0 ? ", " : "") + tp.Air_AirportArv[i].AirportCode;
            hdrGroupResv.ValuesPrimary.Image = Resources.air16;
            hdrGroupResv.ValuesPrimary.Heading = "Select " + (dep ? "Departing" : "Return") + " Flight " + (dep ? strDepAirp : strRetAirp) + " to " + (dep ? strRetAirp : strDepAirp);
            btnSpecSkip.Text = "Skip Flight";

            // populate DataGridView rows
            // origin and destination columns are shown only when several airports are involved
            bool showChgOrg = dep ? (tp.Air_AirportDep.Length > 1) : (tp.Air_AirportArv.Length > 1);
            // For a return flight the roles of the departure and arrival airport lists are
            // swapped.
            bool showChgDst = dep ? (tp.Air_AirportArv.Length > 1) : (tp.Air_AirportDep.Length > 1);
            // Holds the grid index of the row that matches the stored selection, and stays -1 when
            // there is none.
            int selRowIdx = -1;
            CultureInfo culInfo = null;
            // Only the return view fetches the chosen departure flight, which is used to bias the
            // scores.
            TravelDB.AirResvRow selDepRow = dep ? null : GetSelAirRow(segId, true);
            for (int d = 0; d < airRows.Length; d++) {
                TravelDB.AirResvRow airRow = airRows[d];
                AirResvData dat = airRows[d].AirResvData;
                String strStops = airRow.GetFormattedStops();
                TravelService.TravelServiceCostInformation cost = dat.CostInfo;
                // A missing score counts as 0 and a missing cost as 0, so such rows sort as
                // unscored or free.
                float fMatchScore = dat.Score != null ? dat.Score.TotalScore : 0;
                String fMatchDesc = dat.DisplayGroup != null ? dat.DisplayGroup.Type : String.Empty;
                // Fare per person is total base cost divided by travelers; 600 for three travelers
                // gives 200.
                double cost1ppx = cost != null ? cost.TotalEstimatedBaseCost.Amount / numTravlrs : 0.0f;
                if (selDepRow != null)
                    fMatchScore = selDepRow.GroupId.Equals(airRow.GroupId) ? (fMatchScore * 100f + 100f) / 200f : (fMatchScore * 100f + 1f) / 200f;
                // The currency culture comes only from the first row; if that row lacks cost data,
                // culInfo stays null.
                if (d == 0 && cost != null)
                    culInfo = EldeniaCultureInfo.GetCurrencyCultureInfo(cost.TotalEstimatedBaseCost.Currency);
                int rowNdx = this.kDataGridResv.Rows.Add(new object[] { airRow.RecLocator, fMatchDesc, fMatchScore, airRow.StartTime, airRow.EndTime, strStops, airRow.Duration, airRow.GetAirSegSummary("\n"), airRow.Origin, airRow.Dest, cost1ppx, "Select" });
                // mark departure and arrival times that fall on another day than requested
                TimeSpan tsDay = airRow.StartTime.Date - (dep ? tp.Air_DateTimeIn.Date : tp.Air_DateTimeOut.Date);
                if (tsDay.Days != 0) {
                    EldeniaActionRet<String, int> dayLabel = (days) => {
                        switch (days) {
                            case 1: return "Next Day";
                            case -1: return "Previous Day";
                            default: return Math.Abs(days).ToString() + (days > 0 ? " Days After" : " Days Before");
                        }
                    };
                    (this.kDataGridResv["STime", rowNdx] as EldeniaDgvTextWithHeaderCell).CellHeaderTxt = dayLabel(tsDay.Days);
                    (this.kDataGridResv["STime", rowNdx] as EldeniaDgvTextWithHeaderCell).CellHeaderHatchStyle = (tsDay.Days > 0 ? System.Drawing.Drawing2D.HatchStyle.LightUpwardDiagonal : System.Drawing.Drawing2D.HatchStyle.LightDownwardDiagonal);
                    // The arrival date is checked only inside this branch, so an arrival is
                    // labelled only when its departure is already on a different day.
                    tsDay = airRow.EndTime.Date - (dep ? tp.Air_DateTimeIn.Date : tp.Air_DateTimeOut.Date);
                    if (tsDay.Days != 0) {
                        (this.kDataGridResv["ETime", rowNdx] as EldeniaDgvTextWithHeaderCell).CellHeaderTxt = dayLabel(tsDay.Days);
                        (this.kDataGridResv["ETime", rowNdx] as EldeniaDgvTextWithHeaderCell).CellHeaderHatchStyle = (tsDay.Days > 0 ? System.Drawing.Drawing2D.HatchStyle.LightUpwardDiagonal : System.Drawing.Drawing2D.HatchStyle.LightDownwardDiagonal);
                    }
                }
                if (strStops.Contains("stop-direct")) // stop-direct may be misleading, so explain it
                    this.kDataGridResv["Stops", rowNdx].ToolTipText = "Stop-direct indicates that a flight has a stop but there is no change of planes.";
                // Matching is by row reference. The row is selected before sorting, so afterwards
                // its new position is read from SelectedRows.
                if (selRowIdx < 0 && airRow == selRow) {
                    selRowIdx = rowNdx;
                    this.kDataGridResv.Rows[rowNdx].Selected = true;
                }
            }
            // With no results, column visibility, sorting and selection are skipped, but headers
            // are still resized and the page is still shown.
            if (this.kDataGridResv.Rows.Count > 0) {
                this.kDataGridResv.Columns["Org"].Visible = showChgOrg;
                this.kDataGridResv.Columns["Dst"].Visible = showChgDst;
                // When both airport columns are visible, the form grows by the extra width the
                // Flight column needs for its full content. This happens only if the form stays
                // more than 10 pixels inside the working area.
                if (showChgOrg && showChgDst) {
                    int colWidth = this.kDataGridResv.Columns["Airline"].Width;
                    int colMaxWidth = this.kDataGridResv.Columns["Airline"].GetPreferredWidth(DataGridViewAutoSizeColumnMode.AllCells, true);
                    int colDelta = colMaxWidth - colWidth;
                    if (this.Width + colDelta < Screen.PrimaryScreen.WorkingArea.Width - 10)
                        this.Width += colDelta;
                }
                this.kDataGridResv.Columns["Cost"].DefaultCellStyle.FormatProvider = culInfo;
                // Reads the score of the first row before sorting. If it is above zero the grid
                // sorts by TripMatch descending, otherwise by cost ascending.
                bool showMatchRank = (float)this.kDataGridResv["Score", 0].Value > 0.0f;
                DataGridViewColumn sortCol = showMatchRank ? this.kDataGridResv.Columns["Score"] : this.kDataGridResv.Columns["Cost"];
                ListSortDirection sortDir = showMatchRank ? ListSortDirection.Descending : ListSortDirection.Ascending;
                SortOrder sortGlphDir = showMatchRank ? SortOrder.Descending : SortOrder.Ascending;
                if (sortCol != null) {
                    this.kDataGridResv.Sort(sortCol, sortDir);
                    // The sort glyph is set explicitly to match the chosen direction.
                    sortCol.HeaderCell.SortGlyphDirection = sortGlphDir;
                }
                // A preselected flight is scrolled into view; otherwise the top row after sorting
                // is selected, which is the best match or the lowest fare.
                if (selRowIdx >= 0) {
                    this.kDataGridResv.FirstDisplayedScrollingRowIndex = this.kDataGridResv.SelectedRows[0].Index;
                }
                else {
                    this.kDataGridResv.Rows[0].Selected = true;
                }
            }
            // Headers and columns are resized only after every row exists, and then the main
            // navigator switches to the reservation page.
            this.kDataGridResv.AutoResizeColumnHeadersHeight();
            this.kDataGridResv.AutoResizeColumns();
            this.kNavMain.SelectedPage = this.kPageResv;
        }
    }
}
