/*
 * Lists a trip's flights, hotels and cars in a four-column ListView, with a status line above and
 * the total cost below. The host sets TravelId, ConfirmedOnly and CityByCity, and the
 * AirRows/HotelRows/CarRows arrays when ConfirmedOnly is off, then calls RefreshAll to rebuild the
 * list. Each line carries an Entry in its Tag, and the sort and both Show overloads read that
 * Entry instead of parsing the displayed text. The total is formatted in the currency culture of
 * the first sorted line.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace SelvoTix
{
    /// <summary>
    /// Shows the flights, hotels and cars of a trip, one line each, with their times and prices and
    /// the trip's total cost: the options picked so far (in the booking wizard) or, with
    /// ConfirmedOnly, the trip's confirmed bookings (in the task pane beside an appointment).
    /// </summary>
    [ComVisible(true)]
    [ProgId("SelvoTix.TravelDispCtrl")]
    public class TravelDispCtrl : UserControl
    {
        private Label labelStatus;
        private ListView listItems;
        private Label labelCost;
        private float tripCost;
        /// <summary>
        /// Culture used to format the total. RefreshAll replaces it with the first line's currency
        /// culture before it sets TripCost.
        /// </summary>
        private CultureInfo currency = CultureInfo.CurrentCulture;

        /// <summary>
        /// Empty arrays, not null, so a RefreshAll run before the host sets the rows shows nothing
        /// rather than failing.
        /// </summary>
        public TravelDispCtrl()
        {
            InitializeComponent();
            AirRows = new TravelDB.AirResvRow[0];
            HotelRows = new TravelDB.HotelResvRow[0];
            CarRows = new TravelDB.CarResvRow[0];
        }

        /// <summary>The flights, hotels and cars shown when ConfirmedOnly is off.</summary>
        public TravelDB.AirResvRow[] AirRows { get; set; }
        public TravelDB.HotelResvRow[] HotelRows { get; set; }
        public TravelDB.CarResvRow[] CarRows { get; set; }

        /// <summary>
        /// Key looked up in TravelEngine.DB.Travel, so TravelEngine.Init must have loaded the
        /// database before RefreshAll runs.
        /// </summary>
        public long TravelId { get; set; }
        public long TravelSegId { get; set; }

        /// <summary>Shows the trip's confirmed bookings instead of the rows given.</summary>
        public bool ConfirmedOnly { get; set; }

        /// <summary>Lists the items segment by segment (city by city) instead of by time.</summary>
        public bool CityByCity { get; set; }

        public float TripCost
        {
            get { return tripCost; }
            // Setting the value also rewrites the label. It uses whatever culture is in currency
            // at that moment, so set currency first.
            set
            {
                tripCost = value;
                labelCost.Text = "Trip Cost: " + tripCost.ToString("C", currency);
            }
        }

        /// <summary>
        /// Rebuilds the list from the travel (TravelId) and the rows, and recomputes the trip cost;
        /// without a travel the list is empty.
        /// </summary>
        public void RefreshAll()
        {
            listItems.BeginUpdate();
            listItems.Items.Clear();
            TravelDB.TravelRow travRow = TravelEngine.DB.Travel.FindById(TravelId);
            // With no matching travel the list stays cleared and the total shows zero in the
            // current currency culture.
            if (travRow == null)
            {
                listItems.EndUpdate();
                TripCost = 0;
                return;
            }
            // ConfirmedOnly ignores the host's arrays and asks the travel row for its confirmed
            // bookings. Otherwise a null array counts as no items.
            TravelDB.AirResvRow[] airs = ConfirmedOnly ? travRow.GetConfAirRows() : AirRows ?? new TravelDB.AirResvRow[0];
            TravelDB.HotelResvRow[] hotels = ConfirmedOnly ? travRow.GetConfHotelRows() : HotelRows ?? new TravelDB.HotelResvRow[0];
            TravelDB.CarResvRow[] cars = ConfirmedOnly ? travRow.GetConfCarRows() : CarRows ?? new TravelDB.CarResvRow[0];

            List<ListViewItem> items = new List<ListViewItem>();
            // Each line's price comes from the same ComputeTotalPrice used for the total, given
            // only that one row and nulls for the other kinds.
            foreach (TravelDB.AirResvRow r in airs)
                items.Add(NewItem(r, r.IsDeparture ? "Departing Flight" : "Return Flight", r.Origin + " -> " + r.Dest + "  " + r.GetAirSegSummary(", ") + " (" + r.GetFormattedStops() + ")",
                    r.StartTime, r.EndTime, r.RecLocator, r.TravelSegId, travRow.ComputeTotalPrice(new TravelDB.AirResvRow[] { r }, null, null), r.AirResvData.CostInfo));
            foreach (TravelDB.HotelResvRow r in hotels)
                items.Add(NewItem(r, "Hotel", r.Vendor, r.StartTime, r.EndTime, r.RecLocator, r.TravelSegId,
                    travRow.ComputeTotalPrice(null, new TravelDB.HotelResvRow[] { r }, null), r.HotelResvData.CostInfo));
            foreach (TravelDB.CarResvRow r in cars)
                items.Add(NewItem(r, "Car", r.Vendor + " " + r.Type, r.StartTime, r.EndTime, r.RecLocator, r.TravelSegId,
                    travRow.ComputeTotalPrice(null, null, new TravelDB.CarResvRow[] { r }), r.CarResvData.CostInfo));
            // With CityByCity, lines sort by segment id and then by start time. Otherwise only
            // start time matters, so a hotel starting at 3 PM sorts after a flight landing at 2 PM
            // whatever their segments.
            items.Sort((a, b) =>
            {
                Entry x = (Entry)a.Tag, y = (Entry)b.Tag;
                int c = CityByCity ? x.SegId.CompareTo(y.SegId) : 0;
                return c != 0 ? c : x.Start.CompareTo(y.Start);
            });
            listItems.Items.AddRange(items.ToArray());
            listItems.EndUpdate();
            // Must run before TripCost is assigned, or the total would be formatted with the
            // previous refresh's culture.
            currency = items.Count > 0 ? ((Entry)items[0].Tag).Currency : CultureInfo.CurrentCulture;
            TripCost = travRow.ComputeTotalPrice(airs, hotels, cars);
        }

        /// <summary>Selects and scrolls to the item with the record locator.</summary>
        public void Show(string recLoc)
        {
            // Matches the first line whose record locator is equal. If none matches, the current
            // selection is left as it was.
            foreach (ListViewItem item in listItems.Items)
            {
                if (((Entry)item.Tag).RecLoc == recLoc)
                {
                    Select(item);
                    return;
                }
            }
        }

        /// <summary>
        /// Selects and scrolls to the segment's first item of the kind: the departing or return
        /// flight, the hotel or the car; any item of the segment for the other kinds.
        /// </summary>
        public void Show(long segId, EldeniaTravelSegType segType)
        {
            foreach (ListViewItem item in listItems.Items)
            {
                Entry e = (Entry)item.Tag;
                if (e.SegId != segId)
                    continue;
                // Null when the line is a hotel or car, so the air cases below also reject those
                // lines.
                TravelDB.AirResvRow air = e.Row as TravelDB.AirResvRow;
                bool match;
                switch (segType)
                {
                    // AIR_IN takes the departing flight and AIR_OUT the return flight of the
                    // segment.
                    case EldeniaTravelSegType.AIR_IN: match = air != null && air.IsDeparture; break;
                    case EldeniaTravelSegType.AIR_OUT: match = air != null && !air.IsDeparture; break;
                    case EldeniaTravelSegType.Air: match = air != null; break;
                    case EldeniaTravelSegType.Hotel:
                    case EldeniaTravelSegType.HOTEL_IN:
                    case EldeniaTravelSegType.HOTEL_OUT: match = e.Row is TravelDB.HotelResvRow; break;
                    case EldeniaTravelSegType.Auto:
                    case EldeniaTravelSegType.CAR_IN:
                    case EldeniaTravelSegType.CAR_OUT: match = e.Row is TravelDB.CarResvRow; break;
                    // Any other segment type takes the segment's first line in sorted order.
                    default: match = true; break;
                }
                if (match)
                {
                    Select(item);
                    return;
                }
            }
        }

        /// <summary>Shows the state of a request to the travel service above the list; errors in red.</summary>
        public void ShowTravelStatus(string statusType, string statusDesc)
        {
            // Only the exact status type "Error" gets the red colour. A null or empty description
            // hides the label.
            labelStatus.ForeColor = statusType == "Error" ? Color.Maroon : Color.Navy;
            labelStatus.Text = statusDesc;
            labelStatus.Visible = !String.IsNullOrEmpty(statusDesc);
        }

        private void Select(ListViewItem item)
        {
            // Clears first so only one line shows as selected. EnsureVisible scrolls it into view.
            listItems.SelectedItems.Clear();
            item.Selected = true;
            item.EnsureVisible();
        }

        /// <summary>
        /// Sort key and lookup data attached to each ListViewItem.Tag by NewItem.
        /// </summary>
        private class Entry
        {
            public DataRow Row;
            public string RecLoc;
            public long SegId;
            public DateTime Start;
            public CultureInfo Currency;
        }

        /// <summary>An item's line; its price is shown in the currency of its costs.</summary>
        private static ListViewItem NewItem(DataRow row, string kind, string desc, DateTime start, DateTime end, string recLoc, long segId, float cost,
            TravelService.TravelServiceCostInformation costInfo)
        {
            // The line's culture follows the currency of TotalEstimatedCost. When the cost info or
            // that total is missing, null is passed.
            CultureInfo ci = EldeniaCultureInfo.GetCurrencyCultureInfo(costInfo != null && costInfo.TotalEstimatedCost != null ? costInfo.TotalEstimatedCost.Currency : null);
            // When start and end fall on the same day, the end shows only its time, e.g. "Mon Mar
            // 3, 9:00 AM - 11:30 AM". Otherwise both ends show day and date.
            ListViewItem item = new ListViewItem(new string[] {
                kind, desc, start.ToString("ddd MMM d, h:mm tt") + " - " + end.ToString(end.Date == start.Date ? "h:mm tt" : "ddd MMM d, h:mm tt"), cost.ToString("C", ci) });
            item.Tag = new Entry { Row = row, RecLoc = recLoc, SegId = segId, Start = start, Currency = ci };
            return item;
        }

        /// <summary>
        /// The list is added before the labels. Because WinForms docks higher-index controls first,
        /// the labels take the top and bottom strips and the Fill list gets the space between.
        /// </summary>
        private void InitializeComponent()
        {
            this.labelStatus = new Label();
            this.listItems = new ListView();
            this.labelCost = new Label();
            this.SuspendLayout();
            // 
            // labelStatus
            // 
            this.labelStatus.Dock = DockStyle.Top;
            this.labelStatus.Height = 22;
            this.labelStatus.Name = "labelStatus";
            this.labelStatus.TextAlign = ContentAlignment.MiddleLeft;
            this.labelStatus.Visible = false;
            // 
            // listItems
            // 
            this.listItems.Columns.Add("Item", 110);
            this.listItems.Columns.Add("Details", 330);
            this.listItems.Columns.Add("When", 250);
            this.listItems.Columns.Add("Price", 90, HorizontalAlignment.Right);
            this.listItems.Dock = DockStyle.Fill;
            this.listItems.FullRowSelect = true;
            this.listItems.HideSelection = false;
            this.listItems.MultiSelect = false;
            this.listItems.Name = "listItems";
            this.listItems.View = View.Details;
            // 
            // labelCost
            // 
            this.labelCost.Dock = DockStyle.Bottom;
            this.labelCost.Font = new Font("Segoe UI", 9F, FontStyle.Bold);
            this.labelCost.ForeColor = Color.Maroon;
            this.labelCost.Height = 22;
            this.labelCost.Name = "labelCost";
            this.labelCost.TextAlign = ContentAlignment.MiddleRight;
            // 
            // TravelDispCtrl
            // 
            this.BackColor = Color.Lavender;
            this.Controls.Add(this.listItems);
            this.Controls.Add(this.labelStatus);
            this.Controls.Add(this.labelCost);
            this.Name = "TravelDispCtrl";
            this.Size = new Size(852, 288);
            this.ResumeLayout(false);
        }
    }
}
