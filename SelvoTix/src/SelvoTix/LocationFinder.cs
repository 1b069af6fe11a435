/*
 * A destination picker: typed text is resolved to a list of candidate cities, from airports
 * matching the text or from a geocoder, and picking a city fills a second grid with airports near
 * it. SetLocation snapshots the previous cities and airports, fills cityList, and the cities
 * grid's selection handler calls ChangeSelectedCity, which replaces the airports array and
 * rebuilds the airport rows in the same order. Because grid row indexes equal array indexes, the
 * selection properties read airports by row index. Typing can start a search in three ways: Enter,
 * the search button, or a type-ahead timer.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ComponentFactory.Krypton.Toolkit;
using TravelService;
using static SelvoTix.TravelCollections;
using SelvoTix.Maps;

namespace SelvoTix {
  /// <summary>Implements control that shows current location and allows user to change destination.</summary>
  public partial class LocationFinder : UserControl {
    #region events ////////////////////////////////////////////////////////////////////////////
    /// <summary>Called when airport selection has changed.</summary>
    public event EventHandler AirportSelectionChanged;
    #endregion events

    #region properties ////////////////////////////////////////////////////////////////////////
    [Category("Appearance"),Description("Search label Text."),
    DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
    public string SearchLabelText {
      get { return labelSearch.Text;  }
      set { labelSearch.Text = value;  }
    }

    /// <summary>Get and set whether multiple airports can be selected.</summary>
    public bool MultiSelect {
      get { return dgvAirports.MultiSelect; }
      set {
        // The last entry of SelectedRows is captured before the switch and selected again
        // afterwards, so one row stays selected across the change.
        int selNdx = dgvAirports.SelectedRows.Count > 0 ?
          dgvAirports.SelectedRows[dgvAirports.SelectedRows.Count - 1].Index : -1;
        dgvAirports.MultiSelect = value;
        if(selNdx >= 0)
          dgvAirports.Rows[selNdx].Selected = true;
      }
    }

    bool dropDownStyle = false;
    /// <summary>Get and set whether the control is laid out for a drop-down with a Done button.</summary>
    public bool DropDownStyle {
      get { return dropDownStyle; }
      set {
        // Only a change to true rebuilds the layout: row 0 becomes an auto-sized strip holding the
        // Done button and row 1 the split container. The search panel is not added back.
        if(dropDownStyle == value) return;
        dropDownStyle = value;
        if(dropDownStyle) {
          tableLayoutPanelTo.RowStyles.Clear();
          tableLayoutPanelTo.Controls.Clear();
          tableLayoutPanelTo.RowStyles.Add(new RowStyle(SizeType.AutoSize));
          tableLayoutPanelTo.RowStyles.Add(new RowStyle(SizeType.Percent, 100));

         var tlp = new TableLayoutPanel {
            ColumnCount = 3, RowCount = 1,
            BackColor = Color.Transparent,
            Margin = new Padding(0), Dock = DockStyle.Fill,
           AutoSizeMode = AutoSizeMode.GrowAndShrink,
           AutoSize = true
          };
          tlp.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
          tlp.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100));
          tlp.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
          tlp.RowStyles.Add(new RowStyle(SizeType.AutoSize));

          var btnDone = new KryptonButton {Name = "btnDone2", Values = {Text = "Done", Image = Resources.check},
            AutoSize = true, Anchor = AnchorStyles.Right,
            Margin = new Padding(1), Padding = new Padding(0),
            StateCommon = {Content = {ShortText = {Font = new Font("Segoe UI", 10f)}},
              Border = {
              Rounding = 1, Color1 = Color.FromArgb(217, 201, 150)},
              Back = {Color1 = Color.FromArgb(255, 255, 213, 77), Color2 = Color.FromArgb(255, 255, 239, 177)}
            }
          };
          btnDone.Click += kb_Click;
          tlp.Controls.Add(btnDone, 0, 0);

          tableLayoutPanelTo.Controls.Add(tlp, 0, 0);
          tableLayoutPanelTo.Controls.Add(kryptonSplitContainer3, 0, 1);
        }
      }
    }

    void kb_Click(object sender, EventArgs e) {
      KryptonButton b = sender as KryptonButton;
      if(b == null) return;
      ToolStripDropDown dd = this.Parent as ToolStripDropDown;
      if(dd == null) return;
      // Only a button named btnCancel tags the drop-down before closing it. The Done button built
      // above is named btnDone2, so it closes the drop-down without a tag.
      if(b.Name == "btnCancel")
        dd.Tag = "CloseByButton";
      dd.Close();
    }

    /// <summary>True when user has selected a location.</summary>
    public bool UserSearched { get; set; }

    /// <summary>Airports returned by query.</summary>
    public AirportsRow[] Airports { get { return airports; } }    

    /// <summary>Airports that user selected as the nearby airports to cover the destination.</summary>
    public AirportsRow[] SelectedAirports {
      get {
        // The array is filled from its end, so SelectedRows[0] lands last. Each grid row index is
        // used directly as an index into airports, which holds because ChangeSelectedCity adds the
        // rows in array order.
        if(airports.Length > 0 && dgvAirports.SelectedRows.Count > 0) {
          AirportsRow[] rows = new AirportsRow[dgvAirports.SelectedRows.Count];
          for(int i = 0; i < dgvAirports.SelectedRows.Count; i++) {
            rows[rows.Length - i - 1] = airports[dgvAirports.SelectedRows[i].Index];
          }
          return rows;
        }
        return new AirportsRow[] { };
      }
    }

    /// <summary>Selected airports as TravelService.Airport type.</summary>
    public TravelService.Airport[] SelectedTravelServiceAirports {
      get {
        AirportsRow[] rows = this.SelectedAirports;
        TravelService.Airport[] airports = new TravelService.Airport[rows.Length];
        for(int i = 0; i < rows.Length; i++) {
          airports[i] = new TravelService.Airport(rows[i]);
        }
        return airports;
      }
    }

    List<KmlData> previousCities = new List<KmlData>();
    List<AirportsRow> previousAirports = new List<AirportsRow>();
    List<AirportsRow> previousSelAirports = new List<AirportsRow>();

    /// <summary>True when cities, airports or selected airports differ from those before the last search.</summary>
    public bool DifferentFromLastSearch {
      get {
        AirportsRow[] selAirports = SelectedAirports;
        // Compares against the snapshots taken at the start of SetLocation: first the counts, then
        // city coordinates, then airport codes position by position, so the same codes in a
        // different order also count as different.
        if(previousCities.Count != cityList.Count) return true;
        if(previousAirports.Count != airports.Length) return true;
        if(previousSelAirports.Count != selAirports.Length) return true;
        for(int i = 0; i < previousCities.Count; i++) {
          if(previousCities[i].latitude != cityList[i].latitude) return true;
          if(previousCities[i].longitude != cityList[i].longitude) return true;
        }
        for(int i = 0; i < previousAirports.Count; i++) {
          if(previousAirports[i].Code != airports[i].Code) return true;
          if(previousAirports[i].Code != airports[i].Code) return true;
        }
        for(int i = 0; i < previousSelAirports.Count; i++) {
          if(previousSelAirports[i].Code != selAirports[i].Code) return true;
          if(previousSelAirports[i].Code != selAirports[i].Code) return true;
        }
        return false;
      }
    }
    
    /// <summary>Returns the selected city in case the user searched for location without a airport code (such as "Denver",
    /// which could be "Denver, CO" or "Denver, NC").</summary>
    public KmlData SelectedCity {
      get {
        // Falls back to the first city when the grid has no selection, and to null only when
        // cityList is empty.
        return dgvCities.SelectedRows.Count > 0 ? cityList[dgvCities.SelectedRows[0].Index] : 
          cityList.Count > 0 ? cityList[0] : null;
      }
    }

    /// <summary>Returns location for lodging search, a city, airport, or airport code the user selected.</summary>
    public string SelectedLocation { get {
      KmlData kml = SelectedCity;
      // rsiDetails keeps "airport" only when the user typed that airport's code exactly (see
      // SetLocation), so only then is the name returned; otherwise the address is.
      return kml == null ? string.Empty : kml.rsiDetails == "airport" ? kml.name : kml.address;
    } }

    /// <summary>Returns location for lodging search, a city, airport, or airport code the user selected.</summary>
    public TravelService.Location SelectedTravelServiceLocation {
      get {
        KmlData city = SelectedCity;
        if(city == null) return null;
        TravelService.Location loc = new TravelService.Location(city);
        // Only the first selected airport's code is attached to the location; with no selection
        // the location carries no airport.
        if(SelectedAirports == null || SelectedAirports.Length == 0) return loc;
        loc.Airport = SelectedAirports[0].Code;
        return loc;
      }
    }

    /// <summary>Airport with the smallest distance among the found airports.</summary>
    public AirportsRow ClosestAirport {
      get {
        if(airports == null || airports.Length == 0) return null;
        AirportsRow closestRow = airports[0];
        // Linear scan with a strict comparison, so on a tie the earlier airport in the array wins.
        for(int i = 1; i < airports.Length; i++) {
          if(closestRow.Distance > airports[i].Distance) closestRow = airports[i];
        }
        return closestRow;
      }
    }
    /// <summary>Value of text box that user used to start search (used to check whether user changed destination
    /// and didn't just explore other destination search options).</summary>
    public string Text { get { return txtBoxSearch.Text; } }
    #endregion properties

    #region member vars ////////////////////////////////////////////////////////////////////////
    AirportsRow[] airports = new AirportsRow[0];
    BindingList<KmlData> cityList = new BindingList<KmlData>();
    bool showDistance;
    #endregion member vars

    #region window fcns /////////////////////////////////////////////////////////////////////
    /// <summary>Create traveller 'location finder' UserControl.</summary>
    public LocationFinder() {
      InitializeComponent();
      Initialize();     
      toolTip1.SetToolTip(this.txtBoxSearch.TextBox, Resources.ToolTipBookDestination);
    }

    /// <summary>Cleans up any resources being used.</summary>
    protected override void Dispose(bool disposing) {
      if(disposing) {
        // The type-ahead timer is created outside the designer container, so it is disposed here
        // separately.
        if(tmrTypeAhead != null) tmrTypeAhead.Dispose();
        if(components != null) components.Dispose();
      }
      base.Dispose(disposing);
    }

    /// <summary>Bind the city list to the cities grid.</summary>
    void Initialize() {
      this.dgvCities.DataSource = this.cityList;
    }

    /// <summary>Looks up airports matching the location, or geocodes it when no airport matches, and fills the city list.</summary>
    public void SetLocation(string location) {
      // Snapshot the current state before anything is cleared; DifferentFromLastSearch compares
      // against these lists.
      previousCities.Clear();
      previousAirports.Clear();
      previousSelAirports.Clear();
      previousCities.AddRange(cityList);
      previousAirports.AddRange(airports);
      previousSelAirports.AddRange(SelectedAirports);
      // Distance is shown only for geocoded results; airport-name matches keep the column hidden.
      showDistance = false;
      this.txtBoxSearch.Text = location;
      cityList.Clear();
      // An empty query leaves a single placeholder city with coordinates "0","0" and no airports.
      if(string.IsNullOrEmpty(location)) {
        this.airports = new AirportsRow[] {};
        this.dgvAirports.Rows.Clear();
        string title = "Enter Destination";
        cityList.Add(new KmlData(title, title, "", "0", "0"));
        return;
      }
      // Airport rows are never added here. Clearing and refilling cityList changes the bound
      // cities grid, and its selection handler is the only caller of ChangeSelectedCity, which
      // fills the airports grid.
      this.airports = TravelEngine.TC.Airports.Find(location);
      if(airports.Length == 0) {
        GeoCoder geo = new GeoCoder();
        Cursor.Current = Cursors.WaitCursor;
        // When geocoding fails, the geocoder's error text is shown as the only city entry so the
        // user sees why nothing matched.
        if(geo.Geocode(location)) {
          showDistance = true;
          foreach(KmlData kml in geo.Locations) {
            cityList.Add(kml);
          }
        } else {
          string title = geo.ErrorDescription;
          cityList.Add(new KmlData(title, title, "", "0", "0"));
          this.airports = new AirportsRow[] {};
          this.dgvAirports.Rows.Clear();
        }
        Cursor.Current = Cursors.Default;
      } else {
        foreach(AirportsRow row in airports) {
          bool found = false;
          KmlData kml = row.KmlData;
          // Cities are de-duplicated by address, so several airports serving one city produce a
          // single city row.
          foreach(KmlData ex in cityList) {
            if(kml != null && ex.address == kml.address) {
              found = true;
              break;
            }
          }
          if(!found && kml != null) {
            // Case-insensitive: typing "den" for an airport with code DEN keeps rsiDetails, while
            // typing "Denver" clears it.
            if(!row.Code.Equals(location, StringComparison.CurrentCultureIgnoreCase)) {
              kml.rsiDetails = string.Empty;
            }
            cityList.Add(kml);
          }
        }
      }
    }

    /// <summary>Sets the location and then selects the given airports, or the first airport when none of them is found.</summary>
    public void SetLocation(string location, TravelService.Airport[] selAirports) {
      SetLocation(location);
      if(selAirports != null && selAirports.Length > 0) {
        dgvAirports.ClearSelection();
        // Codes are matched case-sensitively here, and row j is selected for airports[j], relying
        // on the grid rows matching the array order.
        for(int i = 0; i < selAirports.Length; i++) {
          string code = selAirports[i].AirportCode;
          for(int j = 0; j < airports.Length; j++) {
            if(airports[j].Code.Equals(code)) {
              dgvAirports.Rows[j].Selected = true;
            }
          }
        }
        // If none of the requested codes is present, the first airport is selected instead so a
        // selection always exists when rows exist.
        if(dgvAirports.SelectedRows.Count <= 0 && dgvAirports.Rows.Count > 0) {
          dgvAirports.Rows[0].Selected = true;
        }
      }

    }

    void ChangeSelectedCity(int ndx) {
      DataGridViewColumn distCol = dgvAirports.Columns["Distance"];
      KmlData kml = cityList[ndx];
      // The search radius is 55 by default. For lat 61.2, lng -149.9 both tests pass and the
      // radius becomes 300; for lat 39.7, lng -104.9 the longitude test fails and it stays 55.
      double maxDist = 55;
      double lat = double.Parse(kml.latitude);
      double lng = double.Parse(kml.longitude);
      if(lat >= -179.147339 && lng <= -129.974167)
        maxDist = 300;
      List<AirportsRow> rows = TravelEngine.TC.Airports.FindByCoordinatesCustomSort(lat, lng, maxDist, airports);

      // airports is replaced by the search result so that its indexes keep matching the grid rows
      // added below.
      airports = new AirportsRow[rows.Count];
      rows.CopyTo(airports, 0);

      dgvAirports.Rows.Clear();
      if(rows.Count == 0) {
        // The placeholder row supplies one value per column, six in all; it is left unselected and
        // airports stays empty, so SelectedAirports returns nothing and CellFormatting skips it.
        dgvAirports.Rows.Add(new object[] { false, "We currently do not service this destination", 0f, string.Empty, string.Empty, 0f });
        distCol.Visible = false;
        dgvAirports.Rows[0].Selected = false;
        return;
      }
      foreach(AirportsRow row in rows) {
        dgvAirports.Rows.Add(new object[] { false, row.Code, Math.Round(row.Distance), row.City, row.Name, row.Score });
      }
      distCol.Visible = showDistance;
      dgvAirports.ClearSelection();
      if(dgvAirports.Rows.Count > 0) {
        dgvAirports.Rows[0].Selected = true;
      }
    }

    #region type ahead //////////////////////////////////////////////////////////////////////
    /// <summary>User clicked to search, either based on typed in name, 3 character code, or proximity of city/airport.</summary>
    void buttonSpecSearch_Click(object sender, EventArgs e) {
      // The pending type-ahead timer is stopped first so it cannot re-run the search after this
      // explicit one.
      StopTypeAheadTimer();
      UserSearched = true;
      SetLocation(this.txtBoxSearch.Text);
    }

    bool keyDown = false;
    /// <summary>Handle Enter key to search and arrow keys to move the selection in the lists.</summary>
    void TxtBoxSearch_KeyDown(object sender, KeyEventArgs e) {
      keyDown = true;
      if(e.KeyCode == Keys.Return) {
        buttonSpecSearch_Click(buttonSpecSearch, EventArgs.Empty); // user hit enter
        e.Handled = true;
      } else if(e.KeyCode == Keys.Down || e.KeyCode == Keys.Up) {
        e.Handled = true;
        bool downKey = e.KeyCode == Keys.Down;
        // Arrow keys drive the cities grid when it has more than one row, otherwise the airports
        // grid; a grid with a single row is not navigated.
        DataGridView dgv = dgvCities.Rows.Count > 1 ? dgvCities : dgvAirports.Rows.Count > 1 ? dgvAirports : null;
        if(dgv != null && dgv.SelectedRows.Count > 0) {
          int ndx = dgv.SelectedRows[0].Index;
          int otherNdx = downKey ? ndx + 1 : ndx - 1;
          if(otherNdx >= 0 && otherNdx < dgv.Rows.Count) {
            dgv.Rows[ndx].Selected = false;
            dgv.Rows[otherNdx].Selected = true;
            // Scrolls one row only when the new row falls outside the visible range: with first 0
            // and 5 rows displayed, moving to row 5 scrolls so the first displayed row becomes 1.
            int first = dgv.FirstDisplayedScrollingRowIndex;
            int last = first + dgv.DisplayedRowCount(false);
            if(otherNdx >= first && otherNdx < last) return;
            dgv.FirstDisplayedScrollingRowIndex += downKey ? 1 : -1;
          }
        }
      }
    }

    /// <summary>Mark that no key is held down.</summary>
    void txtBoxSearch_KeyUp(object sender, KeyEventArgs e) {
      keyDown = false;
    }

    /// <summary>Search at once for a typed airport code, otherwise start the auto-search timer.</summary>
    void txtBoxSearch_TextChanged(object sender, EventArgs e) {
      // Only typing triggers searches: SetLocation writes txtBoxSearch.Text itself, and without
      // this flag that write would start another search.
      if(!keyDown) return;
      int len = this.txtBoxSearch.Text.Length;
      // "DEN" that is a known airport code searches immediately; "Denv" or an unknown three-letter
      // text waits 1200 ms; fewer than three characters does nothing.
      if(len >= 3) {
        if(len == 3) {
          AirportsRow row = TravelEngine.TC.Airports.FindByAirportCode(txtBoxSearch.Text);
          if(row != null) {
            SetLocation(txtBoxSearch.Text);
            return;
          }
        }
        StartTypeAheadTimer(1200);
      }
    }

    /// <summary>Start or restart the auto-select timer.</summary>
    Timer tmrTypeAhead;
    /// <summary>
    /// Any earlier timer is disposed first, so at most one type-ahead search is pending. Tag keeps
    /// the text as it was when the timer started.
    /// </summary>
    void StartTypeAheadTimer(int ms) {
      StopTypeAheadTimer();
      tmrTypeAhead = new Timer();
      tmrTypeAhead.Interval = ms;
      tmrTypeAhead.Tick += new EventHandler(CbkTmrTypeAheadTick);
      tmrTypeAhead.Tag = this.txtBoxSearch.Text;
      tmrTypeAhead.Enabled = true;
    }

    /// <summary>Stop the auto-select timer.</summary>
    void StopTypeAheadTimer() {
      if(tmrTypeAhead != null) {
        tmrTypeAhead.Dispose();
        tmrTypeAhead = null;
      }
    }

    /// <summary>If text hasn't changed since the timer started, try to find airports from destination text.</summary>
    void CbkTmrTypeAheadTick(object sender, EventArgs e) {
      try {
        // The timer is stopped before searching so each start fires at most once; if the text
        // changed since the timer started, a newer timer or the user's next action takes over.
        string text = tmrTypeAhead.Tag as string;
        StopTypeAheadTimer();
        if(!txtBoxSearch.Text.Equals(text)) return;
        SetLocation(txtBoxSearch.Text);
      } catch(Exception ex) {
        // Errors from the search are logged rather than thrown, since this runs from a timer tick
        // on the UI thread.
        Logger.Default.Error("Exception in CbkTmrTypeAheadTick: " + ex.Message);
      }
    }
    #endregion type ahead
    #endregion window fcns

    #region event handlers /////////////////////////////////////////////////////////////////////
    /// <summary>Sync the select checkboxes with the selected airports and raise AirportSelectionChanged.</summary>
    void DgvAirports_SelectionChanged(object sender, EventArgs e) {
      // Check/uncheck select checkbox
      if(this.dgvAirports.Columns[0].Visible) {
        // Column 0 is the read-only checkbox column; each row's box mirrors its selection state
        // rather than being edited directly.
        for(int i = 0; i < this.dgvAirports.Rows.Count; i++) {
          DataGridViewRow row = this.dgvAirports.Rows[i];
          row.Cells[0].Value = row.Selected;
        }
      }
      if(this.AirportSelectionChanged != null) this.AirportSelectionChanged(this, EventArgs.Empty);
    }
    
    void LocationFinder_SizeChanged(object sender, EventArgs e) {
      // The search box tracks the control width: at the default width 674 it becomes 242 pixels.
      this.txtBoxSearch.Width = (int)(0.36 * this.Width);
    }

    KmlData lastSelCity = null;
    void dgvCities_SelectionChanged(object sender, EventArgs e) {
      if(dgvCities.SelectedRows.Count <= 0) return;
      int ndx = dgvCities.SelectedRows[0].Index;
      // The same city object staying selected does not rebuild the airport list, which would
      // otherwise reset the user's airport selection.
      if(Object.ReferenceEquals(lastSelCity, cityList[ndx])) return;
      lastSelCity = cityList[ndx];
      ChangeSelectedCity(ndx);
    }

    void dgvAirports_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e) {
      if(e.Value == null) return;
      if(e.ColumnIndex != 1) return;
      if(e.ColumnIndex > 1) return;
      if(e.RowIndex < 0) return;
      // Rows beyond the airports array, such as the placeholder row when no airport is served, are
      // skipped before Score is read as a double.
      if(e.RowIndex >= airports.Length) return;
      double score = (double)(dgvAirports["Score", e.RowIndex].Value);
      // Only the code column is bolded, for scores from just above 0 to just below 101: 50 is
      // bold, while 0 and 150 are not.
      if(score > 0 && score < 101) // is preferred vendor
        e.CellStyle.Font = new Font(e.CellStyle.Font, FontStyle.Bold);
    }
    #endregion event handlers

    public void FocusTextField() {
      // Gives keyboard focus to the search box so the user can start typing a destination.
      txtBoxSearch.Select();
    }
  }
}
