/*
 * Edits one or more travel legs, each a TravelEventPreference in travPrefs, with selNdx pointing
 * at the leg on screen and defPref holding the traveler's stored defaults. DataBindTo copies a leg
 * into the controls and falls back to defPref for any value the leg leaves unset. DataBindFrom
 * copies the controls back and stores null wherever a choice equals the default; DataValidate then
 * checks the result. checkBoxACH_CheckedChanged keeps visibility, labels and the From/To headers
 * in step with the chosen modes. LocationAirport_SelectionChanged rewrites header text and, in the
 * EldeniaModule.Outlook mode, shifts fixed schedule times into the new destination airport's time
 * zone. Add City and Back move selNdx through the list after saving the shown leg, OK saves and
 * validates it before closing, and isLoading is raised while binding so that handlers fired by
 * control changes do not refill locations.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Linq;
using ComponentFactory.Krypton.Toolkit;
using ComponentFactory.Krypton.Navigator;
using log4net;

namespace SelvoTix
	{
	/// <summary>
	/// Travel Booking Form
	/// </summary>
	public class FormTravelBook2 : Form
		{
		/// <summary>
		/// Hotel selection entry for the traveler's preferred hotels.
		/// </summary>
		private const string HOTEL_PREF = "My Preferred Hotels";

		/// <summary>
		/// This is for hotel preferences none.
		/// </summary>
		private const string HOTEL_NONE = "No Preference";

		/// <summary>
		/// Default preference of the traveler.
		/// </summary>
	    private TravelEventPreference defPref;

		/// <summary>
		/// Index of the preference being edited.
		/// </summary>
	    private int selNdx;

		/// <summary>
		/// Selected hotel chains.
		/// </summary>
	    private TravelService.HotelChain[] hotelChains;

		/// <summary>
		/// Get preferences asynchronously.
		/// </summary>
	    private bool fetchPrefAsync;

		/// <summary>
		/// Travel Preferences
		/// </summary>
		private List<TravelEventPreference> travPrefs = new List<TravelEventPreference>();

		/// <summary>
		/// Loading indicator.
		/// </summary>
        private bool isLoading;

		/// <summary>
		/// Timezone of the latest result.
		/// </summary>
		private string tzLast = TimeZone.CurrentTimeZone.StandardName;

		/// <summary>
		/// Hotel change indicator.
		/// </summary>
		private bool change;

		/// <summary>
		/// Container that owns toolTip1, which receives it in InitializeComponent; Dispose releases
		/// it together with the form.
		/// </summary>
		private System.ComponentModel.IContainer components;
		private Button btnOK;
		private Button btnCancel;
		private TableLayoutPanel tableMain;
		private KryptonCheckBox checkBoxHotel;
		private KryptonCheckBox checkBoxCar;
		private KryptonCheckBox checkBoxAir;
		/// <summary>
		/// The start and end pickers supply the date part of the schedule; GetSchedule adds the
		/// time parsed from cbStartTime or cbEndTime to their Value.
		/// </summary>
		private EldeniaDateTimePicker dtPickerStart;
		private KryptonComboBox cbStartTime;
		private KryptonLabel label7;
		private KryptonComboBox cbAirPolicy;
		private KryptonHeaderGroup hdrGroupPref;
		private ButtonSpecHeaderGroup btnSpecPrefMore;
		private ButtonSpecHeaderGroup buttonSpecPrefUpDn;
		private TableLayoutPanel tablePref;
		private Panel panelPrefAir;
		private Panel panelPrefHotel;
		private Panel panelPrefCar;
		private KryptonComboBox cbAirSeating;
		private KryptonLabel label11;
		private KryptonComboBox cbAirClass;
		private KryptonLabel label12;
		private KryptonLabel label13;
		private KryptonComboBox cbHotelLocation;
		private KryptonLabel label14;
		private KryptonLabel label16;
		private KryptonLabel label15;
		private KryptonHeaderGroup hdrGroupSchedule;
		private ButtonSpecHeaderGroup buttonSpecScheduleUpDn;
		private KryptonGroup groupTop;
		private KryptonSplitContainer splitContainerFromTo;
		private KryptonComboBox cbCarType;
		private KryptonComboBox cbAlacarte;
		private KryptonLabel labelBookingMode;
		private ButtonSpecHeaderGroup buttonSpecFromUpDn;
		private ButtonSpecHeaderGroup buttonSpecToUpDn;
		/// <summary>
		/// Holds the two fixed entries My Preferred Hotels and No Preference at indexes 0 and 1,
		/// followed by the hotel chain rows; cbHotelName_SelectedIndexChanged maps the selected
		/// index to hotelChains.
		/// </summary>
		private KryptonComboBox cbHotelName;
		private KryptonHeaderGroup hdrGroupFrom;
		private KryptonHeaderGroup hdrGroupTo;
		/// <summary>
		/// DataBindTo fills both finders with SetLocation, and DataBindFrom reads their selected
		/// airports and city back into the leg.
		/// </summary>
		private LocationFinder locFrom;
		private LocationFinder locTo;
		private ToolTip toolTip1;
		private KryptonComboBox cbOrgDepArv;
		private TableLayoutPanel tableSchedIn;
		private KryptonLabel labelSchedIn;
		private Button btnFeedBack;
		private TableLayoutPanel tableSchedTravler;
		private KryptonHeaderGroup hdrGroupTraveler;
		private ButtonSpecHeaderGroup buttonSpecTravelerUpDn;
		private KryptonComboBox cbSeniors;
		private KryptonComboBox cbMinors;
		private KryptonComboBox cbAdults;
		private KryptonLabel kryptonLabel6;
		private KryptonLabel kryptonLabel5;
		private KryptonLabel kryptonLabel4;
		private KryptonLabel labelSchedTimeIn;
		private KryptonComboBox cbHotelRooms;
		private TableLayoutPanel tableSchedOut;
		private KryptonLabel labelSchedOut;
		private KryptonComboBox cbEndTime;
		private KryptonLabel labelSchedTimeOut;
		private EldeniaDateTimePicker dtPickerEnd;
		private KryptonComboBox cbDstDepArv;
		private Panel panelTravelers;
		private TableLayoutPanel tableButtons;
		private Button btnBack;
		private Button btnAddCity;
		private TableLayoutPanel tableLayoutPanelTop;
		private KryptonPanel kryptonPanel4;
		/// <summary>
		/// Filled from the Air_OneWay converter; checkBoxACH_CheckedChanged treats index 1 as one
		/// way, and btnAddCity_Click selects index 2 before saving a leg.
		/// </summary>
		private KryptonComboBox cbTripType;
		private KryptonPanel kryptonPanel3;
		private KryptonLabel kryptonLabel2;
		private KryptonPanel kryptonPanel2;
		private KryptonTextBox txtBoxSubject;
		private KryptonPanel kryptonPanel1;
		private KryptonLabel kryptonLabel3;

		/// <summary>
		/// Get the changed state of the hotel booking form.
		/// </summary>
		public TravelEventPreference TravelEventPreference
			{
			get
				{
				// The preference object of the first leg, the one the form edits.
				return travPrefs[0];
				}
			}

		/// <summary>
		/// Get the change value of the form from the Hotel booking module.
		/// </summary>
		public bool Change
			{
			get { return change; }
			// Setting true retitles the form and locks the traveler counts; because DataBindTo
			// recomputes panelTravelers.Enabled from change on every bind, the lock holds when the
			// user moves between legs.
			set
				{
				change = value;
				Text = change ? "Change your Travel" : "Create a new Travel Event";
				panelTravelers.Enabled = !change;
				}
			}

		/// <summary>
		/// Constructor for one leg, limited to the given modes.
		/// </summary>
		/// <param name="pref">Preference of the leg; the form edits a copy.</param>
		/// <param name="air">Flight?</param>
		/// <param name="hotel">Hotel?</param>
		/// <param name="auto">Car?</param>
		public FormTravelBook2(TravelEventPreference pref, bool air, bool hotel, bool auto)
			: this(new TravelEventPreference[] { new TravelEventPreference(pref) })
			{
			// These flags override the modes of the copied leg; they are set after the chained
			// constructor has built the controls but before Load binds the leg, so the first bind
			// shows exactly these modes.
			travPrefs[0].Air = air;
			travPrefs[0].Hotel = hotel;
			travPrefs[0].Auto = auto;
			// DataBindTo takes the flight request's times before the car's, and places a car only
			// by its pick-up: a car added to a trip shows its own times, set from the flights, and
			// is picked up and dropped off where the flights land, in that airport's time zone.
			if(auto && (travPrefs[0].Auto_LocationPickup == null) && (travPrefs[0].Air_AirportArv.Length > 0))
				{
				travPrefs[0].Air_DateTimeIn = DateTime.MinValue;
				travPrefs[0].Auto_LocationPickup = travPrefs[0].Auto_LocationDropoff = new TravelService.Location();
				travPrefs[0].Auto_LocationPickup.Airport = travPrefs[0].Air_AirportArv[0].AirportCode;
				tzLast = TZHelper.GetTimeZoneIdOfAirport(travPrefs[0].Auto_LocationPickup.Airport);
				}
			// With the modes fixed and the list limited to one leg, the mode boxes are locked and
			// Add City is hidden, so no second leg can be added.
			checkBoxAir.Enabled = checkBoxHotel.Enabled = checkBoxCar.Enabled = false;
			btnAddCity.Visible = false;
			}

		/// <summary>
		/// Constructor for the Travel Form Book.
		/// </summary>
		/// <param name="prefs">Preferences of the traveler.</param>
		public FormTravelBook2(TravelEventPreference[] prefs)
			{
			TravelEventPreference pref = null;

			// add the preferences
			travPrefs.AddRange(prefs);
			// selNdx is still 0, so pref is the first leg; here it serves the traveler lookup and
			// supplies the converters that fill the combo lists.
			pref = travPrefs[selNdx];

			// default preferences
			TravelEngine.DB.LoadTravelerInfo();
			// The traveler row is looked up by the first traveler's email used as user name; with
			// no traveler, a null traveler or no match, the first stored row is used, so at least
			// one row must exist after LoadTravelerInfo.
			TravelDB.TravelerRow tr = null;
			if(pref.Travelers.Length > 0 && pref.Travelers[0].Traveler != null)
				tr = TravelEngine.DB.Traveler.FindByUserName(pref.Travelers[0].Traveler.Email);
			if(tr == null)
				tr = TravelEngine.DB.Traveler[0];

			// fetch preferences
			int rc = TravelEngine.BE.SynchronizeSubscriberSync(5, tr.UserName);
			if(rc < 0)
				fetchPrefAsync = (-2 == rc);

			// default pref for air
			defPref = tr.TravelerPreference;

			// init the components
			InitializeComponent();

			// set tool tips
			toolTip1.SetToolTip(labelBookingMode, Resources.ToolTipBookMode);
			// Tool tips and event handlers can only be set after InitializeComponent has created
			// the controls.
			toolTip1.SetToolTip(cbAlacarte.ComboBox, Resources.ToolTipBookMode);
			toolTip1.SetToolTip(hdrGroupFrom, Resources.ToolTipBookFromAirport);
			toolTip1.SetToolTip(hdrGroupTo, Resources.ToolTipBookToAirport);
			toolTip1.SetToolTip(hdrGroupSchedule, Resources.ToolTipBookSchedule);
			toolTip1.SetToolTip(hdrGroupPref, Resources.ToolTipBookPreferences);

            // set events
			locFrom.AirportSelectionChanged += LocationAirport_SelectionChanged;
			// One handler serves both finders and tells them apart by comparing sender with
			// locFrom.
			locTo.AirportSelectionChanged += LocationAirport_SelectionChanged;

			// init the size of the group headers
			hdrGroupFrom.Tag = hdrGroupFrom.Height;
			// Tag keeps each address group's expanded height as a boxed int;
			// buttonSpecFromToUpDn_Click refreshes it before collapsing and unboxes it to resize
			// the form and splitter.
			hdrGroupTo.Tag = hdrGroupTo.Height;

			// set current date
			DateTime today = DateTime.Today;
			// Replaces the fixed today date set in InitializeComponent with the real current date.
			dtPickerStart.CalendarTodayDate = today;
			dtPickerEnd.CalendarTodayDate = today;

			// initialize schedule times
			cbStartTime.Items.Add("Anytime");
			cbEndTime.Items.Add("Anytime");
			// Steps 30 minutes from midnight of an arbitrary day until the day rolls over, giving
			// 48 entries from midnight to 23:30 after the leading Anytime entry; each is in the
			// current culture's short time format ("t"), which GetSchedule later parses with
			// CbDtFmt.
			for(DateTime tmpTime = new DateTime(2000, 1, 1);
				tmpTime.Day != 2;
				tmpTime = tmpTime.AddMinutes(30.0))
				{
				string tmpStr = tmpTime.ToString("t");
				cbStartTime.Items.Add(tmpStr);
				cbEndTime.Items.Add(tmpStr);
				}

			// travelers
			for(int i = 0; i < 10; i++)
				{
				// The items are boxed ints from 0 to 9, so SelectedItem later matches them by
				// value and DataBindFrom casts SelectedItem straight back to int.
				cbAdults.Items.Add(i);
				cbMinors.Items.Add(i);
				cbSeniors.Items.Add(i);
				// Room counts run from 1 to 9, with no 0 entry.
				if(i > 0)
					cbHotelRooms.Items.Add(i);
				}
			cbAdults.SelectedItem = 0;
			cbMinors.SelectedItem = 0;
			cbSeniors.SelectedItem = 0;
			cbHotelRooms.SelectedItem = 1;

			// departure/Arrive times
			cbOrgDepArv.Items.AddRange(new object[] { "Depart", "Arrive" });
			// GetSchedule and SetSchedule compare the text with "Arrive", so these two strings
			// must stay as they are.
			cbDstDepArv.Items.AddRange(new object[] { "Depart", "Arrive" });

			// air
			Helper.FillList(cbTripType.Items, pref.GetConverter("Air_OneWay"));
			// Each list is filled from the preference property's converter, and DataBindFrom
			// converts the chosen text back through the same converter, so display and parsing
			// share one mapping.
			Helper.FillList(cbAirSeating.Items, pref.GetConverter("Air_SeatPreference"));
			Helper.FillList(cbAirClass.Items, pref.GetConverter("Air_Class"));
			Helper.FillList(cbAirPolicy.Items, pref.GetConverter("Air_FareType"));

			// hotel
			cbHotelLocation.Items.AddRange(new string[] { "Airport", "Destination Address" });
			// Index 0 means near the airport: DataBindFrom tests SelectedIndex 0, and DataBindTo
			// maps a stored "Airport" cross street to item 0.
			cbHotelLocation.DropDownStyle = ComboBoxStyle.DropDownList;

			// car
			Helper.FillList(cbCarType.Items, pref.GetConverter("Auto_CarType"));

			// hotel names
			cbHotelName.Sorted = true;
			// Sorting is on only while the chain rows are added, so they arrive sorted; turning it
			// off lets the two fixed entries be inserted at indexes 0 and 1, which
			// cbHotelName_SelectedIndexChanged relies on.
			cbHotelName.Items.AddRange(TravelEngine.TC.HotelChains.AllRows);
			cbHotelName.Sorted = false;

			// fix the combobox
			cbHotelName.Items.Insert(0, HOTEL_PREF);
			cbHotelName.Items.Insert(1, HOTEL_NONE);

			// feedback and back buttons
			btnFeedBack.Visible = false;
			// Back is shown once btnAddCity_Click has moved past the first leg.
			btnBack.Visible = false;

			// update the number of travelers
			btnAddCity.Text = (travPrefs.Count > 0) ? ">> Add City" : ">> Next City";
			}

		/// <summary>
		/// Data binding of travel preferences to controls.
		/// </summary>
		/// <param name="travPref">Travel preference.</param>
		void DataBindTo(TravelEventPreference travPref)
			{
			// find adults, minors, and seniors
			TravelService.TravelServiceTravelerInfo[] travelers =
				(travPref.Travelers.Length > 0) ? travPref.Travelers : defPref.Travelers;
			// Travelers come from the leg, or from the default preference when the leg has none;
			// when both are empty, one adult is assumed.
			if(travelers.Length == 0)
				cbAdults.SelectedItem = 1; // default to 1 adult
			else
				{
				// detect adults/children
				int adts = 0, chds = 0, srs = 0;
				for(int i = 0; i < travelers.Length; i++)
					{
					TravelService.TravelServiceTravelerInfo trav;
					// A first traveler without a type is counted with the type of the default
					// preference's first traveler; for example [no type, Child] counts one
					// default-type traveler plus one child.
					if((0 == i) && (null == travelers[i].TravelerType))
						trav = defPref.Travelers[i];
					else
						trav = travelers[i];
					switch(trav.TravelerType)
						{
						case "Adult":
							adts++; break;
						case "Child":
							chds++; break;
						case "Senior":
							srs++; break;
						}
					}
				// Counts are selected by value among the boxed ints 0 to 9; two adults and one
				// child select 2, 1 and 0.
				cbAdults.SelectedItem = adts;
				cbMinors.SelectedItem = chds;
				cbSeniors.SelectedItem = srs;
				}

			// if not the first data binding
			panelTravelers.Enabled = (0 == selNdx) && !change;

			// temporary preference
			TravelService.Preference pref = null;

			// trip type
			isLoading = true;
			// isLoading stays true until the end of the method, so checkBoxACH_CheckedChanged and
			// LocationAirport_SelectionChanged, raised by the control changes below, skip
			// refilling the From finder from the To finder or from the defaults.
			checkBoxAir.Checked = travPref.Air;
			checkBoxCar.Checked = travPref.Auto;
			checkBoxHotel.Checked = travPref.Hotel;
			// Setting Checked raises the handler only for boxes whose state actually changes, so
			// it is also called once directly to bring labels, enabled states and headers in line
			// with the new leg.
			checkBoxACH_CheckedChanged(null, EventArgs.Empty);
			// An a-la-carte leg selects index 0, the first item; any other leg selects index 1.
			cbAlacarte.SelectedIndex = (travPref.Alacarte) ? 0 : 1;
			txtBoxSubject.Text = travPref.Appt_Subject;

			// schedule
			DateTime dtIn = DateTime.MinValue, dtOut = DateTime.MinValue;
			// toUtc marks that the times came from the appointment in the EldeniaModule.Outlook
			// mode; it then keeps tzLast from being reset to the arrival airport's zone below.
			bool toUtc = false;
			// The schedule comes from the first mode with a set start, checked in the order
			// flight, car, hotel; the appointment itself is the last fallback.
			if(travPref.Air_DateTimeIn != DateTime.MinValue)
				{
				dtIn = travPref.Air_DateTimeIn;
				dtOut = travPref.Air_DateTimeOut;
				}
			else if(travPref.Auto_DateTimeIn != DateTime.MinValue)
				{
				dtIn = travPref.Auto_DateTimeIn;
				dtOut = travPref.Auto_DateTimeOut;
				}
			else if(travPref.Hotel_DateTimeIn != DateTime.MinValue)
				{
				dtIn = travPref.Hotel_DateTimeIn;
				dtOut = travPref.Hotel_DateTimeOut;
				}
			else
				{
				dtIn = travPref.Appt_StartTime;
				dtOut = travPref.Appt_EndTime;
				if(TravelEngine.RsiMod == EldeniaModule.Outlook)
					{
					// In the EldeniaModule.Outlook mode the appointment is widened by the default
					// buffers: an appointment from 10:00 to 11:00 with buffers of 90 and 60
					// minutes gives 8:30 to 12:00.
					dtIn = dtIn.AddMinutes(-defPref.Air_BufArvMins);
					dtOut = dtOut.AddMinutes(defPref.Air_BufReturnMins);
					toUtc = true;
					}
				}
			// Only flights carry time constraints and depart/arrive flags; the other modes show
			// fixed times marked Depart.
			if(travPref.Air)
				SetSchedule(dtIn, travPref.Air_TimeConstraintIn, travPref.Air_TimeInIsArrival,
					dtOut, travPref.Air_TimeConstraintOut, travPref.Air_TimeOutIsArrival);
			else
				SetSchedule(dtIn, String.Empty, false, dtOut, String.Empty, false);

			// airports, cruises, and train stations
			string org = String.Empty;
			// dst starts from the leg's destination text and may be replaced by the hotel or car
			// branches below.
			string dst = (travPref.Travel_Dest != null) ?
				travPref.Travel_Dest.ToString() : String.Empty;

			TravelService.Airport[] f = null, t = null;
			// The origin falls back to the default departure airports when the leg has none, and
			// org is the first airport's code or empty.
			f = (travPref.Air_AirportDep.Length == 0) ?
				defPref.Air_AirportDep : travPref.Air_AirportDep;
			org = (f.Length > 0) ? f[0].AirportCode : String.Empty;
			if(travPref.Air)
				{
				t = travPref.Air_AirportArv;
				// tzLast follows the first arrival airport, so a later destination change in the
				// EldeniaModule.Outlook mode shifts the times out of that zone.
				if((travPref.Air_AirportArv.Length > 0) && !toUtc)
					tzLast = TZHelper.GetTimeZoneIdOfAirport(travPref.Air_AirportArv[0].AirportCode);
				}
			else if(travPref.Hotel && (travPref.Hotel_GeneralLocation != null))
				{
				// is destination street address selected
				if((travPref.Hotel_GeneralLocation.Address != null) &&
				    !String.IsNullOrEmpty(travPref.Hotel_GeneralLocation.Address.AddressText))
					dst = travPref.Hotel_GeneralLocation.Address.AddressText;

				// is destination airport selected
				if(!String.IsNullOrEmpty(travPref.Hotel_GeneralLocation.Airport))
					{
					// A hotel's airport code is wrapped in an Airport array for the To finder, and
					// it becomes the destination text only when no street address was found.
					t = new TravelService.Airport[] { new TravelService.Airport(
						travPref.Hotel_GeneralLocation.Airport) };
					dst = String.IsNullOrEmpty(dst) ? travPref.Hotel_GeneralLocation.Airport : dst;
					}
				}
			else if(travPref.Auto && (travPref.Auto_LocationPickup != null))
				{
				// For a car the pick-up and drop-off locations replace origin and destination;
				// each is given by its airport code or, without one, by its address text.
				org = String.IsNullOrEmpty(travPref.Auto_LocationPickup.Airport) ?
					travPref.Auto_LocationPickup.Address.AddressText : travPref.Auto_LocationPickup.Airport;
				dst = String.IsNullOrEmpty(travPref.Auto_LocationDropoff.Airport) ?
					travPref.Auto_LocationDropoff.Address.AddressText : travPref.Auto_LocationDropoff.Airport;
				}
			else
				Logger.Default.Error("DataBindTo: Invalid trip detected. No air, car, or hotel selected.");

			// update traveler's destination
			if(String.IsNullOrEmpty(dst))
				{
				// With no destination anywhere, the traveler's last searched destination is used,
				// and if that is empty too, the origin.
				dst = TravelEngine.DB.Traveler[0].LastSearchedDestination;
				if(String.IsNullOrEmpty(dst))
					dst = org;
				}

			// load the addresses
			locFrom.SetLocation(org, f);
			locTo.SetLocation(dst, t);

			// round trip
			cbTripType.SelectedIndex = (travPrefs.Count > 1) ? 2 : travPref.Air_OneWay ? 1 : 0;
			cbTripType.Enabled = (travPrefs.Count > 0);

			// air seating/class/fare policy
			pref = (travPref.Air_Class != null) ? travPref.Air_Class : defPref.Air_Class;
			cbAirClass.Text = (pref != null) ? pref.ToString() : cbAirClass.Items[0].ToString();
			pref = (travPref.Air_FareType != null) ? travPref.Air_FareType : defPref.Air_FareType;
			cbAirPolicy.Text = (pref != null) ? pref.ToString() : cbAirPolicy.Items[0].ToString();
			pref = (travPref.Air_SeatPreference != null) ?
				travPref.Air_SeatPreference : defPref.Air_SeatPreference;
			cbAirSeating.Text = (pref != null) ? pref.ToString() : cbAirSeating.Items[0].ToString();

			// hotel properties
			cbHotelRooms.SelectedItem = travPref.Hotel_Rooms;
			// A stored cross street of "Airport" selects item 0; anything else, including no
			// location at all, selects Destination Address.
			cbHotelLocation.Text = ((travPref.Hotel_GeneralLocation != null) &&
				(travPref.Hotel_GeneralLocation.MajorCrossStreets == "Airport")) ?
				cbHotelLocation.Items[0].ToString() : cbHotelLocation.Items[1].ToString();
			// The handler is detached while the text is set, so cbHotelName_SelectedIndexChanged
			// cannot overwrite hotelChains, which is loaded from the leg on the next line.
			cbHotelName.SelectedIndexChanged -= cbHotelName_SelectedIndexChanged;
			cbHotelName.Text = travPref.Hotel_Name;
			hotelChains = travPref.Hotel_Chains;
			if(hotelChains != null)
				{
				// An empty chain array shows No Preference, and a single chain shows its name only
				// when it differs from the default's one chain; more chains, or one equal to the
				// default's, keep the text taken from Hotel_Name.
				if(hotelChains.Length == 0)
					cbHotelName.Text = HOTEL_NONE;
				else if((hotelChains.Length == 1) &&
					((defPref.Hotel_Chains == null) ||
					(defPref.Hotel_Chains.Length != hotelChains.Length) ||
					!defPref.Hotel_Chains[0].Id.Equals(hotelChains[0].Id)))
					{
					TravelCollections.HotelChainsRow hc =
						TravelEngine.TC.HotelChains.FindByChainCode(hotelChains[0].Id);
					if(hc != null)
						cbHotelName.Text = hc.Name;
					}
				}
			else if((defPref.Hotel_Chains == null) || (defPref.Hotel_Chains.Length == 0))
				cbHotelName.Text = HOTEL_NONE;
			// Text still empty after these steps falls back to My Preferred Hotels.
			if(cbHotelName.Text == String.Empty)
				cbHotelName.Text = HOTEL_PREF;
			cbHotelName.SelectedIndexChanged += cbHotelName_SelectedIndexChanged;

			// car rental properties
			pref = (travPref.Auto_CarType != null) ? travPref.Auto_CarType : defPref.Auto_CarType;
			// Car type falls back in the same order as the air lists.
			cbCarType.Text = (pref != null) ? pref.ToString() : cbCarType.Items[0].ToString();

			// release pref binding
			pref = null;
			// Handlers raised after this point act on user changes again.
			isLoading = false;
			}

		/// <summary>
		/// Data binding of controls to the preferences.
		/// </summary>
		/// <param name="travPref">Travel preference.</param>
		void DataBindFrom(TravelEventPreference travPref)
			{
			// build the array of travelers
			TravelService.Preference pref = null;
			// Travelers are rebuilt from the counts in the order adults, seniors, children; one
			// adult, one senior and two children give [Adult, Senior, Child, Child].
			int adts = (int)cbAdults.SelectedItem;
			int srs = (int)cbSeniors.SelectedItem;
			int chds = (int)cbMinors.SelectedItem;
			travPref.Travelers = new TravelService.TravelServiceTravelerInfo[adts + srs + chds];
			for(int i = 0; i < adts; i++)
				travPref.Travelers[i] = new TravelService.TravelServiceTravelerInfo("Adult");
			for(int i = 0; i < srs; i++)
				travPref.Travelers[i + adts] = new TravelService.TravelServiceTravelerInfo("Senior");
			for(int i = 0; i < chds; i++)
				travPref.Travelers[i + adts + srs] = new TravelService.TravelServiceTravelerInfo("Child");
			// When both arrays are non-empty, slot 0 becomes the traveler from the default
			// preference.
			if(travPref.Travelers.Length > 0 && defPref.Travelers.Length > 0)
				{
				// If the default traveler's type differs from slot 0, the first slot of that type
				// swaps types with slot 0: with a Senior default, [Adult, Adult, Senior] becomes
				// [Senior, Adult, Adult]. FindIndex returns -1 when no slot has that type, which
				// skips the swap.
				if(travPref.Travelers[0].TravelerType != defPref.Travelers[0].TravelerType)
					{
					// switch adult to senior
					int nx = Array.FindIndex(travPref.Travelers,
						tr => tr.TravelerType == defPref.Travelers[0].TravelerType);
					if(nx > 0)
						{
						travPref.Travelers[nx].TravelerType = travPref.Travelers[0].TravelerType;
						travPref.Travelers[0].TravelerType = defPref.Travelers[0].TravelerType;
						}
					}
				string trType = travPref.Travelers[0].TravelerType;
				// Slot 0 becomes a copy of the default traveler, so that traveler's details go
				// with the booking, while the type settled above is kept.
				travPref.Travelers[0] = new TravelService.TravelServiceTravelerInfo(defPref.Travelers[0]);
				travPref.Travelers[0].TravelerType = trType;
				}

            // transaction type
			travPref.Air = checkBoxAir.Checked;
			travPref.Auto = checkBoxCar.Checked;
			travPref.Hotel = checkBoxHotel.Checked;
			travPref.Alacarte = (0 == cbAlacarte.SelectedIndex);
			travPref.Appt_Subject = txtBoxSubject.Text;

			// destination
			travPref.Travel_Dest = locTo.SelectedCity;

			// Both finders' airport selections are read once here and used by every mode below.
			TravelService.Airport[] f = locFrom.SelectedTravelServiceAirports;
			TravelService.Airport[] t = locTo.SelectedTravelServiceAirports;

			// schedule
			DateTime dtSchedIn = DateTime.MinValue, dtSchedOut = DateTime.MinValue;
			string tsTimeConstraintIn = String.Empty, tsTimeConstraintOut = String.Empty;
			bool isTimeConstrainInArrival = false, isTimeConstrainOutArrival = false;
			GetSchedule(out dtSchedIn, out tsTimeConstraintIn, out isTimeConstrainInArrival,
				out dtSchedOut, out tsTimeConstraintOut, out isTimeConstrainOutArrival);

			travPref.Air_AirportDep = f;
			travPref.Air_AirportArv = t;
			if(travPref.Air)
				{
				// The trip type text is converted back through the Air_OneWay converter.
				travPref.Air_OneWay = (bool)travPref.GetConverter("Air_OneWay").ConvertFrom(
					null, null, cbTripType.Text);
				pref = (TravelService.Preference)travPref.GetConverter(
					"Air_SeatPreference").ConvertFrom(null, null, cbAirSeating.Text);
				// Each air choice equal to the default preference is stored as null, so the leg
				// records only deviations and DataBindTo shows the default again through its
				// fallback.
				travPref.Air_SeatPreference = (pref != null && pref.Equals(defPref.Air_SeatPreference)) ?
					null : pref;
				pref = (TravelService.Preference)travPref.GetConverter(
					"Air_Class").ConvertFrom(null, null, cbAirClass.Text);
				travPref.Air_Class = (pref != null && pref.Equals(defPref.Air_Class)) ?
					null : pref;
				pref = (TravelService.Preference)travPref.GetConverter(
					"Air_FareType").ConvertFrom(null, null, cbAirPolicy.Text);
				travPref.Air_FareType = (pref != null && pref.Equals(defPref.Air_FareType)) ?
					null : pref;
				travPref.Air_DateTimeIn = dtSchedIn;
				travPref.Air_DateTimeOut = dtSchedOut;
				travPref.Air_TimeConstraintIn = tsTimeConstraintIn;
				travPref.Air_TimeConstraintOut = tsTimeConstraintOut;
				travPref.Air_TimeInIsArrival = isTimeConstrainInArrival;
				travPref.Air_TimeOutIsArrival = isTimeConstrainOutArrival;
				}
			if(travPref.Auto)
				{
				// With a flight, the car's locations are cleared and left to be deduced.
				if(travPref.Air)
					{
					travPref.Auto_LocationDeduce = true;
					travPref.Auto_LocationPickup = null;
					travPref.Auto_LocationDropoff = null;
					}
				else
					{
					// Without a flight the car is dropped off at the first destination airport, or
					// at an empty airport code when none is selected.
					travPref.Auto_LocationDropoff = new TravelService.Location();
					travPref.Auto_LocationDropoff.Airport = (t.Length > 0) ?
						t[0].AirportCode : String.Empty;
					// When hdrGroupFrom is not visible, pick-up and drop-off share one Location
					// object.
					if(!hdrGroupFrom.Visible)
						travPref.Auto_LocationPickup = travPref.Auto_LocationDropoff;
					else
						{
						travPref.Auto_LocationPickup = new TravelService.Location();
						travPref.Auto_LocationPickup.Airport = (f.Length > 0) ?
							f[0].AirportCode : travPref.Auto_LocationPickup.Airport;
						}
					}
				pref = (TravelService.Preference)travPref.GetConverter(
					"Auto_CarType").ConvertFrom(null, null, cbCarType.Text);
				travPref.Auto_CarType = (pref != null && pref.Equals(defPref.Auto_CarType)) ?
					null : pref;
				// Without a flight the car uses the schedule as is; with one, its times are
				// deduced, except that a one-way flight keeps the schedule's end as the drop-off
				// time.
				if(!travPref.Air)
					{
					travPref.Auto_DateTimeDeduce = false;
					travPref.Auto_DateTimeIn = dtSchedIn;
					travPref.Auto_DateTimeOut = dtSchedOut;
					}
				else
					{
					travPref.Auto_DateTimeDeduce = true;
					travPref.Auto_DateTimeIn = DateTime.MinValue;
					travPref.Auto_DateTimeOut = (travPref.Air_OneWay) ?
						dtSchedOut : DateTime.MinValue;
					}
				}
			if(travPref.Hotel)
				{
				// location
				bool to_airport = (0 == cbHotelLocation.SelectedIndex);
				// The hotel goes near an airport when the user picked Airport or when the
				// destination itself is an airport.
				bool dst_airport = (travPref.Travel_Dest != null) && (travPref.Travel_Dest.rsiDetails == "airport");
				travPref.Hotel_GeneralLocation = new TravelService.Location();
				travPref.Hotel_GeneralLocation.MajorCrossStreets = (to_airport) ?
					"Airport" : "Destination";
				// With a flight and an airport-based hotel, the location is left to be deduced.
				if(travPref.Air && (to_airport || dst_airport))
					travPref.Hotel_LocationDeduce = true;
				else
					{
					travPref.Hotel_LocationDeduce = false;
					if(to_airport || dst_airport)
						{
						// An airport-based hotel without a flight gets the first destination
						// airport code and no address.
						travPref.Hotel_GeneralLocation.Airport = (t.Length > 0) ?
							t[0].AirportCode : String.Empty;
						travPref.Hotel_GeneralLocation.Address = null;
						}
					else
						{
						// An address-based hotel gets the destination's closest airport, plus the
						// destination's street and coordinates when a city is selected.
						travPref.Hotel_GeneralLocation.Airport =
							(locTo.ClosestAirport != null) ?
							locTo.ClosestAirport.Code : String.Empty;
						travPref.Hotel_GeneralLocation.Address = new TravelService.Address();
						if(travPref.Travel_Dest != null)
							{
							travPref.Hotel_GeneralLocation.Address.Street_1 =
								travPref.Travel_Dest.address;
							travPref.Hotel_GeneralLocation.GeologicalCoordinates =
								new TravelService.Coordinates();
							travPref.Hotel_GeneralLocation.GeologicalCoordinates.Latitude =
								travPref.Travel_Dest.latitude;
							travPref.Hotel_GeneralLocation.GeologicalCoordinates.Longitude =
								travPref.Travel_Dest.longitude;
							}
						}
					}

				// properties
				travPref.Hotel_Rooms = (int)cbHotelRooms.SelectedItem;
				// A typed name that matches no list item (SelectedIndex -1) is kept as Hotel_Name;
				// choosing a list entry clears it, and the chain choice travels in hotelChains
				// instead.
				int ndx = cbHotelName.SelectedIndex;
				travPref.Hotel_Name = (ndx < 0) ? cbHotelName.Text : String.Empty;
				travPref.Hotel_Chains = hotelChains;

				// checkin/checkout time
				if(!travPref.Air)
					{
					// Without a flight, check-in and check-out are set to noon of the chosen days,
					// so 10:30 on the start day becomes 12:00 that day; dtSchedIn is changed here
					// and feeds the appointment below.
					dtSchedIn = dtSchedIn.Date.AddHours(12.0);
					dtSchedOut = dtSchedOut.Date.AddHours(12.0);
					travPref.Hotel_DateTimeIn = dtSchedIn;
					travPref.Hotel_DateTimeOut = dtSchedOut;
					travPref.Hotel_DateTimeDeduce = false;
					}
				else
					{
					// With a flight the hotel times are deduced, except that a one-way flight sets
					// check-out to noon of the end date.
					travPref.Hotel_DateTimeDeduce = true;
					travPref.Hotel_DateTimeIn = DateTime.MinValue;
					travPref.Hotel_DateTimeOut = travPref.Air_OneWay ?
						dtSchedOut.Date.AddHours(12.0) : DateTime.MinValue;
					if(!travPref.Auto)
						dtSchedOut = dtSchedOut.Date.AddHours(12.0);
					}
				}

			// update appointment
			if(TravelEngine.RsiMod == EldeniaModule.TravelCenter)
				{
				// travel center uses appointment to communicate
				travPref.Appt_StartTime = dtSchedIn.ToUniversalTime().ToLocalTime();
				// In the EldeniaModule.TravelCenter mode the appointment starts at the schedule
				// start, which is noon when a hotel without a flight is booked, and lasts one
				// hour.
				travPref.Appt_EndTime = travPref.Appt_StartTime.AddHours(1);
				}

			// release the preference
			pref = null;
			}

		/// <summary>
		/// Data validation of the preferences.
		/// </summary>
		/// <param name="travPref">Travel preference.</param>
		/// <returns>Did it pass validation?</returns>
		bool DataValidate(TravelEventPreference travPref)
			{
			// get current date
			DateTime now = DateTime.Now;

			// one or more travelers
			if(travPref.Travelers.Length == 0)
				{
				// Checks run in a fixed order; the first failure shows its message and returns
				// false, and the later checks do not run.
				MessageBox.Show("You must search for at least one traveler!",
					TravelEngine.RSI_ERR_CAPTION,
					MessageBoxButtons.OK, MessageBoxIcon.Error);
				return false;
				}

			// check if maximum number of travelers has been exceeded
			if(travPref.Travelers.Length > 9)
				{
				// Each count list offers 0 to 9, so up to 27 travelers can be chosen; more than
				// nine in total is refused here.
				MessageBox.Show("You can only search up to nine travelers at a time!",
					TravelEngine.RSI_ERR_CAPTION,
					MessageBoxButtons.OK, MessageBoxIcon.Error);
				return false;
				}

			// nice to have an adult on the trip
			if(travPref.Travelers[0].TravelerType == "Child")
				{
				// Only the type in slot 0 is tested; in the order DataBindFrom builds, children
				// chosen without adults or seniors put a child there.
				MessageBox.Show("At least one adult/senior needs to be traveling!",
					TravelEngine.RSI_ERR_CAPTION,
					MessageBoxButtons.OK, MessageBoxIcon.Error);
				return false;
				}

			// make sure at least one preference is true
			if(!travPref.Air && !travPref.Auto && !travPref.Hotel)
				{
				MessageBox.Show("You have to select either Flight, Car, or Hotel in " +
					"order to book your travel!", TravelEngine.RSI_ERR_CAPTION,
					MessageBoxButtons.OK, MessageBoxIcon.Error);
				return false;
				}

			// validate the destinaiton
			if((travPref.Travel_Dest == null) || String.IsNullOrEmpty(travPref.Travel_Dest.address))
				{
				MessageBox.Show("A valid destination needs to be present in order to " +
					"book your travel!", TravelEngine.RSI_ERR_CAPTION,
					MessageBoxButtons.OK, MessageBoxIcon.Error);
				return false;
				}

			// Dates are checked only for the first booked mode in the order flight, car, hotel; a
			// flight with a hotel has only its flight dates checked.
			if(travPref.Air)
				{
				// require travel to be for today or future date
				if((travPref.Air_DateTimeIn.Date < now.Date) ||
					(travPref.Air_DateTimeOut.Date < now.Date))
					{
					MessageBox.Show("You cannot book your travel for past dates!",
						TravelEngine.RSI_ERR_CAPTION,
						MessageBoxButtons.OK, MessageBoxIcon.Error);
					return false;
					}
				// A one-way flight skips the return ordering check, and equal times pass.
				if(!travPref.Air_OneWay && travPref.Air_DateTimeOut < travPref.Air_DateTimeIn)
					{
					MessageBox.Show("Your travel return date/time precedes " +
						"your departure date/time!", TravelEngine.RSI_ERR_CAPTION,
						MessageBoxButtons.OK, MessageBoxIcon.Error);
					return false;
					}

				// verify that origin and destination are set
				if(travPref.Air_AirportArv.Length == 0 ||
					travPref.Air_AirportDep.Length == 0)
					{
					MessageBox.Show("A valid origin and destination airport needs to be " +
						"selected in order to book your travel!",
						TravelEngine.RSI_ERR_CAPTION,
						MessageBoxButtons.OK, MessageBoxIcon.Error);
					return false;
					}

				// verify that origin and destination are different
				if(travPref.Air_AirportArv.Length == 1 &&
					travPref.Air_AirportDep.Length == 1 &&
					travPref.Air_AirportArv[0].AirportCode.Equals(
					travPref.Air_AirportDep[0].AirportCode))
					{
					// The same-airport check applies only when exactly one airport is chosen at
					// each end.
					MessageBox.Show("Origin and destination airports cannot " +
						"be the same!", TravelEngine.RSI_ERR_CAPTION,
						MessageBoxButtons.OK, MessageBoxIcon.Error);
					return false;
					}
				}
			else if(travPref.Auto)
				{
				// require travel to be for today or future date
				if((travPref.Auto_DateTimeIn.Date < now.Date) ||
					(travPref.Auto_DateTimeOut.Date < now.Date))
					{
					MessageBox.Show("You cannot book your travel for past dates!",
						TravelEngine.RSI_ERR_CAPTION,
						MessageBoxButtons.OK, MessageBoxIcon.Error);
					return false;
					}
				// A car must be dropped off strictly after pick-up, while flights and hotels
				// accept equal times.
				if(travPref.Auto_DateTimeOut <= travPref.Auto_DateTimeIn)
					{
					MessageBox.Show("Your car drop-off date/time precedes your " +
						"car pick-up date/time!", TravelEngine.RSI_ERR_CAPTION,
						MessageBoxButtons.OK, MessageBoxIcon.Error);
					return false;
					}
				}
			else if(travPref.Hotel)
				{
				// require travel to be for today or future date
				if((travPref.Hotel_DateTimeIn.Date < now.Date) ||
					(travPref.Hotel_DateTimeOut.Date < now.Date))
					{
					MessageBox.Show("You cannot book your travel for past dates!",
						TravelEngine.RSI_ERR_CAPTION,
						MessageBoxButtons.OK, MessageBoxIcon.Error);
					return false;
					}
				if(travPref.Hotel_DateTimeOut < travPref.Hotel_DateTimeIn)
					{
					MessageBox.Show("Your hotel check-out date/time precedes your hotel " +
						"check-in date/time!", TravelEngine.RSI_ERR_CAPTION,
						MessageBoxButtons.OK, MessageBoxIcon.Error);
					return false;
					}
				}

			return true;
			}

		/// <summary>
		/// Header format property.
		/// </summary>
		static string[] CbDtFmt = new string[] { "h:mm tt", "HH:mm" };

		/// <summary>
		/// Set the schedule.
		/// </summary>
		/// <param name="inDt">The in date.</param>
		/// <param name="inConstraint">The time in constraint.</param>
		/// <param name="inIsArv">Is the in date/time an arrival?</param>
		/// <param name="outDt">The out date.</param>
		/// <param name="outConstraint">The time out constraint.</param>
		/// <param name="outIsArv">Is the out date/time an arrival?</param>
		void SetSchedule(DateTime inDt, string inConstraint, bool inIsArv, DateTime outDt, string outConstraint, bool outIsArv)
			{
			// get controls
			KryptonDateTimePicker start = dtPickerStart, end = dtPickerEnd;
			KryptonComboBox cbStart = cbStartTime, cbEnd = cbEndTime;

			// set date
			start.Value = inDt.Date;
			// Only the date parts go to the pickers; the times go to the combo boxes.
			end.Value = outDt.Date;

			// needed
			int rc;

			// set time
			if(String.IsNullOrEmpty(inConstraint) || inConstraint.Equals("Fixed"))
				cbStart.Text = inDt.ToString("t");
			else if((rc = cbStart.FindString(inConstraint)) >= 0)
				cbStart.Text = cbStart.Items[rc].ToString();
			// For each end, an empty or "Fixed" constraint shows the clock time in short format;
			// any other constraint selects the first item whose text starts with it, so "Anytime"
			// selects that entry, and a constraint with no match leaves the box unchanged.
			if(String.IsNullOrEmpty(outConstraint) || outConstraint.Equals("Fixed"))
				cbEnd.Text = outDt.ToString("t");
			else if((rc = cbEnd.FindString(outConstraint)) >= 0)
				cbEnd.Text = cbEnd.Items[rc].ToString();

			// set arrive/depart
			cbOrgDepArv.Text = inIsArv ? "Arrive" : "Depart";
			cbDstDepArv.Text = outIsArv ? "Arrive" : "Depart";
			}

		/// <summary>
		/// Get the schedule.
		/// </summary>
		/// <param name="inDt">The in date.</param>
		/// <param name="inConstraint">The time in constraint.</param>
		/// <param name="inIsArv">Is the in date/time an arrival?</param>
		/// <param name="outDt">The out date.</param>
		/// <param name="outConstraint">The time out constraint.</param>
		/// <param name="outIsArv">Is the out date/time an arrival?</param>
		void GetSchedule(out DateTime inDt, out string inConstraint, out bool inIsArv, out DateTime outDt, out string outConstraint, out bool outIsArv)
			{
			DateTime tmpTime;
			KryptonDateTimePicker start = dtPickerStart, end = dtPickerEnd;
			KryptonComboBox cbStart = cbStartTime, cbEnd = cbEndTime;

			// The picker values give the dates, and a time is added only when the combo text
			// parses.
			inDt = start.Value;
			outDt = end.Value;
			inConstraint = String.Empty;
			outConstraint = String.Empty;
			// Parsed with the invariant culture as "h:mm tt" or "HH:mm": "2:30 PM" or "14:30" adds
			// 14:30 to the date, while "Anytime" or any text that fits neither format leaves the
			// date alone and sets the constraint to "Anytime".
			if(DateTime.TryParseExact(cbStart.Text, CbDtFmt,
				System.Globalization.DateTimeFormatInfo.InvariantInfo,
				System.Globalization.DateTimeStyles.AllowWhiteSpaces,
				out tmpTime))
				inDt = inDt.Add(tmpTime.TimeOfDay);
			else
				inConstraint = "Anytime";
			if(DateTime.TryParseExact(cbEnd.Text, CbDtFmt,
				System.Globalization.DateTimeFormatInfo.InvariantInfo,
				System.Globalization.DateTimeStyles.AllowWhiteSpaces,
				out tmpTime))
				outDt = outDt.Add(tmpTime.TimeOfDay);
			else
				outConstraint = "Anytime";

			// arrive/depart flags
			inIsArv = cbOrgDepArv.Text.Equals("Arrive");
			outIsArv = cbDstDepArv.Text.Equals("Arrive");
			}

		/// <summary>
		/// Event handler for form loading event of the Travel Book Form.
		/// </summary>
		/// <param name="sender">Form load event sender.</param>
		/// <param name="e">Event arguments.</param>
		void FormTravelBook_Load(object sender, EventArgs e)
			{
			// expand the from/to addresses
			buttonSpecFromToUpDn_Click(buttonSpecFromUpDn, EventArgs.Empty);

			// bind the first preference
			DataBindTo(travPrefs[0]);

			// focus on destination address entry
			locTo.Select();
			}

		/// <summary>
		/// Event for when Travel Booking form is shown.
		/// </summary>
		/// <param name="sender">No parameters.</param>
		/// <param name="e">No Parameters.</param>
		void FormTravelBook_Shown(object sender, EventArgs e)
		    {
			}

		/// <summary>
		/// Dialog for viewing more preferences clicked.
		/// </summary>
		/// <param name="sender">Button specification object.</param>
		/// <param name="e">Event argument.</param>
		void buttonSpecPrefMore_Click(object sender, EventArgs e)
			{
			// The extended dialog works on a copy of the shown leg that carries the current mode
			// boxes and chain choice, so cancelling it leaves the leg untouched.
			TravelEventPreference travPref = travPrefs[selNdx];
			ButtonSpecHeaderGroup btn = sender as ButtonSpecHeaderGroup;
			// The button's checked state is reset on every click.
			btn.Checked = ButtonCheckState.Unchecked;

			// create a working preference
			TravelEventPreference newPref =
				new TravelEventPreference(travPref);

			// update the tailored preferences
			newPref.Air = checkBoxAir.Checked;
			newPref.Hotel = checkBoxHotel.Checked;
			newPref.Auto = checkBoxCar.Checked;
			newPref.Hotel_Chains = hotelChains;

			// show all preferences
			FormTravelEventPrefExt others =
				new FormTravelEventPrefExt(newPref);
			// On OK, only the fields of modes that are checked are copied back to the leg.
			if(others.ShowDialog() == DialogResult.OK)
				{
				if(checkBoxAir.Checked)
					{
					// list of airlines and airport stops
					travPref.Air_Airlines = newPref.Air_Airlines;
					travPref.Air_Stops = newPref.Air_Stops;
					}
				if(checkBoxHotel.Checked)
					{
					// list of hotel chains and bed type(s)
					hotelChains = newPref.Hotel_Chains;
					cbHotelName.SelectedIndexChanged -= cbHotelName_SelectedIndexChanged;
					// Null chains (use the preferred ones) or any chains show My Preferred Hotels,
					// and an empty array shows No Preference; the handler is detached so that
					// setting the text does not replace the chains just taken from the dialog.
					cbHotelName.Text = (hotelChains == null ||
						hotelChains.Length > 0) ? HOTEL_PREF : HOTEL_NONE;
					cbHotelName.SelectedIndexChanged += cbHotelName_SelectedIndexChanged;
					travPref.Hotel_BedType = newPref.Hotel_BedType;
					}
				if(checkBoxCar.Checked)
					{
					// set the vendors
					travPref.Auto_Vendors = newPref.Auto_Vendors;
					}
				}
			}

		/// <summary>
		/// OK button click event handler.
		/// </summary>
		/// <param name="sender">Button sender.</param>
		/// <param name="e">Event argument.</param>
		void btnOK_Click(object sender, EventArgs e)
			{
			try
				{
				// The shown leg is read from the controls and validated; a failed check returns
				// before Close, so the dialog stays open for correction.
				TravelEventPreference travPref = travPrefs[selNdx];
				DataBindFrom(travPref);
				if(!DataValidate(travPref))
					return;

				DialogResult = DialogResult.OK;
				}
			catch(Exception exc)
				{
				// Any exception is logged and reported, and the dialog then closes with Abort.
				Logger.Default.Error("Exception in btnOK_Click: " + exc.Message);
				MessageBox.Show(
					"Error Selection Origin/Destination.\nCannot Book Travel!",
					TravelEngine.RSI_ERR_CAPTION,
					MessageBoxButtons.OK, MessageBoxIcon.Error);
				DialogResult = DialogResult.Abort;
				}

			// close the dialog box
			Close();
			}

		/// <summary>
		/// Cancel button click event handler.
		/// </summary>
		/// <param name="sender">Button sender.</param>
		/// <param name="e">Event argument.</param>
		void btnCancel_Click(object sender, EventArgs e)
			{
			// Cancel does not read the controls, so the shown leg keeps its last saved state.
			DialogResult = DialogResult.Cancel;
			Close();
			}

		/// <summary>
		/// Airport selection changed event handler.
		/// </summary>
		/// <param name="sender">Control sending the event.</param>
		/// <param name="e">Event arguments.</param>
		/// <remarks>
		/// Updates the timezone difference between origin and destination airports.
		/// </remarks>
		void LocationAirport_SelectionChanged(object sender, EventArgs e)
			{
			// get the caller
			LocationFinder tc = sender as LocationFinder;

			// decode the data
			TravelCollections.AirportsRow[] arrs = tc.SelectedAirports;

			// switch to appropriate group
			KryptonHeaderGroup group = (tc == locFrom) ? hdrGroupFrom : hdrGroupTo;

			// air selected?
			bool air = checkBoxAir.Checked;

			// hotel selected?
			bool hotel = checkBoxHotel.Checked;

			// car selected?
			bool car = checkBoxCar.Checked;

			// start compiling the text
			string prefix = String.Empty;
			// The heading names the role of the place for the chosen modes, and the description
			// lists what was selected.
			string postfix = String.Empty;
			// The origin reads Pick-up at for a car without a flight; the destination reads To for
			// a flight, then Car & Hotel at, Find hotels near or Drop-off at according to the
			// other modes.
			if(tc == locFrom)
				prefix = (car && !air) ? " Pick-up at: " : " From: ";
			else
				{
				prefix = air ? " To: " :
					(hotel && car) ? " Car & Hotel at: " :
					hotel ? " Find hotels near: " :
					car ? " Drop-off at: " : " To: ";
				// For a car-only trip, a new destination is copied to the origin as well, unless
				// binding is in progress or the user searched the origin.
				if(car && !hotel && !air && !isLoading && !locFrom.UserSearched)
					locFrom.SetLocation(tc.SelectedLocation, tc.SelectedTravelServiceAirports);
				}

			// for hotels
			bool selected = false;
			// For a hotel-only trip with a selected city, the description is that city's address.
			if(hotel && !air && !car)
				{
				SelvoTix.Maps.KmlData cd = tc.SelectedCity;
				if(cd != null)
					{
					postfix += cd.address;
					selected = true;
					}
				}
			// Otherwise airports are listed: one airport gives its city followed by its code in
			// parentheses, several give their codes separated by commas, and none gives an empty
			// description.
			if(!selected)
				{
				// need a description?
				if(arrs.Length == 1)
					postfix = postfix + arrs[0].City + " (";

				// build the airport string
				for(int i = 0; i < arrs.Length; i++)
					{
					postfix += (i > 0) ? ", " : String.Empty;
					postfix += arrs[i].Code;
					}

				// finish off the description section
				if(arrs.Length == 1)
					postfix += ")";
				}

			// describe choice.
			group.ValuesPrimary.Heading = prefix;
			group.ValuesPrimary.Description = postfix;

			// nothing more to do?
			if(TravelEngine.RsiMod != EldeniaModule.Outlook)
				return;
			// The time zone shift below runs only in the EldeniaModule.Outlook mode, only for the
			// destination finder, and only with at least one airport selected.
			if(tc == locFrom)
				return;
			if(arrs.Length <= 0)
				return;

			// get the query string
			DateTime inDt, outDt;
			string cstIn, cstOut;
			bool isIn, isOut;
			GetSchedule(out inDt, out cstIn, out isIn, out outDt, out cstOut, out isOut);
			// Times are shifted only when both ends hold fixed times; an Anytime end leaves the
			// schedule as it is.
			if(!String.IsNullOrEmpty(cstIn) || !String.IsNullOrEmpty(cstOut))
				return;
			// The first selected airport's zone is compared with tzLast, and nothing changes when
			// they match.
			string tzNow = TZHelper.GetTimeZoneIdOfAirport(arrs[0].Code);
			if(tzNow.Equals(tzLast))
				return;

			// convert the date/times
			inDt = TZHelper.ConvertTime(inDt, tzLast, tzNow);
			// Both times are converted from tzLast to the new zone; if either conversion gives
			// DateTime.MinValue, the schedule and tzLast stay unchanged.
			outDt = TZHelper.ConvertTime(outDt, tzLast, tzNow);
			if(inDt == DateTime.MinValue || outDt == DateTime.MinValue)
				return;

			// update the query string and times
			SetSchedule(inDt, cstIn, isIn, outDt, cstOut, isOut);
			// tzLast is updated only after a successful shift, so the next destination change
			// converts from the zone the shown times now use.
			tzLast = tzNow;
			}

		/// <summary>
		/// Schedule time validating event handler.
		/// </summary>
		/// <param name="sender">Schedule time control.</param>
		/// <param name="e">Event argument.</param>
		void cbTime_Validating(object sender, System.ComponentModel.CancelEventArgs e)
			{
			KryptonComboBox cb = (KryptonComboBox)sender;

			// change default
			DateTime tmpDt;
			// Anytime is kept as typed; any other text is normalized below.
			if(cb.Text == "Anytime")
				return;
			// Text in "h:mm tt" or "HH:mm" is rewritten in the current culture's short time
			// format, and text that fits neither becomes noon.
			if(DateTime.TryParseExact(cb.Text, new string[] { "h:mm tt", "HH:mm" },
				System.Globalization.DateTimeFormatInfo.InvariantInfo,
				System.Globalization.DateTimeStyles.AllowWhiteSpaces,
				out tmpDt))
				cb.Text = tmpDt.ToString("t");
			else
				cb.Text = DateTime.MinValue.AddHours(12.0).ToString("t");
			}

		/// <summary>
		/// Date picker value changed event handler.
		/// </summary>
		/// <param name="sender">Date picker sender.</param>
		/// <param name="e">Event argument.</param>
		void dateTimePicker_ValueChanged(object sender, EventArgs e)
			{
			KryptonDateTimePicker dtPicker =
				sender as KryptonDateTimePicker;
			// A year from 1900 to 1999 is moved 100 years forward, so 1925 becomes 2025.
			if(dtPicker != null)
				{
				// move years of the last century into this one
				if(dtPicker.Value.Year < 2000 && dtPicker.Value.Year > 1899)
					dtPicker.Value = dtPicker.Value.AddYears(100);
				}
			// An end before the start is moved to the day after the start; setting it raises this
			// handler again, which then finds the order correct.
			if(dtPickerEnd.Value < dtPickerStart.Value)
				dtPickerEnd.Value = dtPickerStart.Value.AddDays(1.0);
			}

		/// <summary>
		/// On selection changed event handler for air, hotel, and car checkboxes.
		/// </summary>
		/// <param name="sender">Control sending the event.</param>
		/// <param name="e">Event arguments.</param>
		void checkBoxACH_CheckedChanged(object sender, EventArgs e)
			{
			// what modes are selected
			bool airSelected = checkBoxAir.Checked;
			bool hotelSelected = checkBoxHotel.Checked;
			bool carSelected = checkBoxCar.Checked;
			// One way means a flight with trip type index 1; without a flight the trip type is
			// reset to index 0 and locked.
			bool oneWay = airSelected && (cbTripType.SelectedIndex == 1);
			// With no mode checked, the time and depart/arrive boxes stay visible but are
			// disabled.
			bool none = !airSelected && !hotelSelected && !carSelected;

			// air depart/arrive
			if(!airSelected)
				cbTripType.SelectedIndex = 0;
			cbTripType.Enabled = airSelected;

			// enable/disable air/car/hotel options
			cbAirSeating.Enabled = airSelected;
			cbAirClass.Enabled = airSelected;
			cbAirPolicy.Enabled = airSelected;

			// enable/disable car options
			cbCarType.Enabled = carSelected;

			// enable/disable hotel options
			cbHotelLocation.Enabled = hotelSelected;
			cbHotelName.Enabled = hotelSelected;
			cbHotelRooms.Enabled = hotelSelected;

			// update start/end dates and times
			dtPickerStart.Enabled = (hotelSelected || carSelected || airSelected);
			// The time boxes are hidden for a hotel-only trip, whose times DataBindFrom sets to
			// noon.
			cbStartTime.Visible = (carSelected || airSelected || none);
			cbStartTime.Enabled = (airSelected || carSelected);
			// The end date is disabled only for a one-way flight with no hotel or car; the end
			// time additionally needs a round-trip flight or a car to be enabled.
			dtPickerEnd.Enabled = ((airSelected && !oneWay) || hotelSelected || carSelected);
			cbEndTime.Visible = (carSelected || airSelected || none);
			cbEndTime.Enabled = ((airSelected && !oneWay) || carSelected);

			// updatge depart/arrive combo boxes
			cbOrgDepArv.Visible = (airSelected || none);
			cbOrgDepArv.Enabled = airSelected;
			// The destination depart/arrive box shows for a round-trip flight, a one-way flight
			// alone, or no mode, and it can be changed only on a round-trip flight.
			cbDstDepArv.Visible = (airSelected && !oneWay) || (airSelected && oneWay && !hotelSelected && !carSelected) || none;
			cbDstDepArv.Enabled = (airSelected && !oneWay);

			// update labels
			labelSchedIn.Text = (airSelected) ? "Outbound: " :
				(hotelSelected) ? "Check-in:" :
				(carSelected) ? "Pick-up:" : "Outbound: ";
			// A hotel with a car and no flight shows Check-in: and Check-out:, and a car alone
			// shows Pick-up: and Drop-off:.
			labelSchedOut.Text = (airSelected && !oneWay) ? "Return: " :
				(hotelSelected) ? "Check-out:" :
				carSelected ? "Drop-off:" : "Return: ";
			// Both first columns take the wider label's preferred width plus 9 pixels, so the two
			// schedule rows stay aligned.
			tableSchedIn.ColumnStyles[0].Width =
				tableSchedOut.ColumnStyles[0].Width = Math.Max(
				labelSchedOut.PreferredSize.Width,
				labelSchedIn.PreferredSize.Width) + 9;

			// When the date labels name hotel dates, labelSchedTimeIn and labelSchedTimeOut mark
			// the time boxes as car pick-up and drop-off; with all three modes, only a one-way
			// trip shows the drop-off label, since its return row then reads Check-out:.
			if(hotelSelected && carSelected && !airSelected)
				{
				labelSchedTimeIn.Visible = true;
				labelSchedTimeOut.Visible = true;
				}
			else if(hotelSelected && carSelected && airSelected)
				{
				labelSchedTimeIn.Visible = false;
				labelSchedTimeOut.Visible = oneWay;
				}
			else
				{
				labelSchedTimeIn.Visible = false;
				labelSchedTimeOut.Visible = false;
				}

			// expand/collapse group headers
			if(airSelected)
				{
				splitContainerFromTo.Panel1Collapsed = false;
				// MultiSelect is set to airSelected at the end of every call, so it is false here
				// only when the previous call ran without a flight; the origin is then refilled
				// from the leg or from the defaults.
				if(!isLoading && !locFrom.MultiSelect)
					{
					TravelEventPreference travPref = travPrefs[selNdx];
					// update origin address selection
					TravelService.Airport[] f =
						(travPref.Air_AirportDep.Length == 0) ?
						defPref.Air_AirportDep : travPref.Air_AirportDep;
					string org = (f.Length > 0) ? f[0].AirportCode : String.Empty;
					locFrom.SetLocation(org, f);
					}
				}
			else if(carSelected && !hotelSelected)
				{
				// car origin is destination
				splitContainerFromTo.Panel1Collapsed = false;
				// For a car alone, the destination is copied to the origin, and UserSearched is
				// cleared so later destination changes keep mirroring it.
				if(!isLoading)
					{
					// what about rental back?
					locFrom.SetLocation(locTo.SelectedLocation,
						locTo.SelectedTravelServiceAirports);

					// reset properties
					locFrom.UserSearched = false;
					}
				}
			else
				splitContainerFromTo.Panel1Collapsed = !hotelSelected;
			// Multi-select and header text are refreshed for the origin only while it is shown;
			// the destination is refreshed on every call.
			if(!splitContainerFromTo.Panel1Collapsed)
				{
				// toggle multi-select
				locFrom.MultiSelect = airSelected;

				// update the path at the group header
				LocationAirport_SelectionChanged(locFrom, EventArgs.Empty);
				}

			// toggle multi-select
			locTo.MultiSelect = airSelected;

			// update path at the group header
			LocationAirport_SelectionChanged(locTo, EventArgs.Empty);
			}

		/// <summary>
		/// De/activate anytime option for the given date/time combo box.
		/// </summary>
		/// <param name="cb">Combo box.</param>
		/// <param name="add">Add/remove?</param>
		void CbAddDelAnyTime(KryptonComboBox cb, bool add)
			{
			bool itemExist = cb.Items.Contains("Anytime");
			if(add)
				{
				if(!itemExist)
					cb.Items.Insert(0, "Anytime");
				}
			else if(itemExist)
				cb.Items.RemoveAt(0);
			}

		/// <summary>
		/// One way/return combo box based event handler.
		/// </summary>
		/// <param name="sender">Combo box sender.</param>
		/// <param name="e">Event arguments.</param>
		void cbTripType_SelectedIndexChanged(object sender, EventArgs e)
			{
			// A trip type change alters one-way handling, so all mode-dependent states are
			// recomputed.
			checkBoxACH_CheckedChanged(null, null);
			}

		/// <summary>
		/// Hotel chain combo box event handler.
		/// </summary>
		/// <param name="sender">Hotel name combo box sender.</param>
		/// <param name="e">Event arguments.</param>
		void cbHotelName_SelectedIndexChanged(object sender, EventArgs e)
			{
			int ndx = cbHotelName.SelectedIndex;
			// Index -1 (typed text) or 0 (My Preferred Hotels) gives null, meaning the traveler's
			// preferred chains; index 1 (No Preference) gives an empty array; any higher index
			// gives one chain built from that row.
			if(ndx <= 0)
				hotelChains = null;
			else if(ndx == 1)
				hotelChains = new TravelService.HotelChain[0];
			else
				{
				hotelChains = new TravelService.HotelChain[1];
				hotelChains[0] = new TravelService.HotelChain((TravelCollections.
					HotelChainsRow)cbHotelName.Items[ndx]);
				}
			}

		/// <summary>
		/// Button spec for up down adjusting.
		/// </summary>
		/// <param name="sender">Sender button up/down button.</param>
		/// <param name="e">Event arguments.</param>
		void buttonSpecUpDn_Click(object sender, EventArgs e)
			{
			ButtonSpecHeaderGroup btn = sender as ButtonSpecHeaderGroup;
			KryptonHeaderGroup hdr = btn.Owner as KryptonHeaderGroup;
			// Schedule and Travelers sit side by side and collapse together; the preferences group
			// has no partner.
			KryptonHeaderGroup other = (hdr == hdrGroupSchedule) ? hdrGroupTraveler :
				(hdr == hdrGroupTraveler) ? hdrGroupSchedule : null;
			int nOldH = hdr.Height;

			// toggle collapse
			hdr.Collapsed = !hdr.Collapsed;
			if(other != null)
				{
				other.Collapsed = hdr.Collapsed;
				tableSchedTravler.Height = hdr.Height;
				}
			int nNewH = hdr.Height;
			// The form grows or shrinks by the change in the clicked group's height, so a drop of
			// 66 pixels shortens it by 66.
			this.Height += (nNewH - nOldH);

			// update the image
			btn.Type = (hdr.Collapsed) ? PaletteButtonSpecStyle.ArrowDown : PaletteButtonSpecStyle.ArrowUp;
			}

		/// <summary>
		/// Button spec for up down adjusting the group from and to header.
		/// </summary>
		/// <param name="sender">Sender button up/down button.</param>
		/// <param name="e">Event arguments.</param>
		void buttonSpecFromToUpDn_Click(object sender, EventArgs e)
			{
			ButtonSpecHeaderGroup btn = sender as ButtonSpecHeaderGroup;
			// Tag is refreshed only while the group is expanded, so it keeps the expanded height
			// through a collapse.
			KryptonHeaderGroup hdr = btn.Owner as KryptonHeaderGroup;

			// save the old height of the header group
			if(!hdr.Collapsed)
				hdr.Tag = hdr.Height;

			// toggle collapse
			hdr.Collapsed = !hdr.Collapsed;

			// update the image
			btn.Type = (hdr.Collapsed) ? PaletteButtonSpecStyle.ArrowDown : PaletteButtonSpecStyle.ArrowUp;

			// check if panle 1 is collapsed
			bool p1 = hdrGroupFrom.Collapsed;
			// The splitter fixes whichever panel is collapsed, checking From first, and it can be
			// dragged only when both are expanded.
			bool p2 = hdrGroupTo.Collapsed;

			// update the splitter control and the form size
			splitContainerFromTo.FixedPanel = p1 ? FixedPanel.Panel1 : p2 ? FixedPanel.Panel2 : FixedPanel.None;
			splitContainerFromTo.IsSplitterFixed = p1 || p2;
			splitContainerFromTo.SeparatorStyle = splitContainerFromTo.IsSplitterFixed ? SeparatorStyle.LowProfile : SeparatorStyle.HighProfile;
			// dH is the expanded height minus the collapsed minimum: with Tag 148 and
			// Panel1MinSize 31, collapsing shrinks the form and split container by 117 pixels, and
			// expanding adds 117 back.
			int dH = (int)hdr.Tag - splitContainerFromTo.Panel1MinSize;
			this.Height += hdr.Collapsed ? -dH : dH;
			splitContainerFromTo.Height += hdr.Collapsed ? -dH : dH;
			// A collapsed From group gets only its minimum height; otherwise the splitter returns
			// to the From group's stored expanded height.
			splitContainerFromTo.SplitterDistance = p1 ? splitContainerFromTo.Panel1MinSize : (int)hdrGroupFrom.Tag;

			// focus on the text field
			if(!hdr.Collapsed)
				{
				try
					{
					// if collapsed, toggle focus to text field
					LocationFinder lf = hdr.Panel.Controls[0] as LocationFinder;
					// The group's first child is taken as a LocationFinder; any exception while
					// focusing is logged, and the toggle stays in effect.
					lf.FocusTextField();
					}
				catch(Exception exc)
					{
					Logger.Default.Error("Exception in buttonSpecFromToUpDn_Click: " + exc.Message);
					}
				}
			}

		/// <summary>
		/// Mouse click event for header group.
		/// </summary>
		/// <param name="sender">Hader group control.</param>
		/// <param name="e">Mouse event parameters.</param>
		void hdrGroup_Click(object sender, MouseEventArgs e)
			{
			KryptonHeaderGroup hdr = sender as KryptonHeaderGroup;
			ButtonSpecHeaderGroup btnHit = null;
			bool isAddrGroup = false;

			// determine the button clicked
			for(int i = 0; i < hdr.ButtonSpecs.Count; i++)
				{
				ButtonSpecHeaderGroup btn = hdr.ButtonSpecs[i];
				// A click inside a button spec returns at once, because that button's own Click
				// handler does the toggling.
				if(btn.GetView().ClientRectangle.Contains(e.Location))
					return;
				// The last arrow-style button of the group is the one toggled.
				if(btn.Type == PaletteButtonSpecStyle.ArrowDown || btn.Type == PaletteButtonSpecStyle.ArrowUp)
					btnHit = btn;
				}

			// none clicked?
			if(btnHit == null)
				return;

			// toggle the action
			isAddrGroup = hdr == hdrGroupTo || hdr == hdrGroupFrom;
			// Address groups go through the handler that also resizes the splitter; the others go
			// through the simpler one.
			if(isAddrGroup)
				buttonSpecFromToUpDn_Click(btnHit, EventArgs.Empty);
			else
				buttonSpecUpDn_Click(btnHit, EventArgs.Empty);
			}

		/// <summary>
		/// On size changed event handler for preferences table.
		/// </summary>
		/// <param name="sender">Table layout preferences sender.</param>
		/// <param name="e">Event arguments.</param>
		void tableLayoutPanelPref_SizeChanged(object sender, EventArgs e)
			{
			// The combos stretch to the panel's right edge less a fixed margin; with an air panel
			// 250 wide and the combo at x 64, the width is 175.
			cbAirSeating.Width = panelPrefAir.Width - cbAirSeating.Location.X - 11;
			cbAirClass.Width = cbAirSeating.Width;
			cbAirPolicy.Width = cbAirSeating.Width;
			cbHotelLocation.Width = panelPrefHotel.Width - cbHotelLocation.Location.X - 7;
			cbHotelName.Width = panelPrefHotel.Width - cbHotelName.Location.X - 7;

            cbCarType.Width = panelPrefCar.Width - cbCarType.Location.X - 8;

			// Each mode box is centred horizontally: a 250-wide panel and a 75-wide box give x =
			// 125 - 37 = 88.
			int x = panelPrefAir.Width / 2;
			checkBoxAir.Location = new System.Drawing.Point(
				x - checkBoxAir.Width / 2, checkBoxAir.Location.Y);
			x = panelPrefHotel.Width / 2;
			checkBoxHotel.Location = new System.Drawing.Point(
				x - checkBoxHotel.Width / 2, checkBoxHotel.Location.Y);
			x = panelPrefCar.Width / 2;
			checkBoxCar.Location = new System.Drawing.Point(
				x - checkBoxCar.Width / 2, checkBoxCar.Location.Y);
			}

		/// <summary>
		/// Event handler for click on feedback button.
		/// </summary>
		/// <param name="sender">Button sender.</param>
		/// <param name="e">Event argument.</param>
		void btnFeedBack_Click(object sender, EventArgs e)
			{
			// Shows a browser dialog modally with the feedback page inside an iframe.
			FormEldeniaBrowser feedBack = new FormEldeniaBrowser();
			feedBack.Url = "http://feedback.example/topics/new?display=inline&style=problem";
			feedBack.ShowInIframe = true;
			feedBack.Text = "Provide feedback";
			feedBack.ShowDialog();
			}

		/// <summary>
		/// Date picker check box toggle event handler.
		/// </summary>
		/// <param name="sender">Date picker sender.</param>
		/// <param name="e">Event argument.</param>
		void dtPicker_CheckedChanged(object sender, EventArgs e)
			{
			// keep the date/time picker checked
			KryptonDateTimePicker picker = sender as KryptonDateTimePicker;
			// Wired only to the start picker: any attempt to uncheck it is undone, so the start
			// date always counts.
			if(picker != null)
				picker.Checked = true;
			}

		/// <summary>
		/// Event handler to switch to the next city.
		/// </summary>
		/// <param name="sender">Button sender.</param>
		/// <param name="e">Event argument.</param>
		void btnAddCity_Click(object sender, EventArgs e)
			{
			// set round trip (no validation now)
			cbTripType.SelectedIndex = 2;
			// Trip type index 2 is selected before saving, so the leg is stored with that trip
			// type's Air_OneWay value; the leg must pass validation before the form moves on.
			TravelEventPreference travPref = travPrefs[selNdx];
			DataBindFrom(travPref);
			if(!DataValidate(travPref))
				return;

			// get next ndx
			selNdx++;

			// create new copy?
			if(selNdx >= travPrefs.Count)
				{
				// A new leg starts as a copy of the last one, and its flight departs from the
				// airports where the previous leg arrived.
				travPref = new TravelEventPreference(travPrefs[travPrefs.Count - 1]);
				if(travPref.Air)
					travPref.Air_AirportDep = travPref.Air_AirportArv;
				travPrefs.Add(travPref);
				}
			else
				travPref = travPrefs[selNdx];

			// refresh the preference
			DataBindTo(travPref);
			btnBack.Visible = true;
			// The button reads Add City on the last leg and Next City when later legs exist.
			btnAddCity.Text = (selNdx == travPrefs.Count - 1) ? ">> Add City" : ">> Next City";
			}

		/// <summary>
		/// Event handler to switch to the previous city.
		/// </summary>
		/// <param name="sender">Button sender.</param>
		/// <param name="e">Event argument.</param>
		void btnBack_Click(object sender, EventArgs e)
			{
			// The shown leg is saved without validation before stepping back; on the first leg the
			// index stays and that leg is rebound.
			TravelEventPreference travPref = null;

			// keep the edits of the current city
			DataBindFrom(travPrefs[selNdx]);

			// get ndx of last city
			if(selNdx > 0)
				selNdx--;

			// refresh the preference
			travPref = travPrefs[selNdx];
			DataBindTo(travPref);
			btnBack.Visible = (selNdx > 0);
			btnAddCity.Text = (selNdx == travPrefs.Count - 1) ? ">> Add City" : ">> Next City";
			}

		/// <summary>
		/// Google-like header collapse/expand mouse move event handler.
		/// </summary>
		/// <param name="sender">Krypton header group sender.</param>
		/// <param name="e">Mouse event argument.</param>
		void hdrGroup_MouseMove(object sender, MouseEventArgs e)
			{
			// The top 31 pixels, the same height as the splitter panels' minimum, show a hand
			// cursor to mark the clickable header.
			Cursor.Current = (e.Y < 31) ? Cursors.Hand : Cursors.Default;
			}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">Dispose managed resources?</param>
		protected override void Dispose(bool disposing)
			{
			// components owns toolTip1 and is disposed with the form.
			if(disposing && (components != null))
				components.Dispose();
			base.Dispose(disposing);
			}

		/// <summary>
		/// Create and lay out the controls of the form.
		/// </summary>
		private void InitializeComponent()
			{
			components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormTravelBook2));
			btnFeedBack = new Button();
			btnOK = new Button();
			btnCancel = new Button();
			labelBookingMode = new KryptonLabel();
			cbAlacarte = new KryptonComboBox();
			cbOrgDepArv = new KryptonComboBox();
			checkBoxHotel = new KryptonCheckBox();
			checkBoxCar = new KryptonCheckBox();
			checkBoxAir = new KryptonCheckBox();
			tableMain = new TableLayoutPanel();
			hdrGroupPref = new KryptonHeaderGroup();
			btnSpecPrefMore = new ButtonSpecHeaderGroup();
			buttonSpecPrefUpDn = new ButtonSpecHeaderGroup();
			tablePref = new TableLayoutPanel();
			panelPrefAir = new Panel();
			label7 = new KryptonLabel();
			cbAirPolicy = new KryptonComboBox();
			cbAirClass = new KryptonComboBox();
			label12 = new KryptonLabel();
			cbAirSeating = new KryptonComboBox();
			label11 = new KryptonLabel();
			panelPrefHotel = new Panel();
			cbHotelRooms = new KryptonComboBox();
			cbHotelName = new KryptonComboBox();
			label15 = new KryptonLabel();
			label13 = new KryptonLabel();
			cbHotelLocation = new KryptonComboBox();
			label14 = new KryptonLabel();
			panelPrefCar = new Panel();
			cbCarType = new KryptonComboBox();
			label16 = new KryptonLabel();
			groupTop = new KryptonGroup();
			tableLayoutPanelTop = new TableLayoutPanel();
			kryptonPanel4 = new KryptonPanel();
			cbTripType = new KryptonComboBox();
			kryptonPanel3 = new KryptonPanel();
			kryptonLabel2 = new KryptonLabel();
			kryptonPanel2 = new KryptonPanel();
			txtBoxSubject = new KryptonTextBox();
			kryptonPanel1 = new KryptonPanel();
			kryptonLabel3 = new KryptonLabel();
			splitContainerFromTo = new KryptonSplitContainer();
			hdrGroupFrom = new KryptonHeaderGroup();
			buttonSpecFromUpDn = new ButtonSpecHeaderGroup();
			locFrom = new LocationFinder();
			hdrGroupTo = new KryptonHeaderGroup();
			buttonSpecToUpDn = new ButtonSpecHeaderGroup();
			locTo = new LocationFinder();
			tableSchedTravler = new TableLayoutPanel();
			hdrGroupTraveler = new KryptonHeaderGroup();
			buttonSpecTravelerUpDn = new ButtonSpecHeaderGroup();
			panelTravelers = new Panel();
			kryptonLabel4 = new KryptonLabel();
			cbSeniors = new KryptonComboBox();
			cbAdults = new KryptonComboBox();
			kryptonLabel6 = new KryptonLabel();
			cbMinors = new KryptonComboBox();
			kryptonLabel5 = new KryptonLabel();
			hdrGroupSchedule = new KryptonHeaderGroup();
			buttonSpecScheduleUpDn = new ButtonSpecHeaderGroup();
			tableSchedOut = new TableLayoutPanel();
			cbEndTime = new KryptonComboBox();
			labelSchedTimeOut = new KryptonLabel();
			dtPickerEnd = new EldeniaDateTimePicker();
			cbDstDepArv = new KryptonComboBox();
			labelSchedOut = new KryptonLabel();
			tableSchedIn = new TableLayoutPanel();
			labelSchedIn = new KryptonLabel();
			dtPickerStart = new EldeniaDateTimePicker();
			cbStartTime = new KryptonComboBox();
			labelSchedTimeIn = new KryptonLabel();
			tableButtons = new TableLayoutPanel();
			btnBack = new Button();
			btnAddCity = new Button();
			toolTip1 = new ToolTip(components);
			tableMain.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)hdrGroupPref).BeginInit();
			((System.ComponentModel.ISupportInitialize)hdrGroupPref.Panel).BeginInit();
			hdrGroupPref.Panel.SuspendLayout();
			hdrGroupPref.SuspendLayout();
			tablePref.SuspendLayout();
			panelPrefAir.SuspendLayout();
			panelPrefHotel.SuspendLayout();
			panelPrefCar.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)groupTop).BeginInit();
			((System.ComponentModel.ISupportInitialize)groupTop.Panel).BeginInit();
			groupTop.Panel.SuspendLayout();
			groupTop.SuspendLayout();
			tableLayoutPanelTop.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)kryptonPanel4).BeginInit();
			kryptonPanel4.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)kryptonPanel3).BeginInit();
			kryptonPanel3.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)kryptonPanel2).BeginInit();
			kryptonPanel2.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)kryptonPanel1).BeginInit();
			kryptonPanel1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)splitContainerFromTo).BeginInit();
			((System.ComponentModel.ISupportInitialize)splitContainerFromTo.Panel1).BeginInit();
			splitContainerFromTo.Panel1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)splitContainerFromTo.Panel2).BeginInit();
			splitContainerFromTo.Panel2.SuspendLayout();
			splitContainerFromTo.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)hdrGroupFrom).BeginInit();
			((System.ComponentModel.ISupportInitialize)hdrGroupFrom.Panel).BeginInit();
			hdrGroupFrom.Panel.SuspendLayout();
			hdrGroupFrom.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)hdrGroupTo).BeginInit();
			((System.ComponentModel.ISupportInitialize)hdrGroupTo.Panel).BeginInit();
			hdrGroupTo.Panel.SuspendLayout();
			hdrGroupTo.SuspendLayout();
			tableSchedTravler.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)hdrGroupTraveler).BeginInit();
			((System.ComponentModel.ISupportInitialize)hdrGroupTraveler.Panel).BeginInit();
			hdrGroupTraveler.Panel.SuspendLayout();
			hdrGroupTraveler.SuspendLayout();
			panelTravelers.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)hdrGroupSchedule).BeginInit();
			((System.ComponentModel.ISupportInitialize)hdrGroupSchedule.Panel).BeginInit();
			hdrGroupSchedule.Panel.SuspendLayout();
			hdrGroupSchedule.SuspendLayout();
			tableSchedOut.SuspendLayout();
			tableSchedIn.SuspendLayout();
			tableButtons.SuspendLayout();
			SuspendLayout();
			//
			// btnFeedBack
			//
			btnFeedBack.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			btnFeedBack.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			btnFeedBack.Location = new System.Drawing.Point(277, 6);
			btnFeedBack.Margin = new Padding(3, 6, 9, 6);
			btnFeedBack.Name = "btnFeedBack";
			btnFeedBack.Size = new System.Drawing.Size(75, 23);
			btnFeedBack.TabIndex = 25;
			btnFeedBack.Text = "Feedback";
			btnFeedBack.UseVisualStyleBackColor = true;
			btnFeedBack.Click += new EventHandler(btnFeedBack_Click);
			//
			// btnOK
			//
			btnOK.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			btnOK.Location = new System.Drawing.Point(526, 6);
			btnOK.Margin = new Padding(3, 6, 3, 6);
			btnOK.Name = "btnOK";
			btnOK.Size = new System.Drawing.Size(75, 23);
			btnOK.TabIndex = 26;
			btnOK.Text = "OK";
			btnOK.UseVisualStyleBackColor = true;
			btnOK.Click += new EventHandler(btnOK_Click);
			//
			// btnCancel
			//
			btnCancel.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			btnCancel.DialogResult = DialogResult.Cancel;
			btnCancel.Location = new System.Drawing.Point(607, 6);
			btnCancel.Margin = new Padding(3, 6, 11, 6);
			btnCancel.Name = "btnCancel";
			btnCancel.Size = new System.Drawing.Size(75, 23);
			btnCancel.TabIndex = 27;
			btnCancel.Text = "Cancel";
			btnCancel.UseVisualStyleBackColor = true;
			btnCancel.Click += new EventHandler(btnCancel_Click);
			//
			// labelBookingMode
			//
			labelBookingMode.Dock = DockStyle.Fill;
			labelBookingMode.LabelStyle = LabelStyle.NormalControl;
			labelBookingMode.Location = new System.Drawing.Point(6, 2);
			labelBookingMode.Margin = new Padding(6, 2, 0, 0);
			labelBookingMode.Name = "labelBookingMode";
			labelBookingMode.PaletteMode = PaletteMode.Global;
			labelBookingMode.Size = new System.Drawing.Size(87, 33);
			labelBookingMode.StateCommon.Padding = new Padding(0, -1, 0, -1);
			labelBookingMode.StateCommon.ShortText.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			labelBookingMode.StateCommon.ShortText.TextH = PaletteRelativeAlign.Far;
			labelBookingMode.StateNormal.ShortText.Color1 = System.Drawing.Color.Navy;
			labelBookingMode.TabIndex = 25;
			labelBookingMode.TabStop = false;
			labelBookingMode.Text = "Booking Mode:";
			labelBookingMode.Values.ExtraText = "";
			labelBookingMode.Values.Image = null;
			labelBookingMode.Values.Text = "Booking Mode:";
			//
			// cbAlacarte
			//
			cbAlacarte.DropBackStyle = PaletteBackStyle.ControlClient;
			cbAlacarte.DropButtonStyle = ButtonStyle.InputControl;
			cbAlacarte.DropDownStyle = ComboBoxStyle.DropDownList;
			cbAlacarte.DropDownWidth = 94;
			cbAlacarte.InputControlStyle = InputControlStyle.Standalone;
			cbAlacarte.Items.AddRange(new object[] { "Menu", "Preferred" });
			cbAlacarte.ItemStyle = ButtonStyle.ListItem;
			cbAlacarte.Location = new System.Drawing.Point(96, 8);
			cbAlacarte.Margin = new Padding(3, 8, 3, 3);
			cbAlacarte.Name = "cbAlacarte";
			cbAlacarte.PaletteMode = PaletteMode.Global;
			cbAlacarte.Size = new System.Drawing.Size(94, 21);
			cbAlacarte.TabIndex = 24;
			//
			// cbOrgDepArv
			//
			cbOrgDepArv.DropBackStyle = PaletteBackStyle.ControlClient;
			cbOrgDepArv.DropButtonStyle = ButtonStyle.InputControl;
			cbOrgDepArv.DropDownStyle = ComboBoxStyle.DropDownList;
			cbOrgDepArv.DropDownWidth = 77;
			cbOrgDepArv.InputControlStyle = InputControlStyle.Standalone;
			cbOrgDepArv.ItemStyle = ButtonStyle.ListItem;
			cbOrgDepArv.Location = new System.Drawing.Point(66, 7);
			cbOrgDepArv.Name = "cbOrgDepArv";
			cbOrgDepArv.PaletteMode = PaletteMode.Global;
			cbOrgDepArv.Size = new System.Drawing.Size(70, 21);
			cbOrgDepArv.TabIndex = 11;
			//
			// checkBoxHotel
			//
			checkBoxHotel.Checked = true;
			checkBoxHotel.CheckState = CheckState.Checked;
			checkBoxHotel.LabelStyle = LabelStyle.NormalControl;
			checkBoxHotel.Location = new System.Drawing.Point(89, 2);
			checkBoxHotel.Name = "checkBoxHotel";
			checkBoxHotel.PaletteMode = PaletteMode.Office2007Black;
			checkBoxHotel.Size = new System.Drawing.Size(73, 19);
			checkBoxHotel.StateCommon.Image.ImageH = PaletteRelativeAlign.Near;
			checkBoxHotel.StateCommon.ShortText.Color1 = System.Drawing.Color.Navy;
			checkBoxHotel.StateCommon.ShortText.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			checkBoxHotel.TabIndex = 4;
			checkBoxHotel.Text = "Hotel";
			checkBoxHotel.Values.ExtraText = "";
			checkBoxHotel.Values.Image = Resources.hotel16;
			checkBoxHotel.Values.Text = "Hotel";
			checkBoxHotel.CheckedChanged += new EventHandler(checkBoxACH_CheckedChanged);
			//
			// checkBoxCar
			//
			checkBoxCar.Checked = true;
			checkBoxCar.CheckState = CheckState.Checked;
			checkBoxCar.LabelStyle = LabelStyle.NormalControl;
			checkBoxCar.Location = new System.Drawing.Point(51, 2);
			checkBoxCar.Name = "checkBoxCar";
			checkBoxCar.PaletteMode = PaletteMode.Office2007Black;
			checkBoxCar.Size = new System.Drawing.Size(63, 19);
			checkBoxCar.StateCommon.ShortText.Color1 = System.Drawing.Color.Navy;
			checkBoxCar.StateCommon.ShortText.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			checkBoxCar.TabIndex = 5;
			checkBoxCar.Text = "Car";
			checkBoxCar.Values.ExtraText = "";
			checkBoxCar.Values.Image = Resources.car16;
			checkBoxCar.Values.Text = "Car";
			checkBoxCar.CheckedChanged += new EventHandler(checkBoxACH_CheckedChanged);
			//
			// checkBoxAir
			//
			checkBoxAir.Checked = true;
			checkBoxAir.CheckState = CheckState.Checked;
			checkBoxAir.LabelStyle = LabelStyle.NormalControl;
			checkBoxAir.Location = new System.Drawing.Point(88, 3);
			checkBoxAir.Name = "checkBoxAir";
			checkBoxAir.PaletteMode = PaletteMode.Office2007Black;
			checkBoxAir.Size = new System.Drawing.Size(75, 19);
			checkBoxAir.StateCommon.ShortText.Color1 = System.Drawing.Color.Navy;
			checkBoxAir.StateCommon.ShortText.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			checkBoxAir.TabIndex = 3;
			checkBoxAir.Text = "Flight";
			checkBoxAir.Values.ExtraText = "";
			checkBoxAir.Values.Image = Resources.air16;
			checkBoxAir.Values.Text = "Flight";
			checkBoxAir.CheckedChanged += new EventHandler(checkBoxACH_CheckedChanged);
			//
			// tableMain
			//
			tableMain.AutoScroll = true;
			tableMain.AutoSize = true;
			tableMain.ColumnCount = 1;
			tableMain.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
			tableMain.Controls.Add(hdrGroupPref, 0, 3);
			tableMain.Controls.Add(groupTop, 0, 0);
			tableMain.Controls.Add(splitContainerFromTo, 0, 1);
			tableMain.Controls.Add(tableSchedTravler, 0, 2);
			tableMain.Controls.Add(tableButtons, 0, 4);
			tableMain.Dock = DockStyle.Fill;
			tableMain.Location = new System.Drawing.Point(0, 0);
			tableMain.Name = "tableMain";
			tableMain.RowCount = 5;
			tableMain.RowStyles.Add(new RowStyle());
			tableMain.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
			tableMain.RowStyles.Add(new RowStyle());
			tableMain.RowStyles.Add(new RowStyle());
			tableMain.RowStyles.Add(new RowStyle());
			tableMain.Size = new System.Drawing.Size(693, 683);
			tableMain.TabIndex = 3;
			//
			// hdrGroupPref
			//
			hdrGroupPref.AutoCollapseArrow = false;
			hdrGroupPref.AutoSize = true;
			hdrGroupPref.ButtonSpecs.AddRange(new ButtonSpecHeaderGroup[] { btnSpecPrefMore, buttonSpecPrefUpDn });
			hdrGroupPref.CollapseTarget = HeaderGroupCollapsedTarget.CollapsedToPrimary;
			hdrGroupPref.Dock = DockStyle.Fill;
			hdrGroupPref.GroupBackStyle = PaletteBackStyle.ControlClient;
			hdrGroupPref.GroupBorderStyle = PaletteBorderStyle.ControlClient;
			hdrGroupPref.HeaderStylePrimary = HeaderStyle.Primary;
			hdrGroupPref.HeaderStyleSecondary = HeaderStyle.Secondary;
			hdrGroupPref.HeaderVisibleSecondary = false;
			hdrGroupPref.Location = new System.Drawing.Point(3, 483);
			hdrGroupPref.Name = "hdrGroupPref";
			hdrGroupPref.PaletteMode = PaletteMode.Global;
			hdrGroupPref.Panel.Controls.Add(tablePref);
			hdrGroupPref.Size = new System.Drawing.Size(687, 162);
			hdrGroupPref.StateCommon.Border.DrawBorders = PaletteDrawBorders.None;
			hdrGroupPref.TabIndex = 17;
			hdrGroupPref.Text = " I need to book a...";
			hdrGroupPref.ValuesPrimary.Description = "";
			hdrGroupPref.ValuesPrimary.Heading = " I need to book a...";
			hdrGroupPref.ValuesPrimary.Image = Resources.pref16;
			hdrGroupPref.ValuesSecondary.Description = "";
			hdrGroupPref.ValuesSecondary.Heading = "Description";
			hdrGroupPref.ValuesSecondary.Image = null;
			hdrGroupPref.MouseMove += new MouseEventHandler(hdrGroup_MouseMove);
			hdrGroupPref.MouseClick += new MouseEventHandler(hdrGroup_Click);
			//
			// btnSpecPrefMore
			//
			btnSpecPrefMore.Checked = ButtonCheckState.Unchecked;
			btnSpecPrefMore.Edge = PaletteRelativeEdgeAlign.Inherit;
			btnSpecPrefMore.ExtraText = "";
			btnSpecPrefMore.Image = Resources.@add;
			btnSpecPrefMore.Orientation = PaletteButtonOrientation.Inherit;
			btnSpecPrefMore.Style = PaletteButtonStyle.Standalone;
			btnSpecPrefMore.Text = " View More Preferences";
			btnSpecPrefMore.UniqueName = "A64D3DBAD00F495CA64D3DBAD00F495C";
			btnSpecPrefMore.Click += new EventHandler(buttonSpecPrefMore_Click);
			//
			// buttonSpecPrefUpDn
			//
			buttonSpecPrefUpDn.Edge = PaletteRelativeEdgeAlign.Inherit;
			buttonSpecPrefUpDn.ExtraText = "";
			buttonSpecPrefUpDn.Image = null;
			buttonSpecPrefUpDn.Orientation = PaletteButtonOrientation.Inherit;
			buttonSpecPrefUpDn.Text = "";
			buttonSpecPrefUpDn.Type = PaletteButtonSpecStyle.ArrowUp;
			buttonSpecPrefUpDn.UniqueName = "200031DC0F3C4D03200031DC0F3C4D03";
			buttonSpecPrefUpDn.Click += new EventHandler(buttonSpecUpDn_Click);
			//
			// tablePref
			//
			tablePref.AutoSize = true;
			tablePref.CellBorderStyle = TableLayoutPanelCellBorderStyle.Single;
			tablePref.ColumnCount = 3;
			tablePref.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 37.5F));
			tablePref.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 37.5F));
			tablePref.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 25F));
			tablePref.Controls.Add(panelPrefAir, 0, 0);
			tablePref.Controls.Add(panelPrefHotel, 1, 0);
			tablePref.Controls.Add(panelPrefCar, 2, 0);
			tablePref.Dock = DockStyle.Fill;
			tablePref.Location = new System.Drawing.Point(0, 0);
			tablePref.Name = "tablePref";
			tablePref.RowCount = 1;
			tablePref.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
			tablePref.Size = new System.Drawing.Size(687, 131);
			tablePref.TabIndex = 0;
			tablePref.SizeChanged += new EventHandler(tableLayoutPanelPref_SizeChanged);
			//
			// panelPrefAir
			//
			panelPrefAir.Controls.Add(label7);
			panelPrefAir.Controls.Add(cbAirPolicy);
			panelPrefAir.Controls.Add(cbAirClass);
			panelPrefAir.Controls.Add(label12);
			panelPrefAir.Controls.Add(cbAirSeating);
			panelPrefAir.Controls.Add(label11);
			panelPrefAir.Controls.Add(checkBoxAir);
			panelPrefAir.Dock = DockStyle.Fill;
			panelPrefAir.Location = new System.Drawing.Point(4, 4);
			panelPrefAir.Name = "panelPrefAir";
			panelPrefAir.Size = new System.Drawing.Size(250, 123);
			panelPrefAir.TabIndex = 0;
			//
			// label7
			//
			label7.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			label7.LabelStyle = LabelStyle.NormalControl;
			label7.Location = new System.Drawing.Point(4, 85);
			label7.Name = "label7";
			label7.PaletteMode = PaletteMode.Global;
			label7.Size = new System.Drawing.Size(39, 18);
			label7.StateCommon.ShortText.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			label7.StateNormal.ShortText.Color1 = System.Drawing.Color.Navy;
			label7.TabIndex = 15;
			label7.TabStop = false;
			label7.Text = "Fare:";
			label7.Values.ExtraText = "";
			label7.Values.Image = null;
			label7.Values.Text = "Fare:";
			//
			// cbAirPolicy
			//
			cbAirPolicy.DropBackStyle = PaletteBackStyle.ControlClient;
			cbAirPolicy.DropButtonStyle = ButtonStyle.InputControl;
			cbAirPolicy.DropDownStyle = ComboBoxStyle.DropDownList;
			cbAirPolicy.DropDownWidth = 121;
			cbAirPolicy.InputControlStyle = InputControlStyle.Standalone;
			cbAirPolicy.ItemStyle = ButtonStyle.ListItem;
			cbAirPolicy.Location = new System.Drawing.Point(64, 84);
			cbAirPolicy.Name = "cbAirPolicy";
			cbAirPolicy.PaletteMode = PaletteMode.Global;
			cbAirPolicy.Size = new System.Drawing.Size(179, 21);
			cbAirPolicy.TabIndex = 19;
			//
			// cbAirClass
			//
			cbAirClass.DropBackStyle = PaletteBackStyle.ControlClient;
			cbAirClass.DropButtonStyle = ButtonStyle.InputControl;
			cbAirClass.DropDownStyle = ComboBoxStyle.DropDownList;
			cbAirClass.DropDownWidth = 121;
			cbAirClass.InputControlStyle = InputControlStyle.Standalone;
			cbAirClass.ItemStyle = ButtonStyle.ListItem;
			cbAirClass.Location = new System.Drawing.Point(64, 56);
			cbAirClass.Name = "cbAirClass";
			cbAirClass.PaletteMode = PaletteMode.Global;
			cbAirClass.Size = new System.Drawing.Size(179, 21);
			cbAirClass.TabIndex = 18;
			//
			// label12
			//
			label12.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			label12.LabelStyle = LabelStyle.NormalControl;
			label12.Location = new System.Drawing.Point(4, 57);
			label12.Name = "label12";
			label12.PaletteMode = PaletteMode.Global;
			label12.Size = new System.Drawing.Size(45, 18);
			label12.StateCommon.ShortText.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			label12.StateNormal.ShortText.Color1 = System.Drawing.Color.Navy;
			label12.TabIndex = 17;
			label12.TabStop = false;
			label12.Text = "Class:";
			label12.Values.ExtraText = "";
			label12.Values.Image = null;
			label12.Values.Text = "Class:";
			//
			// cbAirSeating
			//
			cbAirSeating.DropBackStyle = PaletteBackStyle.ControlClient;
			cbAirSeating.DropButtonStyle = ButtonStyle.InputControl;
			cbAirSeating.DropDownStyle = ComboBoxStyle.DropDownList;
			cbAirSeating.DropDownWidth = 121;
			cbAirSeating.InputControlStyle = InputControlStyle.Standalone;
			cbAirSeating.ItemStyle = ButtonStyle.ListItem;
			cbAirSeating.Location = new System.Drawing.Point(64, 28);
			cbAirSeating.Name = "cbAirSeating";
			cbAirSeating.PaletteMode = PaletteMode.Global;
			cbAirSeating.Size = new System.Drawing.Size(179, 21);
			cbAirSeating.TabIndex = 17;
			//
			// label11
			//
			label11.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			label11.LabelStyle = LabelStyle.NormalControl;
			label11.Location = new System.Drawing.Point(3, 29);
			label11.Name = "label11";
			label11.PaletteMode = PaletteMode.Global;
			label11.Size = new System.Drawing.Size(56, 18);
			label11.StateCommon.ShortText.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			label11.StateNormal.ShortText.Color1 = System.Drawing.Color.Navy;
			label11.TabIndex = 14;
			label11.TabStop = false;
			label11.Text = "Seating:";
			label11.Values.ExtraText = "";
			label11.Values.Image = null;
			label11.Values.Text = "Seating:";
			//
			// panelPrefHotel
			//
			panelPrefHotel.Controls.Add(cbHotelRooms);
			panelPrefHotel.Controls.Add(cbHotelName);
			panelPrefHotel.Controls.Add(label15);
			panelPrefHotel.Controls.Add(label13);
			panelPrefHotel.Controls.Add(cbHotelLocation);
			panelPrefHotel.Controls.Add(label14);
			panelPrefHotel.Controls.Add(checkBoxHotel);
			panelPrefHotel.Dock = DockStyle.Fill;
			panelPrefHotel.Location = new System.Drawing.Point(261, 4);
			panelPrefHotel.Name = "panelPrefHotel";
			panelPrefHotel.Size = new System.Drawing.Size(250, 123);
			panelPrefHotel.TabIndex = 1;
			//
			// cbHotelRooms
			//
			cbHotelRooms.DropBackStyle = PaletteBackStyle.ControlClient;
			cbHotelRooms.DropButtonStyle = ButtonStyle.InputControl;
			cbHotelRooms.DropDownStyle = ComboBoxStyle.DropDownList;
			cbHotelRooms.DropDownWidth = 121;
			cbHotelRooms.InputControlStyle = InputControlStyle.Standalone;
			cbHotelRooms.ItemStyle = ButtonStyle.ListItem;
			cbHotelRooms.Location = new System.Drawing.Point(79, 28);
			cbHotelRooms.Name = "cbHotelRooms";
			cbHotelRooms.PaletteMode = PaletteMode.Global;
			cbHotelRooms.Size = new System.Drawing.Size(70, 21);
			cbHotelRooms.TabIndex = 20;
			//
			// cbHotelName
			//
			cbHotelName.AutoCompleteMode = AutoCompleteMode.Suggest;
			cbHotelName.AutoCompleteSource = AutoCompleteSource.ListItems;
			cbHotelName.DropBackStyle = PaletteBackStyle.ControlClient;
			cbHotelName.DropButtonStyle = ButtonStyle.InputControl;
			cbHotelName.DropDownWidth = 121;
			cbHotelName.InputControlStyle = InputControlStyle.Standalone;
			cbHotelName.ItemStyle = ButtonStyle.ListItem;
			cbHotelName.Location = new System.Drawing.Point(8, 96);
			cbHotelName.Name = "cbHotelName";
			cbHotelName.PaletteMode = PaletteMode.Global;
			cbHotelName.Size = new System.Drawing.Size(235, 21);
			cbHotelName.StateCommon.Item.Content.ShortText.Prefix = PaletteTextHotkeyPrefix.Inherit;
			cbHotelName.TabIndex = 22;
			cbHotelName.SelectedIndexChanged += new EventHandler(cbHotelName_SelectedIndexChanged);
			//
			// label15
			//
			label15.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			label15.LabelStyle = LabelStyle.NormalControl;
			label15.Location = new System.Drawing.Point(7, 79);
			label15.Name = "label15";
			label15.PaletteMode = PaletteMode.Global;
			label15.Size = new System.Drawing.Size(97, 18);
			label15.StateCommon.ShortText.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			label15.StateNormal.ShortText.Color1 = System.Drawing.Color.Navy;
			label15.TabIndex = 23;
			label15.TabStop = false;
			label15.Text = "Chain or Name:";
			label15.Values.ExtraText = "";
			label15.Values.Image = null;
			label15.Values.Text = "Chain or Name:";
			//
			// label13
			//
			label13.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			label13.LabelStyle = LabelStyle.NormalControl;
			label13.Location = new System.Drawing.Point(8, 29);
			label13.Name = "label13";
			label13.PaletteMode = PaletteMode.Global;
			label13.Size = new System.Drawing.Size(53, 18);
			label13.StateCommon.ShortText.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			label13.StateNormal.ShortText.Color1 = System.Drawing.Color.Navy;
			label13.TabIndex = 21;
			label13.TabStop = false;
			label13.Text = "Rooms:";
			label13.Values.ExtraText = "";
			label13.Values.Image = null;
			label13.Values.Text = "Rooms:";
			//
			// cbHotelLocation
			//
			cbHotelLocation.DropBackStyle = PaletteBackStyle.ControlClient;
			cbHotelLocation.DropButtonStyle = ButtonStyle.InputControl;
			cbHotelLocation.DropDownStyle = ComboBoxStyle.DropDownList;
			cbHotelLocation.DropDownWidth = 121;
			cbHotelLocation.InputControlStyle = InputControlStyle.Standalone;
			cbHotelLocation.ItemStyle = ButtonStyle.ListItem;
			cbHotelLocation.Location = new System.Drawing.Point(79, 56);
			cbHotelLocation.Name = "cbHotelLocation";
			cbHotelLocation.PaletteMode = PaletteMode.Global;
			cbHotelLocation.Size = new System.Drawing.Size(164, 21);
			cbHotelLocation.TabIndex = 21;
			//
			// label14
			//
			label14.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			label14.LabelStyle = LabelStyle.NormalControl;
			label14.Location = new System.Drawing.Point(6, 57);
			label14.Name = "label14";
			label14.PaletteMode = PaletteMode.Global;
			label14.Size = new System.Drawing.Size(68, 18);
			label14.StateCommon.ShortText.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			label14.StateNormal.ShortText.Color1 = System.Drawing.Color.Navy;
			label14.TabIndex = 19;
			label14.TabStop = false;
			label14.Text = "Find Near:";
			label14.Values.ExtraText = "";
			label14.Values.Image = null;
			label14.Values.Text = "Find Near:";
			//
			// panelPrefCar
			//
			panelPrefCar.Controls.Add(cbCarType);
			panelPrefCar.Controls.Add(label16);
			panelPrefCar.Controls.Add(checkBoxCar);
			panelPrefCar.Dock = DockStyle.Fill;
			panelPrefCar.Location = new System.Drawing.Point(518, 4);
			panelPrefCar.Name = "panelPrefCar";
			panelPrefCar.Size = new System.Drawing.Size(165, 123);
			panelPrefCar.TabIndex = 2;
			//
			// cbCarType
			//
			cbCarType.DropBackStyle = PaletteBackStyle.ControlClient;
			cbCarType.DropButtonStyle = ButtonStyle.InputControl;
			cbCarType.DropDownStyle = ComboBoxStyle.DropDownList;
			cbCarType.DropDownWidth = 121;
			cbCarType.InputControlStyle = InputControlStyle.Standalone;
			cbCarType.ItemStyle = ButtonStyle.ListItem;
			cbCarType.Location = new System.Drawing.Point(47, 28);
			cbCarType.Name = "cbCarType";
			cbCarType.PaletteMode = PaletteMode.Global;
			cbCarType.Size = new System.Drawing.Size(111, 21);
			cbCarType.TabIndex = 23;
			//
			// label16
			//
			label16.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			label16.LabelStyle = LabelStyle.NormalControl;
			label16.Location = new System.Drawing.Point(3, 29);
			label16.Name = "label16";
			label16.PaletteMode = PaletteMode.Global;
			label16.Size = new System.Drawing.Size(39, 20);
			label16.StateNormal.ShortText.Color1 = System.Drawing.Color.Navy;
			label16.TabIndex = 19;
			label16.TabStop = false;
			label16.Text = "Type:";
			label16.Values.ExtraText = "";
			label16.Values.Image = null;
			label16.Values.Text = "Type:";
			//
			// groupTop
			//
			groupTop.Dock = DockStyle.Fill;
			groupTop.GroupBackStyle = PaletteBackStyle.HeaderPrimary;
			groupTop.GroupBorderStyle = PaletteBorderStyle.ControlClient;
			groupTop.Location = new System.Drawing.Point(3, 3);
			groupTop.Name = "groupTop";
			groupTop.PaletteMode = PaletteMode.Global;
			groupTop.Panel.Controls.Add(tableLayoutPanelTop);
			groupTop.Size = new System.Drawing.Size(687, 36);
			groupTop.TabIndex = 1;
			//
			// tableLayoutPanelTop
			//
			tableLayoutPanelTop.AutoSize = true;
			tableLayoutPanelTop.AutoSizeMode = AutoSizeMode.GrowAndShrink;
			tableLayoutPanelTop.BackColor = System.Drawing.Color.Transparent;
			tableLayoutPanelTop.ColumnCount = 4;
			tableLayoutPanelTop.ColumnStyles.Add(new ColumnStyle());
			tableLayoutPanelTop.ColumnStyles.Add(new ColumnStyle());
			tableLayoutPanelTop.ColumnStyles.Add(new ColumnStyle());
			tableLayoutPanelTop.ColumnStyles.Add(new ColumnStyle());
			tableLayoutPanelTop.Controls.Add(kryptonPanel4, 3, 0);
			tableLayoutPanelTop.Controls.Add(kryptonPanel3, 2, 0);
			tableLayoutPanelTop.Controls.Add(kryptonPanel2, 1, 0);
			tableLayoutPanelTop.Controls.Add(kryptonPanel1, 0, 0);
			tableLayoutPanelTop.Dock = DockStyle.Fill;
			tableLayoutPanelTop.Location = new System.Drawing.Point(0, 0);
			tableLayoutPanelTop.Name = "tableLayoutPanelTop";
			tableLayoutPanelTop.RowCount = 1;
			tableLayoutPanelTop.RowStyles.Add(new RowStyle());
			tableLayoutPanelTop.Size = new System.Drawing.Size(685, 34);
			tableLayoutPanelTop.TabIndex = 1;
			//
			// kryptonPanel4
			//
			kryptonPanel4.AutoSize = true;
			kryptonPanel4.AutoSizeMode = AutoSizeMode.GrowAndShrink;
			kryptonPanel4.Controls.Add(cbTripType);
			kryptonPanel4.Dock = DockStyle.Fill;
			kryptonPanel4.Location = new System.Drawing.Point(472, 0);
			kryptonPanel4.Margin = new Padding(0);
			kryptonPanel4.Name = "kryptonPanel4";
			kryptonPanel4.PaletteMode = PaletteMode.Global;
			kryptonPanel4.PanelBackStyle = PaletteBackStyle.PanelClient;
			kryptonPanel4.Size = new System.Drawing.Size(213, 34);
			kryptonPanel4.StateCommon.Color1 = System.Drawing.Color.Transparent;
			kryptonPanel4.TabIndex = 3;
			//
			// cbTripType
			//
			cbTripType.DropBackStyle = PaletteBackStyle.ControlClient;
			cbTripType.DropButtonStyle = ButtonStyle.InputControl;
			cbTripType.DropDownStyle = ComboBoxStyle.DropDownList;
			cbTripType.DropDownWidth = 80;
			cbTripType.InputControlStyle = InputControlStyle.Standalone;
			cbTripType.ItemStyle = ButtonStyle.ListItem;
			cbTripType.Location = new System.Drawing.Point(3, 7);
			cbTripType.Name = "cbTripType";
			cbTripType.PaletteMode = PaletteMode.Global;
			cbTripType.Size = new System.Drawing.Size(103, 21);
			cbTripType.TabIndex = 3;
			cbTripType.SelectedIndexChanged += new EventHandler(cbTripType_SelectedIndexChanged);
			//
			// kryptonPanel3
			//
			kryptonPanel3.AutoSize = true;
			kryptonPanel3.AutoSizeMode = AutoSizeMode.GrowAndShrink;
			kryptonPanel3.Controls.Add(kryptonLabel2);
			kryptonPanel3.Dock = DockStyle.Fill;
			kryptonPanel3.Location = new System.Drawing.Point(431, 0);
			kryptonPanel3.Margin = new Padding(0);
			kryptonPanel3.Name = "kryptonPanel3";
			kryptonPanel3.PaletteMode = PaletteMode.Global;
			kryptonPanel3.PanelBackStyle = PaletteBackStyle.PanelClient;
			kryptonPanel3.Size = new System.Drawing.Size(41, 34);
			kryptonPanel3.StateCommon.Color1 = System.Drawing.Color.Transparent;
			kryptonPanel3.TabIndex = 2;
			//
			// kryptonLabel2
			//
			kryptonLabel2.LabelStyle = LabelStyle.NormalControl;
			kryptonLabel2.Location = new System.Drawing.Point(-1, 4);
			kryptonLabel2.Name = "kryptonLabel2";
			kryptonLabel2.PaletteMode = PaletteMode.Global;
			kryptonLabel2.Size = new System.Drawing.Size(39, 27);
			kryptonLabel2.StateCommon.ShortText.Font = new System.Drawing.Font("Segoe UI", 12.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			kryptonLabel2.TabIndex = 16;
			kryptonLabel2.TabStop = false;
			kryptonLabel2.Text = "is a";
			kryptonLabel2.Values.ExtraText = "";
			kryptonLabel2.Values.Image = null;
			kryptonLabel2.Values.Text = "is a";
			//
			// kryptonPanel2
			//
			kryptonPanel2.AutoSize = true;
			kryptonPanel2.AutoSizeMode = AutoSizeMode.GrowAndShrink;
			kryptonPanel2.Controls.Add(txtBoxSubject);
			kryptonPanel2.Dock = DockStyle.Fill;
			kryptonPanel2.Location = new System.Drawing.Point(147, 0);
			kryptonPanel2.Margin = new Padding(0);
			kryptonPanel2.Name = "kryptonPanel2";
			kryptonPanel2.PaletteMode = PaletteMode.Global;
			kryptonPanel2.PanelBackStyle = PaletteBackStyle.PanelClient;
			kryptonPanel2.Size = new System.Drawing.Size(284, 34);
			kryptonPanel2.StateCommon.Color1 = System.Drawing.Color.Transparent;
			kryptonPanel2.TabIndex = 1;
			//
			// txtBoxSubject
			//
			txtBoxSubject.InputControlStyle = InputControlStyle.Standalone;
			txtBoxSubject.Location = new System.Drawing.Point(3, 7);
			txtBoxSubject.Name = "txtBoxSubject";
			txtBoxSubject.PaletteMode = PaletteMode.Global;
			txtBoxSubject.Size = new System.Drawing.Size(278, 20);
			txtBoxSubject.StateCommon.Border.DrawBorders = PaletteDrawBorders.All;
			txtBoxSubject.TabIndex = 2;
			//
			// kryptonPanel1
			//
			kryptonPanel1.AutoSize = true;
			kryptonPanel1.AutoSizeMode = AutoSizeMode.GrowAndShrink;
			kryptonPanel1.Controls.Add(kryptonLabel3);
			kryptonPanel1.Dock = DockStyle.Fill;
			kryptonPanel1.Location = new System.Drawing.Point(0, 0);
			kryptonPanel1.Margin = new Padding(0);
			kryptonPanel1.Name = "kryptonPanel1";
			kryptonPanel1.PaletteMode = PaletteMode.Global;
			kryptonPanel1.PanelBackStyle = PaletteBackStyle.PanelClient;
			kryptonPanel1.Size = new System.Drawing.Size(147, 34);
			kryptonPanel1.StateCommon.Color1 = System.Drawing.Color.Transparent;
			kryptonPanel1.TabIndex = 0;
			//
			// kryptonLabel3
			//
			kryptonLabel3.LabelStyle = LabelStyle.NormalControl;
			kryptonLabel3.Location = new System.Drawing.Point(3, 4);
			kryptonLabel3.Name = "kryptonLabel3";
			kryptonLabel3.PaletteMode = PaletteMode.Global;
			kryptonLabel3.Size = new System.Drawing.Size(141, 27);
			kryptonLabel3.StateCommon.ShortText.Font = new System.Drawing.Font("Segoe UI", 12.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			kryptonLabel3.TabIndex = 27;
			kryptonLabel3.TabStop = false;
			kryptonLabel3.Text = "This trip named";
			kryptonLabel3.Values.ExtraText = "";
			kryptonLabel3.Values.Image = null;
			kryptonLabel3.Values.Text = "This trip named";
			//
			// splitContainerFromTo
			//
			splitContainerFromTo.ContainerBackStyle = PaletteBackStyle.ControlClient;
			splitContainerFromTo.Cursor = Cursors.Default;
			splitContainerFromTo.Dock = DockStyle.Fill;
			splitContainerFromTo.Location = new System.Drawing.Point(3, 45);
			splitContainerFromTo.Name = "splitContainerFromTo";
			splitContainerFromTo.Orientation = Orientation.Horizontal;
			splitContainerFromTo.PaletteMode = PaletteMode.Global;
			splitContainerFromTo.Panel1.Controls.Add(hdrGroupFrom);
			splitContainerFromTo.Panel1.PaletteMode = PaletteMode.Global;
			splitContainerFromTo.Panel1.PanelBackStyle = PaletteBackStyle.ControlClient;
			splitContainerFromTo.Panel1.StateCommon.Color1 = System.Drawing.SystemColors.Control;
			splitContainerFromTo.Panel1MinSize = 31;
			splitContainerFromTo.Panel2.Controls.Add(hdrGroupTo);
			splitContainerFromTo.Panel2.PaletteMode = PaletteMode.Global;
			splitContainerFromTo.Panel2.PanelBackStyle = PaletteBackStyle.ControlClient;
			splitContainerFromTo.Panel2.StateCommon.Color1 = System.Drawing.SystemColors.Control;
			splitContainerFromTo.Panel2MinSize = 31;
			splitContainerFromTo.SeparatorStyle = SeparatorStyle.LowProfile;
			splitContainerFromTo.Size = new System.Drawing.Size(687, 329);
			splitContainerFromTo.SplitterDistance = 148;
			splitContainerFromTo.StateCommon.Back.Color1 = System.Drawing.SystemColors.Control;
			splitContainerFromTo.StateCommon.Back.Color2 = System.Drawing.SystemColors.Control;
			splitContainerFromTo.StateCommon.Separator.Back.Color1 = System.Drawing.SystemColors.Control;
			splitContainerFromTo.StateCommon.Separator.Back.Color2 = System.Drawing.SystemColors.Control;
			splitContainerFromTo.TabIndex = 11;
			//
			// hdrGroupFrom
			//
			hdrGroupFrom.AutoCollapseArrow = false;
			hdrGroupFrom.AutoSize = true;
			hdrGroupFrom.ButtonSpecs.AddRange(new ButtonSpecHeaderGroup[] { buttonSpecFromUpDn });
			hdrGroupFrom.CollapseTarget = HeaderGroupCollapsedTarget.CollapsedToPrimary;
			hdrGroupFrom.Cursor = Cursors.Default;
			hdrGroupFrom.Dock = DockStyle.Fill;
			hdrGroupFrom.GroupBackStyle = PaletteBackStyle.ControlClient;
			hdrGroupFrom.GroupBorderStyle = PaletteBorderStyle.ControlClient;
			hdrGroupFrom.HeaderStylePrimary = HeaderStyle.Primary;
			hdrGroupFrom.HeaderStyleSecondary = HeaderStyle.Secondary;
			hdrGroupFrom.HeaderVisibleSecondary = false;
			hdrGroupFrom.Location = new System.Drawing.Point(0, 0);
			hdrGroupFrom.Name = "hdrGroupFrom";
			hdrGroupFrom.PaletteMode = PaletteMode.Global;
			hdrGroupFrom.Panel.Controls.Add(locFrom);
			hdrGroupFrom.Size = new System.Drawing.Size(687, 148);
			hdrGroupFrom.StateCommon.Back.Color1 = System.Drawing.Color.Transparent;
			hdrGroupFrom.StateCommon.Border.Color1 = System.Drawing.Color.DarkGray;
			hdrGroupFrom.StateCommon.Border.DrawBorders = PaletteDrawBorders.None;
			hdrGroupFrom.StateCommon.HeaderPrimary.Content.LongText.Color1 = System.Drawing.Color.FromArgb(21, 66, 139);
			hdrGroupFrom.StateCommon.HeaderPrimary.Content.LongText.Font = new System.Drawing.Font("Segoe UI", 13.5F, System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Underline, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			hdrGroupFrom.StateCommon.HeaderPrimary.Content.LongText.TextH = PaletteRelativeAlign.Near;
			hdrGroupFrom.StateCommon.HeaderPrimary.Content.LongText.TextV = PaletteRelativeAlign.Center;
			hdrGroupFrom.TabIndex = 6;
			hdrGroupFrom.Text = " From";
			hdrGroupFrom.ValuesPrimary.Description = "";
			hdrGroupFrom.ValuesPrimary.Heading = " From";
			hdrGroupFrom.ValuesPrimary.Image = Resources.flagGreen;
			hdrGroupFrom.ValuesSecondary.Description = "";
			hdrGroupFrom.ValuesSecondary.Heading = "Description";
			hdrGroupFrom.ValuesSecondary.Image = null;
			hdrGroupFrom.MouseMove += new MouseEventHandler(hdrGroup_MouseMove);
			hdrGroupFrom.MouseClick += new MouseEventHandler(hdrGroup_Click);
			//
			// buttonSpecFromUpDn
			//
			buttonSpecFromUpDn.Edge = PaletteRelativeEdgeAlign.Inherit;
			buttonSpecFromUpDn.ExtraText = "";
			buttonSpecFromUpDn.Image = null;
			buttonSpecFromUpDn.Orientation = PaletteButtonOrientation.Inherit;
			buttonSpecFromUpDn.Text = "";
			buttonSpecFromUpDn.Type = PaletteButtonSpecStyle.ArrowUp;
			buttonSpecFromUpDn.UniqueName = "99014F9E7BE74E8D99014F9E7BE74E8D";
			buttonSpecFromUpDn.Click += new EventHandler(buttonSpecFromToUpDn_Click);
			//
			// locFrom
			//
			locFrom.AccessibleRole = AccessibleRole.None;
			locFrom.Dock = DockStyle.Fill;
			locFrom.Location = new System.Drawing.Point(0, 0);
			locFrom.Margin = new Padding(0);
			locFrom.MultiSelect = true;
			locFrom.Name = "locFrom";
			locFrom.SearchLabelText = "Origin Address or Airport:";
			locFrom.Size = new System.Drawing.Size(687, 117);
			locFrom.TabIndex = 6;
			locFrom.UserSearched = false;
			//
			// hdrGroupTo
			//
			hdrGroupTo.AccessibleDescription = "";
			hdrGroupTo.AutoCollapseArrow = false;
			hdrGroupTo.AutoSize = true;
			hdrGroupTo.ButtonSpecs.AddRange(new ButtonSpecHeaderGroup[] { buttonSpecToUpDn });
			hdrGroupTo.CollapseTarget = HeaderGroupCollapsedTarget.CollapsedToPrimary;
			hdrGroupTo.Dock = DockStyle.Fill;
			hdrGroupTo.GroupBackStyle = PaletteBackStyle.ControlClient;
			hdrGroupTo.GroupBorderStyle = PaletteBorderStyle.ControlClient;
			hdrGroupTo.HeaderStylePrimary = HeaderStyle.Primary;
			hdrGroupTo.HeaderStyleSecondary = HeaderStyle.Secondary;
			hdrGroupTo.HeaderVisibleSecondary = false;
			hdrGroupTo.Location = new System.Drawing.Point(0, 0);
			hdrGroupTo.Name = "hdrGroupTo";
			hdrGroupTo.PaletteMode = PaletteMode.Global;
			hdrGroupTo.Panel.Controls.Add(locTo);
			hdrGroupTo.Size = new System.Drawing.Size(687, 176);
			hdrGroupTo.StateCommon.Back.Color1 = System.Drawing.Color.Transparent;
			hdrGroupTo.StateCommon.Border.Color1 = System.Drawing.Color.DarkGray;
			hdrGroupTo.StateCommon.Border.DrawBorders = PaletteDrawBorders.None;
			hdrGroupTo.StateCommon.HeaderPrimary.Content.LongText.Color1 = System.Drawing.Color.FromArgb(21, 66, 139);
			hdrGroupTo.StateCommon.HeaderPrimary.Content.LongText.Font = new System.Drawing.Font("Segoe UI", 13.5F, System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Underline, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			hdrGroupTo.StateCommon.HeaderPrimary.Content.LongText.TextH = PaletteRelativeAlign.Near;
			hdrGroupTo.StateCommon.HeaderPrimary.Content.LongText.TextV = PaletteRelativeAlign.Center;
			hdrGroupTo.TabIndex = 7;
			hdrGroupTo.Text = " To";
			hdrGroupTo.ValuesPrimary.Description = "";
			hdrGroupTo.ValuesPrimary.Heading = " To";
			hdrGroupTo.ValuesPrimary.Image = Resources.flagCheckered;
			hdrGroupTo.ValuesSecondary.Description = "";
			hdrGroupTo.ValuesSecondary.Heading = "Description";
			hdrGroupTo.ValuesSecondary.Image = null;
			hdrGroupTo.MouseMove += new MouseEventHandler(hdrGroup_MouseMove);
			hdrGroupTo.MouseClick += new MouseEventHandler(hdrGroup_Click);
			//
			// buttonSpecToUpDn
			//
			buttonSpecToUpDn.Edge = PaletteRelativeEdgeAlign.Inherit;
			buttonSpecToUpDn.ExtraText = "";
			buttonSpecToUpDn.Image = null;
			buttonSpecToUpDn.Orientation = PaletteButtonOrientation.Inherit;
			buttonSpecToUpDn.Text = "";
			buttonSpecToUpDn.Type = PaletteButtonSpecStyle.ArrowUp;
			buttonSpecToUpDn.UniqueName = "3153810DD89447CB3153810DD89447CB";
			buttonSpecToUpDn.Click += new EventHandler(buttonSpecFromToUpDn_Click);
			//
			// locTo
			//
			locTo.AccessibleRole = AccessibleRole.None;
			locTo.Dock = DockStyle.Fill;
			locTo.Location = new System.Drawing.Point(0, 0);
			locTo.Margin = new Padding(0);
			locTo.MultiSelect = true;
			locTo.Name = "locTo";
			locTo.SearchLabelText = "Destination Address or Airport:";
			locTo.Size = new System.Drawing.Size(687, 145);
			locTo.TabIndex = 7;
			locTo.UserSearched = false;
			//
			// tableSchedTravler
			//
			tableSchedTravler.AutoSize = true;
			tableSchedTravler.AutoSizeMode = AutoSizeMode.GrowAndShrink;
			tableSchedTravler.ColumnCount = 2;
			tableSchedTravler.ColumnStyles.Add(new ColumnStyle());
			tableSchedTravler.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
			tableSchedTravler.Controls.Add(hdrGroupTraveler, 0, 0);
			tableSchedTravler.Controls.Add(hdrGroupSchedule, 1, 0);
			tableSchedTravler.Dock = DockStyle.Fill;
			tableSchedTravler.Location = new System.Drawing.Point(0, 377);
			tableSchedTravler.Margin = new Padding(0);
			tableSchedTravler.Name = "tableSchedTravler";
			tableSchedTravler.RowCount = 1;
			tableSchedTravler.RowStyles.Add(new RowStyle());
			tableSchedTravler.Size = new System.Drawing.Size(693, 103);
			tableSchedTravler.TabIndex = 12;
			//
			// hdrGroupTraveler
			//
			hdrGroupTraveler.AutoCollapseArrow = false;
			hdrGroupTraveler.AutoSize = true;
			hdrGroupTraveler.ButtonSpecs.AddRange(new ButtonSpecHeaderGroup[] { buttonSpecTravelerUpDn });
			hdrGroupTraveler.CollapseTarget = HeaderGroupCollapsedTarget.CollapsedToPrimary;
			hdrGroupTraveler.Dock = DockStyle.Fill;
			hdrGroupTraveler.GroupBackStyle = PaletteBackStyle.ControlClient;
			hdrGroupTraveler.GroupBorderStyle = PaletteBorderStyle.ControlClient;
			hdrGroupTraveler.HeaderStylePrimary = HeaderStyle.Primary;
			hdrGroupTraveler.HeaderStyleSecondary = HeaderStyle.Secondary;
			hdrGroupTraveler.HeaderVisibleSecondary = false;
			hdrGroupTraveler.Location = new System.Drawing.Point(3, 3);
			hdrGroupTraveler.Name = "hdrGroupTraveler";
			hdrGroupTraveler.PaletteMode = PaletteMode.Global;
			hdrGroupTraveler.Panel.Controls.Add(panelTravelers);
			hdrGroupTraveler.Size = new System.Drawing.Size(202, 97);
			hdrGroupTraveler.StateCommon.Back.Color1 = System.Drawing.Color.Transparent;
			hdrGroupTraveler.StateCommon.Border.Color1 = System.Drawing.Color.DarkGray;
			hdrGroupTraveler.StateCommon.Border.DrawBorders = PaletteDrawBorders.All;
			hdrGroupTraveler.TabIndex = 8;
			hdrGroupTraveler.Text = " Travelers";
			hdrGroupTraveler.ValuesPrimary.Description = "";
			hdrGroupTraveler.ValuesPrimary.Heading = " Travelers";
			hdrGroupTraveler.ValuesPrimary.Image = Resources.account16;
			hdrGroupTraveler.ValuesSecondary.Description = "";
			hdrGroupTraveler.ValuesSecondary.Heading = "Description";
			hdrGroupTraveler.ValuesSecondary.Image = null;
			hdrGroupTraveler.MouseMove += new MouseEventHandler(hdrGroup_MouseMove);
			hdrGroupTraveler.MouseClick += new MouseEventHandler(hdrGroup_Click);
			//
			// buttonSpecTravelerUpDn
			//
			buttonSpecTravelerUpDn.Edge = PaletteRelativeEdgeAlign.Inherit;
			buttonSpecTravelerUpDn.ExtraText = "";
			buttonSpecTravelerUpDn.Image = null;
			buttonSpecTravelerUpDn.Orientation = PaletteButtonOrientation.Inherit;
			buttonSpecTravelerUpDn.Text = "";
			buttonSpecTravelerUpDn.Type = PaletteButtonSpecStyle.ArrowUp;
			buttonSpecTravelerUpDn.UniqueName = "D49CB65DFCB74F44D49CB65DFCB74F44";
			buttonSpecTravelerUpDn.Click += new EventHandler(buttonSpecUpDn_Click);
			//
			// panelTravelers
			//
			panelTravelers.AutoSize = true;
			panelTravelers.AutoSizeMode = AutoSizeMode.GrowAndShrink;
			panelTravelers.Controls.Add(kryptonLabel4);
			panelTravelers.Controls.Add(cbSeniors);
			panelTravelers.Controls.Add(cbAdults);
			panelTravelers.Controls.Add(kryptonLabel6);
			panelTravelers.Controls.Add(cbMinors);
			panelTravelers.Controls.Add(kryptonLabel5);
			panelTravelers.Location = new System.Drawing.Point(0, 0);
			panelTravelers.Margin = new Padding(0);
			panelTravelers.Name = "panelTravelers";
			panelTravelers.Size = new System.Drawing.Size(202, 61);
			panelTravelers.TabIndex = 18;
			//
			// kryptonLabel4
			//
			kryptonLabel4.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			kryptonLabel4.LabelStyle = LabelStyle.NormalControl;
			kryptonLabel4.Location = new System.Drawing.Point(10, 2);
			kryptonLabel4.Name = "kryptonLabel4";
			kryptonLabel4.PaletteMode = PaletteMode.Global;
			kryptonLabel4.Size = new System.Drawing.Size(50, 31);
			kryptonLabel4.StateCommon.ShortText.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			kryptonLabel4.StateNormal.ShortText.Color1 = System.Drawing.Color.Navy;
			kryptonLabel4.TabIndex = 15;
			kryptonLabel4.TabStop = false;
			kryptonLabel4.Text = "Adults\r\n(18-64)";
			kryptonLabel4.Values.ExtraText = "";
			kryptonLabel4.Values.Image = null;
			kryptonLabel4.Values.Text = "Adults\r\n(18-64)";
			//
			// cbSeniors
			//
			cbSeniors.DropBackStyle = PaletteBackStyle.ControlClient;
			cbSeniors.DropButtonStyle = ButtonStyle.InputControl;
			cbSeniors.DropDownHeight = 222;
			cbSeniors.DropDownStyle = ComboBoxStyle.DropDownList;
			cbSeniors.DropDownWidth = 47;
			cbSeniors.InputControlStyle = InputControlStyle.Standalone;
			cbSeniors.ItemStyle = ButtonStyle.ListItem;
			cbSeniors.Location = new System.Drawing.Point(139, 37);
			cbSeniors.MaxDropDownItems = 11;
			cbSeniors.Name = "cbSeniors";
			cbSeniors.PaletteMode = PaletteMode.Global;
			cbSeniors.Size = new System.Drawing.Size(47, 21);
			cbSeniors.TabIndex = 10;
			//
			// cbAdults
			//
			cbAdults.DropBackStyle = PaletteBackStyle.ControlClient;
			cbAdults.DropButtonStyle = ButtonStyle.InputControl;
			cbAdults.DropDownHeight = 222;
			cbAdults.DropDownStyle = ComboBoxStyle.DropDownList;
			cbAdults.DropDownWidth = 47;
			cbAdults.InputControlStyle = InputControlStyle.Standalone;
			cbAdults.ItemStyle = ButtonStyle.ListItem;
			cbAdults.Location = new System.Drawing.Point(10, 37);
			cbAdults.MaxDropDownItems = 11;
			cbAdults.Name = "cbAdults";
			cbAdults.PaletteMode = PaletteMode.Global;
			cbAdults.Size = new System.Drawing.Size(47, 21);
			cbAdults.TabIndex = 8;
			//
			// kryptonLabel6
			//
			kryptonLabel6.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			kryptonLabel6.LabelStyle = LabelStyle.NormalControl;
			kryptonLabel6.Location = new System.Drawing.Point(136, 2);
			kryptonLabel6.Name = "kryptonLabel6";
			kryptonLabel6.PaletteMode = PaletteMode.Global;
			kryptonLabel6.Size = new System.Drawing.Size(52, 31);
			kryptonLabel6.StateCommon.ShortText.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			kryptonLabel6.StateNormal.ShortText.Color1 = System.Drawing.Color.Navy;
			kryptonLabel6.TabIndex = 17;
			kryptonLabel6.TabStop = false;
			kryptonLabel6.Text = "Seniors\r\n (65+)";
			kryptonLabel6.Values.ExtraText = "";
			kryptonLabel6.Values.Image = null;
			kryptonLabel6.Values.Text = "Seniors\r\n (65+)";
			//
			// cbMinors
			//
			cbMinors.DropBackStyle = PaletteBackStyle.ControlClient;
			cbMinors.DropButtonStyle = ButtonStyle.InputControl;
			cbMinors.DropDownHeight = 222;
			cbMinors.DropDownStyle = ComboBoxStyle.DropDownList;
			cbMinors.DropDownWidth = 47;
			cbMinors.InputControlStyle = InputControlStyle.Standalone;
			cbMinors.ItemStyle = ButtonStyle.ListItem;
			cbMinors.Location = new System.Drawing.Point(74, 37);
			cbMinors.MaxDropDownItems = 11;
			cbMinors.Name = "cbMinors";
			cbMinors.PaletteMode = PaletteMode.Global;
			cbMinors.Size = new System.Drawing.Size(47, 21);
			cbMinors.TabIndex = 9;
			//
			// kryptonLabel5
			//
			kryptonLabel5.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			kryptonLabel5.LabelStyle = LabelStyle.NormalControl;
			kryptonLabel5.Location = new System.Drawing.Point(75, 2);
			kryptonLabel5.Name = "kryptonLabel5";
			kryptonLabel5.PaletteMode = PaletteMode.Global;
			kryptonLabel5.Size = new System.Drawing.Size(48, 31);
			kryptonLabel5.StateCommon.ShortText.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			kryptonLabel5.StateNormal.ShortText.Color1 = System.Drawing.Color.Navy;
			kryptonLabel5.TabIndex = 16;
			kryptonLabel5.TabStop = false;
			kryptonLabel5.Text = "Minors \r\n(2-17)";
			kryptonLabel5.Values.ExtraText = "";
			kryptonLabel5.Values.Image = null;
			kryptonLabel5.Values.Text = "Minors \r\n(2-17)";
			//
			// hdrGroupSchedule
			//
			hdrGroupSchedule.AutoCollapseArrow = false;
			hdrGroupSchedule.AutoSize = true;
			hdrGroupSchedule.ButtonSpecs.AddRange(new ButtonSpecHeaderGroup[] { buttonSpecScheduleUpDn });
			hdrGroupSchedule.CollapseTarget = HeaderGroupCollapsedTarget.CollapsedToPrimary;
			hdrGroupSchedule.Dock = DockStyle.Fill;
			hdrGroupSchedule.GroupBackStyle = PaletteBackStyle.ControlClient;
			hdrGroupSchedule.GroupBorderStyle = PaletteBorderStyle.ControlClient;
			hdrGroupSchedule.HeaderStylePrimary = HeaderStyle.Primary;
			hdrGroupSchedule.HeaderStyleSecondary = HeaderStyle.Secondary;
			hdrGroupSchedule.HeaderVisibleSecondary = false;
			hdrGroupSchedule.Location = new System.Drawing.Point(211, 3);
			hdrGroupSchedule.Name = "hdrGroupSchedule";
			hdrGroupSchedule.PaletteMode = PaletteMode.Global;
			hdrGroupSchedule.Panel.Controls.Add(tableSchedOut);
			hdrGroupSchedule.Panel.Controls.Add(tableSchedIn);
			hdrGroupSchedule.Size = new System.Drawing.Size(479, 97);
			hdrGroupSchedule.StateCommon.Back.Color1 = System.Drawing.Color.Transparent;
			hdrGroupSchedule.StateCommon.Border.Color1 = System.Drawing.Color.DarkGray;
			hdrGroupSchedule.StateCommon.Border.DrawBorders = PaletteDrawBorders.All;
			hdrGroupSchedule.TabIndex = 11;
			hdrGroupSchedule.Text = " Schedule";
			hdrGroupSchedule.ValuesPrimary.Description = "";
			hdrGroupSchedule.ValuesPrimary.Heading = " Schedule";
			hdrGroupSchedule.ValuesPrimary.Image = Resources.clock;
			hdrGroupSchedule.ValuesSecondary.Description = "";
			hdrGroupSchedule.ValuesSecondary.Heading = "Description";
			hdrGroupSchedule.ValuesSecondary.Image = null;
			hdrGroupSchedule.MouseMove += new MouseEventHandler(hdrGroup_MouseMove);
			hdrGroupSchedule.MouseClick += new MouseEventHandler(hdrGroup_Click);
			//
			// buttonSpecScheduleUpDn
			//
			buttonSpecScheduleUpDn.Edge = PaletteRelativeEdgeAlign.Inherit;
			buttonSpecScheduleUpDn.ExtraText = "";
			buttonSpecScheduleUpDn.Image = null;
			buttonSpecScheduleUpDn.Orientation = PaletteButtonOrientation.Inherit;
			buttonSpecScheduleUpDn.Text = "";
			buttonSpecScheduleUpDn.Type = PaletteButtonSpecStyle.ArrowUp;
			buttonSpecScheduleUpDn.UniqueName = "D49CB65DFCB74F44D49CB65DFCB74F44";
			buttonSpecScheduleUpDn.Click += new EventHandler(buttonSpecUpDn_Click);
			//
			// tableSchedOut
			//
			tableSchedOut.AutoSize = true;
			tableSchedOut.AutoSizeMode = AutoSizeMode.GrowAndShrink;
			tableSchedOut.ColumnCount = 5;
			tableSchedOut.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 60F));
			tableSchedOut.ColumnStyles.Add(new ColumnStyle());
			tableSchedOut.ColumnStyles.Add(new ColumnStyle());
			tableSchedOut.ColumnStyles.Add(new ColumnStyle());
			tableSchedOut.ColumnStyles.Add(new ColumnStyle());
			tableSchedOut.Controls.Add(cbEndTime, 4, 0);
			tableSchedOut.Controls.Add(labelSchedTimeOut, 3, 0);
			tableSchedOut.Controls.Add(dtPickerEnd, 2, 0);
			tableSchedOut.Controls.Add(cbDstDepArv, 1, 0);
			tableSchedOut.Controls.Add(labelSchedOut, 0, 0);
			tableSchedOut.Dock = DockStyle.Top;
			tableSchedOut.Location = new System.Drawing.Point(0, 31);
			tableSchedOut.Margin = new Padding(0);
			tableSchedOut.Name = "tableSchedOut";
			tableSchedOut.Padding = new Padding(3, 0, 3, 4);
			tableSchedOut.RowCount = 1;
			tableSchedOut.RowStyles.Add(new RowStyle());
			tableSchedOut.Size = new System.Drawing.Size(477, 35);
			tableSchedOut.TabIndex = 9;
			//
			// cbEndTime
			//
			cbEndTime.AutoCompleteMode = AutoCompleteMode.Append;
			cbEndTime.AutoCompleteSource = AutoCompleteSource.ListItems;
			cbEndTime.DropBackStyle = PaletteBackStyle.ControlClient;
			cbEndTime.DropButtonStyle = ButtonStyle.InputControl;
			cbEndTime.DropDownHeight = 106;
			cbEndTime.DropDownWidth = 80;
			cbEndTime.FormattingEnabled = true;
			cbEndTime.InputControlStyle = InputControlStyle.Standalone;
			cbEndTime.ItemStyle = ButtonStyle.ListItem;
			cbEndTime.Location = new System.Drawing.Point(356, 7);
			cbEndTime.Margin = new Padding(3, 7, 3, 3);
			cbEndTime.Name = "cbEndTime";
			cbEndTime.PaletteMode = PaletteMode.Global;
			cbEndTime.Size = new System.Drawing.Size(86, 21);
			cbEndTime.TabIndex = 23;
			//
			// labelSchedTimeOut
			//
			labelSchedTimeOut.Dock = DockStyle.Fill;
			labelSchedTimeOut.LabelStyle = LabelStyle.NormalControl;
			labelSchedTimeOut.Location = new System.Drawing.Point(271, 7);
			labelSchedTimeOut.Margin = new Padding(3, 7, 0, 3);
			labelSchedTimeOut.Name = "labelSchedTimeOut";
			labelSchedTimeOut.PaletteMode = PaletteMode.Global;
			labelSchedTimeOut.Size = new System.Drawing.Size(82, 21);
			labelSchedTimeOut.StateCommon.ShortText.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			labelSchedTimeOut.StateCommon.ShortText.TextH = PaletteRelativeAlign.Far;
			labelSchedTimeOut.StateNormal.ShortText.Color1 = System.Drawing.Color.Navy;
			labelSchedTimeOut.TabIndex = 22;
			labelSchedTimeOut.TabStop = false;
			labelSchedTimeOut.Text = "Car Drop-off:";
			labelSchedTimeOut.Values.ExtraText = "";
			labelSchedTimeOut.Values.Image = null;
			labelSchedTimeOut.Values.Text = "Car Drop-off:";
			//
			// dtPickerEnd
			//
			dtPickerEnd.CalendarDayOfWeekStyle = ButtonStyle.CalendarDay;
			dtPickerEnd.CalendarDayStyle = ButtonStyle.CalendarDay;
			dtPickerEnd.CalendarHeaderStyle = HeaderStyle.Calendar;
			dtPickerEnd.CalendarShowTodayCircle = false;
			dtPickerEnd.CalendarTodayDate = new DateTime(2009, 3, 23, 0, 0, 0, 0);
			dtPickerEnd.CustomFormat = "ddd MM/dd/yy";
			dtPickerEnd.DropButtonStyle = ButtonStyle.InputControl;
			dtPickerEnd.Format = DateTimePickerFormat.Custom;
			dtPickerEnd.Images.Common = Resources.cal16;
			dtPickerEnd.InputControlStyle = InputControlStyle.Standalone;
			dtPickerEnd.Location = new System.Drawing.Point(142, 7);
			dtPickerEnd.Margin = new Padding(3, 7, 3, 3);
			dtPickerEnd.MinDate = new DateTime(2000, 1, 1, 0, 0, 0, 0);
			dtPickerEnd.Name = "dtPickerEnd";
			dtPickerEnd.ShowCheckBox = true;
			dtPickerEnd.Size = new System.Drawing.Size(123, 21);
			dtPickerEnd.TabIndex = 21;
			dtPickerEnd.UpDownButtonStyle = ButtonStyle.InputControl;
			dtPickerEnd.ValueChanged += new EventHandler(dateTimePicker_ValueChanged);
			//
			// cbDstDepArv
			//
			cbDstDepArv.DropBackStyle = PaletteBackStyle.ControlClient;
			cbDstDepArv.DropButtonStyle = ButtonStyle.InputControl;
			cbDstDepArv.DropDownStyle = ComboBoxStyle.DropDownList;
			cbDstDepArv.DropDownWidth = 77;
			cbDstDepArv.InputControlStyle = InputControlStyle.Standalone;
			cbDstDepArv.ItemStyle = ButtonStyle.ListItem;
			cbDstDepArv.Location = new System.Drawing.Point(66, 7);
			cbDstDepArv.Margin = new Padding(3, 7, 3, 3);
			cbDstDepArv.Name = "cbDstDepArv";
			cbDstDepArv.PaletteMode = PaletteMode.Global;
			cbDstDepArv.Size = new System.Drawing.Size(70, 21);
			cbDstDepArv.TabIndex = 20;
			//
			// labelSchedOut
			//
			labelSchedOut.Dock = DockStyle.Fill;
			labelSchedOut.LabelStyle = LabelStyle.NormalControl;
			labelSchedOut.Location = new System.Drawing.Point(6, 7);
			labelSchedOut.Margin = new Padding(3, 7, 0, 3);
			labelSchedOut.Name = "labelSchedOut";
			labelSchedOut.PaletteMode = PaletteMode.Global;
			labelSchedOut.Size = new System.Drawing.Size(57, 21);
			labelSchedOut.StateCommon.ShortText.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			labelSchedOut.StateCommon.ShortText.TextH = PaletteRelativeAlign.Far;
			labelSchedOut.StateNormal.ShortText.Color1 = System.Drawing.Color.Navy;
			labelSchedOut.TabIndex = 19;
			labelSchedOut.TabStop = false;
			labelSchedOut.Text = "Return:";
			labelSchedOut.Values.ExtraText = "";
			labelSchedOut.Values.Image = null;
			labelSchedOut.Values.Text = "Return:";
			//
			// tableSchedIn
			//
			tableSchedIn.AutoSize = true;
			tableSchedIn.AutoSizeMode = AutoSizeMode.GrowAndShrink;
			tableSchedIn.ColumnCount = 5;
			tableSchedIn.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 60F));
			tableSchedIn.ColumnStyles.Add(new ColumnStyle());
			tableSchedIn.ColumnStyles.Add(new ColumnStyle());
			tableSchedIn.ColumnStyles.Add(new ColumnStyle());
			tableSchedIn.ColumnStyles.Add(new ColumnStyle());
			tableSchedIn.Controls.Add(labelSchedIn, 0, 0);
			tableSchedIn.Controls.Add(cbOrgDepArv, 1, 0);
			tableSchedIn.Controls.Add(dtPickerStart, 2, 0);
			tableSchedIn.Controls.Add(cbStartTime, 4, 0);
			tableSchedIn.Controls.Add(labelSchedTimeIn, 3, 0);
			tableSchedIn.Dock = DockStyle.Top;
			tableSchedIn.Location = new System.Drawing.Point(0, 0);
			tableSchedIn.Margin = new Padding(0);
			tableSchedIn.Name = "tableSchedIn";
			tableSchedIn.Padding = new Padding(3, 4, 3, 0);
			tableSchedIn.RowCount = 1;
			tableSchedIn.RowStyles.Add(new RowStyle());
			tableSchedIn.Size = new System.Drawing.Size(477, 31);
			tableSchedIn.TabIndex = 8;
			//
			// labelSchedIn
			//
			labelSchedIn.Dock = DockStyle.Fill;
			labelSchedIn.LabelStyle = LabelStyle.NormalControl;
			labelSchedIn.Location = new System.Drawing.Point(6, 7);
			labelSchedIn.Margin = new Padding(3, 3, 0, 3);
			labelSchedIn.Name = "labelSchedIn";
			labelSchedIn.PaletteMode = PaletteMode.Global;
			labelSchedIn.Size = new System.Drawing.Size(57, 21);
			labelSchedIn.StateCommon.ShortText.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			labelSchedIn.StateCommon.ShortText.TextH = PaletteRelativeAlign.Far;
			labelSchedIn.StateNormal.ShortText.Color1 = System.Drawing.Color.Navy;
			labelSchedIn.TabIndex = 15;
			labelSchedIn.TabStop = false;
			labelSchedIn.Text = "Leave:";
			labelSchedIn.Values.ExtraText = "";
			labelSchedIn.Values.Image = null;
			labelSchedIn.Values.Text = "Leave:";
			//
			// dtPickerStart
			//
			dtPickerStart.CalendarDayOfWeekStyle = ButtonStyle.CalendarDay;
			dtPickerStart.CalendarDayStyle = ButtonStyle.CalendarDay;
			dtPickerStart.CalendarHeaderStyle = HeaderStyle.Calendar;
			dtPickerStart.CalendarShowTodayCircle = false;
			dtPickerStart.CalendarTodayDate = new DateTime(2009, 3, 23, 0, 0, 0, 0);
			dtPickerStart.CustomFormat = "ddd MM/dd/yy";
			dtPickerStart.DropButtonStyle = ButtonStyle.InputControl;
			dtPickerStart.Format = DateTimePickerFormat.Custom;
			dtPickerStart.Images.Common = Resources.cal16;
			dtPickerStart.InputControlStyle = InputControlStyle.Standalone;
			dtPickerStart.Location = new System.Drawing.Point(142, 7);
			dtPickerStart.MinDate = new DateTime(2000, 1, 1, 0, 0, 0, 0);
			dtPickerStart.Name = "dtPickerStart";
			dtPickerStart.ShowCheckBox = true;
			dtPickerStart.Size = new System.Drawing.Size(123, 21);
			dtPickerStart.TabIndex = 12;
			dtPickerStart.UpDownButtonStyle = ButtonStyle.InputControl;
			dtPickerStart.ValueChanged += new EventHandler(dateTimePicker_ValueChanged);
			dtPickerStart.CheckedChanged += new EventHandler(dtPicker_CheckedChanged);
			//
			// cbStartTime
			//
			cbStartTime.AutoCompleteMode = AutoCompleteMode.Append;
			cbStartTime.AutoCompleteSource = AutoCompleteSource.ListItems;
			cbStartTime.DropBackStyle = PaletteBackStyle.ControlClient;
			cbStartTime.DropButtonStyle = ButtonStyle.InputControl;
			cbStartTime.DropDownHeight = 106;
			cbStartTime.DropDownWidth = 80;
			cbStartTime.FormattingEnabled = true;
			cbStartTime.InputControlStyle = InputControlStyle.Standalone;
			cbStartTime.ItemStyle = ButtonStyle.ListItem;
			cbStartTime.Location = new System.Drawing.Point(352, 7);
			cbStartTime.Name = "cbStartTime";
			cbStartTime.PaletteMode = PaletteMode.Global;
			cbStartTime.Size = new System.Drawing.Size(86, 21);
			cbStartTime.TabIndex = 13;
			cbStartTime.Validating += new System.ComponentModel.CancelEventHandler(cbTime_Validating);
			//
			// labelSchedTimeIn
			//
			labelSchedTimeIn.Dock = DockStyle.Fill;
			labelSchedTimeIn.LabelStyle = LabelStyle.NormalControl;
			labelSchedTimeIn.Location = new System.Drawing.Point(271, 7);
			labelSchedTimeIn.Margin = new Padding(3, 3, 0, 3);
			labelSchedTimeIn.Name = "labelSchedTimeIn";
			labelSchedTimeIn.PaletteMode = PaletteMode.Global;
			labelSchedTimeIn.Size = new System.Drawing.Size(78, 21);
			labelSchedTimeIn.StateCommon.ShortText.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			labelSchedTimeIn.StateCommon.ShortText.TextH = PaletteRelativeAlign.Far;
			labelSchedTimeIn.StateNormal.ShortText.Color1 = System.Drawing.Color.Navy;
			labelSchedTimeIn.TabIndex = 17;
			labelSchedTimeIn.TabStop = false;
			labelSchedTimeIn.Text = "Car Pick-up:";
			labelSchedTimeIn.Values.ExtraText = "";
			labelSchedTimeIn.Values.Image = null;
			labelSchedTimeIn.Values.Text = "Car Pick-up:";
			//
			// tableButtons
			//
			tableButtons.AutoSize = true;
			tableButtons.ColumnCount = 8;
			tableButtons.ColumnStyles.Add(new ColumnStyle());
			tableButtons.ColumnStyles.Add(new ColumnStyle());
			tableButtons.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
			tableButtons.ColumnStyles.Add(new ColumnStyle());
			tableButtons.ColumnStyles.Add(new ColumnStyle());
			tableButtons.ColumnStyles.Add(new ColumnStyle());
			tableButtons.ColumnStyles.Add(new ColumnStyle());
			tableButtons.ColumnStyles.Add(new ColumnStyle());
			tableButtons.Controls.Add(cbAlacarte, 1, 0);
			tableButtons.Controls.Add(btnCancel, 7, 0);
			tableButtons.Controls.Add(btnOK, 6, 0);
			tableButtons.Controls.Add(labelBookingMode, 0, 0);
			tableButtons.Controls.Add(btnFeedBack, 3, 0);
			tableButtons.Controls.Add(btnBack, 4, 0);
			tableButtons.Controls.Add(btnAddCity, 5, 0);
			tableButtons.Dock = DockStyle.Fill;
			tableButtons.Location = new System.Drawing.Point(0, 648);
			tableButtons.Margin = new Padding(0);
			tableButtons.Name = "tableButtons";
			tableButtons.RowCount = 1;
			tableButtons.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
			tableButtons.Size = new System.Drawing.Size(693, 35);
			tableButtons.TabIndex = 18;
			//
			// btnBack
			//
			btnBack.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			btnBack.Location = new System.Drawing.Point(364, 6);
			btnBack.Margin = new Padding(3, 6, 3, 6);
			btnBack.Name = "btnBack";
			btnBack.Size = new System.Drawing.Size(75, 23);
			btnBack.TabIndex = 28;
			btnBack.Text = "<< Back";
			btnBack.UseVisualStyleBackColor = true;
			btnBack.Click += new EventHandler(btnBack_Click);
			//
			// btnAddCity
			//
			btnAddCity.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			btnAddCity.Location = new System.Drawing.Point(445, 6);
			btnAddCity.Margin = new Padding(3, 6, 3, 6);
			btnAddCity.Name = "btnAddCity";
			btnAddCity.Size = new System.Drawing.Size(75, 23);
			btnAddCity.TabIndex = 29;
			btnAddCity.Text = ">> Add City";
			btnAddCity.UseVisualStyleBackColor = true;
			btnAddCity.Click += new EventHandler(btnAddCity_Click);
			//
			// toolTip1
			//
			toolTip1.AutoPopDelay = 7500;
			toolTip1.InitialDelay = 500;
			toolTip1.ReshowDelay = 100;
			//
			// FormTravelBook
			//
			AutoScaleMode = AutoScaleMode.None;
			AutoScroll = true;
			CancelButton = btnCancel;
			ClientSize = new System.Drawing.Size(693, 683);
			Controls.Add(tableMain);
			Icon = Resources.velmerex;
			Name = "FormTravelBook";
			StartPosition = FormStartPosition.CenterParent;
			Text = "Create a new Travel Event";
			Load += new EventHandler(FormTravelBook_Load);
			Shown += new EventHandler(FormTravelBook_Shown);
			tableMain.ResumeLayout(false);
			tableMain.PerformLayout();
			((System.ComponentModel.ISupportInitialize)hdrGroupPref.Panel).EndInit();
			hdrGroupPref.Panel.ResumeLayout(false);
			hdrGroupPref.Panel.PerformLayout();
			((System.ComponentModel.ISupportInitialize)hdrGroupPref).EndInit();
			hdrGroupPref.ResumeLayout(false);
			tablePref.ResumeLayout(false);
			panelPrefAir.ResumeLayout(false);
			panelPrefAir.PerformLayout();
			panelPrefHotel.ResumeLayout(false);
			panelPrefHotel.PerformLayout();
			panelPrefCar.ResumeLayout(false);
			panelPrefCar.PerformLayout();
			((System.ComponentModel.ISupportInitialize)groupTop.Panel).EndInit();
			groupTop.Panel.ResumeLayout(false);
			groupTop.Panel.PerformLayout();
			((System.ComponentModel.ISupportInitialize)groupTop).EndInit();
			groupTop.ResumeLayout(false);
			tableLayoutPanelTop.ResumeLayout(false);
			tableLayoutPanelTop.PerformLayout();
			((System.ComponentModel.ISupportInitialize)kryptonPanel4).EndInit();
			kryptonPanel4.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)kryptonPanel3).EndInit();
			kryptonPanel3.ResumeLayout(false);
			kryptonPanel3.PerformLayout();
			((System.ComponentModel.ISupportInitialize)kryptonPanel2).EndInit();
			kryptonPanel2.ResumeLayout(false);
			kryptonPanel2.PerformLayout();
			((System.ComponentModel.ISupportInitialize)kryptonPanel1).EndInit();
			kryptonPanel1.ResumeLayout(false);
			kryptonPanel1.PerformLayout();
			((System.ComponentModel.ISupportInitialize)splitContainerFromTo.Panel1).EndInit();
			splitContainerFromTo.Panel1.ResumeLayout(false);
			splitContainerFromTo.Panel1.PerformLayout();
			((System.ComponentModel.ISupportInitialize)splitContainerFromTo.Panel2).EndInit();
			splitContainerFromTo.Panel2.ResumeLayout(false);
			splitContainerFromTo.Panel2.PerformLayout();
			((System.ComponentModel.ISupportInitialize)splitContainerFromTo).EndInit();
			splitContainerFromTo.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)hdrGroupFrom.Panel).EndInit();
			hdrGroupFrom.Panel.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)hdrGroupFrom).EndInit();
			hdrGroupFrom.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)hdrGroupTo.Panel).EndInit();
			hdrGroupTo.Panel.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)hdrGroupTo).EndInit();
			hdrGroupTo.ResumeLayout(false);
			tableSchedTravler.ResumeLayout(false);
			tableSchedTravler.PerformLayout();
			((System.ComponentModel.ISupportInitialize)hdrGroupTraveler.Panel).EndInit();
			hdrGroupTraveler.Panel.ResumeLayout(false);
			hdrGroupTraveler.Panel.PerformLayout();
			((System.ComponentModel.ISupportInitialize)hdrGroupTraveler).EndInit();
			hdrGroupTraveler.ResumeLayout(false);
			panelTravelers.ResumeLayout(false);
			panelTravelers.PerformLayout();
			((System.ComponentModel.ISupportInitialize)hdrGroupSchedule.Panel).EndInit();
			hdrGroupSchedule.Panel.ResumeLayout(false);
			hdrGroupSchedule.Panel.PerformLayout();
			((System.ComponentModel.ISupportInitialize)hdrGroupSchedule).EndInit();
			hdrGroupSchedule.ResumeLayout(false);
			tableSchedOut.ResumeLayout(false);
			tableSchedOut.PerformLayout();
			tableSchedIn.ResumeLayout(false);
			tableSchedIn.PerformLayout();
			tableButtons.ResumeLayout(false);
			tableButtons.PerformLayout();
			ResumeLayout(false);
			PerformLayout();
			}
		}
	}
