/*
 * Edits one leg of a trip: a header with subject, destination, flight/hotel/car check boxes and
 * trip-type radios, a content area hosting the air, hotel and car sub-controls, and a one-row
 * summary that replaces both when the leg is collapsed. InitializeCtrl fills the combo lists,
 * stores the owning form and the preference objects, applies the trip type and calls DataBindTo to
 * copy preferences into the widgets; reading TravelPreferences runs DataBindFrom, which writes the
 * widgets back into the same object. Each location text box carries a LocFinderTextBoxTag holding
 * its search text and selections, and typing, Enter/Tab and search-button clicks hand the box to
 * the parent form's location drop-down. Date pickers and time combos are kept in order on
 * close-up, and deduced car and hotel dates follow the flight or car values. InitializeCtrl has to
 * run before the control is used, because the handlers and the trip-type setter call into the
 * parent form it supplies.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using ComponentFactory.Krypton.Toolkit;
using SelvoTix.Maps;
using TravelService;
using TravelDs = SelvoTix.TravelCollections;
using System.Runtime.InteropServices;

namespace SelvoTix
{
    public partial class CtrlTravelPrefs : UserControl
    {
        /// <summary>
        /// Win32 edit-control message that sets the grey cue-banner text; both HandleCreated
        /// handlers send it with wParam 1, which keeps the banner visible while the box has focus.
        /// </summary>
        public const uint EM_SETCUEBANNER = 0x1501;
        /// <summary>
        /// InitializeCtrl inserts these two entries at positions 0 and 1 of the hotel chain combo,
        /// ahead of the sorted chain rows.
        /// </summary>
        public const string HOTEL_PREF = "My Preferred Hotels";
        public const string HOTEL_NONE = "No Preference";

        /// <summary>
        /// Declared with a string lParam so the cue text can be passed directly; both calls in this
        /// class pass EM_SETCUEBANNER.
        /// </summary>
        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        static extern IntPtr SendMessage(HandleRef hWnd, uint Msg, IntPtr wParam, string lParam);

        #region Properties

        /// <summary>
        /// Cue text for the subject box. It is blank for the first leg (Index 0) and a prompt for
        /// later legs. DataBindFrom also reads it, so a subject that equals this text is saved as
        /// an empty string.
        /// </summary>
        public string TxtBoxSubjPrefill
        {
            get {
                if (Index == 0) return "";
                return "Subject for next city";
            }
        }
        /// <summary>
        /// Cue text for the destination box: the first leg gets the full search hint, and later
        /// legs get a short prompt.
        /// </summary>
        public string TxtBoxDestPrefill
        {
            get {
                if (Index == 0) return "City, Address, Airport, or Landmark";
                return "Destination for next city";
            }
        }

        /// <summary>
        /// Exposes designer fields so code outside the class can reach the destination box, check
        /// boxes, labels, sub-controls, radios and buttons without going through the preference
        /// object.
        /// </summary>
        public KryptonTextBox TxtBoxDestination {
            get { return txtBoxDestination; }
        }

        /// <summary>
        /// The getter returns null until a preference object has been supplied. Otherwise it first
        /// runs DataBindFrom, so every read overwrites that object's fields with the current widget
        /// state and returns the same instance. The setter stores the object and, when it is
        /// non-null, pushes it into the widgets with DataBindTo. Setting null drops the reference
        /// and leaves the widgets as they are.
        /// </summary>
        public TravelEventPreference TravelPreferences {
            get {
                if (travelPreferences == null) return null;
                else {
                    DataBindFrom();
                    return travelPreferences;
                }
            }
            set {
                travelPreferences = value;
                if (value != null) DataBindTo();
            }
        }

        public KryptonCheckBox ChkBoxFlight {
            get { return chkBoxFlight; }
        }
        public KryptonCheckBox ChkBoxHotel {
            get { return chkBoxHotel; }
        }
        public KryptonCheckBox ChkBoxCar {
            get { return chkBoxCar; }
        }

        public KryptonLabel LblSummaryHeader {
            get { return lblSummaryHeader; }
        }
        public KryptonLabel LblDestination {
            get { return lblDestination; }
        }

        public CtrlAirPrefs CtrlAirPrefs {
            get { return ctrlAirPrefs; }
        }
        public CtrlCarPrefs CtrlCarPrefs {
            get { return ctrlCarPrefs; }
        }
        public CtrlHotelPrefs CtrlHotelPrefs {
            get { return ctrlHotelPrefs; }
        }

        public KryptonRadioButton RadioRoundTrip {
            get { return radioRoundTrip; }
        }
        public KryptonRadioButton RadioOneWay {
            get { return radioOneWay; }
        }
        public KryptonRadioButton RadioMultiCity {
            get { return radioMultiCity; }
        }

        public KryptonButton BtnAddCity {
            get { return btnAddCity; }
        }

        public KryptonButton BtnCollapseExpand {
            get { return btnCollapseExpand; }
        }

        /// <summary>
        /// Earliest start moment across the checked services. It starts at DateTime.MaxValue so the
        /// first candidate always wins. A checked flight always counts, but hotel and car count
        /// only when their times are entered by hand (TimeDeduced false). If nothing qualifies,
        /// MaxValue is returned. DataBindFrom uses this value as the appointment start in the
        /// TravelCenter module.
        /// </summary>
        public DateTime EarliestDate {
            get {
                DateTime earliestDate = DateTime.MaxValue;
                if (chkBoxFlight.Checked) {
                    DateTime flight = GetDateTimeFromPickerAndCmbBox(ctrlAirPrefs.DtPickerStart, ctrlAirPrefs.CmbBoxTimeOfDayStart);
                    if (earliestDate > flight) earliestDate = flight;
                }
                if (chkBoxHotel.Checked && !ctrlHotelPrefs.TimeDeduced) {
                    // The hotel start has no time combo, so it is the picker date plus 23 hours.
                    // For example, a 12/16 check-in counts as 12/16 23:00 and loses to a 12/16
                    // 15:00 flight on the same day.
                    DateTime hotel = GetDateTimeFromPickerAndCmbBox(ctrlHotelPrefs.DtPickerStart, null).AddHours((double) 23.00f);
                    if (earliestDate > hotel) earliestDate = hotel;
                }
                if (chkBoxCar.Checked && !ctrlCarPrefs.TimeDeduced) {
                    DateTime car = GetDateTimeFromPickerAndCmbBox(ctrlCarPrefs.DtPickerStart, ctrlCarPrefs.CmbBoxTimeOfDayStart);
                    if (earliestDate > car) earliestDate = car;
                }
                return earliestDate;
            }
        }
        /// <summary>
        /// Latest end moment across the checked services, starting from DateTime.MinValue so any
        /// candidate replaces it. It returns MinValue when no service qualifies.
        /// </summary>
        public DateTime LatestDate {
            get {
                DateTime latestDate = DateTime.MinValue;
                if (chkBoxFlight.Checked) {
                    // When the return picker is visible its date and time are used. When it is
                    // hidden, the departure moment stands in as the latest flight time.
                    if (ctrlAirPrefs.DtPickerEnd.Visible) {
                        DateTime flight = GetDateTimeFromPickerAndCmbBox(ctrlAirPrefs.DtPickerEnd, ctrlAirPrefs.CmbBoxTimeOfDayEnd);
                        if (latestDate < flight) latestDate = flight;
                    } else {
                        DateTime flight = GetDateTimeFromPickerAndCmbBox(ctrlAirPrefs.DtPickerStart, ctrlAirPrefs.CmbBoxTimeOfDayStart);
                        if (latestDate < flight) latestDate = flight;
                    }
                }
                if (chkBoxHotel.Checked && !ctrlHotelPrefs.TimeDeduced) {
                    // Without a time combo the hotel end is the check-out date at midnight, unlike
                    // the start side above, which adds 23 hours.
                    DateTime hotel = GetDateTimeFromPickerAndCmbBox(ctrlHotelPrefs.DtPickerEnd, null);
                    if (latestDate < hotel) latestDate = hotel;
                }
                if (chkBoxCar.Checked && !ctrlCarPrefs.TimeDeduced) {
                    DateTime car = GetDateTimeFromPickerAndCmbBox(ctrlCarPrefs.DtPickerEnd, ctrlCarPrefs.CmbBoxTimeOfDayEnd);
                    if (latestDate < car) latestDate = car;
                }
                return latestDate;
            }
        }

        /// <summary>
        /// Zero-based position of this leg among the parent form's legs. It drives the cue texts,
        /// the summary header ("City n:") and whether the trip-type radios are shown.
        /// </summary>
        public int Index { get; set; }
        /// <summary>
        /// The setter returns at once when the value is unchanged, so the side effects below run
        /// only on a real change. That early return also stops re-entry when a radio handler sets
        /// the same type back.
        /// </summary>
        public TripType CurrentTripType {
            get { return currentTripType; }
            set {
                if (currentTripType == value) return;
                currentTripType = value;

                // Flag example: MultiCityPrimaryEnd gives isMultiCityEnd, isPrimaryLeg,
                // isMultiCity and isMultiLeg all true and isSecondaryLeg false. The radios stay
                // visible, multi-city is checked, Add City is shown, and flight is forced on and
                // locked. OneWay gives only isMultiLeg true.
                bool isMultiCityEnd = value == TripType.MultiCityPrimaryEnd || value == TripType.MultiCitySecondaryEnd;
                bool isPrimaryLeg = value == TripType.MultiCityPrimary || value == TripType.MultiCityPrimaryEnd;
                bool isSecondaryLeg = value == TripType.MultiCitySecondary || value == TripType.MultiCitySecondaryEnd;

                bool isMultiCity = isPrimaryLeg || isSecondaryLeg;
                bool isMultiLeg = isMultiCity || value == TripType.OneWay;

                // Secondary legs hide and disable all three trip-type radios, so only a primary
                // leg can change the trip type.
                radioMultiCity.Visible = !isSecondaryLeg;
                radioRoundTrip.Visible = !isSecondaryLeg;
                radioOneWay.Visible = !isSecondaryLeg;
                // Multi-city is also disabled while the parent form's change type is MoveTravel.
                // This line reads parentForm, so it must already be assigned when the type
                // changes.
                radioMultiCity.Enabled = !isSecondaryLeg && ! (parentForm.ChangeType == TripChangeType.MoveTravel);
                radioRoundTrip.Enabled = !isSecondaryLeg;
                radioOneWay.Enabled = !isSecondaryLeg;

                // Checking a radio raises its CheckedChanged handler. That can uncheck car and
                // hotel for one way, or prompt about leaving multi-city on leg 0. currentTripType
                // already holds the new value, so a handler that sets the same type hits the early
                // return.
                if (radioRoundTrip.Enabled) {
                    if (isMultiCity)
                        radioMultiCity.Checked = true;
                    else if (isMultiLeg)
                        radioOneWay.Checked = true;
                    else
                        radioRoundTrip.Checked = true;
                }

                // The Add City button appears only on the leg whose type ends a multi-city chain.
                ChangeAddCityVisibility(isMultiCityEnd);
                // Lets the parent form adjust its booking-mode combo for multi-city versus
                // single-destination trips.
                parentForm.UpdateBookingModeComboBox (isMultiCity);
                // Multi-city requires a flight, so the flight box is forced on and locked. Other
                // trip types re-enable the box but keep its current value.
                if (isMultiCity) chkBoxFlight.Checked = isMultiCity;
                chkBoxFlight.Enabled = ! isMultiCity;
                // One way and every multi-city type mark the air sub-control as one-way.
                // ValidateData then skips the return-date checks for it.
                ctrlAirPrefs.OneWay = isMultiLeg;
            }
        }
        /// <summary>
        /// Starts Expanded, which matches the designer, where the summary group is hidden and the
        /// header and content groups are shown.
        /// </summary>
        private CtrlTravPrefCollapsedState collapsedState = CtrlTravPrefCollapsedState.Expanded;
        /// <summary>
        /// The setter does nothing when the state is unchanged. Expanding only swaps group
        /// visibility. Collapsing first rebuilds the summary row from the current widgets, so the
        /// summary always reflects the state at the moment of collapse.
        /// </summary>
        public CtrlTravPrefCollapsedState CollapsedState {
            get {
                return collapsedState;
            }
            set {
                if (value == collapsedState) return;
                collapsedState = value;

                if (value == CtrlTravPrefCollapsedState.Expanded) {
                    groupHeader.Visible = true;
                    groupContent.Visible = true;
                    groupSummaryHeader.Visible = false;
                } else {
                    if (chkBoxFlight.Checked) {
                        // The designer gives tableSummary 11 columns, so Count-4 is index 7 (the
                        // air icon) and Count-3 is index 8 (the hotel icon). A checked service
                        // gets AutoSize. An unchecked one gets an absolute width of 0, so its icon
                        // vanishes without moving the other columns.
                        tableSummary.ColumnStyles[tableSummary.ColumnStyles.Count - 4].SizeType = SizeType.AutoSize;
                    } else {
                        tableSummary.ColumnStyles[tableSummary.ColumnStyles.Count - 4].SizeType = SizeType.Absolute;
                        tableSummary.ColumnStyles[tableSummary.ColumnStyles.Count - 4].Width = 0;
                    }
                    if (chkBoxHotel.Checked) {
                        tableSummary.ColumnStyles[tableSummary.ColumnStyles.Count - 3].SizeType = SizeType.AutoSize;
                    } else {
                        tableSummary.ColumnStyles[tableSummary.ColumnStyles.Count - 3].SizeType = SizeType.Absolute;
                        tableSummary.ColumnStyles[tableSummary.ColumnStyles.Count - 3].Width = 0;
                    }
                    // The car icon sits in the percent-width column, so it is hidden by clearing
                    // its image rather than by zeroing the column.
                    if (chkBoxCar.Checked) {
                        lblCarImg.Values.Image = Resources.car16;
                    } else {
                        lblCarImg.Values.Image = null;
                    }

                    // Builds "FROM -> TO" from the first selected airport code on each side; for
                    // example PHX and LAX give "PHX -> LAX". The text is empty if either list is
                    // null or empty. Both tags are supplied by the air sub-control and cast
                    // without a null check.
                    string fromTo;
                    LocFinderTextBoxTag flightFromTag = ctrlAirPrefs.TxtBoxFlightFrom.Tag as LocFinderTextBoxTag;
                    LocFinderTextBoxTag flightToTag = ctrlAirPrefs.TxtBoxFlightTo.Tag as LocFinderTextBoxTag;
                    if (flightFromTag.SelectedAirports == null || flightToTag.SelectedAirports == null) fromTo = "";
                    else if (flightFromTag.SelectedAirports.Count >= 1 && flightToTag.SelectedAirports.Count >= 1)
                        fromTo = flightFromTag.SelectedAirports[0].AirportCode + " -> " + flightToTag.SelectedAirports[0].AirportCode;
                    else fromTo = "";

                    // Index 0 shows "City 1:"; this text replaces the designer's "Leg 1:".
                    lblSummaryHeader.Text = "City " + (Index + 1) + ":";
                    // The prefix comes from GenerateLeaveTimePrefix, for example "Depart:",
                    // "Arrive:", "Pick-up:" or "Check-in:". The date text may contain a newline
                    // before the time.
                    lblArrDep.Text = GenerateLeaveTimePrefix() + ":";
                    lblLeaveDate.Text = GenerateLeaveTimeSuffix();
                    lblFromTo.Text = fromTo;
                    // Only a flight leg whose leave combo reads "Depart" shows the origin city.
                    // Every other prefix, including car and hotel, shows the destination city.
                    // Either is blank when no KML or locality is found.
                    if (lblArrDep.Text == "Depart:") {
                        KmlData kml = DeduceOriginKml();
                        lblVarLocality.Text = kml == null || kml.locality == null ? "" : kml.locality;
                    } else {
                        KmlData kml = DeduceDestinationKml();
                        lblVarLocality.Text = kml == null || kml.locality == null ? "" : kml.locality;
                    }

                    // The detail groups are hidden and the summary shown only after all summary
                    // text is filled in.
                    groupContent.Visible = false;
                    groupHeader.Visible = false;
                    groupSummaryHeader.Visible = true;
                }
            }
        }
        #endregion

        #region Locals

        /// <summary>
        /// Assigned in InitializeCtrl. Nearly every handler and the trip-type setter call into it
        /// without checking for null.
        /// </summary>
        private FormTravelBook3 parentForm = null;

        /// <summary>
        /// Baseline preferences. DataBindTo falls back to them for unset combo values, and
        /// DataBindFrom stores null wherever the chosen value equals the default, so only
        /// deviations from the default are kept.
        /// </summary>
        private TravelEventPreference defaultPreferences = null;
        /// <summary>
        /// The preference object being edited, changed in place by DataBindFrom and by the
        /// extended-preferences dialog.
        /// </summary>
        private TravelEventPreference travelPreferences = null;

        private TripType currentTripType;

        /// <summary>
        /// Flash state: flashColor and flashBorder hold the look to apply on the next tick. Each
        /// tick swaps them with the box's current look, so successive ticks alternate between red
        /// at 2 px and the original border.
        /// </summary>
        private Timer flashTimer = new Timer();
        private Color flashColor = Color.FromArgb(255,0,0);
        private int flashBorder = 2;
        private Color oldColor = Color.Empty;
        private int oldBorder = 1;
        private int numFlashesLeft = 0;
        /// <summary>
        /// Created in InitializeCtrl. It marks a 400 ms window after a double-click in the
        /// destination box, during which one more click selects all the text.
        /// </summary>
        private Timer tripleClickTimer;

        #endregion

        #region Constructors

        /// <summary>
        /// Wires events from the air, car and hotel sub-controls, which expose their text boxes,
        /// button specs, pickers, links and combos, to shared handlers here. Only the destination
        /// tag is created in this constructor. The air and car location tags are cast later without
        /// being created here, so their own controls must supply them.
        /// </summary>
        public CtrlTravelPrefs()
        {
            InitializeComponent();

            #region Form Control Tags

            txtBoxDestination.Tag = new LocFinderTextBoxTag();
            // The Add City button carries its owning leg in Tag, so whatever handles its click can
            // find this control from the sender.
            btnAddCity.Tag = this;

            // All five location boxes share one search-button handler and one key handler. The
            // handler works out the target box from the sender.
            ctrlAirPrefs.BtnSpecFlightFrom.Click += LocFinderTextBox_BtnSpecClick;
            ctrlAirPrefs.BtnSpecFlightTo.Click += LocFinderTextBox_BtnSpecClick;
            ctrlCarPrefs.BtnSpecPickUp.Click += LocFinderTextBox_BtnSpecClick;
            ctrlCarPrefs.BtnSpecDropOff.Click += LocFinderTextBox_BtnSpecClick;
            btnSpecSearch.Click += LocFinderTextBox_BtnSpecClick;

            ctrlAirPrefs.TxtBoxFlightFrom.KeyDown += LocFinderTextBox_KeyDown;
            ctrlAirPrefs.TxtBoxFlightTo.KeyDown += LocFinderTextBox_KeyDown;
            ctrlCarPrefs.TxtBoxPickUp.KeyDown += LocFinderTextBox_KeyDown;
            ctrlCarPrefs.TxtBoxDropOff.KeyDown += LocFinderTextBox_KeyDown;
            txtBoxDestination.KeyDown += LocFinderTextBox_KeyDown;

            // TextChanged wiring lives in a helper because UpdateLocationTextBoxes detaches and
            // reattaches exactly the same set.
            SetUpTextChangedHandlers();

            // All six pickers share one close-up handler. It tells them apart by the picker's Tag
            // (the owning sub-control) and Name (start or end).
            ctrlAirPrefs.DtPickerStart.CloseUp += DtPicker_CloseUp;
            ctrlAirPrefs.DtPickerEnd.CloseUp += DtPicker_CloseUp;
            ctrlCarPrefs.DtPickerStart.CloseUp += DtPicker_CloseUp;
            ctrlCarPrefs.DtPickerEnd.CloseUp += DtPicker_CloseUp;
            ctrlHotelPrefs.DtPickerStart.CloseUp += DtPicker_CloseUp;
            ctrlHotelPrefs.DtPickerEnd.CloseUp += DtPicker_CloseUp;

            ctrlAirPrefs.LinkLblMorePreferences.LinkClicked += LinkLblMorePreferences_LinkClicked;
            ctrlCarPrefs.LinkLblMorePreferences.LinkClicked += LinkLblMorePreferences_LinkClicked;
            ctrlHotelPrefs.LinkLblMorePreferences.LinkClicked += LinkLblMorePreferences_LinkClicked;

            // Only the air time combos are watched; the car combos copy them while car time is
            // deduced.
            ctrlAirPrefs.CmbBoxTimeOfDayStart.SelectedIndexChanged += CmbBoxTimeOfDay_ValueChanged;
            ctrlAirPrefs.CmbBoxTimeOfDayEnd.SelectedIndexChanged += CmbBoxTimeOfDay_ValueChanged;
            #endregion

            // Placeholder Text
            txtBoxDestination.HandleCreated += new System.EventHandler(this.txtBoxDestination_HandleCreated);
            // The cue banner needs a window handle, so it is sent on HandleCreated, and a
            // recreated handle gets it again.
            txtBoxSubject.HandleCreated += new System.EventHandler(this.txtBoxSubject_HandleCreated);
        }

        #endregion

        #region Control Init

        /// <summary>
        /// Call once after construction, before the control is shown or used. Lists are filled
        /// before DataBindTo so its SelectedItem assignments can match existing items. Index and
        /// parentForm are set before CurrentTripType because the setter reads both.
        /// </summary>
        public void InitializeCtrl(TravelEventPreference prefs, TravelEventPreference defPrefs, 
            int index, FormTravelBook3 form, TripType tripType)
        {
            // Only the destination box's inner TextBox gets the double-click hook that starts the
            // select-all window.
            txtBoxDestination.TextBox.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.txtBox_MouseDown);
       
            // The air and car combo items come from the preference object's converters, the same
            // ones DataBindFrom uses to convert the chosen text back.
            Helper.FillList(ctrlAirPrefs.CmbBoxClass.Items, prefs.GetConverter("Air_Class"));
            Helper.FillList(ctrlAirPrefs.CmbBoxFare.Items, prefs.GetConverter("Air_FareType"));
            Helper.FillList(ctrlAirPrefs.CmbBoxNumStops.Items, prefs.GetConverter("Air_Stops"));

            // Index 0 is the destination and index 1 is the airport; DataBindFrom treats
            // SelectedIndex 1 as "near airport".
            Object[] arr = new Object[] {
                "Destination Address",
                "Airport"
            };
            ctrlHotelPrefs.CmbBoxNear.Items.AddRange (arr);
            ctrlHotelPrefs.CmbBoxNear.SelectedIndex = 0;
            
            // Sorted is switched on so the chain rows are ordered as they are added. It is then
            // switched off so the two entries inserted afterwards stay at the top instead of being
            // sorted in.
            ctrlHotelPrefs.CmbBoxChain.Sorted = true;
            ctrlHotelPrefs.CmbBoxChain.Items.AddRange(TravelEngine.TC.HotelChains.AllRows);
            ctrlHotelPrefs.CmbBoxChain.Sorted = false;
            ctrlHotelPrefs.CmbBoxChain.Items.Insert(0, HOTEL_PREF);
            ctrlHotelPrefs.CmbBoxChain.Items.Insert(1, HOTEL_NONE);

            Helper.FillList(ctrlCarPrefs.CmbBoxType.Items, prefs.GetConverter("Auto_CarType"));
            
            tripleClickTimer = new Timer();
            tripleClickTimer.Interval = 400;
            tripleClickTimer.Tick += new System.EventHandler(this.tripleClickTimer_Tick);

            Index = index;
            parentForm = form;
            travelPreferences = prefs;
            defaultPreferences = defPrefs;

            // The trip type is applied before binding so radios, Add City visibility and flight
            // locking are in place when DataBindTo checks the service boxes.
            CurrentTripType = tripType;
            DataBindTo();
        }
        /// <summary>
        /// Copies travelPreferences into the widgets: flight, then hotel, then car, then subject
        /// and destination, and finally refreshes the location box text. Checking a service box
        /// raises chkBoxFHC_CheckedChanged, which can reset deduce flags, so each sub-control's
        /// TimeDeduced or LocationDeduced value is assigned after its check box.
        /// </summary>
        private void DataBindTo()
        {
            chkBoxFlight.Checked = travelPreferences.Air;
            // Flight times use only their own values; both fallbacks are MinValue, so an unset
            // flight time becomes now in SetSchedule.
            SetSchedule(travelPreferences.Air_DateTimeIn, 
                DateTime.MinValue,
                DateTime.MinValue,
                travelPreferences.Air_TimeConstraintIn, 
                ctrlAirPrefs.DtPickerStart,
                ctrlAirPrefs.CmbBoxTimeOfDayStart);
            SetSchedule(travelPreferences.Air_DateTimeOut,
                DateTime.MinValue,
                DateTime.MinValue,
                travelPreferences.Air_TimeConstraintOut,
                ctrlAirPrefs.DtPickerEnd,
                ctrlAirPrefs.CmbBoxTimeOfDayEnd);
            // Null preferences fall back to the defaults. ToString must match an item's text
            // exactly for the selection to take.
            ctrlAirPrefs.CmbBoxFare.SelectedItem = travelPreferences.Air_FareType == null ? defaultPreferences.Air_FareType.ToString() : travelPreferences.Air_FareType.ToString();
            ctrlAirPrefs.CmbBoxClass.SelectedItem = travelPreferences.Air_Class == null ? defaultPreferences.Air_Class.ToString() : travelPreferences.Air_Class.ToString();
            ctrlAirPrefs.CmbBoxNumStops.SelectedItem = travelPreferences.Air_Stops == null ? defaultPreferences.Air_Stops.ToString() : travelPreferences.Air_Stops.ToString();
            // Airport selections are cleared before being refilled, so rebinding replaces rather
            // than appends.
            LocFinderTextBoxTag flightFromTag = ctrlAirPrefs.TxtBoxFlightFrom.Tag as LocFinderTextBoxTag;
            LocFinderTextBoxTag flightToTag = ctrlAirPrefs.TxtBoxFlightTo.Tag as LocFinderTextBoxTag;
            flightFromTag.ClearFields();
            flightToTag.ClearFields();
            if (travelPreferences.Air_AirportDep != null) flightFromTag.SelectedAirports.AddRange(travelPreferences.Air_AirportDep);
            if (travelPreferences.Air_AirportArv != null) flightToTag.SelectedAirports.AddRange(travelPreferences.Air_AirportArv);
            // Index 0 is Depart and index 1 is Arrive; DataBindFrom reads the combo text and
            // compares it with "Arrive".
            ctrlAirPrefs.CmbBoxLeaveArrDep.SelectedIndex = travelPreferences.Air_TimeInIsArrival ? 1 : 0;
            ctrlAirPrefs.CmbBoxReturnArrDep.SelectedIndex = travelPreferences.Air_TimeOutIsArrival ? 1 : 0;

            chkBoxHotel.Checked = travelPreferences.Hotel;
            ctrlHotelPrefs.TimeDeduced = travelPreferences.Hotel_DateTimeDeduce;
            // An unset hotel date falls back to the flight time, then the car time, then now. Only
            // the picker date is used, because the hotel has no time combo.
            SetSchedule(travelPreferences.Hotel_DateTimeIn,
                travelPreferences.Air_DateTimeIn,
                travelPreferences.Auto_DateTimeIn,
                null, 
                ctrlHotelPrefs.DtPickerStart,
                null);
            SetSchedule(travelPreferences.Hotel_DateTimeOut,
                travelPreferences.Air_DateTimeOut,
                travelPreferences.Auto_DateTimeOut,
                null,
                ctrlHotelPrefs.DtPickerEnd,
                null);
            // The room count is clamped to at least 1, so a stored 0 or negative value shows as 1.
            ctrlHotelPrefs.NumericUpDownRooms.Value = travelPreferences.Hotel_Rooms < 1 ? 1 : travelPreferences.Hotel_Rooms;
            // The chain array is kept in the combo's Tag and rendered by UpdateChainCmbBox. A
            // stored free-text hotel name then overrides the combo text.
            ctrlHotelPrefs.CmbBoxChain.Tag = travelPreferences.Hotel_Chains;
            ctrlHotelPrefs.UpdateChainCmbBox();
            if (!string.IsNullOrEmpty(travelPreferences.Hotel_Name)) 
                ctrlHotelPrefs.CmbBoxChain.Text = travelPreferences.Hotel_Name;

            chkBoxCar.Checked = travelPreferences.Auto;
            ctrlCarPrefs.LocationDeduced = travelPreferences.Auto_LocationDeduce;
            ctrlCarPrefs.TimeDeduced = travelPreferences.Auto_DateTimeDeduce;
            // When car time is deduced and a flight side is "Anytime", the car time is rebuilt
            // from the flight date with FormTravelBook3.AddHoursIfTimeOfDayIsMidnight, using 8
            // hours for pick-up and 21 for drop-off. The result is written back into
            // travelPreferences itself.
            if (ctrlCarPrefs.TimeDeduced) {
                if (travelPreferences.Air_TimeConstraintIn == "Anytime") travelPreferences.Auto_DateTimeIn = FormTravelBook3.AddHoursIfTimeOfDayIsMidnight(travelPreferences.Air_DateTimeIn, 8);
                if (travelPreferences.Air_TimeConstraintOut == "Anytime") travelPreferences.Auto_DateTimeOut = FormTravelBook3.AddHoursIfTimeOfDayIsMidnight(travelPreferences.Air_DateTimeOut, 21);
            }
            // Car dates fall back only to the flight times, then to now.
            SetSchedule(travelPreferences.Auto_DateTimeIn,
                travelPreferences.Air_DateTimeIn,
                DateTime.MinValue,
                null, 
                ctrlCarPrefs.DtPickerStart,
                ctrlCarPrefs.CmbBoxTimeOfDayStart);
            SetSchedule(travelPreferences.Auto_DateTimeOut,
                travelPreferences.Air_DateTimeOut,
                DateTime.MinValue,
                null, 
                ctrlCarPrefs.DtPickerEnd,
                ctrlCarPrefs.CmbBoxTimeOfDayEnd);

            // Each location is chosen in priority order: a stored location with an airport code,
            // then the first flight arrival airport when flight is on, then the destination KML.
            // Pick-up and drop-off therefore both default to the same arrival airport.
            LocFinderTextBoxTag carPickUpTag = ctrlCarPrefs.TxtBoxPickUp.Tag as LocFinderTextBoxTag;
            LocFinderTextBoxTag carDropOffTag = ctrlCarPrefs.TxtBoxDropOff.Tag as LocFinderTextBoxTag;
            carPickUpTag.ClearFields();
            carDropOffTag.ClearFields();
            if (travelPreferences.Auto_LocationPickup != null && !string.IsNullOrEmpty(travelPreferences.Auto_LocationPickup.Airport)) {
                carPickUpTag.SelectedTravelServiceLocation = travelPreferences.Auto_LocationPickup;
            } else if (travelPreferences.Air && travelPreferences.Air_AirportArv != null && travelPreferences.Air_AirportArv.Length > 0 && travelPreferences.Air_AirportArv[0] != null) {
                TravelService.Location pickup = new TravelService.Location();
                pickup.Airport = travelPreferences.Air_AirportArv[0].AirportCode;
                carPickUpTag.SelectedTravelServiceLocation = pickup;
            } else if (travelPreferences.Travel_Dest != null) {
                TravelService.Location pickup = new TravelService.Location(travelPreferences.Travel_Dest);
                carPickUpTag.SelectedTravelServiceLocation = pickup;
            }
            if (travelPreferences.Auto_LocationDropoff != null && !string.IsNullOrEmpty(travelPreferences.Auto_LocationDropoff.Airport)) {
                carDropOffTag.SelectedTravelServiceLocation = travelPreferences.Auto_LocationDropoff;
            } else if (travelPreferences.Air && travelPreferences.Air_AirportArv != null && travelPreferences.Air_AirportArv.Length > 0 && travelPreferences.Air_AirportArv[0] != null) {
                TravelService.Location dropoff = new TravelService.Location();
                dropoff.Airport = travelPreferences.Air_AirportArv[0].AirportCode;
                carDropOffTag.SelectedTravelServiceLocation = dropoff;
            } else if (travelPreferences.Travel_Dest != null) {
                TravelService.Location dropoff = new TravelService.Location(travelPreferences.Travel_Dest);
                carDropOffTag.SelectedTravelServiceLocation = dropoff;
            }

            // An unset car type falls back to the default type's text.
            ctrlCarPrefs.CmbBoxType.SelectedItem = travelPreferences.Auto_CarType == null ? defaultPreferences.Auto_CarType.ToString() : travelPreferences.Auto_CarType.ToString();

            // The subject box is overwritten only when a subject is stored, so a null subject
            // leaves the current text and cue banner in place.
            if (travelPreferences.Appt_Subject != null) txtBoxSubject.Text = travelPreferences.Appt_Subject;

            // For an airport-type destination the visible search text is its name, and otherwise
            // its address. UpdateDestinationTextBox below still prefers the address when one is
            // present.
            if (travelPreferences.Travel_Dest.HasData())
            {
                LocFinderTextBoxTag tag = txtBoxDestination.Tag as LocFinderTextBoxTag;
                tag.SelectedLocation = travelPreferences.Travel_Dest;
                if (travelPreferences.Travel_Dest.rsiDetails != null && travelPreferences.Travel_Dest.rsiDetails == "airport" && !string.IsNullOrEmpty(travelPreferences.Travel_Dest.name)) 
                    tag.SearchText = travelPreferences.Travel_Dest.name;
                else if (!string.IsNullOrEmpty(travelPreferences.Travel_Dest.address)) 
                    tag.SearchText = travelPreferences.Travel_Dest.address;
            } 

            // Runs after every tag is filled, so the boxes show the bound selections without
            // firing the search TextChanged handler.
            UpdateLocationTextBoxes();
        }
        /// <summary>
        /// Writes widget state back into travelPreferences. The service flags, subject, destination
        /// and flight airports are always written. The flight, car and hotel details are written
        /// only for checked services, so an unchecked service keeps whatever values the object
        /// already held.
        /// </summary>
        private void DataBindFrom()
        {
            travelPreferences.Air = chkBoxFlight.Checked;
            travelPreferences.Auto = chkBoxCar.Checked;
            travelPreferences.Hotel = chkBoxHotel.Checked;
            // Null text or text equal to the cue prompt is saved as an empty subject.
            travelPreferences.Appt_Subject = txtBoxSubject.Text == null || txtBoxSubject.Text == TxtBoxSubjPrefill ? "" : txtBoxSubject.Text;
            // The destination is re-deduced from the destination box, then the flight-to box, then
            // the car pick-up box; see DeduceDestinationKml.
            travelPreferences.Travel_Dest = DeduceDestinationKml();
            TravelService.Preference conv;

            LocFinderTextBoxTag flightFromTag = ctrlAirPrefs.TxtBoxFlightFrom.Tag as LocFinderTextBoxTag;
            LocFinderTextBoxTag flightToTag = ctrlAirPrefs.TxtBoxFlightTo.Tag as LocFinderTextBoxTag;
            travelPreferences.Air_AirportDep = flightFromTag.SelectedAirports.ToArray();
            travelPreferences.Air_AirportArv = flightToTag.SelectedAirports.ToArray();
            if (travelPreferences.Air) {
                // Every type except RoundTrip, including all multi-city types, is stored as
                // one-way.
                travelPreferences.Air_OneWay = currentTripType != TripType.RoundTrip;
                // Combo text is converted back through the converter that filled the list. A
                // result equal to the default is stored as null, so only deviations are kept.
                conv = (TravelService.Preference) travelPreferences.GetConverter("Air_Class").ConvertFrom(null, null, ctrlAirPrefs.CmbBoxClass.Text);
                travelPreferences.Air_Class = conv != null && defaultPreferences.Air_Class.Equals(conv) ? null : conv;
                conv = (TravelService.Preference) travelPreferences.GetConverter("Air_FareType").ConvertFrom(null, null, ctrlAirPrefs.CmbBoxFare.Text);
                travelPreferences.Air_FareType = conv != null && defaultPreferences.Air_FareType.Equals(conv) ? null : conv;
                conv = (TravelService.Preference) travelPreferences.GetConverter("Air_Stops").ConvertFrom(null, null, ctrlAirPrefs.CmbBoxNumStops.Text);
                travelPreferences.Air_Stops = conv != null && defaultPreferences.Air_Stops.Equals(conv) ? null : conv;
                // Seat and price policy are edited only in the extended-preferences dialog. Here
                // they are reset to null when they equal the defaults.
                travelPreferences.Air_SeatPreference = travelPreferences.Air_SeatPreference != null && defaultPreferences.Air_SeatPreference != null && defaultPreferences.Air_SeatPreference.Equals(travelPreferences.Air_SeatPreference) ? null : travelPreferences.Air_SeatPreference;
                travelPreferences.Air_PricePolicy = travelPreferences.Air_PricePolicy != null && defaultPreferences.Air_PricePolicy != null && defaultPreferences.Air_PricePolicy.Equals(travelPreferences.Air_PricePolicy) ? null : travelPreferences.Air_PricePolicy;

                travelPreferences.Air_DateTimeIn = GetDateTimeFromPickerAndCmbBox(ctrlAirPrefs.DtPickerStart, ctrlAirPrefs.CmbBoxTimeOfDayStart);
                travelPreferences.Air_DateTimeOut = GetDateTimeFromPickerAndCmbBox(ctrlAirPrefs.DtPickerEnd, ctrlAirPrefs.CmbBoxTimeOfDayEnd);
                // The time constraint is either "Anytime" or empty; a specific time lives only in
                // the DateTime value.
                travelPreferences.Air_TimeConstraintIn = ctrlAirPrefs.CmbBoxTimeOfDayStart.Text == "Anytime" ? "Anytime" : "";
                travelPreferences.Air_TimeConstraintOut = ctrlAirPrefs.CmbBoxTimeOfDayEnd.Text == "Anytime" ? "Anytime" : "";
                travelPreferences.Air_TimeInIsArrival = ctrlAirPrefs.CmbBoxLeaveArrDep.Text == "Arrive";
                travelPreferences.Air_TimeOutIsArrival = ctrlAirPrefs.CmbBoxReturnArrDep.Text == "Arrive";

            } 
            if (travelPreferences.Auto) {
                LocFinderTextBoxTag dropOffTag = ctrlCarPrefs.TxtBoxDropOff.Tag as LocFinderTextBoxTag;
                LocFinderTextBoxTag pickUpTag = ctrlCarPrefs.TxtBoxPickUp.Tag as LocFinderTextBoxTag;
                travelPreferences.Auto_LocationDropoff = new TravelService.Location();
                // Only the first selected airport's code is used; an empty selection gives
                // string.Empty.
                travelPreferences.Auto_LocationDropoff.Airport = dropOffTag.SelectedAirports.Count > 0 ? dropOffTag.SelectedAirports[0].AirportCode : string.Empty;
                travelPreferences.Auto_LocationPickup = new TravelService.Location();
                travelPreferences.Auto_LocationPickup.Airport = pickUpTag.SelectedAirports.Count > 0 ? pickUpTag.SelectedAirports[0].AirportCode : string.Empty;

                conv = (TravelService.Preference) travelPreferences.GetConverter("Auto_CarType").ConvertFrom(null, null, ctrlCarPrefs.CmbBoxType.Text);
                travelPreferences.Auto_CarType = conv != null && defaultPreferences.Auto_CarType.Equals(conv) ? null : conv;
                // Manual car times are read from the pickers. Deduced times are stored as
                // MinValue, which SetSchedule treats as unset on the next bind.
                if (!ctrlCarPrefs.TimeDeduced)
                {
                    travelPreferences.Auto_DateTimeDeduce = false;
                    travelPreferences.Auto_DateTimeIn = GetDateTimeFromPickerAndCmbBox(ctrlCarPrefs.DtPickerStart, ctrlCarPrefs.CmbBoxTimeOfDayStart);
                    travelPreferences.Auto_DateTimeOut = GetDateTimeFromPickerAndCmbBox(ctrlCarPrefs.DtPickerEnd, ctrlCarPrefs.CmbBoxTimeOfDayEnd);
                }
                else
                {
                    travelPreferences.Auto_DateTimeDeduce = true;
                    travelPreferences.Auto_DateTimeIn = DateTime.MinValue;
                    travelPreferences.Auto_DateTimeOut = DateTime.MinValue;
                }
                travelPreferences.Auto_LocationDeduce = ctrlCarPrefs.LocationDeduced;
                // The final pick-up and drop-off come from the deduce helpers. Each takes the car
                // box's location, then the destination box's, then the flight-to box's.
                travelPreferences.Auto_LocationPickup = DeduceAutoPickupLoc();
                travelPreferences.Auto_LocationDropoff = DeduceAutoDropoffLoc();
            }
            if (travelPreferences.Hotel)
            {
                // SelectedIndex 1 is "Airport". An airport-type destination selects airport mode
                // on its own even when the combo says destination.
                bool nearAirport = ctrlHotelPrefs.CmbBoxNear.SelectedIndex == 1;
                bool autoSelect = travelPreferences.Travel_Dest != null && travelPreferences.Travel_Dest.rsiDetails == "airport";
                TravelDs.AirportsRow closestAirport = DeduceClosestAirportToDest();
                List<TravelService.Airport> destAirports = DeduceDestinationAirports();

                travelPreferences.Hotel_GeneralLocation = new TravelService.Location();
                // MajorCrossStreets carries the "Airport" or "Destination" choice as text.
                travelPreferences.Hotel_GeneralLocation.MajorCrossStreets = nearAirport ? "Airport" : "Destination";
                travelPreferences.Hotel_LocationDeduce = travelPreferences.Air && (nearAirport || autoSelect);
                // Airport mode stores the first destination airport's code and no address or
                // coordinates. Address mode stores the closest airport's code plus the
                // destination's street and latitude/longitude when a destination exists.
                if (nearAirport || autoSelect)
                {
                    travelPreferences.Hotel_GeneralLocation.Airport = destAirports.Count > 0 ? destAirports[0].AirportCode : string.Empty;
                    travelPreferences.Hotel_GeneralLocation.Address = null;
                    travelPreferences.Hotel_GeneralLocation.GeologicalCoordinates = null;
                }
                else
                {
                    travelPreferences.Hotel_GeneralLocation.Airport = closestAirport != null ? closestAirport.Code : string.Empty;
                    travelPreferences.Hotel_GeneralLocation.Address = new TravelService.Address();
                    travelPreferences.Hotel_GeneralLocation.GeologicalCoordinates = null;
                    if (travelPreferences.Travel_Dest != null)
                    {
                        travelPreferences.Hotel_GeneralLocation.Address.Street_1 = travelPreferences.Travel_Dest.address;
                        travelPreferences.Hotel_GeneralLocation.GeologicalCoordinates = new TravelService.Coordinates();
                        travelPreferences.Hotel_GeneralLocation.GeologicalCoordinates.Latitude = travelPreferences.Travel_Dest.latitude;
                        travelPreferences.Hotel_GeneralLocation.GeologicalCoordinates.Longitude = travelPreferences.Travel_Dest.longitude;
                    }
                }
                travelPreferences.Hotel_Rooms = (int) ctrlHotelPrefs.NumericUpDownRooms.Value;
                // A hotel name is stored only when the combo text matches no item (SelectedIndex <
                // 0), meaning it was typed freely.
                travelPreferences.Hotel_Name = ctrlHotelPrefs.CmbBoxChain.SelectedIndex < 0 ? ctrlHotelPrefs.CmbBoxChain.Text : string.Empty;
                travelPreferences.Hotel_Chains = ctrlHotelPrefs.CmbBoxChain.Tag == null ? null : ctrlHotelPrefs.CmbBoxChain.Tag as TravelService.HotelChain[];
                travelPreferences.Hotel_BedType = travelPreferences.Hotel_BedType != null && defaultPreferences.Hotel_BedType != null && defaultPreferences.Hotel_BedType.Equals(travelPreferences.Hotel_BedType) ? null : travelPreferences.Hotel_BedType;
                if (!ctrlHotelPrefs.TimeDeduced)
                {
                    travelPreferences.Hotel_DateTimeDeduce = false;
                    // Manual hotel dates are stored at noon. For example, picker dates 12/16 and
                    // 12/18 give 12/16 12:00 and 12/18 12:00.
                    travelPreferences.Hotel_DateTimeIn = GetDateTimeFromPickerAndCmbBox(ctrlHotelPrefs.DtPickerStart, null).AddHours(12);
                    travelPreferences.Hotel_DateTimeOut = GetDateTimeFromPickerAndCmbBox(ctrlHotelPrefs.DtPickerEnd, null).AddHours(12);
                }
                else
                {
                    travelPreferences.Hotel_DateTimeDeduce = true;
                    travelPreferences.Hotel_DateTimeIn = DateTime.MinValue;
                    travelPreferences.Hotel_DateTimeOut = DateTime.MinValue;
                }
            }

            // In the TravelCenter module the appointment is set to one hour starting at
            // EarliestDate.
            if (TravelEngine.RsiMod == EldeniaModule.TravelCenter) {
                travelPreferences.Appt_StartTime = EarliestDate.ToUniversalTime().ToLocalTime();
                travelPreferences.Appt_EndTime = travelPreferences.Appt_StartTime.AddHours (1);
            }
            conv = null;
        }
        /// <summary>
        /// Returns the first non-null location from the car pick-up box, the destination box, then
        /// the flight-to box, or null when none has one.
        /// </summary>
        private TravelService.Location DeduceAutoPickupLoc()
        {
            LocFinderTextBoxTag tag = ctrlCarPrefs.TxtBoxPickUp.Tag as LocFinderTextBoxTag;
            if (tag.SelectedTravelServiceLocation != null) return tag.SelectedTravelServiceLocation;
            tag = txtBoxDestination.Tag as LocFinderTextBoxTag;
            if (tag.SelectedTravelServiceLocation != null) return tag.SelectedTravelServiceLocation;
            tag = ctrlAirPrefs.TxtBoxFlightTo.Tag as LocFinderTextBoxTag;
            if (tag.SelectedTravelServiceLocation != null) return tag.SelectedTravelServiceLocation;
            return null;
        }
        /// <summary>
        /// Same order as pick-up, but it starts from the car drop-off box.
        /// </summary>
        private TravelService.Location DeduceAutoDropoffLoc()
        {
            LocFinderTextBoxTag tag = ctrlCarPrefs.TxtBoxDropOff.Tag as LocFinderTextBoxTag;
            if (tag.SelectedTravelServiceLocation != null) return tag.SelectedTravelServiceLocation;
            tag = txtBoxDestination.Tag as LocFinderTextBoxTag;
            if (tag.SelectedTravelServiceLocation != null) return tag.SelectedTravelServiceLocation;
            tag = ctrlAirPrefs.TxtBoxFlightTo.Tag as LocFinderTextBoxTag;
            if (tag.SelectedTravelServiceLocation != null) return tag.SelectedTravelServiceLocation;
            return null;
        }

        #endregion

        #region Events

        /// <summary>
        /// Places the caret at the start of the destination box without selecting any text.
        /// </summary>
        public void SelectDestinationTextBox()
        {
            txtBoxDestination.Select(0, 0);
        }

        /// <summary>
        /// Tab while the destination box is active closes the parent's drop-down first. Default
        /// processing then still moves focus.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            if (keyData == Keys.Tab && txtBoxDestination.IsActive)
                parentForm.TsDropDown.Close();
            return base.ProcessCmdKey(ref msg, keyData);
        }
        /// <summary>
        /// Acts only on Enter or Tab. If the drop-down is open and no debounced search is pending,
        /// it shows results for this box and closes. If a search is pending, it runs it now and
        /// closes only when the text matches the last search. If the drop-down is closed, it opens
        /// it.
        /// </summary>
        private void LocFinderTextBox_KeyDown(object sender, KeyEventArgs e)
        {
            KryptonTextBox txtBox = sender as KryptonTextBox;
            if (txtBox == null) return;
            if (e.KeyCode != Keys.Return && e.KeyCode != Keys.Tab) return;
            if (parentForm.LocFinderDropDown.Visible)
            {
                if (!parentForm.TimerDropDown.Enabled)
                {
                    parentForm.ShowDropDown(txtBox);
                    parentForm.TsDropDown.Close();
                }
                else
                {
                    parentForm.ShowDropDown(txtBox);
                    if (!parentForm.LocFinderDropDown.DifferentFromLastSearch)
                        parentForm.TsDropDown.Close();
                }    
            }
            else
            {
                parentForm.ShowDropDown(txtBox);
            }
        }

        /// <summary>
        /// Requests made while a flash is running are ignored. Removing the Tick handler before
        /// adding it keeps one handler attached across calls. The first tick is invoked directly so
        /// the flash starts at once. For example, numFlashes 4 shows red, normal, red, normal, then
        /// stops on the fifth tick, back at the original look.
        /// </summary>
        private void FlashBorder(int numFlashes, int lengthOfFlash)
        {
            if (flashTimer.Enabled) return;
            numFlashesLeft = numFlashes;
            flashTimer.Interval = lengthOfFlash;
            flashTimer.Tick -= new System.EventHandler(flashTimer_Tick);
            flashTimer.Tick += new System.EventHandler(flashTimer_Tick);
            flashTimer_Tick (flashTimer, EventArgs.Empty);
        }

        /// <summary>
        /// Starts the timer on the direct first call. Each tick saves the box's current color and
        /// width, applies the stored flash values, and stores the saved ones for the next tick. Any
        /// exception stops the timer and is logged.
        /// </summary>
        private void flashTimer_Tick(object sender, EventArgs e)
        {
            Timer tmr = sender as Timer;
            if (!tmr.Enabled) tmr.Start();

            if (tmr == null) return;

            try
            {
                if (numFlashesLeft == 0)
                {
                    tmr.Stop();
                    return;
                }
                oldColor = txtBoxDestination.StateCommon.Border.Color1;
                oldBorder = txtBoxDestination.StateCommon.Border.Width;
                txtBoxDestination.StateCommon.Border.Color1 = flashColor;
                // Going to a 2 px border moves the box up-left by 1 px and widens it by 2 px;
                // going back reverses that, so the box returns to its original bounds. The height
                // is not changed.
                if (flashBorder == 2)
                {
                    txtBoxDestination.Location = new Point(txtBoxDestination.Location.X - 1, txtBoxDestination.Location.Y - 1);
                    txtBoxDestination.Size = new Size(txtBoxDestination.Width + 2, txtBoxDestination.Height);
                }
                else
                {
                    txtBoxDestination.Location = new Point(txtBoxDestination.Location.X + 1, txtBoxDestination.Location.Y + 1);
                    txtBoxDestination.Size = new Size(txtBoxDestination.Width - 2, txtBoxDestination.Height);
                }
                txtBoxDestination.StateCommon.Border.Width = flashBorder;
                flashColor = oldColor;
                flashBorder = oldBorder;
                numFlashesLeft--;
            }
            catch (Exception ex)
            {
                tmr.Stop();
                Logger.Default.Error("Exception in flashTimer_Tick: " + ex.Message);
            }
        }

        /// <summary>
        /// Shared by all three service boxes. Without a flight, car time and location can no longer
        /// be deduced. Hotel time is cleared too unless car is still on, since it could otherwise
        /// follow car dates. The deduce check boxes are enabled only when a source exists: flight
        /// for car, flight or car for hotel.
        /// </summary>
        private void chkBoxFHC_CheckedChanged(object sender, EventArgs e)
        {
            bool isFlight = chkBoxFlight.Checked;

            if (!isFlight)
            {
                ctrlCarPrefs.TimeDeduced = false;
                ctrlCarPrefs.LocationDeduced = false;
                if (!chkBoxCar.Checked) ctrlHotelPrefs.TimeDeduced = false;
            }

            ctrlCarPrefs.CheckBoxesEnabled = isFlight;
            ctrlHotelPrefs.CheckBoxesEnabled = isFlight || chkBoxCar.Checked;

            KryptonCheckBox chk = sender as KryptonCheckBox;
            if (chk == null) return;
            // Boxes are told apart by their designer Name strings, so renaming a control silently
            // disables its branch here.
            if (chk.Name == "chkBoxFlight")
            {
                groupFlight.Visible = chk.Checked;
                groupFlightIcon.Visible = chk.Checked;
                if (chk.Checked)
                {
                    // Re-checking flight restores the deduce choices last saved in
                    // travelPreferences, so this handler needs travelPreferences to be set.
                    ctrlCarPrefs.UpdateToPreviousUserGivenState(travelPreferences.Auto_LocationDeduce, travelPreferences.Auto_DateTimeDeduce);
                    ctrlHotelPrefs.UpdateToPreviousUserGivenState(travelPreferences.Hotel_DateTimeDeduce);
                }
            }
            if (chk.Name == "chkBoxHotel")
            {
                groupHotel.Visible = chk.Checked;
                groupHotelIcon.Visible = chk.Checked;
            }
            if (chk.Name == "chkBoxCar")
            {
                groupCar.Visible = chk.Checked;
                groupCarIcon.Visible = chk.Checked;
                if (chk.Checked && ! chkBoxFlight.Checked)
                {
                    ctrlHotelPrefs.UpdateToPreviousUserGivenState(travelPreferences.Hotel_DateTimeDeduce);
                }
            }

            // The trip-type radios show only on the first leg and only while flight is checked.
            radioMultiCity.Visible = isFlight && Index == 0;
            radioOneWay.Visible = isFlight && Index == 0;
            radioRoundTrip.Visible = isFlight && Index == 0;
        }

        /// <summary>
        /// Returns the first problem found as a user message, or null when the leg is valid. The
        /// checks run in this order: at least one service, flight airports, a hotel-only
        /// destination, car locations, then dates. The collapse button shows the message.
        /// </summary>
        public string ValidateData()
        {
            if (!chkBoxFlight.Checked &&
                !chkBoxHotel.Checked &&
                !chkBoxCar.Checked)
                return "Please select either Flight, Car, or Hotel";

            LocFinderTextBoxTag txtBoxDestTag = txtBoxDestination.Tag as LocFinderTextBoxTag;
            LocFinderTextBoxTag txtBoxFlightFromTag = ctrlAirPrefs.TxtBoxFlightFrom.Tag as LocFinderTextBoxTag;
            LocFinderTextBoxTag txtBoxFlightToTag = ctrlAirPrefs.TxtBoxFlightTo.Tag as LocFinderTextBoxTag;
            LocFinderTextBoxTag txtBoxCarFromTag = ctrlCarPrefs.TxtBoxPickUp.Tag as LocFinderTextBoxTag;
            LocFinderTextBoxTag txtBoxCarToTag = ctrlCarPrefs.TxtBoxDropOff.Tag as LocFinderTextBoxTag;

            if (chkBoxFlight.Checked) {
                if (txtBoxFlightFromTag.SelectedAirports == null ||
                    txtBoxFlightFromTag.SelectedAirports.Count == 0)
                    return "Please select a flight origin";

                if (txtBoxFlightToTag.SelectedAirports == null ||
                    txtBoxFlightToTag.SelectedAirports.Count == 0)
                    return "Please select a flight destination";
            }

            // A hotel-only leg needs a picked destination, because no flight or car location can
            // stand in for it.
            if (chkBoxHotel.Checked && !chkBoxFlight.Checked && !chkBoxCar.Checked && txtBoxDestTag.SelectedLocation == null)
            {
                return "Please select a hotel location";
            }

            // Car locations are required only when they are not deduced, and each must carry a
            // non-null airport code.
            if (chkBoxCar.Checked && !ctrlCarPrefs.LocationDeduced) {
                if (txtBoxCarFromTag.SelectedTravelServiceLocation == null || txtBoxCarFromTag.SelectedTravelServiceLocation.Airport == null) 
                    return "Please select a car pick-up location";

                if (txtBoxCarToTag.SelectedTravelServiceLocation == null || txtBoxCarToTag.SelectedTravelServiceLocation.Airport == null) 
                    return "Please select a car drop-off location";
            }
            
            // The current time is taken once so every date check compares against the same
            // instant.
            DateTime dtAsOf = DateTime.Now;

            if (chkBoxFlight.Checked)
            {
                if (GetDateTimeFromPickerAndCmbBox(ctrlAirPrefs.DtPickerStart, ctrlAirPrefs.CmbBoxTimeOfDayStart) < dtAsOf ||
                    (!ctrlAirPrefs.OneWay && GetDateTimeFromPickerAndCmbBox(ctrlAirPrefs.DtPickerEnd, ctrlAirPrefs.CmbBoxTimeOfDayEnd) < dtAsOf))
                    return "Your selected travel dates are in the past. Please select ones in the future";

                // A return equal to the departure is rejected, because the comparison is <=.
                if (!ctrlAirPrefs.OneWay && GetDateTimeFromPickerAndCmbBox(ctrlAirPrefs.DtPickerEnd, ctrlAirPrefs.CmbBoxTimeOfDayEnd) <=
                    GetDateTimeFromPickerAndCmbBox(ctrlAirPrefs.DtPickerStart, ctrlAirPrefs.CmbBoxTimeOfDayStart))
                    return "Your travel return date/time precedes your departure date/time. Please select a new one";

                // Rejects any airport shared by the two lists. For example, PHX among both origins
                // and destinations fails.
                foreach (var fromItem in txtBoxFlightFromTag.SelectedAirports) {
                    foreach (var toItem in txtBoxFlightToTag.SelectedAirports) {
                        if (fromItem.AirportCode == toItem.AirportCode) {
                            return "Origin and destination airports are the same. Please select new ones";
                        }
                    }
                }
            }
            if (chkBoxCar.Checked && !ctrlCarPrefs.TimeDeduced)
            {
                if (GetDateTimeFromPickerAndCmbBox(ctrlCarPrefs.DtPickerStart, ctrlCarPrefs.CmbBoxTimeOfDayStart) < dtAsOf ||
                    GetDateTimeFromPickerAndCmbBox(ctrlCarPrefs.DtPickerEnd, ctrlCarPrefs.CmbBoxTimeOfDayEnd) < dtAsOf)
                    return "Your selected travel dates are in the past. Please select ones in the future";

                if (GetDateTimeFromPickerAndCmbBox(ctrlCarPrefs.DtPickerEnd, ctrlCarPrefs.CmbBoxTimeOfDayEnd) <=
                    GetDateTimeFromPickerAndCmbBox(ctrlCarPrefs.DtPickerStart, ctrlCarPrefs.CmbBoxTimeOfDayStart))
                    return "Your car drop-off date/time precedes your car pick-up date/time. Please select a new one";
            }
            if (chkBoxHotel.Checked && !ctrlHotelPrefs.TimeDeduced)
            {
                if (GetDateTimeFromPickerAndCmbBox(ctrlHotelPrefs.DtPickerStart, null) < dtAsOf ||
                    GetDateTimeFromPickerAndCmbBox(ctrlHotelPrefs.DtPickerEnd, null) < dtAsOf)
                    return "Your selected travel dates are in the past. Please select ones in the future";

                // Uses <, so a check-out on the check-in date passes here; the close-up handler
                // still pushes equal dates apart.
                if (GetDateTimeFromPickerAndCmbBox(ctrlHotelPrefs.DtPickerEnd, null) <
                    GetDateTimeFromPickerAndCmbBox(ctrlHotelPrefs.DtPickerStart, null))
                    return "Your hotel check-out date/time precedes your hotel check-in date/time. Please select a new one";
            }
    
            return null;
        }

        /// <summary>
        /// The designer wires this to the collapse buttons, the summary table, its labels and its
        /// button panel, so clicking anywhere on the summary expands the leg. Collapsing is refused
        /// with a 4 s tooltip while ValidateData reports a problem. The parent's SizeChanged
        /// handler is detached during the switch and then called once by hand, so it runs a single
        /// time after layout resumes.
        /// </summary>
        private void btnCollapseExpand_Click (object sender, EventArgs e)
        {
            if (collapsedState == CtrlTravPrefCollapsedState.Expanded) {
                string errormsg = ValidateData();
                if (errormsg != null) {
                    parentForm.ShowToolTip (errormsg + " before collapsing this leg.", 4000);
                    return;
                }
                parentForm.SuspendLayout();
                parentForm.TableContent.SizeChanged -= parentForm.tableContent_SizeChanged;
                CollapsedState = CtrlTravPrefCollapsedState.Collapsed;
                parentForm.ResumeLayout();
                parentForm.TableContent.SizeChanged += parentForm.tableContent_SizeChanged;
                parentForm.tableContent_SizeChanged (null, null);
            } else {
                parentForm.SuspendLayout();
                parentForm.TableContent.SizeChanged -= parentForm.tableContent_SizeChanged;
                CollapsedState = CtrlTravPrefCollapsedState.Expanded;
                parentForm.ResumeLayout();
                parentForm.TableContent.SizeChanged += parentForm.tableContent_SizeChanged;
                parentForm.tableContent_SizeChanged (null, null);
            }
        }
        
        /// <summary>
        /// The sender is either a button spec, whose Owner is the text box, or the text box itself.
        /// Anything else is ignored.
        /// </summary>
        private void LocFinderTextBox_BtnSpecClick(object sender, EventArgs e)
        {
            KryptonTextBox txtBox = null;
            if (sender is ButtonSpecAny) {
                ButtonSpecAny btn = sender as ButtonSpecAny;
                txtBox = btn.Owner as KryptonTextBox;
            } else if (sender is KryptonTextBox) {
                txtBox = sender as KryptonTextBox;
            }
            if (txtBox == null) return;
            parentForm.ShowDropDown(txtBox);
        }

        /// <summary>
        /// Stores the typed text in the box's tag and restarts the parent's debounce timer with the
        /// box in its Tag. Empty text does not restart the timer. Typing exactly three characters,
        /// or clearing the box, shows the drop-down at once.
        /// </summary>
        private void LocFinderTextBox_TextChanged(object sender, EventArgs e)
        {
            KryptonTextBox txtBox = sender as KryptonTextBox;
            if (txtBox == null) return;
            LocFinderTextBoxTag tag = txtBox.Tag as LocFinderTextBoxTag;
            if (tag == null) return;
            tag.SearchText = txtBox.Text;
            parentForm.TimerDropDown.Stop();
            parentForm.TimerDropDown.Tag = txtBox;
            if (txtBox.Text != "") parentForm.TimerDropDown.Start();
            if (txtBox.Text.Length == 3 || txtBox.Text.Length == 0) parentForm.ShowDropDown(txtBox);
        }
        /// <summary>
        /// Must stay symmetric with TearDownTextChangedHandlers so every attach has a matching
        /// detach.
        /// </summary>
        public void SetUpTextChangedHandlers()
        {
            ctrlAirPrefs.TxtBoxFlightFrom.TextChanged += LocFinderTextBox_TextChanged;
            ctrlAirPrefs.TxtBoxFlightTo.TextChanged += LocFinderTextBox_TextChanged;
            ctrlCarPrefs.TxtBoxPickUp.TextChanged += LocFinderTextBox_TextChanged;
            ctrlCarPrefs.TxtBoxDropOff.TextChanged += LocFinderTextBox_TextChanged;
            txtBoxDestination.TextChanged += LocFinderTextBox_TextChanged;
        }
        public void TearDownTextChangedHandlers()
        {
            ctrlAirPrefs.TxtBoxFlightFrom.TextChanged -= LocFinderTextBox_TextChanged;
            ctrlAirPrefs.TxtBoxFlightTo.TextChanged -= LocFinderTextBox_TextChanged;
            ctrlCarPrefs.TxtBoxPickUp.TextChanged -= LocFinderTextBox_TextChanged;
            ctrlCarPrefs.TxtBoxDropOff.TextChanged -= LocFinderTextBox_TextChanged;
            txtBoxDestination.TextChanged -= LocFinderTextBox_TextChanged;
        }

        /// <summary>
        /// Programmatic text writes would raise TextChanged and start a new search, so the
        /// sub-controls' boxes are refreshed with the handlers detached.
        /// </summary>
        public void UpdateLocationTextBoxes()
        {
            UpdateDestinationTextBox();
            TearDownTextChangedHandlers();
            ctrlAirPrefs.UpdateLocationTextBoxes();
            ctrlCarPrefs.UpdateLocationTextBoxes();
            SetUpTextChangedHandlers();
        }
        /// <summary>
        /// Shows the selected location's address, else the saved search text. With neither, the box
        /// is left unchanged, and the handler is detached around each write.
        /// </summary>
        private void UpdateDestinationTextBox()
        {
            LocFinderTextBoxTag tag = txtBoxDestination.Tag as LocFinderTextBoxTag;
            if (tag.SelectedLocation != null && !string.IsNullOrEmpty(tag.SelectedLocation.address)) {
                txtBoxDestination.TextChanged -= LocFinderTextBox_TextChanged;
                txtBoxDestination.Text = tag.SelectedLocation.address;
                txtBoxDestination.TextChanged += LocFinderTextBox_TextChanged;
            } else if (!string.IsNullOrEmpty(tag.SearchText)) {
                txtBoxDestination.TextChanged -= LocFinderTextBox_TextChanged;
                txtBoxDestination.Text = tag.SearchText;
                txtBoxDestination.TextChanged += LocFinderTextBox_TextChanged;
            }
        }

        /// <summary>
        /// Uses the first of dt, dtFallback1 and dtFallback2 that is not MinValue, else now. A
        /// combo gets "Anytime" or the short time ("t") of the chosen moment, and the picker gets
        /// only its date. For example, dt MinValue and fallback 12/16 15:00 give picker 12/16 and,
        /// under en-US, combo "3:00 PM".
        /// </summary>
        private void SetSchedule(DateTime dt, DateTime dtFallback1, DateTime dtFallback2, string timeConstraint, KryptonDateTimePicker dtPicker, KryptonComboBox cmbBox)
        {
            DateTime dtFinal;
            if (!dt.Equals(DateTime.MinValue)) dtFinal = dt;
            else if (!dtFallback1.Equals(DateTime.MinValue)) dtFinal = dtFallback1;
            else if (!dtFallback2.Equals(DateTime.MinValue)) dtFinal = dtFallback2;
            else dtFinal = DateTime.Now;
            if (cmbBox != null) {
                if (timeConstraint != null && timeConstraint == "Anytime")
                    cmbBox.Text = "Anytime";
                else
                    cmbBox.Text = dtFinal.ToString("t");
            }
            dtPicker.Value = dtFinal.Date;
        }

        /// <summary>
        /// Returns the picker date at midnight plus the combo's time. A null combo, empty text or
        /// "Anytime" gives midnight. Text is parsed with invariant "h:mm tt" or "HH:mm" formats, so
        /// "3:00 PM" and "15:00" both add 15 hours, and unparsable text also gives midnight.
        /// </summary>
        public DateTime GetDateTimeFromPickerAndCmbBox(KryptonDateTimePicker dtPicker, KryptonComboBox cmbBox)
        {
            DateTime dtOut = dtPicker.Value.Date;
            if (cmbBox == null || string.IsNullOrEmpty(cmbBox.Text) || cmbBox.Text == "Anytime") 
                return dtOut;
            DateTime dtIn;
            string[] formatIn = { "h:mm tt", "HH:mm" };
            if (DateTime.TryParseExact(cmbBox.Text, formatIn, System.Globalization.DateTimeFormatInfo.InvariantInfo, 
                System.Globalization.DateTimeStyles.AllowWhiteSpaces, out dtIn))
                return dtOut.Add(dtIn.TimeOfDay);

            return dtOut;
        }

        /// <summary>
        /// Used only for flight legs. It returns the origin box's chosen location, or resolves its
        /// first airport through the parent drop-down's SetLocation and returns that drop-down's
        /// SelectedCity. This changes the drop-down's current location as a side effect.
        /// </summary>
        private KmlData DeduceOriginKml()
        {
            LocFinderTextBoxTag tag;
            if (chkBoxFlight.Checked) {
                tag = ctrlAirPrefs.TxtBoxFlightFrom.Tag as LocFinderTextBoxTag;
                if (tag.SelectedLocation != null) return tag.SelectedLocation;
                if (tag.SelectedAirports != null && tag.SelectedAirports.Count > 0) {
                    parentForm.LocFinderDropDown.SetLocation(tag.SelectedAirports[0].AirportCode);
                    if (parentForm.LocFinderDropDown.SelectedLocation != null) {
                        return parentForm.LocFinderDropDown.SelectedCity;
                    }
                }
            }
            return null;
        }
        /// <summary>
        /// Search order is the destination box, the flight-to box when flight is checked, then the
        /// car pick-up box when car is checked. An airport-only selection is resolved to a city
        /// through the parent drop-down, as in DeduceOriginKml.
        /// </summary>
        private KmlData DeduceDestinationKml()
        {
            LocFinderTextBoxTag tag;
            tag = txtBoxDestination.Tag as LocFinderTextBoxTag;
            if (tag.SelectedLocation != null) return tag.SelectedLocation;
            if (chkBoxFlight.Checked) {
                tag = ctrlAirPrefs.TxtBoxFlightTo.Tag as LocFinderTextBoxTag;
                if (tag.SelectedLocation != null) return tag.SelectedLocation;
                if (tag.SelectedAirports != null && tag.SelectedAirports.Count > 0) {
                    parentForm.LocFinderDropDown.SetLocation(tag.SelectedAirports[0].AirportCode);
                    if (parentForm.LocFinderDropDown.SelectedLocation != null) {
                        return parentForm.LocFinderDropDown.SelectedCity;
                    }
                }
            }
            if (chkBoxCar.Checked) {
                tag = ctrlCarPrefs.TxtBoxPickUp.Tag as LocFinderTextBoxTag;
                if (tag.SelectedLocation != null) return tag.SelectedLocation;
                if (tag.SelectedAirports != null && tag.SelectedAirports.Count > 0) {
                    parentForm.LocFinderDropDown.SetLocation(tag.SelectedAirports[0].AirportCode);
                    if (parentForm.LocFinderDropDown.SelectedLocation != null) {
                        return parentForm.LocFinderDropDown.SelectedCity;
                    }
                }
            }
            return null;
        }
        /// <summary>
        /// Returns the first non-null airport list in the same box order, as the tag's own list
        /// instance. A non-null but empty list on an earlier box ends the search there.
        /// </summary>
        public List<TravelService.Airport> DeduceDestinationAirports()
        {
            LocFinderTextBoxTag tag;
            tag = txtBoxDestination.Tag as LocFinderTextBoxTag;
            if (tag.SelectedAirports != null) return tag.SelectedAirports;
            if (chkBoxFlight.Checked) {
                tag = ctrlAirPrefs.TxtBoxFlightTo.Tag as LocFinderTextBoxTag;
                if (tag.SelectedAirports != null) return tag.SelectedAirports;
            }
            if (chkBoxCar.Checked) {
                tag = ctrlCarPrefs.TxtBoxPickUp.Tag as LocFinderTextBoxTag;
                if (tag.SelectedAirports != null) return tag.SelectedAirports;
            }
            return null;
        }
        /// <summary>
        /// Same box order as above, returning the first closest-airport row any tag holds, or null.
        /// </summary>
        private TravelDs.AirportsRow DeduceClosestAirportToDest()
        {
            LocFinderTextBoxTag tag;
            tag = txtBoxDestination.Tag as LocFinderTextBoxTag;
            if (tag.ClosestAirport != null) return tag.ClosestAirport;
            if (chkBoxFlight.Checked) {
                tag = ctrlAirPrefs.TxtBoxFlightTo.Tag as LocFinderTextBoxTag;
                if (tag.ClosestAirport != null) return tag.ClosestAirport;
            }
            if (chkBoxCar.Checked) {
                tag = ctrlCarPrefs.TxtBoxPickUp.Tag as LocFinderTextBoxTag;
                if (tag.ClosestAirport != null) return tag.ClosestAirport;
            }
            return null;
        }

        /// <summary>
        /// The Tag tells which sub-control the picker belongs to, and the Name "dtPickerStart"
        /// tells start from end. Moving one end past the other pushes the other by a day; for
        /// example, start 12/20 with end 12/18 sets end to 12/21. Deduced car and hotel dates then
        /// copy the air dates, and deduced hotel dates copy car dates when the car pickers change.
        /// </summary>
        private void DtPicker_CloseUp(object sender, EventArgs e)
        {
            KryptonDateTimePicker dtPicker = sender as KryptonDateTimePicker;
            if (dtPicker == null || dtPicker.Tag == null) return;
            bool isStart = dtPicker.Name == "dtPickerStart";

            if (dtPicker.Tag is CtrlAirPrefs) {
                DateTime start = GetDateTimeFromPickerAndCmbBox(ctrlAirPrefs.DtPickerStart, ctrlAirPrefs.CmbBoxTimeOfDayStart);
                DateTime end = GetDateTimeFromPickerAndCmbBox(ctrlAirPrefs.DtPickerEnd, ctrlAirPrefs.CmbBoxTimeOfDayEnd);
                if (isStart) {
                    if (end < start) ctrlAirPrefs.DtPickerEnd.Value = start.Date.AddDays(1);
                }
                else {
                    if (start > end) ctrlAirPrefs.DtPickerStart.Value = end.Date.AddDays(-1);
                }
                if (ctrlCarPrefs.TimeDeduced) {
                    ctrlCarPrefs.DtPickerStart.Value = ctrlAirPrefs.DtPickerStart.Value;
                    ctrlCarPrefs.DtPickerEnd.Value = ctrlAirPrefs.DtPickerEnd.Value;
                }
                if (ctrlHotelPrefs.TimeDeduced) {
                    ctrlHotelPrefs.DtPickerStart.Value = ctrlAirPrefs.DtPickerStart.Value;
                    ctrlHotelPrefs.DtPickerEnd.Value = ctrlAirPrefs.DtPickerEnd.Value;
                }
            }
            else if (dtPicker.Tag is CtrlCarPrefs) {
                DateTime start = GetDateTimeFromPickerAndCmbBox(ctrlCarPrefs.DtPickerStart, ctrlCarPrefs.CmbBoxTimeOfDayStart);
                DateTime end = GetDateTimeFromPickerAndCmbBox(ctrlCarPrefs.DtPickerEnd, ctrlCarPrefs.CmbBoxTimeOfDayEnd);
                if (isStart) {
                    if (end < start) ctrlCarPrefs.DtPickerEnd.Value = start.Date.AddDays(1);
                }
                else {
                    if (start > end) ctrlCarPrefs.DtPickerStart.Value = end.Date.AddDays(-1);
                }
                if (ctrlHotelPrefs.TimeDeduced) {
                    ctrlHotelPrefs.DtPickerStart.Value = ctrlCarPrefs.DtPickerStart.Value;
                    ctrlHotelPrefs.DtPickerEnd.Value = ctrlCarPrefs.DtPickerEnd.Value;
                }
            }
            else if (dtPicker.Tag is CtrlHotelPrefs) {
                if (isStart) {
                    // Hotel dates must differ by at least a day, so a check-out on or before the
                    // new check-in moves to the next day.
                    if (ctrlHotelPrefs.DtPickerEnd.Value <= dtPicker.Value)
                        ctrlHotelPrefs.DtPickerEnd.Value = dtPicker.Value.AddDays(1);
                }
                else {
                    if (ctrlHotelPrefs.DtPickerStart.Value > dtPicker.Value) 
                        ctrlHotelPrefs.DtPickerStart.Value = dtPicker.Value.AddDays(-1);
                }
            }
        }

        /// <summary>
        /// While car time is deduced, mirrors the air start or end time text into the matching car
        /// combo, chosen by the sender's designer name.
        /// </summary>
        private void CmbBoxTimeOfDay_ValueChanged(object sender, EventArgs e)
        {
            KryptonComboBox cmbBox = sender as KryptonComboBox;
            if (cmbBox == null) return;
            bool isStart = cmbBox.Name == "cmbBoxTimeOfDayStart";
            if (ctrlCarPrefs.TimeDeduced) {
                if (isStart)
                    ctrlCarPrefs.CmbBoxTimeOfDayStart.Text = cmbBox.Text;
                else
                    ctrlCarPrefs.CmbBoxTimeOfDayEnd.Text = cmbBox.Text;
            }
        }

        /// <summary>
        /// A flight leg uses its leave combo's text ("Depart" or "Arrive"). Otherwise the fixed car
        /// or hotel label is used, or empty when no service is checked.
        /// </summary>
        private string GenerateLeaveTimePrefix()
        {
            if (chkBoxFlight.Checked) return ctrlAirPrefs.CmbBoxLeaveArrDep.Text;
            if (chkBoxCar.Checked) return "Pick-up";
            if (chkBoxHotel.Checked) return "Check-in";
            return "";
        }
        /// <summary>
        /// Formats the first active service's start as MM/dd/yyyy, followed by a newline and the
        /// time unless it is "Anytime". The "/" follows the current culture's date separator. Hotel
        /// shows only the date.
        /// </summary>
        private string GenerateLeaveTimeSuffix()
        {
            if (chkBoxFlight.Checked) {
                DateTime dtActive = ctrlAirPrefs.DtPickerStart.Value;
                string active = dtActive.ToString("MM/dd/yyyy");
                if (ctrlAirPrefs.CmbBoxTimeOfDayStart.Text != "Anytime") {
                    active += "\n";
                    active += ctrlAirPrefs.CmbBoxTimeOfDayStart.Text;
                }
                return active;
            }
            else if (chkBoxCar.Checked) {
                DateTime dtActive = ctrlCarPrefs.DtPickerStart.Value;
                string active = dtActive.ToString("MM/dd/yyyy");
                if (ctrlCarPrefs.CmbBoxTimeOfDayStart.Text != "Anytime") {
                    active += "\n";
                    active += ctrlCarPrefs.CmbBoxTimeOfDayStart.Text;
                }
                return active;
            }
            else if (chkBoxHotel.Checked) {
                return ctrlHotelPrefs.DtPickerStart.Value.ToString("MM/dd/yyyy");
            }
            return "";
        }

        /// <summary>
        /// Opens the extended-preferences dialog on a copy, so Cancel leaves travelPreferences
        /// untouched. The copy's service flags come from the check boxes, and the link's Tag picks
        /// the starting page. On OK only the fields of checked services are copied back, and hotel
        /// chains are re-rendered in the combo.
        /// </summary>
        private void LinkLblMorePreferences_LinkClicked(object sender, EventArgs e)
        {
            TravelEventPreference tmpPrefs = new TravelEventPreference(travelPreferences);
            tmpPrefs.Air = chkBoxFlight.Checked;
            tmpPrefs.Hotel = chkBoxHotel.Checked;
            tmpPrefs.Auto = chkBoxCar.Checked;

            FormTravelEventPrefExt t = new FormTravelEventPrefExt(tmpPrefs);
            KryptonLinkLabel linkLbl = sender as KryptonLinkLabel;
            if (linkLbl.Tag != null) t.ActivePage = linkLbl.Tag.ToString();

            if (t.ShowDialog() == DialogResult.OK) {
                if (chkBoxFlight.Checked) {
                    travelPreferences.Air_Airlines = tmpPrefs.Air_Airlines;
                    travelPreferences.Air_SeatPreference = tmpPrefs.Air_SeatPreference;
                    travelPreferences.Air_PricePolicy = tmpPrefs.Air_PricePolicy;
                }
                if (chkBoxCar.Checked) {
                    travelPreferences.Auto_Vendors = tmpPrefs.Auto_Vendors;
                }
                if (chkBoxHotel.Checked) {
                    travelPreferences.Hotel_Chains = tmpPrefs.Hotel_Chains;
                    travelPreferences.Hotel_BedType = tmpPrefs.Hotel_BedType;
                    ctrlHotelPrefs.CmbBoxChain.Tag = travelPreferences.Hotel_Chains;
                    ctrlHotelPrefs.UpdateChainCmbBox();
                }
            }
        }

        /// <summary>
        /// Both close buttons, in the header and the summary, ask the parent form to remove this
        /// leg.
        /// </summary>
        private void btnClose_Click (object sender, EventArgs e)
        {
            parentForm.RemoveLeg (this);
        }

        private void radioRoundTrip_CheckedChanged(object sender, EventArgs e)
        {
            // Only the first leg reacts; choosing round trip asks whether to leave multi-city
            // mode.
            if (radioRoundTrip.Checked && Index == 0) HandlePromptingForMultiCityExit(TripType.RoundTrip);
        }

        private void radioOneWay_CheckedChanged(object sender, EventArgs e)
        {
            // One way drops car and hotel, with the parent's layout suspended around both changes,
            // before the first leg asks about leaving multi-city.
            if (radioOneWay.Checked) {
                parentForm.SuspendLayout();
                chkBoxCar.Checked = false;
                chkBoxHotel.Checked = false;
                parentForm.ResumeLayout();

                if (Index == 0) HandlePromptingForMultiCityExit(TripType.OneWay);
            }
        }

        private void radioMultiCity_CheckedChanged(object sender, EventArgs e)
        {
            if (radioMultiCity.Checked) {

                // Multi-city needs a flight. Without one, a tooltip explains why and the previous
                // radio is re-checked based on the current type.
                if (!chkBoxFlight.Checked) {
                    parentForm.ShowToolTip ("Multi-city trips require flights in all legs.\nPlease check 'Flight' and select your options before switching to multi-city.", 4000);
                    if (CurrentTripType == TripType.OneWay) radioOneWay.Checked = true;
                    else radioRoundTrip.Checked = true;
                    return;
                }

                // If this is the only leg it both starts and ends the chain (MultiCityPrimaryEnd);
                // otherwise it is MultiCityPrimary.
                CurrentTripType = (parentForm.CtrlTravPrefList.Count == 1 ? TripType.MultiCityPrimaryEnd : TripType.MultiCityPrimary);
            }
        }

        /// <summary>
        /// If the user agrees, the new type is applied and every other leg is removed. If not, the
        /// radio matching the unchanged current type is re-checked. That raises its handler again,
        /// but any type change it attempts matches the current type and returns early.
        /// </summary>
        private void HandlePromptingForMultiCityExit(TripType tt)
        {
            bool result = parentForm.PromptUserForMultiCityModeExit();
            if (result)
            {
                CurrentTripType = tt;
                parentForm.RemoveAllButOne();
            }
            else
            {
                switch (currentTripType)
                {
                    case TripType.MultiCityPrimary:
                    case TripType.MultiCitySecondary:
                    case TripType.MultiCityPrimaryEnd:
                    case TripType.MultiCitySecondaryEnd:
                        radioMultiCity.Checked = true;
                        break;
                    case TripType.RoundTrip:
                        radioRoundTrip.Checked = true;
                        break;
                    case TripType.OneWay:
                        radioOneWay.Checked = true;
                        break;
                    default: break;
                }
            }
        }

        /// <summary>
        /// Integer division keeps the positions whole; for example, a 31 px child in a 100 px
        /// parent lands at 34.
        /// </summary>
        public static void Center(Control child, Control parent)
        {
            CenterHorizontally(child, parent);
            CenterVertically(child, parent);
        }

        public static void CenterHorizontally(Control child, Control parent)
        {
            var x = (parent.Width - child.Width);
            child.Location = new Point(x / 2, child.Location.Y);
        }

        public static void CenterVertically(Control child, Control parent)
        {
            var y = (parent.Height - child.Height);
            child.Location = new Point(child.Location.X, y / 2);
        }

        /// <summary>
        /// Sets the destination cue text when the handle exists; the text depends on Index at that
        /// moment.
        /// </summary>
        private void txtBoxDestination_HandleCreated(object sender, System.EventArgs e)
        {
            SendMessage(new HandleRef(txtBoxDestination.TextBox, txtBoxDestination.TextBox.Handle), EM_SETCUEBANNER, new IntPtr(1), TxtBoxDestPrefill);
        }

        private void txtBoxSubject_HandleCreated(object sender, System.EventArgs e)
        {
            SendMessage(new HandleRef(txtBoxSubject.TextBox, txtBoxSubject.TextBox.Handle), EM_SETCUEBANNER, new IntPtr(1), TxtBoxSubjPrefill);
        }

        /// <summary>
        /// Does nothing when visibility is already as requested. On a MultiCityPrimaryEnd leg a
        /// shown Add City moves to x 903 at 68 px wide, and the collapse and close buttons rise to
        /// y 13. Otherwise the buttons sit at y 26 and Add City takes the designer's 685 position
        /// and 90 px width.
        /// </summary>
        public void ChangeAddCityVisibility(bool newVisibility)
        {
            if (btnAddCity.Visible == newVisibility) return;
            btnAddCity.Visible = newVisibility;
            bool shift = currentTripType == TripType.MultiCityPrimaryEnd ? newVisibility : false;
            btnCollapseExpand.Location = new Point(btnCollapseExpand.Location.X, shift ? 13 : 26);
            btnClose.Location = new Point(btnClose.Location.X, shift ? 13 : 26);
            btnAddCity.Location = new Point(shift ? 903 : 685, btnAddCity.Location.Y);
            btnAddCity.Width = shift ? 68 : 90;
            btnCollapseExpand.Invalidate(true);
            btnClose.Invalidate(true);
        }

        private void btnsTopRight_MouseDown(object sender, MouseEventArgs e)
        {
            KryptonButton btn = sender as KryptonButton;
            if (btn == null) return;
            // Shifts the button 2 px down-right on press, and MouseUp shifts it back, so the two
            // must stay paired.
            btn.Location = new Point (btn.Location.X + 2, btn.Location.Y + 2);
        }
        
        private void btnsTopRight_MouseUp(object sender, MouseEventArgs e)
        {
            KryptonButton btn = sender as KryptonButton;
            if (btn == null) return;
            btn.Location = new Point(btn.Location.X - 2, btn.Location.Y - 2);
        }

        /// <summary>
        /// Runs on a double-click of the destination's inner TextBox. It restarts the 400 ms window
        /// and attaches a one-shot MouseClick handler. A click inside the window selects all the
        /// text, and the timer's tick otherwise detaches the handler.
        /// </summary>
        private void txtBox_MouseDown (object sender, MouseEventArgs e)
        {
            try
            {
                tripleClickTimer.Stop(); // reset any active timers

                TextBox tb = sender as TextBox;
                if (tb == null) return;

                tb.MouseClick += new System.Windows.Forms.MouseEventHandler(this.tb_MouseClick);
                
                tripleClickTimer.Tag = tb;
                tripleClickTimer.Start();
            }
            catch (Exception ex)
            {
                Logger.Default.Error("Exception in txtBox_MouseDown: " + ex.Message);
            }
        }

        /// <summary>
        /// When the window expires without another click, the select-all handler is removed from
        /// the text box held in the timer's Tag.
        /// </summary>
        private void tripleClickTimer_Tick(object sender, EventArgs e)
        {
            tripleClickTimer.Stop();

            Timer tmr = sender as Timer;
            if (tmr == null) return;
            TextBox tb = tmr.Tag as TextBox;
            if (tb == null) return;
            tb.MouseClick -= new System.Windows.Forms.MouseEventHandler(this.tb_MouseClick);
        }

        /// <summary>
        /// A click inside the window selects the whole text and detaches itself, so later single
        /// clicks behave normally.
        /// </summary>
        private void tb_MouseClick(object sender, MouseEventArgs e)
        {
            tripleClickTimer.Stop();

            TextBox tb = sender as TextBox;
            if (tb == null) return;
            tb.Select(0, tb.Text.Length);
            tb.MouseClick -= new System.Windows.Forms.MouseEventHandler(this.tb_MouseClick);
        }

        #endregion
    }
}
