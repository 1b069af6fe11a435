/*
 * Fills the shared results grid kDataGridResv for one trip segment in one of three modes:
 * round-trip flight pairs, hotel search results, or the room choices of one chosen hotel. Each
 * method clears the grid with ResetDataGridResv, defines its columns by name, and adds one row per
 * result from the segment's unconfirmed records in travRow. It then selects the previously chosen
 * row when one matches, or else the first row. It sets the Cost column's currency format from the
 * data. Finally it brings kPageResv to the front of kNavMain, after setting the header text, icon
 * and skip-button caption for that mode.
 */
using ComponentFactory.Krypton.Navigator;
using ComponentFactory.Krypton.Toolkit;
using log4net;
using SelvoTix.Maps;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;

namespace SelvoTix
{
    public partial class FormBookingWizard : Form, ITravelManager
    {
        #region Common Search

        /// <summary>
        /// Builds one grid row for every departure/return pair that shares a GroupId, so N
        /// departures and M returns in one group give N×M rows. Each multi-line column gets a
        /// two-element array with the departure leg first and the return leg second. The pair's
        /// score is the mean of the two leg scores, and its cost is the sum of both legs divided by
        /// the traveler count.
        /// </summary>
        private void ShowAirResultsGrouped(long segId)
        {
            TravelEventPreference travPref = GetTravelPreference(segId);

            // The two arrays are only ever combined through matching GroupId values below. A row
            // on either side with no partner in the same group produces no grid row at all.
            TravelDB.AirResvRow[] depRows = travRow.GetUnConfAirRows(segId, true);
            TravelDB.AirResvRow[] arvRows = travRow.GetUnConfAirRows(segId, false);

            // Drives both the "Per Person" header wording and the divisor applied to each pair's
            // total cost.
            int travCnt = travPref.Travelers.Length;

            // Columns are added in the same order as the values in the Rows.Add array further
            // down. Adding, removing or reordering a column here must be mirrored in that array,
            // or values land in the wrong cells.
            ResetDataGridResv();

            // Draws only top and bottom cell borders, so each row appears separated by a line. The
            // colour is read from the active Krypton palette so it follows the current theme.
            kDataGridResv.StateCommon.DataCell.Border.DrawBorders = PaletteDrawBorders.TopBottom;
            kDataGridResv.StateCommon.DataCell.Border.Color1 = KryptonManager.CurrentGlobalPalette.GetBorderColor1(PaletteBorderStyle.InputControlStandalone, PaletteState.Normal);

            // Hidden row id
            DataGridViewTextBoxColumn col = new DataGridViewTextBoxColumn();
            // Holds both legs' record locators joined by a newline, rather than a single id.
            col.Name = "Id";
            col.Visible = false;
            kDataGridResv.Columns.Add(col);

            // TripMatch Column
            col = new DataGridViewTextBoxColumn();
            col.Name = "Score";
            col.HeaderText = "TripMatch";
            col.Resizable = DataGridViewTriState.False;
            col.AutoSizeMode = DataGridViewAutoSizeColumnMode.ColumnHeader;
            col.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            col.DefaultCellStyle.Font = new Font("Segoe UI", 14f, FontStyle.Regular, GraphicsUnit.Pixel);
            // "P0" renders the 0–1 score as a whole percentage, so 0.87 displays as 87%.
            col.DefaultCellStyle.Format = "P0";
            col.ToolTipText = ToolTip_TripMatch;
            col.CellTemplate.ToolTipText = ToolTip_TripMatch;
            kDataGridResv.Columns.Add(col);

            // From -> To
            EldeniaMultiLineTxtWithHdrColumn infoCol = new EldeniaMultiLineTxtWithHdrColumn();
            infoCol.Name = "FromTo";
            infoCol.HeaderText = "From -> To";
            infoCol.Resizable = DataGridViewTriState.False;
            infoCol.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            infoCol.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            kDataGridResv.Columns.Add(infoCol);

            // Depart
            infoCol = new EldeniaMultiLineTxtWithHdrColumn();
            infoCol.Name = "STime";
            infoCol.HeaderText = "Depart";
            infoCol.MinimumWidth = 80;
            infoCol.Resizable = DataGridViewTriState.False;
            infoCol.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            infoCol.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            infoCol.DefaultCellStyle.WrapMode = DataGridViewTriState.True;
            // Puts the date and the 12-hour time with AM/PM on separate lines of the cell.
            infoCol.DefaultCellStyle.Format = "d MMM yyyy\nh:mm tt";
            kDataGridResv.Columns.Add(infoCol);

            // Arrive
            infoCol = new EldeniaMultiLineTxtWithHdrColumn();
            infoCol.Name = "ETime";
            infoCol.HeaderText = "Arrive";
            infoCol.MinimumWidth = 80;
            infoCol.Resizable = DataGridViewTriState.False;
            infoCol.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            infoCol.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            infoCol.DefaultCellStyle.WrapMode = DataGridViewTriState.True;
            infoCol.DefaultCellStyle.Format = "d MMM yyyy\nh:mm tt";
            kDataGridResv.Columns.Add(infoCol);

            // Stops
            infoCol = new EldeniaMultiLineTxtWithHdrColumn();
            infoCol.Name = "Stops";
            infoCol.HeaderText = "Stops";
            infoCol.Resizable = DataGridViewTriState.False;
            infoCol.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            infoCol.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            kDataGridResv.Columns.Add(infoCol);

            // Airlines
            infoCol = new EldeniaMultiLineTxtWithHdrColumn();
            infoCol.Name = "Airline";
            infoCol.HeaderText = "Flight";
            infoCol.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            kDataGridResv.Columns.Add(infoCol);

            // Cost
            col = new DataGridViewTextBoxColumn();
            col.Name = "Cost";
            // Adds the "Per Person" wording only when there is more than one traveler, matching
            // the division of the total cost by travCnt.
            col.HeaderText = "Base Fare" + (travCnt > 1 ? "\r\nPer Person" : string.Empty);
            col.Width = 65;
            col.Resizable = DataGridViewTriState.False;
            col.DefaultCellStyle.Font = new Font("Segoe UI", 14f, FontStyle.Regular, GraphicsUnit.Pixel);
            col.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            col.DefaultCellStyle.ForeColor = Color.Maroon;
            // "C0" shows currency with no decimals. The symbol comes from the FormatProvider
            // assigned after all rows are added.
            col.DefaultCellStyle.Format = "C0";
            kDataGridResv.Columns.Add(col);

            // Select Button
            KryptonDataGridViewButtonColumn buttonCol = new KryptonDataGridViewButtonColumn();
            buttonCol.Name = "Select";
            buttonCol.HeaderText = string.Empty;
            buttonCol.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            buttonCol.MinimumWidth = 82;
            buttonCol.Resizable = DataGridViewTriState.False;
            kDataGridResv.Columns.Add(buttonCol);

            // Comma-joins the preference's airport codes for the heading, so two departure
            // airports appear as "JFK, LGA".
            string depTo = string.Empty;
            string arvTo = string.Empty;
            for (int i = 0; i < travPref.Air_AirportDep.Length; ++i)
            {
                depTo += (i > 0 ? ", " : "") + travPref.Air_AirportDep[i].AirportCode;
            }
            for (int i = 0; i < travPref.Air_AirportArv.Length; ++i)
            {
                arvTo += (i > 0 ? ", " : "") + travPref.Air_AirportArv[i].AirportCode;
            }

            hdrGroupResv.ValuesPrimary.Image = Resources.air16;
            hdrGroupResv.ValuesPrimary.Heading = "Select Roundtrip Flights " + depTo + " to " + arvTo;
            btnSpecSkip.Text = "Skip Flight";
            // Grid index of the first row matching the earlier selection, or -1 when none matched.
            int selRow = -1;
            // Stays null unless some departure row carrying CostInfo reaches the culture check
            // below. The last such departure row processed wins.
            CultureInfo currCulture = null;
            // Compared by reference against each return row, so only the same row instance
            // re-selects its pair.
            TravelDB.AirResvRow selRow1 = GetSelAirRow(segId, false);

            for (int i = 0; i < depRows.Length; ++i)
            {
                TravelDB.AirResvRow depRow = depRows[i];
                AirResvData depCostData = depRow.AirResvData;

                for (int j = 0; j < arvRows.Length; ++j)
                {
                    TravelDB.AirResvRow arvRow = arvRows[j];

                    // Pairs only legs from the same result group. With departures in groups 1 and
                    // 2 and returns in group 1, only the group 1 departures produce rows.
                    if (depRow.GroupId != arvRow.GroupId)
                    {
                        continue;
                    }

                    AirResvData arvCostData = arvRow.AirResvData;

                    string recLoc = depRow.RecLocator + "\n" + arvRow.RecLocator;
                    // A leg without a score counts as 0, so a 0.9 leg paired with an unscored leg
                    // shows 0.45.
                    float selScore = ((depCostData.Score != null ? depCostData.Score.TotalScore : 0f) + (arvCostData.Score != null ? arvCostData.Score.TotalScore : 0f)) / 2f;
                    // Example: departure 400 and return 300 for 2 travelers gives (400 + 300) / 2
                    // = 350 per person. A leg with no CostInfo adds 0.
                    double totSegCost = depCostData.CostInfo != null ? depCostData.CostInfo.TotalEstimatedBaseCost.Amount : 0f;
                    totSegCost += arvCostData.CostInfo != null ? arvCostData.CostInfo.TotalEstimatedBaseCost.Amount : 0f;
                    totSegCost /= travCnt;
                    string[] fromTo = new string[] { depRow.Origin + " -> " + depRow.Dest, arvRow.Origin + " -> " + arvRow.Dest };
                    DateTime[] sTimes = new DateTime[] { depRow.StartTime, arvRow.StartTime };
                    DateTime[] eTimes = new DateTime[] { depRow.EndTime, arvRow.EndTime };
                    string[] stops = new string[] { depRow.GetFormattedStops(), arvRow.GetFormattedStops() };
                    string[] info = new string[] { depRow.GetAirSegSummary("\n"), arvRow.GetAirSegSummary("\n") };

                    // Runs only when the first return row shares this departure's group, because
                    // mismatched rows are skipped by the continue above before reaching here.
                    if (j == 0 && depCostData.CostInfo != null)
                    {
                        currCulture = EldeniaCultureInfo.GetCurrencyCultureInfo(depCostData.CostInfo.TotalEstimatedBaseCost.Currency);
                    }

                    // Rows.Add returns the new row's index, which is used for the tooltip and the
                    // selection below.
                    int k = kDataGridResv.Rows.Add(new object[]
                        {
                            recLoc,
                            selScore,
                            fromTo, sTimes, eTimes, stops, info,
                            totSegCost,
                            "Select"
                        }
                    );
                    // Joins both legs' stop text so a "stop-direct" marker on either leg adds the
                    // explanatory tooltip to the Stops cell.
                    if (string.Join(" ", stops).Contains("stop-direct"))
                    {
                        kDataGridResv["Stops", k].ToolTipText = "Stop-direct indicates that a flight has a stop but there is no change of planes.";
                    }

                    // Only the first matching pair is selected. Later pairs sharing the same
                    // return row are ignored once selRow is set.
                    if (selRow < 0 && arvRow == selRow1)
                    {
                        selRow = k;
                        kDataGridResv.Rows[k].Selected = true;
                    }
                }
            }

            // With no rows, the currency format, selection and selection handler are all skipped.
            if (kDataGridResv.Rows.Count > 0)
            {
                kDataGridResv.Columns["Cost"].DefaultCellStyle.FormatProvider = currCulture;

                if (selRow >= 0)
                {
                    // Scrolls so the restored selection is the first visible row.
                    kDataGridResv.FirstDisplayedScrollingRowIndex = kDataGridResv.SelectedRows[0].Index;
                }
                else
                {
                    kDataGridResv.Rows[0].Selected = true;
                }
                // Calls the selection handler directly so whatever it updates reflects the initial
                // selection made here.
                kDataGridResv_SelectionChanged(kDataGridResv, EventArgs.Empty);
            }
            // Sizing runs after the rows exist so the AllCells columns measure the actual content.
            kDataGridResv.AutoResizeColumnHeadersHeight();
            kDataGridResv.AutoResizeColumns();

            kNavMain.SelectedPage = kPageResv;
        }

