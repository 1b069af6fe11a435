using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using ComponentFactory.Krypton.Toolkit;
using SelvoTix.Maps;

namespace SelvoTix
{
    /// <summary>
    /// The trip request: one leg (CtrlTravelPrefs) per city, each with its destination, flight,
    /// hotel and car, and one booking mode for the trip. One leg is a round trip or a one-way
    /// trip; a multi-city trip adds a leg per city. The location boxes of all legs search in one
    /// shared location finder that drops down below the box.
    /// </summary>
    public partial class FormTravelBook3 : Form
    {
        #region Properties

        public TripChangeType ChangeType {
            get { return changeType; }
        }

        /// <summary>The preferences of the legs, in order; read from the legs on OK.</summary>
        public List<TravelEventPreference> TravelEventPreferences {
            get { return travPrefs; }
        }

        public List<CtrlTravelPrefs> CtrlTravPrefList {
            get { return ctrlTravPrefList; }
        }

        public ToolStripDropDown TsDropDown {
            get { return tsDropDown; }
        }

        public LocationFinder LocFinderDropDown {
            get { return locFinderDropDown; }
        }

        /// <summary>Started by typing in a location box (its Tag); on its tick that box is searched.</summary>
        public Timer TimerDropDown {
            get { return timerDropDown; }
        }

        public Control TableContent {
            get { return tableContent; }
        }

        #endregion

        #region Locals

        private TripChangeType changeType;
        private TravelEventPreference defaultPreferences;
        private List<TravelEventPreference> travPrefs = new List<TravelEventPreference>();
        private List<CtrlTravelPrefs> ctrlTravPrefList = new List<CtrlTravelPrefs>();
        // The location box that the drop-down searches for.
        private KryptonTextBox dropDownTextBox;

        #endregion

        #region Constructors

        /// <summary>The trip for one appointment: its flight, car and hotel times come from the appointment.</summary>
        public FormTravelBook3(TravelEventPreference pref, TripChangeType changeType)
            : this(new TravelEventPreference[] { pref }, changeType)
        {
            PropagateApptTimesToFch(pref, pref);
            ctrlTravPrefList[0].TravelPreferences = pref;
        }

        /// <summary>Several preferences make a multi-city trip, one leg each.</summary>
        public FormTravelBook3(TravelEventPreference[] prefs, TripChangeType changeType)
        {
            InitializeComponent();
            this.changeType = changeType;
            Text = changeType == TripChangeType.MoveTravel ? "Change your Travel" : "Create a new Travel Event";
            toolTipInfo.SetToolTip(cmbBoxBookingMode, Resources.ToolTipBookMode);
            defaultPreferences = TravelEventPreference.Default();
            travPrefs.AddRange(prefs);
            // Index 0 ("Menu") is a la carte. It is set before the legs, which fix it for a
            // multi-city trip.
            cmbBoxBookingMode.SelectedIndex = prefs[0].Alacarte ? 0 : 1;

            // All legs are listed before the first is bound: a multi-city first leg counts the
            // legs to know whether it is also the last.
            for (int i = 0; i < prefs.Length; i++)
                AddLegCtrl();
            TripType firstType = prefs.Length > 1 ? TripType.MultiCityPrimary :
                prefs[0].Air && prefs[0].Air_OneWay ? TripType.OneWay : TripType.RoundTrip;
            for (int i = 0; i < prefs.Length; i++)
                ctrlTravPrefList[i].InitializeCtrl(prefs[i], defaultPreferences, i, this, i == 0 ? firstType :
                    i == prefs.Length - 1 ? TripType.MultiCitySecondaryEnd : TripType.MultiCitySecondary);
        }

        #endregion

        #region Static

        /// <summary>
        /// Fills the flight, car and hotel times of dst that are not set from the appointment of
        /// src: the outbound flight arrives the traveler's arrival buffer before the appointment
        /// starts, the return leaves the return buffer after it ends, and car and hotel cover the
        /// same span. For example, 10:00-16:00 with buffers of 2 and 1 hours gives 08:00-17:00.
        /// </summary>
        public static void PropagateApptTimesToFch(TravelEventPreference src, TravelEventPreference dst)
        {
            if (src.Appt_StartTime == DateTime.MinValue || src.Appt_EndTime == DateTime.MinValue) return;
            TravelEventPreference defPrefs = TravelEventPreference.Default();
            DateTime start = src.Appt_StartTime.AddMinutes(-defPrefs.Air_BufArvMins);
            DateTime end = src.Appt_EndTime.AddMinutes(defPrefs.Air_BufReturnMins);
            if (dst.Air_DateTimeIn == DateTime.MinValue) dst.Air_DateTimeIn = start;
            if (dst.Air_DateTimeOut == DateTime.MinValue) dst.Air_DateTimeOut = end;
            if (dst.Auto_DateTimeIn == DateTime.MinValue) dst.Auto_DateTimeIn = start;
            if (dst.Auto_DateTimeOut == DateTime.MinValue) dst.Auto_DateTimeOut = end;
            if (dst.Hotel_DateTimeIn == DateTime.MinValue) dst.Hotel_DateTimeIn = start;
            if (dst.Hotel_DateTimeOut == DateTime.MinValue) dst.Hotel_DateTimeOut = end;
        }

