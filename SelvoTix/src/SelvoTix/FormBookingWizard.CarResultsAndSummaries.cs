/*
 * Fills the wizard's shared reservation panel with either a grid of unconfirmed car offers or a
 * summary of the chosen air, hotel and car reservations. Each method first sets the image, heading
 * and skip-button text on the same header group, so the panel shows whatever the last call wrote.
 * The car grid turns offers into vendor columns and car-type rows, and records its preselected
 * cell in lastClickCol and lastClickRow. The summary methods pass their rows to ShowSummary with
 * null for the categories they leave out, and the per-segment ones then call travDispCtrl.Show for
 * that segment.
 */
using System;
using System.Globalization;
using System.Windows.Forms;
using System.Drawing;
using System.Xml.XPath;
using ComponentFactory.Krypton.Toolkit;
using ComponentFactory.Krypton.Navigator;

namespace SelvoTix
{
    public partial class FormBookingWizard : Form, ITravelManager
    {
        //********************************************************************
        // TravelData Display
        //********************************************************************
        private void ShowCarResults(long segId)
        {
            this.GetTravelPreference(segId);

            TravelDB.CarResvRow[] searchResults = travRow.GetUnConfCarRows(segId);
            TravelDB.CarResvRow selCarRow = this.GetSelCarRow(segId);
            string loc = GetCarLocation(segId);

            this.hdrGroupResv.ValuesPrimary.Image = Resources.car16;
            this.hdrGroupResv.ValuesPrimary.Heading = "Select Car";
            if (loc != null)
                this.hdrGroupResv.ValuesPrimary.Heading += " Near " + loc;
            this.btnSpecSkip.Text = "Skip Car";

            this.ResetDataGridResv();
            this.kDataGridResv.RowHeadersVisible = true;
            this.kDataGridResv.SelectionMode = DataGridViewSelectionMode.CellSelect;
            this.kDataGridResv.AlternatingRowsDefaultCellStyle.BackColor = Color.Empty;

            AccurateTextMemento m = AccurateText.MeasureString(this.kDataGridResv.CreateGraphics(),
                System.Windows.Forms.RightToLeft.No, "Click to Price",
                this.kDataGridResv.DefaultCellStyle.Font,
                PaletteTextTrim.Inherit, PaletteRelativeAlign.Center,
                PaletteTextHotkeyPrefix.No, System.Drawing.Text.TextRenderingHint.ClearTypeGridFit,
                false, false);
            // Every vendor column is kept wide enough for the "Click to Price" text plus 16 pixels
            // of padding; if that text measures 84 pixels, the minimum width is 100.
            int columnWidth = m.Size.Width + 16;

            // Starting at float.MinValue lets the first unselected offer with any higher score
            // replace it.
            float topScore = float.MinValue;
            // If no offer is chosen, these zeros send the selection to cell (0, 0).
            int topScoreRow = 0;
            int topScoreCol = 0;
            bool selCarFound = false;

            // The currency culture comes from the first result only and is then used to format
            // every price in the grid.
            CultureInfo costCultureInfo = null;

            for (int i = 0; i < searchResults.Length; i++)
            {
                TravelDB.CarResvRow carRow = searchResults[i];
                CarResvData carResvData = carRow.CarResvData;

                // The date range is added to the heading once, from the first result. The end date
                // appears only when it falls on a different calendar day, giving for example "(Mar
                // 3 - Mar 5)" or just "(Mar 3)".
                if (i == 0)
                {
                    string dateFmt = "MMM d";
                    this.hdrGroupResv.ValuesPrimary.Heading += " (" +
                        carRow.StartTime.ToString(dateFmt);

                    if (carRow.EndTime.Date != carRow.StartTime.Date)
                        this.hdrGroupResv.ValuesPrimary.Heading += " - " +
                            carRow.EndTime.ToString(dateFmt);
                    this.hdrGroupResv.ValuesPrimary.Heading += ")";

                    costCultureInfo = EldeniaCultureInfo.GetCurrencyCultureInfo(
                        carResvData.CostInfo.TotalEstimatedBaseCost.Currency);
                }

                // An offer with no Score gets float.MaxValue, so it ranks above every scored offer
                // when the best cell is picked.
                float score = carResvData.Score != null ?
                    carResvData.Score.TotalScore : float.MaxValue;

                double cost = carResvData.Rate.Amount;
                string costUnit = carResvData.Rate.Units;

                int j;

                // This is a linear search for a column whose header matches the vendor; if none
                // matches, j ends equal to ColumnCount.
                for (j = 0; j < kDataGridResv.ColumnCount; j++)
                    if (kDataGridResv.Columns[j].HeaderText.Equals(carRow.Vendor))
                        break;

                int row;

                // This looks for a row whose header holds the car type. Every row added below gets
                // such a header, so ToString has a value to work on.
                for (row = 0; row < kDataGridResv.RowCount; row++)
                    if (kDataGridResv.Rows[row].HeaderCell.Value.ToString().Equals(carRow.Type))
                        break;

                // When the vendor has no column yet, one is created and j is replaced with the
                // index that Columns.Add returns.
                if (j == kDataGridResv.ColumnCount)
                {
                    EldeniaDgvButtonColumn btnCol = new EldeniaDgvButtonColumn();
                    btnCol.Name = "Col" + (j + 1).ToString();
                    btnCol.HeaderText = (carRow.Vendor);
                    btnCol.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
                    btnCol.MinimumWidth = columnWidth;
                    btnCol.SortMode = DataGridViewColumnSortMode.Programmatic;
                    btnCol.ButtonStyle = ComponentFactory.Krypton.Toolkit.ButtonStyle.NavigatorMini;
                    btnCol.StateCommon.Content.ShortText.Color1 = Color.Black;
                    btnCol.StateCommon.Content.ShortText.TextH = PaletteRelativeAlign.Center;
                    btnCol.StateCommon.Content.ShortText.TextV = PaletteRelativeAlign.Center;

                    j = this.kDataGridResv.Columns.Add(btnCol);
                }

                if (row == kDataGridResv.RowCount)
                {
                    row = this.kDataGridResv.Rows.Add();
                    this.kDataGridResv.Rows[row].HeaderCell.Value = carRow.Type;
                }

                // This cast relies on every column in the grid being a EldeniaDgvButtonColumn, as
                // added above.
                EldeniaDgvButtonCell cell = (EldeniaDgvButtonCell)this.kDataGridResv[j, row];
                // The price is shown as whole currency units followed by "/" and the rate units. A
                // rate of 45.6 in en-US, for example, shows as "$46/" plus the units.
                cell.Value = cost.ToString("C0", costCultureInfo) + "/" + costUnit;
                // The record locator in Tag ties the cell to its reservation. When two offers
                // share a vendor and type, the later one overwrites the cell.
                cell.Tag = carRow.RecLocator;
                cell.StateCommon.Content.LongText.Color1 = Color.Navy;

                cell.StateCommon.Content.LongText.TextV = PaletteRelativeAlign.Far;
                cell.StateCommon.Content.LongText.TextH = PaletteRelativeAlign.Center;
                cell.StateCommon.Content.LongText.Font =
                    new Font("Segoe UI", 9, FontStyle.Underline);

                // Rows are compared by reference. Once the previously selected car is found it
                // fixes the selection, and later scores are ignored.
                if (carRow == selCarRow)
                {
                    topScoreRow = row;
                    topScoreCol = j;
                    selCarFound = true;
                }
                else if (!selCarFound && score > topScore)
                {
                    topScore = score;
                    topScoreRow = row;
                    topScoreCol = j;
                }
            }

            // A cell is selected only when results exist, but lastClickCol and lastClickRow are
            // set either way and fall back to (0, 0) when the list is empty.
            if (searchResults.Length > 0)
                this.kDataGridResv[topScoreCol, topScoreRow].Selected = true;
            this.lastClickCol = topScoreCol;
            this.lastClickRow = topScoreRow;

            this.kDataGridResv.AutoResizeRows();
            this.kNavMain.SelectedPage = kPageResv;
        }