        #endregion

        #region Hotel

        /// <summary>
        /// Lists the segment's unconfirmed hotel results, one row each, with score, guest rating,
        /// name, distance text and nightly cost. Distance text comes from the flight's arrival
        /// airport and/or the trip's destination, or else from the address's proximity list. Rows
        /// are then sorted by score (descending) when the first row's score is above zero, and
        /// otherwise by cost (ascending).
        /// </summary>
        private void ShowHotelResults(long segId)
        {
            TravelEventPreference travPref = GetTravelPreference(segId);

            TravelDB.HotelResvRow[] hotelRows = travRow.GetUnConfHotelRows(segId);
            // Compared by reference against each hotel row to restore the earlier selection.
            TravelDB.HotelResvRow selHotelRow = GetSelHotelRow(segId);

            // A null location leaves the heading as plain "Select Hotel".
            string hotelLocation = GetHotelLocation(segId);

            hdrGroupResv.ValuesPrimary.Image = Resources.hotel16;
            hdrGroupResv.ValuesPrimary.Heading = "Select Hotel";

            if (hotelLocation != null)
            {
                hdrGroupResv.ValuesPrimary.Heading += " Near " + hotelLocation;
            }

            btnSpecSkip.Text = "Skip Hotel";
            ResetDataGridResv();

            // Hidden Row Id
            DataGridViewTextBoxColumn col = new DataGridViewTextBoxColumn();
            col.Name = "Id";
            col.Visible = false;
            kDataGridResv.Columns.Add(col);

            // Hidden Group Id
            col = new DataGridViewTextBoxColumn();
            // Holds the DisplayGroup type. The same value is passed to NormalizeGroupScore to
            // produce the Score cell.
            col.Name = "Group";
            col.Visible = false;
            kDataGridResv.Columns.Add(col);

            // TripMatch Column
            col = new DataGridViewTextBoxColumn();
            col.Name = "Score";
            col.HeaderText = "TripMatch";
            col.Resizable = DataGridViewTriState.False;
            col.AutoSizeMode = DataGridViewAutoSizeColumnMode.ColumnHeader;
            col.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            col.DefaultCellStyle.Format = "P0";
            col.ToolTipText = ToolTip_TripMatch;
            col.CellTemplate.ToolTipText = ToolTip_TripMatch;
            kDataGridResv.Columns.Add(col);

            // Guest Rating Column
            EldeniaDgvRatingColumn ratingCol = new EldeniaDgvRatingColumn();
            ratingCol.Name = "Rating";
            ratingCol.HeaderText = "Guest Rating";
            ratingCol.AutoSizeMode = DataGridViewAutoSizeColumnMode.ColumnHeader;
            ratingCol.Resizable = DataGridViewTriState.False;
            // Rating sorts on a header click. Distance below is Programmatic, so a header click
            // does not sort it by itself.
            ratingCol.SortMode = DataGridViewColumnSortMode.Automatic;
            kDataGridResv.Columns.Add(ratingCol);

            // Hotel Column
            col = new DataGridViewTextBoxColumn();
            col.Name = "Vendor";
            col.HeaderText = "Hotel Name";
            col.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            col.FillWeight = 50f;
            kDataGridResv.Columns.Add(col);

            // Info Column
            col = new DataGridViewTextBoxColumn();
            col.Name = "Distance";
            col.HeaderText = "Approx.  Distance";
            col.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            col.FillWeight = 50f;
            col.SortMode = DataGridViewColumnSortMode.Programmatic;
            kDataGridResv.Columns.Add(col);

            // Cost Description
            col = new DataGridViewTextBoxColumn();
            col.Name = "Cost";
            col.HeaderText = "Nightly Rate\r\nFrom";
            col.Resizable = DataGridViewTriState.False;
            col.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            col.DefaultCellStyle.ForeColor = Color.Maroon;
            col.DefaultCellStyle.Format = "C0";
            kDataGridResv.Columns.Add(col);

            // Select Button Column
            KryptonDataGridViewButtonColumn buttonCol = new KryptonDataGridViewButtonColumn();
            buttonCol.Name = "Select";
            buttonCol.HeaderText = string.Empty;
            buttonCol.MinimumWidth = 111;
            buttonCol.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            buttonCol.Resizable = DataGridViewTriState.False;
            buttonCol.SortMode = DataGridViewColumnSortMode.NotSortable;
            kDataGridResv.Columns.Add(buttonCol);
            int selRow = -1;

            // The selected or confirmed flight's destination, when present, is the first reference
            // point for distances.
            TravelDB.AirResvRow airRow = GetSelOrConfAirRow(segId, true);

            // True when a general location is set and its MajorCrossStreets is not "Airport". In
            // that case a second distance, from that location or the trip destination, is added.
            bool showDistanceFromDest = travPref.Hotel_GeneralLocation != null && travPref.Hotel_GeneralLocation.MajorCrossStreets != "Airport";

            CultureInfo currCulture = null;
            for (int i = 0; i < hotelRows.Length; ++i)
            {
                TravelDB.HotelResvRow hotelRow = hotelRows[i];
                HotelResvData costData = hotelRow.HotelResvData;
                // Takes the room count from the first room entry when Rooms is non-null, and
                // otherwise falls back to the preference's room count.
                int rooms = costData.Rooms != null ? costData.Rooms[0].NumberOfRooms : travPref.Hotel_Rooms;
                float selScore = costData.Score != null ? costData.Score.TotalScore : 0f;
                string group = costData.DisplayGroup != null ? costData.DisplayGroup.Type : string.Empty;
                double cost = costData.CostInfo.TotalEstimatedBaseCost.Amount;
                string distances = string.Empty;

                // Only the first row sets the heading's date range, the per-room header wording
                // and the currency culture. All rows are assumed to share these.
                if (i == 0)
                {
                    string dtFmt = "MMM d";
                    hdrGroupResv.ValuesPrimary.Heading += " (" + hotelRow.StartTime.ToString(dtFmt) + " - " + hotelRow.EndTime.ToString(dtFmt) + ")";
                    if (rooms > 1)
                    {
                        kDataGridResv.Columns["Cost"].HeaderText = "Avg Per Room\r\nPer Night";
                    }
                    currCulture = EldeniaCultureInfo.GetCurrencyCultureInfo(costData.CostInfo.TotalEstimatedBaseCost.Currency);
                }

                // For rows whose State is not "Unconfirmed", the amount is turned into a per-room,
                // per-night figure. Example: 900 over 3 nights for 2 rooms gives 900 / 3 / 2 =
                // 150. A zero-night span skips the division by days. "Unconfirmed" rows keep the
                // amount as given.
                if (hotelRow.State != "Unconfirmed")
                {
                    TimeSpan days = hotelRow.EndTime.Date - hotelRow.StartTime.Date;
                    cost = days.Days > 0 ? cost / days.Days : cost;
                    cost /= rooms;
                }

                TravelAddress address = costData.Address;
                // Distances are computed only when the hotel address carries both coordinates.
                // Otherwise the proximity fallback below may apply.
                if (address.latitude != string.Empty && address.longitude != string.Empty)
                {
                    // Prefers the flight's arrival airport. The general location's airport is used
                    // only when no destination distance will be shown.
                    string dest = string.Empty;
                    if (airRow != null)
                    {
                        dest = airRow.Dest;
                    }
                    else if (!showDistanceFromDest && travPref.Hotel_GeneralLocation != null)
                    {
                        dest = travPref.Hotel_GeneralLocation.Airport;
                    }
                    if (dest != string.Empty)
                    {
                        TravelCollections.AirportsRow destRow = TravelEngine.TC.Airports.FindByAirportCode(dest);
                        if (destRow != null)
                        {
                            // Airport coordinates are formatted with the invariant culture so the
                            // decimal separator is always '.'. The result is rounded to whole
                            // miles, with "mile" singular only for exactly 1.
                            double distFromPt = GeoCoder.Distance(address.latitude, address.longitude, destRow.Latitude.ToString(CultureInfo.InvariantCulture), destRow.Longitude.ToString(CultureInfo.InvariantCulture), 'M');
                            distFromPt = Math.Round(distFromPt, 0);
                            distances += distFromPt.ToString() + " mile" + (distFromPt == 1 ? string.Empty : "s") + " from " + destRow.Code;
                        }
                    }

                    // This distance is prepended, so it becomes the first line above any airport
                    // distance.
                    if (showDistanceFromDest)
                    {
                        string destName = string.Empty;
                        string lat = string.Empty;
                        string lon = string.Empty;
                        // Explicit coordinates of the general location take priority. The trip
                        // destination is used only when they are absent.
                        if (travPref.Hotel_GeneralLocation.GeologicalCoordinates != null)
                        {
                            lat = travPref.Hotel_GeneralLocation.GeologicalCoordinates.Latitude;
                            lon = travPref.Hotel_GeneralLocation.GeologicalCoordinates.Longitude;
                            destName = travPref.Hotel_GeneralLocation.Address.Street_1;
                        }
                        else if (travPref.Travel_Dest != null)
                        {
                            lat = travPref.Travel_Dest.latitude;
                            lon = travPref.Travel_Dest.longitude;
                            destName = travPref.Travel_Dest.address;
                        }
                        double distFromPt = GeoCoder.Distance(address.latitude, address.longitude, lat, lon, 'M');

                        // A NaN result from GeoCoder.Distance adds nothing.
                        if (!double.IsNaN(distFromPt))
                        {
                            distFromPt = Math.Round(distFromPt, 0);
                            // Names over 24 characters are cut at the first comma at or after
                            // index 24, then "..." is appended. Example: a comma at index 30 keeps
                            // the first 30 characters. A long name with no comma there is left
                            // whole.
                            if (destName.Length > 24)
                            {
                                int idx = destName.IndexOf(',', 24);

                                if (idx > 0)
                                {
                                    destName = destName.Substring(0, idx) + "...";
                                }
                            }
                            string ddd = distFromPt.ToString() + " mile" + (distFromPt == 1 ? string.Empty : "s") + " from " + destName;
                            distances = ddd + "\n" + distances;
                        }
                    }
                }
                // Falls back to the address's own proximity list only when nothing was computed
                // above. Each entry goes on its own line, and its values are not rounded.
                if (distances == string.Empty && address.proximity != null)
                {
                    foreach (KeyValuePair<TravelAddress, float> pair in address.proximity)
                    {
                        distances += distances.Length > 0 ? "\n" : string.Empty;
                        distances += pair.Value.ToString() + " mile" + (pair.Value == 1 ? string.Empty : "s") + " from " + pair.Key.name;
                    }
                }
                int q;
                {
                    q = kDataGridResv.Rows.Add(
                    new object[]
                    {
                        hotelRow.RecLocator,
                        group,
                        NormalizeGroupScore(group, selScore),
                        (float)hotelRow.Rating,
                        hotelRow.Vendor,
                        distances.Trim(),
                        cost,
                        "Click to Price"
                    }
                    );
                    if (selRow < 0 && hotelRow == selHotelRow)
                    {
                        selRow = q;
                        kDataGridResv.Rows[q].Selected = true;
                    }
                }
            }

            if (kDataGridResv.Rows.Count > 0)
            {
                kDataGridResv.Columns["Cost"].DefaultCellStyle.FormatProvider = currCulture;

                // Reads the score of the first row in insertion order. That value alone decides
                // whether the whole list sorts by score or by cost.
                bool hasScore = (float)kDataGridResv["Score", 0].Value > 0f;
                DataGridViewColumn sortCol = hasScore ? kDataGridResv.Columns["Score"] : kDataGridResv.Columns["Cost"];
                ListSortDirection sortDir = hasScore ? ListSortDirection.Descending : ListSortDirection.Ascending;
                SortOrder sortOrder = hasScore ? SortOrder.Descending : SortOrder.Ascending;
                if (sortCol != null)
                {
                    kDataGridResv.Sort(sortCol, sortDir);
                    sortCol.HeaderCell.SortGlyphDirection = sortOrder;
                }

                // Sorting moves rows, so selRow holds the pre-sort index. The scroll uses the
                // selected row's current index instead.
                if (selRow >= 0)
                {
                    kDataGridResv.FirstDisplayedScrollingRowIndex = kDataGridResv.SelectedRows[0].Index;
                }
                else
                {
                    kDataGridResv.Rows[0].Selected = true;
                }
            }
            kDataGridResv.AutoResizeColumnHeadersHeight();
            kNavMain.SelectedPage = kPageResv;
        }