        /// <summary>A date without a time of day ("Anytime") gets the given hour; other times stay.</summary>
        public static DateTime AddHoursIfTimeOfDayIsMidnight(DateTime dt, int hours)
        {
            return dt.TimeOfDay == TimeSpan.Zero ? dt.AddHours(hours) : dt;
        }

        #endregion

        #region Legs

        private CtrlTravelPrefs AddLegCtrl()
        {
            CtrlTravelPrefs ctrl = new CtrlTravelPrefs();
            ctrl.BtnAddCity.Click += btnAddCity_Click;
            ctrlTravPrefList.Add(ctrl);
            tableContent.Controls.Add(ctrl);
            return ctrl;
        }

        /// <summary>
        /// Adds a city after the last leg, once that leg is complete. The new leg copies it and
        /// flies on from its destination airports; its destination is still to choose.
        /// </summary>
        private void btnAddCity_Click(object sender, EventArgs e)
        {
            CtrlTravelPrefs last = ctrlTravPrefList[ctrlTravPrefList.Count - 1];
            string errormsg = last.ValidateData();
            if (errormsg != null) {
                ShowToolTip(errormsg + " before adding a city.", 4000);
                return;
            }
            TravelEventPreference pref = new TravelEventPreference(last.TravelPreferences);
            pref.Air_AirportDep = pref.Air_AirportArv;
            pref.Air_AirportArv = new TravelService.Airport[0];
            pref.Auto_LocationPickup = pref.Auto_LocationDropoff = null;
            pref.Travel_Dest = new KmlData();
            pref.Appt_Subject = string.Empty;

            SuspendLayout();
            last.CurrentTripType = last.Index == 0 ? TripType.MultiCityPrimary : TripType.MultiCitySecondary;
            travPrefs.Add(pref);
            AddLegCtrl().InitializeCtrl(pref, defaultPreferences, ctrlTravPrefList.Count - 1, this, TripType.MultiCitySecondaryEnd);
            ResumeLayout();
            ctrlTravPrefList[ctrlTravPrefList.Count - 1].SelectDestinationTextBox();
        }

        /// <summary>Removes a leg of a multi-city trip; the trip keeps at least one.</summary>
        public void RemoveLeg(CtrlTravelPrefs ctrl)
        {
            if (ctrlTravPrefList.Count == 1) {
                ShowToolTip("A trip has at least one city.", 3000);
                return;
            }
            SuspendLayout();
            int index = ctrlTravPrefList.IndexOf(ctrl);
            ctrlTravPrefList.RemoveAt(index);
            travPrefs.RemoveAt(index);
            tableContent.Controls.Remove(ctrl);
            ctrl.Dispose();
            // The legs are numbered anew; the first and the last get their multi-city types.
            int count = ctrlTravPrefList.Count;
            for (int i = 0; i < count; i++) {
                ctrlTravPrefList[i].Index = i;
                if (i == 0)
                    ctrlTravPrefList[i].CurrentTripType = count == 1 ? TripType.MultiCityPrimaryEnd : TripType.MultiCityPrimary;
                else
                    ctrlTravPrefList[i].CurrentTripType = i == count - 1 ? TripType.MultiCitySecondaryEnd : TripType.MultiCitySecondary;
            }
            ResumeLayout();
        }