        private void ShowAirSummary(long segId)
        {
            TravelDB.AirResvRow[] airRows = GetSelAirRows();

            this.hdrGroupResv.ValuesPrimary.Image = Resources.air16;
            this.hdrGroupResv.ValuesPrimary.Heading = "Flight Summary";
            this.btnSpecSkip.Text = "Skip Flight";

            // Only the air rows are passed, and CheckDone()'s result fills the last argument where
            // ShowTravelSummary passes true.
            ShowSummary(airRows, null, null, CheckDone());
            travDispCtrl.Show(segId, EldeniaTravelSegType.AIR_IN);
        }

        private void ShowHotelSummary(long segId)
        {
            TravelDB.HotelResvRow hotelRow = GetSelHotelRow(segId);
            string loc = GetHotelLocation(segId);

            this.hdrGroupResv.ValuesPrimary.Image = Resources.hotel16;
            this.hdrGroupResv.ValuesPrimary.Heading = "Hotel Summary";
            if (loc != null)
                this.hdrGroupResv.ValuesPrimary.Heading += " Near " + loc;
            this.btnSpecSkip.Text = "Skip Hotel";

            // The single selected hotel row is wrapped in a one-element array to fit ShowSummary's
            // array parameter.
            ShowSummary(null, new TravelDB.HotelResvRow[] { hotelRow }, null, CheckDone());
            travDispCtrl.Show(segId, EldeniaTravelSegType.HOTEL_IN);
        }

        private void ShowCarSummary(long segId)
        {
            TravelDB.CarResvRow carRow = GetSelCarRow(segId);
            string loc = GetCarLocation(segId);

            this.hdrGroupResv.ValuesPrimary.Image = Resources.car16;
            this.hdrGroupResv.ValuesPrimary.Heading = "Car Summary";

            if (loc != null)
                this.hdrGroupResv.ValuesPrimary.Heading += " Near " + loc;
            this.btnSpecSkip.Text = "Skip Car";

            // The selected car row is wrapped the same way, with null for the air and hotel
            // categories.
            ShowSummary(null, null, new TravelDB.CarResvRow[] { carRow }, CheckDone());
            travDispCtrl.Show(segId, EldeniaTravelSegType.CAR_IN);
        }

        private void ShowTravelSummary()
        {
            this.hdrGroupResv.ValuesPrimary.Image = Resources.globe16;
            this.hdrGroupResv.ValuesPrimary.Heading = "Trip Summary";

            TravelData eldeniaTravelData = this.travRow.TravelData;

            // All three selected categories go in together, and unlike the per-segment summaries
            // no travDispCtrl.Show call follows.
            ShowSummary(GetSelAirRows(), GetSelHotelRows(), GetSelCarRows(), true);
        }
    }
}