        /// <summary>
        /// Lists the rooms of the hotel selected for the segment, one row per HotelRoomInfo, with
        /// bed type, rate description, category and rate per room. When no room has been chosen
        /// yet, the first priced room becomes the chosen one. The chosen room is then selected and
        /// the data is written back to the hotel row.
        /// </summary>
        public void ShowHotelRoomSel(long segId)
        {
            TravelDB.HotelResvRow selRow = GetSelHotelRow(segId);

            string hotelLocation = GetHotelLocation(segId);

            hdrGroupResv.ValuesPrimary.Image = Resources.hotel16;
            hdrGroupResv.ValuesPrimary.Heading = "Select Hotel Room";

            if (hotelLocation != null)
            {
                hdrGroupResv.ValuesPrimary.Heading += " Near " + hotelLocation;
            }

            btnSpecSkip.Text = "Skip Hotel";
            ResetDataGridResv();

            // Hidden Row Id
            DataGridViewTextBoxColumn col = new DataGridViewTextBoxColumn();
            col.Name = "Id";
            col.Visible = false;
            kDataGridResv.Columns.Add(col);

            // Bed Type Column
            col = new DataGridViewTextBoxColumn();
            col.Name = "BedType";
            col.HeaderText = "Bed Type";
            col.Resizable = DataGridViewTriState.False;
            col.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            col.Resizable = DataGridViewTriState.False;
            kDataGridResv.Columns.Add(col);

            // Rate Description Column
            col = new DataGridViewTextBoxColumn();
            col.Name = "RateDescr";
            col.HeaderText = "Rate Description";
            col.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            col.FillWeight = 75f;
            kDataGridResv.Columns.Add(col);

            // Rate Type Column
            col = new DataGridViewTextBoxColumn();
            col.Name = "RateCategory";
            col.HeaderText = "Rate\r\nCategory";
            col.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            kDataGridResv.Columns.Add(col);

            // Rate Column
            col = new DataGridViewTextBoxColumn();
            col.Name = "Cost";
            col.HeaderText = "Avg. Nightly\r\nRate";
            col.Resizable = DataGridViewTriState.False;
            col.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            col.DefaultCellStyle.ForeColor = Color.Maroon;
            col.DefaultCellStyle.Format = "C0";
            kDataGridResv.Columns.Add(col);

            // Select Button Column
            KryptonDataGridViewButtonColumn buttonCol = new KryptonDataGridViewButtonColumn();
            buttonCol.Name = "Select";
            buttonCol.HeaderText = string.Empty;
            buttonCol.MinimumWidth = 111;
            buttonCol.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            buttonCol.Resizable = DataGridViewTriState.False;
            buttonCol.SortMode = DataGridViewColumnSortMode.NotSortable;
            kDataGridResv.Columns.Add(buttonCol);

            HotelResvData costData = selRow.HotelResvData;
            TravelService.HotelRoomInfo[] hotelRooms = costData.Rooms;
            CultureInfo currCulture = null;

            // Uses the first room entry's NumberOfRooms, or 1 when there are no room entries, both
            // for the header wording and as the rate divisor.
            int roomCount = hotelRooms != null && hotelRooms.Length > 0 ? hotelRooms[0].NumberOfRooms : 1;
            if (roomCount > 1)
            {
                kDataGridResv.Columns["Cost"].HeaderText = "Avg Per Room\r\nPer Night";
                hdrGroupResv.ValuesPrimary.Heading += "s";
            }

            string dtFmt = "MMM d";
            hdrGroupResv.ValuesPrimary.Heading += " (" + selRow.StartTime.ToString(dtFmt) + " - " + selRow.EndTime.ToString(dtFmt) + ")";

            // Without room data the method returns here, after the columns and heading are set but
            // before the currency format is applied and kPageResv is shown.
            if (hotelRooms == null || hotelRooms.Length == 0)
            {
                return;
            }

            for (int i = 0; i < hotelRooms.Length; ++i)
            {
                TravelService.HotelRoomInfo hotelRoom = hotelRooms[i];
                // Remains NaN when the room has no rate amount.
                double rate = double.NaN;
                string bedType = hotelRoom.GetBedType();
                string rateDescr = string.Empty;
                string rateCat = string.Empty;

                if (hotelRoom.RateInformation != null)
                {
                    if (hotelRoom.RateInformation.RateAmount != null)
                    {
                        // Example: an amount of 300 for 2 rooms displays as 150.
                        rate = hotelRoom.RateInformation.RateAmount.Amount / roomCount;
                        if (i == 0)
                        {
                            // The culture is taken only from the first room, and only when it has
                            // a rate amount. Otherwise it stays null.
                            currCulture = EldeniaCultureInfo.GetCurrencyCultureInfo(hotelRoom.RateInformation.RateAmount.Currency);
                        }
                    }
                    if (!string.IsNullOrEmpty(hotelRoom.RateInformation.RateCodeDescription))
                    {
                        rateDescr = hotelRoom.RateInformation.RateCodeDescription;
                    }
                    if (!string.IsNullOrEmpty(hotelRoom.RateInformation.RateCategory))
                    {
                        rateCat = hotelRoom.RateInformation.RateCategory;
                    }
                }

                object[] objs = new object[]
                {
                    hotelRoom.Id,           // Hidden Id Col
                    bedType,                // Bed Type Col
                    rateDescr,              // Rate Descr Col
                    rateCat,                // Rate Type Col
                    rate,                   // Rate Col
                    "Select Room"           // Select Btn Col
                };

                int r = kDataGridResv.Rows.Add(objs);

                DataGridViewRow row = kDataGridResv.Rows[r];

                // Defaults the chosen room to the first priced room when none is stored. Every
                // later row is then compared against that id.
                if (costData.SelRoomId == null && hotelRoom.Priced)
                {
                    costData.SelRoomId = hotelRoom.Id;
                }

                // Index 1 is the Bed Type column, right after the hidden Id. Its text is kept on
                // one line.
                row.Cells[1].Style.WrapMode = DataGridViewTriState.False;

                if (hotelRoom.Id.Equals(costData.SelRoomId))
                {
                    row.Selected = true;
                }
            }

            // Reassigns the data to the row so the SelRoomId chosen above goes through the
            // HotelResvData setter.
            selRow.HotelResvData = costData;

            kDataGridResv.Columns["Cost"].DefaultCellStyle.FormatProvider = currCulture;

            kDataGridResv.AutoResizeColumnHeadersHeight();
            kNavMain.SelectedPage = kPageResv;
        }

        #endregion
    }
}