        /// <summary>Leaving multi-city mode drops all legs but the first; the user confirms when there are any.</summary>
        public bool PromptUserForMultiCityModeExit()
        {
            if (ctrlTravPrefList.Count <= 1) return true;
            return MessageBox.Show(this, "Only the first city is kept when you leave the multi-city trip. Continue?",
                Text, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes;
        }

        public void RemoveAllButOne()
        {
            SuspendLayout();
            while (ctrlTravPrefList.Count > 1) {
                CtrlTravelPrefs ctrl = ctrlTravPrefList[ctrlTravPrefList.Count - 1];
                ctrlTravPrefList.Remove(ctrl);
                travPrefs.RemoveAt(travPrefs.Count - 1);
                tableContent.Controls.Remove(ctrl);
                ctrl.Dispose();
            }
            ResumeLayout();
        }

        /// <summary>Each leg of a multi-city trip is booked from the menu, so the mode is fixed then.</summary>
        public void UpdateBookingModeComboBox(bool isMultiCity)
        {
            if (isMultiCity) cmbBoxBookingMode.SelectedIndex = 0;
            cmbBoxBookingMode.Enabled = !isMultiCity;
        }

        /// <summary>The form grows and shrinks with its legs up to the screen's height; beyond it they scroll.</summary>
        public void tableContent_SizeChanged(object sender, EventArgs e)
        {
            int height = tableContent.Height + panelTop.Height + panelButtons.Height + Height - ClientSize.Height;
            Height = Math.Min(height, Screen.FromControl(this).WorkingArea.Height);
        }

        #endregion

        #region Location drop-down

        /// <summary>
        /// Shows the location finder below the box, searching for the box's text. A box keeps the
        /// finder's results while its text is the one searched last; another box closes the
        /// drop-down for the first (which takes what was chosen) and searches anew.
        /// </summary>
        public void ShowDropDown(KryptonTextBox txtBox)
        {
            timerDropDown.Stop();
            if (tsDropDown.Visible && txtBox != dropDownTextBox) tsDropDown.Close();
            LocFinderTextBoxTag tag = txtBox.Tag as LocFinderTextBoxTag;
            string text = tag.SearchText;
            if (string.IsNullOrEmpty(text) && tag.SelectedAirports != null && tag.SelectedAirports.Count > 0)
                text = tag.SelectedAirports[0].AirportCode;
            if (txtBox != dropDownTextBox || locFinderDropDown.Text != (text ?? string.Empty)) {
                dropDownTextBox = txtBox;
                // A flight may leave from or go to several airports; a car has one place.
                CtrlTravelPrefs leg = ctrlTravPrefList.Find(c => c.Contains(txtBox));
                locFinderDropDown.MultiSelect = !leg.CtrlCarPrefs.Contains(txtBox);
                locFinderDropDown.SetLocation(text, tag.SelectedAirports == null ? null : tag.SelectedAirports.ToArray());
            }
            if (!tsDropDown.Visible) tsDropDown.Show(txtBox, new Point(0, txtBox.Height));
            txtBox.Focus();
        }

        /// <summary>
        /// The box takes what was chosen in the finder: the city, its chosen airports and the
        /// closest one. The finder's placeholder (nothing searched, or the geocoder's error) leaves
        /// the box without a location. A destination gives the flight its arrival airports when
        /// it has none yet.
        /// </summary>
        private void tsDropDown_Closed(object sender, ToolStripDropDownClosedEventArgs e)
        {
            if (dropDownTextBox == null) return;
            LocFinderTextBoxTag tag = dropDownTextBox.Tag as LocFinderTextBoxTag;
            KmlData city = locFinderDropDown.SelectedCity;
            bool found = city != null && (locFinderDropDown.Airports.Length > 0 || city.accuracy != -1);
            tag.SelectedLocation = found ? city : null;
            tag.SelectedTravelServiceLocation = found ? locFinderDropDown.SelectedTravelServiceLocation : null;
            tag.SelectedAirports = new List<TravelService.Airport>(locFinderDropDown.SelectedTravelServiceAirports);
            tag.ClosestAirport = locFinderDropDown.ClosestAirport;

            CtrlTravelPrefs leg = ctrlTravPrefList.Find(c => c.Contains(dropDownTextBox));
            if (leg == null) return;
            LocFinderTextBoxTag flightToTag = leg.CtrlAirPrefs.TxtBoxFlightTo.Tag as LocFinderTextBoxTag;
            if (dropDownTextBox == leg.TxtBoxDestination && flightToTag.SelectedAirports.Count == 0)
                flightToTag.SelectedAirports.AddRange(tag.SelectedAirports);
            leg.UpdateLocationTextBoxes();
        }

        private void timerDropDown_Tick(object sender, EventArgs e)
        {
            KryptonTextBox txtBox = timerDropDown.Tag as KryptonTextBox;
            timerDropDown.Stop();
            if (txtBox != null) ShowDropDown(txtBox);
        }

        #endregion

        #region Events

        /// <summary>Shows a note near the mouse for the given time, e.g. why a leg can't be collapsed.</summary>
        public void ShowToolTip(string text, int duration)
        {
            Point pt = PointToClient(Cursor.Position);
            toolTipInfo.Show(text, this, pt.X + 12, pt.Y + 12, duration);
        }

        /// <summary>Every leg must be complete; the first that is not is shown with its reason.</summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            foreach (CtrlTravelPrefs ctrl in ctrlTravPrefList) {
                string errormsg = ctrl.ValidateData();
                if (errormsg != null) {
                    ctrl.CollapsedState = CtrlTravPrefCollapsedState.Expanded;
                    ShowToolTip((ctrlTravPrefList.Count > 1 ? "City " + (ctrl.Index + 1) + ": " : "") + errormsg, 4000);
                    return;
                }
            }
            travPrefs.Clear();
            foreach (CtrlTravelPrefs ctrl in ctrlTravPrefList) {
                TravelEventPreference pref = ctrl.TravelPreferences;
                pref.Alacarte = cmbBoxBookingMode.SelectedIndex == 0;
                travPrefs.Add(pref);
            }
            DialogResult = DialogResult.OK;
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
        }

        private void FormTravelBook3_FormClosing(object sender, FormClosingEventArgs e)
        {
            timerDropDown.Stop();
            tsDropDown.Close();
        }

        #endregion
    }
}
