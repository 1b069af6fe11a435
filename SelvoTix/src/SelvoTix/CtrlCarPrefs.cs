/*
 * Builds a car-rental preferences panel where the location and time sections can each be collapsed
 * or open. A collapsed section shows a single checkbox and means the value is deduced; an open
 * section shows entry fields and means the user specifies it. Each section has two checkboxes: an
 * unchecked one in the collapsed panel and a checked one inside the entry panel. Checking the
 * first, or unchecking the second, swaps which panel is visible and updates the deduced flag. The
 * handler then snaps the box back to its resting state, and the shared skip flag swallows the echo
 * event that this reset raises. The LocationDeduced and TimeDeduced setters drive these same
 * handlers by toggling the right box, UpdateToPreviousUserGivenState favours the user's last click
 * or space-key choice over a supplied default, and VisualOrientation turns the vertical designer
 * layout into one row of five columns.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using ComponentFactory.Krypton.Toolkit;



namespace SelvoTix
{
    /// <summary>
    ///    A UserControl holding the car rental preferences of a trip: pick-up and
    ///    drop-off locations, dates/times and car type.
    /// </summary>
    ///
    ///    <remarks>
    ///        Location and time can each either be deduced (only a checkbox is shown)
    ///        or specified by the user (the entry fields are shown). The control also
    ///        supports a vertical and a horizontal layout.
    ///    </remarks>
    public class CtrlCarPrefs : UserControl
    {
        private System.ComponentModel.IContainer components;
        private ComponentFactory.Krypton.Toolkit.KryptonLabel lblType;
        private ComponentFactory.Krypton.Toolkit.KryptonComboBox cmbBoxType;
        private ComponentFactory.Krypton.Toolkit.KryptonComboBox cmbBoxTimeOfDayStart;
        /// <summary>
        /// Shown alone in the collapsed time panel and rests unchecked; checking it reveals the
        /// time entry fields through chkBoxSelectCustomCarTimes_CheckedChanged.
        /// </summary>
        private ComponentFactory.Krypton.Toolkit.KryptonCheckBox chkBoxSelectCustomCarTimes;
        private ComponentFactory.Krypton.Toolkit.KryptonLabel lblPickUp2;
        private ComponentFactory.Krypton.Toolkit.KryptonLabel lblDropOff2;
        private ComponentFactory.Krypton.Toolkit.KryptonBorderEdge border1;
        /// <summary>
        /// Start date of the rental; callers get it through DtPickerStart as a
        /// KryptonDateTimePicker, and the constructor puts a reference to this control in its Tag.
        /// </summary>
        private EldeniaDateTimePicker dtPickerStart;
        private EldeniaDateTimePicker dtPickerEnd;
        private ComponentFactory.Krypton.Toolkit.KryptonComboBox cmbBoxTimeOfDayEnd;
        private ComponentFactory.Krypton.Toolkit.KryptonBorderEdge border2;
        private System.Windows.Forms.TableLayoutPanel tableTime;
        /// <summary>
        /// Holds only chkBoxSelectCustomCarTimes; visible while the time is deduced and hidden
        /// while panelTime is shown.
        /// </summary>
        private ComponentFactory.Krypton.Toolkit.KryptonPanel panelChkBoxTime;
        /// <summary>
        /// Time entry area, hidden at start; it wraps panelTimeCenter so that whole block can be
        /// re-centred whenever this panel resizes.
        /// </summary>
        private ComponentFactory.Krypton.Toolkit.KryptonPanel panelTime;
        /// <summary>
        /// In the vertical layout it has five rows: location table, a 3-pixel border row, time
        /// table, another 3-pixel border row, and preferences. VisualOrientation rebuilds it as
        /// five columns for the horizontal layout.
        /// </summary>
        private System.Windows.Forms.TableLayoutPanel tableMain;
        private ComponentFactory.Krypton.Toolkit.KryptonPanel panelPreferences;
        private ComponentFactory.Krypton.Toolkit.KryptonPanel panelBorder2;
        private ComponentFactory.Krypton.Toolkit.KryptonPanel panelBorder1;
        /// <summary>
        /// Location counterpart of tableTime: row 0 holds the collapsed checkbox panel and row 1
        /// the entry panel.
        /// </summary>
        private System.Windows.Forms.TableLayoutPanel tableLocation;
        private ComponentFactory.Krypton.Toolkit.KryptonPanel panelLocation;
        private ComponentFactory.Krypton.Toolkit.KryptonTextBox txtBoxPickUp;
        private ComponentFactory.Krypton.Toolkit.KryptonLabel lblPickUp;
        private ComponentFactory.Krypton.Toolkit.KryptonLabel lblDropOff;
        private ComponentFactory.Krypton.Toolkit.KryptonTextBox txtBoxDropOff;
        private ComponentFactory.Krypton.Toolkit.KryptonPanel panelChkBoxLocation;
        private ComponentFactory.Krypton.Toolkit.KryptonCheckBox chkBoxSelectCustomCarLocations;
        private ComponentFactory.Krypton.Toolkit.ButtonSpecAny btnSpecPickUp;
        private ComponentFactory.Krypton.Toolkit.ButtonSpecAny btnSpecDropOff;
        private ComponentFactory.Krypton.Toolkit.KryptonLinkLabel linkLblMorePreferences;
        /// <summary>
        /// Sits inside the time entry panel and rests checked; unchecking it hides the entry fields
        /// and brings back the collapsed checkbox.
        /// </summary>
        private ComponentFactory.Krypton.Toolkit.KryptonCheckBox chkBoxSelectCustomCarTimes2;
        /// <summary>
        /// Location counterpart of chkBoxSelectCustomCarTimes2, resting checked inside
        /// panelLocationCenter.
        /// </summary>
        private ComponentFactory.Krypton.Toolkit.KryptonCheckBox chkBoxSelectCustomCarLocations2;
        private ComponentFactory.Krypton.Toolkit.KryptonPanel panelTimeCenter;
        private ComponentFactory.Krypton.Toolkit.KryptonPanel panelLocationCenter;

        /// <summary>
        ///   When check boxes are changed by the end user, they can signal that the
        ///   time/location should be deduced or not. A non touched state in addition to (not)
        ///   deduced define a <see cref="FchControlTouchedState"/>.
        /// </summary>
        private FchControlTouchedState locChkBoxTouchedByUser;

        /// <summary>
        ///   When check boxes are changed by the end user, they can signal that the
        ///   status of the time or location should be deduced or not. A (not) touched
        ///   <see cref="FchControlTouchedState"/> flag is used for each time and location checkbox.
        /// </summary>
        private FchControlTouchedState timeChkBoxTouchedByUser;

        /// <summary>
        ///   Is the location deduced as opposed to specified by the user?
        /// </summary>
        private bool locationDeduced;

        /// <summary>
        ///   Is the time deduced as opposed to specified by the user?
        /// </summary>
        private bool timeDeduced;

        /// <summary>
        ///   Horizontal/vertical alignment preference. This is needed to adjust the layout.
        /// </summary>
        private VisualOrientationType visualOrientation;

        /// <summary>
        ///    When a checkbox is reset programmatically, this flag prevents the event to be managed
        /// </summary>
        private bool skip;

        /// <summary>
        ///   Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Managed resources are released only on an explicit Dispose, not when called from a
            // finalizer.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }

            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary>
        ///   Required method for Designer support - do not modify
        ///   the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager CarPrefs_resources = new
                        System.ComponentModel.ComponentResourceManager(typeof(CtrlCarPrefs));
            this.lblType = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            this.cmbBoxType = new ComponentFactory.Krypton.Toolkit.KryptonComboBox();
            this.cmbBoxTimeOfDayStart = new ComponentFactory.Krypton.Toolkit.KryptonComboBox();
            this.chkBoxSelectCustomCarTimes = new ComponentFactory.Krypton.Toolkit.KryptonCheckBox();
            this.lblPickUp2 = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            this.lblDropOff2 = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            this.border1 = new ComponentFactory.Krypton.Toolkit.KryptonBorderEdge();
            this.cmbBoxTimeOfDayEnd = new ComponentFactory.Krypton.Toolkit.KryptonComboBox();
            this.border2 = new ComponentFactory.Krypton.Toolkit.KryptonBorderEdge();
            this.tableTime = new System.Windows.Forms.TableLayoutPanel();
            this.panelChkBoxTime = new ComponentFactory.Krypton.Toolkit.KryptonPanel();
            this.panelTime = new ComponentFactory.Krypton.Toolkit.KryptonPanel();
            this.panelTimeCenter = new ComponentFactory.Krypton.Toolkit.KryptonPanel();
            this.dtPickerEnd = new EldeniaDateTimePicker();
            this.dtPickerStart = new EldeniaDateTimePicker();
            this.chkBoxSelectCustomCarTimes2 = new ComponentFactory.Krypton.Toolkit.KryptonCheckBox();
            this.tableMain = new System.Windows.Forms.TableLayoutPanel();
            this.tableLocation = new System.Windows.Forms.TableLayoutPanel();
            this.panelChkBoxLocation = new ComponentFactory.Krypton.Toolkit.KryptonPanel();
            this.chkBoxSelectCustomCarLocations = new ComponentFactory.Krypton.Toolkit.KryptonCheckBox();
            this.panelLocation = new ComponentFactory.Krypton.Toolkit.KryptonPanel();
            this.panelLocationCenter = new ComponentFactory.Krypton.Toolkit.KryptonPanel();
            this.txtBoxDropOff = new ComponentFactory.Krypton.Toolkit.KryptonTextBox();
            this.btnSpecDropOff = new ComponentFactory.Krypton.Toolkit.ButtonSpecAny();
            this.txtBoxPickUp = new ComponentFactory.Krypton.Toolkit.KryptonTextBox();
            this.btnSpecPickUp = new ComponentFactory.Krypton.Toolkit.ButtonSpecAny();
            this.chkBoxSelectCustomCarLocations2 = new ComponentFactory.Krypton.Toolkit.KryptonCheckBox();
            this.lblPickUp = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            this.lblDropOff = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            this.panelPreferences = new ComponentFactory.Krypton.Toolkit.KryptonPanel();
            this.linkLblMorePreferences = new ComponentFactory.Krypton.Toolkit.KryptonLinkLabel();
            this.panelBorder2 = new ComponentFactory.Krypton.Toolkit.KryptonPanel();
            this.panelBorder1 = new ComponentFactory.Krypton.Toolkit.KryptonPanel();
            this.tableTime.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.panelChkBoxTime)).BeginInit();
            this.panelChkBoxTime.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.panelTime)).BeginInit();
            this.panelTime.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.panelTimeCenter)).BeginInit();
            this.panelTimeCenter.SuspendLayout();
            this.tableMain.SuspendLayout();
            this.tableLocation.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.panelChkBoxLocation)).BeginInit();
            this.panelChkBoxLocation.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.panelLocation)).BeginInit();
            this.panelLocation.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.panelLocationCenter)).BeginInit();
            this.panelLocationCenter.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.panelPreferences)).BeginInit();
            this.panelPreferences.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.panelBorder2)).BeginInit();
            this.panelBorder2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.panelBorder1)).BeginInit();
            this.panelBorder1.SuspendLayout();
            this.SuspendLayout();
            //
            // lblType
            //
            this.lblType.LabelStyle = ComponentFactory.Krypton.Toolkit.LabelStyle.NormalControl;
            this.lblType.Location = new System.Drawing.Point(19, 29);
            this.lblType.Name = "lblType";
            this.lblType.PaletteMode = ComponentFactory.Krypton.Toolkit.PaletteMode.Global;
            this.lblType.Size = new System.Drawing.Size(39, 20);
            this.lblType.StateCommon.ShortText.Font =
                    new System.Drawing.Font("Segoe UI", 12F,
            System.Drawing.FontStyle.Regular,
            System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.lblType.TabIndex = 2;
            this.lblType.Text = "Type:";
            this.lblType.Values.ExtraText = "";
            this.lblType.Values.Image = null;
            this.lblType.Values.Text = "Type:";
            //
            // cmbBoxType
            //
            this.cmbBoxType.DropBackStyle = ComponentFactory.Krypton.Toolkit.PaletteBackStyle.ControlClient;
            this.cmbBoxType.DropButtonStyle = ComponentFactory.Krypton.Toolkit.ButtonStyle.InputControl;
            this.cmbBoxType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbBoxType.DropDownWidth = 206;
            this.cmbBoxType.InputControlStyle = ComponentFactory.Krypton.Toolkit.InputControlStyle.Standalone;
            this.cmbBoxType.ItemStyle = ComponentFactory.Krypton.Toolkit.ButtonStyle.ListItem;
            this.cmbBoxType.Location = new System.Drawing.Point(65, 28);
            this.cmbBoxType.Name = "cmbBoxType";
            this.cmbBoxType.PaletteMode =
                    ComponentFactory.Krypton.Toolkit.PaletteMode.Global;
            this.cmbBoxType.Size = new System.Drawing.Size(108, 23);
            this.cmbBoxType.StateCommon.ComboBox.Content.Font =
                    new System.Drawing.Font("Segoe UI", 12F,
            System.Drawing.FontStyle.Regular,
            System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.cmbBoxType.StateCommon.Item.Content.ShortText.Font =
                    new System.Drawing.Font("Segoe UI", 12F,
            System.Drawing.FontStyle.Regular,
            System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.cmbBoxType.TabIndex = 7;
            //
            // cmbBoxTimeOfDayStart
            //
            this.cmbBoxTimeOfDayStart.DropBackStyle =
                    ComponentFactory.Krypton.Toolkit.PaletteBackStyle.ControlClient;
            this.cmbBoxTimeOfDayStart.DropButtonStyle =
                    ComponentFactory.Krypton.Toolkit.ButtonStyle.InputControl;
            this.cmbBoxTimeOfDayStart.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbBoxTimeOfDayStart.DropDownWidth = 206;
            this.cmbBoxTimeOfDayStart.InputControlStyle =
                    ComponentFactory.Krypton.Toolkit.InputControlStyle.Standalone;
            this.cmbBoxTimeOfDayStart.ItemStyle = ComponentFactory.Krypton.Toolkit.ButtonStyle.ListItem;
            this.cmbBoxTimeOfDayStart.Location = new System.Drawing.Point(197, 30);
            this.cmbBoxTimeOfDayStart.Name = "cmbBoxTimeOfDayStart";
            this.cmbBoxTimeOfDayStart.PaletteMode =
                    ComponentFactory.Krypton.Toolkit.PaletteMode.Global;
            this.cmbBoxTimeOfDayStart.Size = new System.Drawing.Size(80, 23);
            this.cmbBoxTimeOfDayStart.StateCommon.ComboBox.Content.Font =
                    new System.Drawing.Font("Segoe UI", 12F,
            System.Drawing.FontStyle.Regular,
            System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.cmbBoxTimeOfDayStart.StateCommon.Item.Content.ShortText.Font =
                    new System.Drawing.Font("Segoe UI", 12F,
            System.Drawing.FontStyle.Regular,
            System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.cmbBoxTimeOfDayStart.TabIndex = 26;
            //
            // chkBoxSelectCustomCarTimes
            //
            this.chkBoxSelectCustomCarTimes.LabelStyle = ComponentFactory.Krypton.Toolkit.LabelStyle.NormalControl;
            this.chkBoxSelectCustomCarTimes.Location = new System.Drawing.Point(12, 33);
            this.chkBoxSelectCustomCarTimes.Name = "chkBoxSelectCustomCarTimes";
            this.chkBoxSelectCustomCarTimes.PaletteMode =
                    ComponentFactory.Krypton.Toolkit.PaletteMode.Global;
            this.chkBoxSelectCustomCarTimes.Size = new System.Drawing.Size(277, 34);
            this.chkBoxSelectCustomCarTimes.StateCommon.Image.ImageH =
                    ComponentFactory.Krypton.Toolkit.PaletteRelativeAlign.Far;
            this.chkBoxSelectCustomCarTimes.StateCommon.ShortText.Font =
                    new System.Drawing.Font("Microsoft Sans Serif", 15F,
            System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.chkBoxSelectCustomCarTimes.TabIndex = 31;
            this.chkBoxSelectCustomCarTimes.Text = "Specify different car dates/times";
            this.chkBoxSelectCustomCarTimes.Values.ExtraText = "";
            this.chkBoxSelectCustomCarTimes.Values.Image = ((System.Drawing.Image)(Resources.IncludeCalendar));
            this.chkBoxSelectCustomCarTimes.Values.Text = "Specify different car dates/times";
            this.chkBoxSelectCustomCarTimes.Click +=
                    new System.EventHandler(this.chkBoxSelectCustomCarTimes_Click);
            this.chkBoxSelectCustomCarTimes.CheckedChanged +=
                    new System.EventHandler(this.chkBoxSelectCustomCarTimes_CheckedChanged);
            this.chkBoxSelectCustomCarTimes.KeyDown +=
                    new System.Windows.Forms.KeyEventHandler(this.chkBoxSelectCustomCarTimes_KeyDown);
            //
            // lblPickUp2
            //
            this.lblPickUp2.LabelStyle = ComponentFactory.Krypton.Toolkit.LabelStyle.NormalControl;
            this.lblPickUp2.Location = new System.Drawing.Point(8, 31);
            this.lblPickUp2.Name = "lblPickUp2";
            this.lblPickUp2.PaletteMode =
                    ComponentFactory.Krypton.Toolkit.PaletteMode.Global;
            this.lblPickUp2.Size = new System.Drawing.Size(54, 20);
            this.lblPickUp2.StateCommon.ShortText.Font =
                    new System.Drawing.Font("Segoe UI", 12F,
            System.Drawing.FontStyle.Regular,
            System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.lblPickUp2.TabIndex = 33;
            this.lblPickUp2.Text = "Pick-up:";
            this.lblPickUp2.Values.ExtraText = "";
            this.lblPickUp2.Values.Image = null;
            this.lblPickUp2.Values.Text = "Pick-up:";
            //
            // lblDropOff2
            //
            this.lblDropOff2.AccessibleRole = System.Windows.Forms.AccessibleRole.None;
            this.lblDropOff2.LabelStyle = ComponentFactory.Krypton.Toolkit.LabelStyle.NormalControl;
            this.lblDropOff2.Location = new System.Drawing.Point(1, 61);
            this.lblDropOff2.Name = "lblDropOff2";
            this.lblDropOff2.PaletteMode =
                    ComponentFactory.Krypton.Toolkit.PaletteMode.Global;
            this.lblDropOff2.Size = new System.Drawing.Size(61, 20);
            this.lblDropOff2.StateCommon.ShortText.Font =
                    new System.Drawing.Font("Segoe UI", 12F,
            System.Drawing.FontStyle.Regular,
            System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.lblDropOff2.TabIndex = 34;
            this.lblDropOff2.Text = "Drop-off:";
            this.lblDropOff2.Values.ExtraText = "";
            this.lblDropOff2.Values.Image = null;
            this.lblDropOff2.Values.Text = "Drop-off:";
            //
            // border1
            //
            this.border1.AutoSize = false;
            this.border1.BorderStyle = ComponentFactory.Krypton.Toolkit.PaletteBorderStyle.ControlClient;
            this.border1.Location = new System.Drawing.Point(7, 1);
            this.border1.Margin = new System.Windows.Forms.Padding(1);
            this.border1.Name = "border1";
            this.border1.PaletteMode = ComponentFactory.Krypton.Toolkit.PaletteMode.Global;
            this.border1.Size = new System.Drawing.Size(286, 1);
            this.border1.StateCommon.Color1 = System.Drawing.Color.FromArgb(((int)(((byte)(255)))),
                    ((int)(((byte)(192)))), ((int)(((byte)(128)))));
            this.border1.TabIndex = 35;
            this.border1.Text = "kryptonBorderEdge2";
            //
            // cmbBoxTimeOfDayEnd
            //
            this.cmbBoxTimeOfDayEnd.DropBackStyle =
                    ComponentFactory.Krypton.Toolkit.PaletteBackStyle.ControlClient;
            this.cmbBoxTimeOfDayEnd.DropButtonStyle =
                    ComponentFactory.Krypton.Toolkit.ButtonStyle.InputControl;
            this.cmbBoxTimeOfDayEnd.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbBoxTimeOfDayEnd.DropDownWidth = 206;
            this.cmbBoxTimeOfDayEnd.InputControlStyle =
                    ComponentFactory.Krypton.Toolkit.InputControlStyle.Standalone;
            this.cmbBoxTimeOfDayEnd.ItemStyle = ComponentFactory.Krypton.Toolkit.ButtonStyle.ListItem;
            this.cmbBoxTimeOfDayEnd.Location = new System.Drawing.Point(197, 60);
            this.cmbBoxTimeOfDayEnd.Name = "cmbBoxTimeOfDayEnd";
            this.cmbBoxTimeOfDayEnd.PaletteMode =
                    ComponentFactory.Krypton.Toolkit.PaletteMode.Global;
            this.cmbBoxTimeOfDayEnd.Size = new System.Drawing.Size(80, 23);
            this.cmbBoxTimeOfDayEnd.StateCommon.ComboBox.Content.Font =
                    new System.Drawing.Font("Segoe UI", 12F,
            System.Drawing.FontStyle.Regular,
            System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.cmbBoxTimeOfDayEnd.StateCommon.Item.Content.ShortText.Font =
                    new System.Drawing.Font("Segoe UI", 12F,
            System.Drawing.FontStyle.Regular,
             System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.cmbBoxTimeOfDayEnd.TabIndex = 38;
            //
            // border2
            //
            this.border2.AccessibleRole = System.Windows.Forms.AccessibleRole.None;
            this.border2.AutoSize = false;
            this.border2.BorderStyle = ComponentFactory.Krypton.Toolkit.PaletteBorderStyle.ControlClient;
            this.border2.Location = new System.Drawing.Point(7, 1);
            this.border2.Margin = new System.Windows.Forms.Padding(1);
            this.border2.Name = "border2";
            this.border2.PaletteMode = ComponentFactory.Krypton.Toolkit.PaletteMode.Global;
            this.border2.Size = new System.Drawing.Size(286, 1);
            this.border2.StateCommon.Color1 = System.Drawing.Color.FromArgb(((int)(((byte)(255)))),
                    ((int)(((byte)(192)))), ((int)(((byte)(128)))));
            this.border2.TabIndex = 42;
            this.border2.Text = "kryptonBorderEdge1";
            //
            // tableTime
            //
            this.tableTime.AutoSize = true;
            this.tableTime.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.tableTime.ColumnCount = 1;
            this.tableTime.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableTime.Controls.Add(this.panelChkBoxTime, 0, 0);
            this.tableTime.Controls.Add(this.panelTime, 0, 1);
            this.tableTime.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableTime.Location = new System.Drawing.Point(0, 171);
            this.tableTime.Margin = new System.Windows.Forms.Padding(0);
            this.tableTime.Name = "tableTime";
            this.tableTime.RowCount = 2;
            this.tableTime.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableTime.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableTime.Size = new System.Drawing.Size(300, 200);
            this.tableTime.TabIndex = 43;
            //
            // panelChkBoxTime
            //
            this.panelChkBoxTime.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.panelChkBoxTime.Controls.Add(this.chkBoxSelectCustomCarTimes);
            this.panelChkBoxTime.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelChkBoxTime.Location = new System.Drawing.Point(0, 0);
            this.panelChkBoxTime.Margin = new System.Windows.Forms.Padding(0);
            this.panelChkBoxTime.Name = "panelChkBoxTime";
            this.panelChkBoxTime.PaletteMode = ComponentFactory.Krypton.Toolkit.PaletteMode.Global;
            this.panelChkBoxTime.PanelBackStyle = ComponentFactory.Krypton.Toolkit.PaletteBackStyle.PanelClient;
            this.panelChkBoxTime.Size = new System.Drawing.Size(300, 100);
            this.panelChkBoxTime.StateCommon.Color1 = System.Drawing.Color.Transparent;
            this.panelChkBoxTime.TabIndex = 0;
            this.panelChkBoxTime.SizeChanged += new System.EventHandler(this.panelChkBoxTime_SizeChanged);
            //
            // panelTime
            //
            this.panelTime.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.panelTime.Controls.Add(this.panelTimeCenter);
            this.panelTime.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelTime.Location = new System.Drawing.Point(0, 100);
            this.panelTime.Margin = new System.Windows.Forms.Padding(0);
            this.panelTime.Name = "panelTime";
            this.panelTime.PaletteMode = ComponentFactory.Krypton.Toolkit.PaletteMode.Global;
            this.panelTime.PanelBackStyle = ComponentFactory.Krypton.Toolkit.PaletteBackStyle.PanelClient;
            this.panelTime.Size = new System.Drawing.Size(300, 100);
            this.panelTime.StateCommon.Color1 = System.Drawing.Color.Transparent;
            this.panelTime.TabIndex = 1;
            this.panelTime.Visible = false;
            this.panelTime.SizeChanged += new System.EventHandler(this.panelTime_SizeChanged);
            //
            // panelTimeCenter
            //
            this.panelTimeCenter.Controls.Add(this.dtPickerEnd);
            this.panelTimeCenter.Controls.Add(this.dtPickerStart);
            this.panelTimeCenter.Controls.Add(this.chkBoxSelectCustomCarTimes2);
            this.panelTimeCenter.Controls.Add(this.cmbBoxTimeOfDayEnd);
            this.panelTimeCenter.Controls.Add(this.cmbBoxTimeOfDayStart);
            this.panelTimeCenter.Controls.Add(this.lblPickUp2);
            this.panelTimeCenter.Controls.Add(this.lblDropOff2);
            this.panelTimeCenter.Location = new System.Drawing.Point(10, 8);
            this.panelTimeCenter.Margin = new System.Windows.Forms.Padding(0);
            this.panelTimeCenter.Name = "panelTimeCenter";
            this.panelTimeCenter.PaletteMode = ComponentFactory.Krypton.Toolkit.PaletteMode.Global;
            this.panelTimeCenter.PanelBackStyle = ComponentFactory.Krypton.Toolkit.PaletteBackStyle.PanelClient;
            this.panelTimeCenter.Size = new System.Drawing.Size(281, 85);
            this.panelTimeCenter.StateCommon.Color1 = System.Drawing.Color.Transparent;
            this.panelTimeCenter.TabIndex = 41;
            //
            // dtPickerEnd
            //
            this.dtPickerEnd.CalendarDayOfWeekStyle = ComponentFactory.Krypton.Toolkit.ButtonStyle.CalendarDay;
            this.dtPickerEnd.CalendarDayStyle = ComponentFactory.Krypton.Toolkit.ButtonStyle.CalendarDay;
            this.dtPickerEnd.CalendarHeaderStyle = ComponentFactory.Krypton.Toolkit.HeaderStyle.Calendar;
            this.dtPickerEnd.CalendarShowTodayCircle = false;
            this.dtPickerEnd.CalendarTodayDate = new System.DateTime(2009, 3, 23, 0, 0, 0, 0);
            this.dtPickerEnd.CustomFormat = "ddd MM/dd/yy";
            this.dtPickerEnd.DropButtonStyle = ComponentFactory.Krypton.Toolkit.ButtonStyle.InputControl;
            this.dtPickerEnd.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtPickerEnd.Images.Common = Resources.cal16;
            this.dtPickerEnd.InputControlStyle = ComponentFactory.Krypton.Toolkit.InputControlStyle.Standalone;
            this.dtPickerEnd.Location = new System.Drawing.Point(68, 60);
            this.dtPickerEnd.MinDate = new System.DateTime(2000, 1, 1, 0, 0, 0, 0);
            this.dtPickerEnd.Name = "dtPickerEnd";
            this.dtPickerEnd.ShowCheckBox = true;
            this.dtPickerEnd.Size = new System.Drawing.Size(123, 21);
            this.dtPickerEnd.StateCommon.Content.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.dtPickerEnd.TabIndex = 39;
            this.dtPickerEnd.UpDownButtonStyle = ComponentFactory.Krypton.Toolkit.ButtonStyle.InputControl;
            //
            // dtPickerStart
            //
            this.dtPickerStart.CalendarDayOfWeekStyle = ComponentFactory.Krypton.Toolkit.ButtonStyle.CalendarDay;
            this.dtPickerStart.CalendarDayStyle = ComponentFactory.Krypton.Toolkit.ButtonStyle.CalendarDay;
            this.dtPickerStart.CalendarHeaderStyle = ComponentFactory.Krypton.Toolkit.HeaderStyle.Calendar;
            this.dtPickerStart.CalendarShowTodayCircle = false;
            this.dtPickerStart.CalendarTodayDate = new System.DateTime(2009, 3, 23, 0, 0, 0, 0);
            this.dtPickerStart.CustomFormat = "ddd MM/dd/yy";
            this.dtPickerStart.DropButtonStyle = ComponentFactory.Krypton.Toolkit.ButtonStyle.InputControl;
            this.dtPickerStart.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtPickerStart.Images.Common = Resources.cal16;
            this.dtPickerStart.InputControlStyle = ComponentFactory.Krypton.Toolkit.InputControlStyle.Standalone;
            this.dtPickerStart.Location = new System.Drawing.Point(68, 30);
            this.dtPickerStart.MinDate = new System.DateTime(2000, 1, 1, 0, 0, 0, 0);
            this.dtPickerStart.Name = "dtPickerStart";
            this.dtPickerStart.ShowCheckBox = true;
            this.dtPickerStart.Size = new System.Drawing.Size(123, 21);
            this.dtPickerStart.StateCommon.Content.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.dtPickerStart.TabIndex = 37;
            this.dtPickerStart.UpDownButtonStyle = ComponentFactory.Krypton.Toolkit.ButtonStyle.InputControl;
            //
            // chkBoxSelectCustomCarTimes2
            //
            this.chkBoxSelectCustomCarTimes2.Checked = true;
            this.chkBoxSelectCustomCarTimes2.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkBoxSelectCustomCarTimes2.LabelStyle = ComponentFactory.Krypton.Toolkit.LabelStyle.NormalControl;
            this.chkBoxSelectCustomCarTimes2.Location = new System.Drawing.Point(12, 6);
            this.chkBoxSelectCustomCarTimes2.Name = "chkBoxSelectCustomCarTimes2";
            this.chkBoxSelectCustomCarTimes2.PaletteMode = ComponentFactory.Krypton.Toolkit.PaletteMode.Global;
            this.chkBoxSelectCustomCarTimes2.Size = new System.Drawing.Size(261, 21);
            this.chkBoxSelectCustomCarTimes2.StateCommon.Image.ImageH = ComponentFactory.Krypton.Toolkit.PaletteRelativeAlign.Far;
            this.chkBoxSelectCustomCarTimes2.StateCommon.ShortText.Font = new System.Drawing.Font("Microsoft Sans Serif", 15F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.chkBoxSelectCustomCarTimes2.TabIndex = 40;
            this.chkBoxSelectCustomCarTimes2.Text = "Specify different car dates/times";
            this.chkBoxSelectCustomCarTimes2.Values.ExtraText = "";
            this.chkBoxSelectCustomCarTimes2.Values.Image = ((System.Drawing.Image)(Resources.cal16));
            this.chkBoxSelectCustomCarTimes2.Values.Text = "Specify different car dates/times";
            this.chkBoxSelectCustomCarTimes2.Click += new System.EventHandler(this.chkBoxSelectCustomCarTimes_Click);
            this.chkBoxSelectCustomCarTimes2.CheckedChanged += new System.EventHandler(this.chkBoxSelectCustomCarTimes2_CheckedChanged);
            this.chkBoxSelectCustomCarTimes2.KeyDown += new System.Windows.Forms.KeyEventHandler(this.chkBoxSelectCustomCarTimes_KeyDown);
            //
            // tableMain
            //
            this.tableMain.AccessibleRole = System.Windows.Forms.AccessibleRole.None;
            this.tableMain.AutoSize = true;
            this.tableMain.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.tableMain.ColumnCount = 1;
            this.tableMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableMain.Controls.Add(this.tableLocation, 0, 0);
            this.tableMain.Controls.Add(this.tableTime, 0, 2);
            this.tableMain.Controls.Add(this.panelPreferences, 0, 4);
            this.tableMain.Controls.Add(this.panelBorder2, 0, 3);
            this.tableMain.Controls.Add(this.panelBorder1, 0, 1);
            this.tableMain.Location = new System.Drawing.Point(0, 0);
            this.tableMain.Margin = new System.Windows.Forms.Padding(0);
            this.tableMain.Name = "tableMain";
            this.tableMain.RowCount = 5;
            this.tableMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 3F));
            this.tableMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 3F));
            this.tableMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableMain.Size = new System.Drawing.Size(300, 451);
            this.tableMain.TabIndex = 46;
            //
            // tableLocation
            //
            this.tableLocation.AutoSize = true;
            this.tableLocation.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.tableLocation.ColumnCount = 1;
            this.tableLocation.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLocation.Controls.Add(this.panelChkBoxLocation, 0, 0);
            this.tableLocation.Controls.Add(this.panelLocation, 0, 1);
            this.tableLocation.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLocation.Location = new System.Drawing.Point(0, 0);
            this.tableLocation.Margin = new System.Windows.Forms.Padding(0);
            this.tableLocation.Name = "tableLocation";
            this.tableLocation.RowCount = 2;
            this.tableLocation.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLocation.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLocation.Size = new System.Drawing.Size(300, 168);
            this.tableLocation.TabIndex = 47;
            //
            // panelChkBoxLocation
            //
            this.panelChkBoxLocation.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.panelChkBoxLocation.Controls.Add(this.chkBoxSelectCustomCarLocations);
            this.panelChkBoxLocation.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelChkBoxLocation.Location = new System.Drawing.Point(0, 0);
            this.panelChkBoxLocation.Margin = new System.Windows.Forms.Padding(0);
            this.panelChkBoxLocation.Name = "panelChkBoxLocation";
            this.panelChkBoxLocation.PaletteMode = ComponentFactory.Krypton.Toolkit.PaletteMode.Global;
            this.panelChkBoxLocation.PanelBackStyle = ComponentFactory.Krypton.Toolkit.PaletteBackStyle.PanelClient;
            this.panelChkBoxLocation.Size = new System.Drawing.Size(300, 84);
            this.panelChkBoxLocation.StateCommon.Color1 = System.Drawing.Color.Transparent;
            this.panelChkBoxLocation.TabIndex = 5;
            this.panelChkBoxLocation.SizeChanged += new System.EventHandler(this.panelChkBoxLocation_SizeChanged);
            //
            // chkBoxSelectCustomCarLocations
            //
            this.chkBoxSelectCustomCarLocations.AccessibleRole = System.Windows.Forms.AccessibleRole.None;
            this.chkBoxSelectCustomCarLocations.LabelStyle = ComponentFactory.Krypton.Toolkit.LabelStyle.NormalControl;
            this.chkBoxSelectCustomCarLocations.Location = new System.Drawing.Point(41, 32);
            this.chkBoxSelectCustomCarLocations.Name = "chkBoxSelectCustomCarLocations";
            this.chkBoxSelectCustomCarLocations.PaletteMode =
                    ComponentFactory.Krypton.Toolkit.PaletteMode.Global;
            this.chkBoxSelectCustomCarLocations.Size = new System.Drawing.Size(218, 21);
            this.chkBoxSelectCustomCarLocations.StateCommon.ShortText.Font =
                    new System.Drawing.Font("Microsoft Sans Serif", 15F,
            System.Drawing.FontStyle.Regular,
            System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.chkBoxSelectCustomCarLocations.StateCommon.ShortText.MultiLine = ComponentFactory.Krypton.Toolkit.InheritBool.True;
            this.chkBoxSelectCustomCarLocations.TabIndex = 44;
            this.chkBoxSelectCustomCarLocations.Text = "Specify different car location";
            this.chkBoxSelectCustomCarLocations.Values.ExtraText = "";
            this.chkBoxSelectCustomCarLocations.Values.Image = null;
            this.chkBoxSelectCustomCarLocations.Values.Text = "Specify different car location";
            this.chkBoxSelectCustomCarLocations.Click += new System.EventHandler(this.chkBoxSelectCustomCarLocations_Click);
            this.chkBoxSelectCustomCarLocations.CheckedChanged += new System.EventHandler(this.chkBoxSelectCustomCarLocations_CheckedChanged);
            this.chkBoxSelectCustomCarLocations.KeyDown += new System.Windows.Forms.KeyEventHandler(this.chkBoxSelectCustomCarLocations_KeyDown);
            //
            // panelLocation
            //
            this.panelLocation.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.panelLocation.Controls.Add(this.panelLocationCenter);
            this.panelLocation.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelLocation.Location = new System.Drawing.Point(0, 84);
            this.panelLocation.Margin = new System.Windows.Forms.Padding(0);
            this.panelLocation.Name = "panelLocation";
            this.panelLocation.PaletteMode = ComponentFactory.Krypton.Toolkit.PaletteMode.Global;
            this.panelLocation.PanelBackStyle = ComponentFactory.Krypton.Toolkit.PaletteBackStyle.PanelClient;
            this.panelLocation.Size = new System.Drawing.Size(300, 84);
            this.panelLocation.StateCommon.Color1 = System.Drawing.Color.Transparent;
            this.panelLocation.TabIndex = 1;
            this.panelLocation.Visible = false;
            this.panelLocation.SizeChanged += new System.EventHandler(this.panelLocation_SizeChanged);
            //
            // panelLocationCenter
            //
            this.panelLocationCenter.Controls.Add(this.txtBoxDropOff);
            this.panelLocationCenter.Controls.Add(this.txtBoxPickUp);
            this.panelLocationCenter.Controls.Add(this.chkBoxSelectCustomCarLocations2);
            this.panelLocationCenter.Controls.Add(this.lblPickUp);
            this.panelLocationCenter.Controls.Add(this.lblDropOff);
            this.panelLocationCenter.Location = new System.Drawing.Point(33, 1);
            this.panelLocationCenter.Margin = new System.Windows.Forms.Padding(0);
            this.panelLocationCenter.Name = "panelLocationCenter";
            this.panelLocationCenter.PaletteMode = ComponentFactory.Krypton.Toolkit.PaletteMode.Global;
            this.panelLocationCenter.PanelBackStyle = ComponentFactory.Krypton.Toolkit.PaletteBackStyle.PanelClient;
            this.panelLocationCenter.Size = new System.Drawing.Size(234, 83);
            this.panelLocationCenter.StateCommon.Color1 = System.Drawing.Color.Transparent;
            this.panelLocationCenter.TabIndex = 46;
            //
            // txtBoxDropOff
            //
            this.txtBoxDropOff.ButtonSpecs.AddRange(new ComponentFactory.Krypton.Toolkit.ButtonSpecAny[] {
            this.btnSpecDropOff});
            this.txtBoxDropOff.InputControlStyle = ComponentFactory.Krypton.Toolkit.InputControlStyle.Standalone;
            this.txtBoxDropOff.Location = new System.Drawing.Point(68, 54);
            this.txtBoxDropOff.Name = "txtBoxDropOff";
            this.txtBoxDropOff.PaletteMode = ComponentFactory.Krypton.Toolkit.PaletteMode.Global;
            this.txtBoxDropOff.Size = new System.Drawing.Size(153, 26);
            this.txtBoxDropOff.StateCommon.Content.Font = new System.Drawing.Font("Segoe UI", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.txtBoxDropOff.TabIndex = 41;
            //
            // btnSpecDropOff
            //
            this.btnSpecDropOff.Edge = ComponentFactory.Krypton.Toolkit.PaletteRelativeEdgeAlign.Inherit;
            this.btnSpecDropOff.ExtraText = "";
            this.btnSpecDropOff.Image = ((System.Drawing.Image)(Resources.menu_expand));
            this.btnSpecDropOff.Orientation = ComponentFactory.Krypton.Toolkit.PaletteButtonOrientation.Inherit;
            this.btnSpecDropOff.Text = "";
            this.btnSpecDropOff.UniqueName = "75E5D5DBE2C247F275E5D5DBE2C247F2";
            //
            // txtBoxPickUp
            //
            this.txtBoxPickUp.ButtonSpecs.AddRange(new ComponentFactory.Krypton.Toolkit.ButtonSpecAny[] {
            this.btnSpecPickUp});
            this.txtBoxPickUp.InputControlStyle = ComponentFactory.Krypton.Toolkit.InputControlStyle.Standalone;
            this.txtBoxPickUp.Location = new System.Drawing.Point(68, 27);
            this.txtBoxPickUp.Name = "txtBoxPickUp";
            this.txtBoxPickUp.PaletteMode = ComponentFactory.Krypton.Toolkit.PaletteMode.Global;
            this.txtBoxPickUp.Size = new System.Drawing.Size(153, 26);
            this.txtBoxPickUp.StateCommon.Content.Font = new System.Drawing.Font("Segoe UI", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.txtBoxPickUp.TabIndex = 3;
            //
            // btnSpecPickUp
            //
            this.btnSpecPickUp.Edge = ComponentFactory.Krypton.Toolkit.PaletteRelativeEdgeAlign.Inherit;
            this.btnSpecPickUp.ExtraText = "";
            this.btnSpecPickUp.Image = ((System.Drawing.Image)(Resources.menu_expand));
            this.btnSpecPickUp.Orientation = ComponentFactory.Krypton.Toolkit.PaletteButtonOrientation.Inherit;
            this.btnSpecPickUp.Text = "";
            this.btnSpecPickUp.UniqueName = "E19F8EEF11B14BBEE19F8EEF11B14BBE";
            //
            // chkBoxSelectCustomCarLocations2
            //
            this.chkBoxSelectCustomCarLocations2.AccessibleRole = System.Windows.Forms.AccessibleRole.None;
            this.chkBoxSelectCustomCarLocations2.Checked = true;
            this.chkBoxSelectCustomCarLocations2.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkBoxSelectCustomCarLocations2.LabelStyle = ComponentFactory.Krypton.Toolkit.LabelStyle.NormalControl;
            this.chkBoxSelectCustomCarLocations2.Location = new System.Drawing.Point(11, 3);
            this.chkBoxSelectCustomCarLocations2.Name = "chkBoxSelectCustomCarLocations2";
            this.chkBoxSelectCustomCarLocations2.PaletteMode =
                    ComponentFactory.Krypton.Toolkit.PaletteMode.Global;
            this.chkBoxSelectCustomCarLocations2.Size = new System.Drawing.Size(218, 21);
            this.chkBoxSelectCustomCarLocations2.StateCommon.ShortText.Font =
                    new System.Drawing.Font("Microsoft Sans Serif", 15F,
            System.Drawing.FontStyle.Regular,
            System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.chkBoxSelectCustomCarLocations2.StateCommon.ShortText.MultiLine = ComponentFactory.Krypton.Toolkit.InheritBool.True;
            this.chkBoxSelectCustomCarLocations2.TabIndex = 45;
            this.chkBoxSelectCustomCarLocations2.Text = "Specify different car location";
            this.chkBoxSelectCustomCarLocations2.Values.ExtraText = "";
            this.chkBoxSelectCustomCarLocations2.Values.Image = null;
            this.chkBoxSelectCustomCarLocations2.Values.Text = "Specify different car location";
            this.chkBoxSelectCustomCarLocations2.Click += new System.EventHandler(this.chkBoxSelectCustomCarLocations_Click);
            this.chkBoxSelectCustomCarLocations2.CheckedChanged += new System.EventHandler(this.chkBoxSelectCustomCarLocations2_CheckedChanged);
            this.chkBoxSelectCustomCarLocations2.KeyDown += new System.Windows.Forms.KeyEventHandler(this.chkBoxSelectCustomCarLocations_KeyDown);
            //
            // lblPickUp
            //
            this.lblPickUp.LabelStyle = ComponentFactory.Krypton.Toolkit.LabelStyle.NormalControl;
            this.lblPickUp.Location = new System.Drawing.Point(8, 27);
            this.lblPickUp.Name = "lblPickUp";
            this.lblPickUp.PaletteMode = ComponentFactory.Krypton.Toolkit.PaletteMode.Global;
            this.lblPickUp.Size = new System.Drawing.Size(54, 20);
            this.lblPickUp.StateCommon.ShortText.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.lblPickUp.TabIndex = 0;
            this.lblPickUp.Text = "Pick-up:";
            this.lblPickUp.Values.ExtraText = "";
            this.lblPickUp.Values.Image = null;
            this.lblPickUp.Values.Text = "Pick-up:";
            //
            // lblDropOff
            //
            this.lblDropOff.LabelStyle = ComponentFactory.Krypton.Toolkit.LabelStyle.NormalControl;
            this.lblDropOff.Location = new System.Drawing.Point(3, 53);
            this.lblDropOff.Name = "lblDropOff";
            this.lblDropOff.PaletteMode = ComponentFactory.Krypton.Toolkit.PaletteMode.Global;
            this.lblDropOff.Size = new System.Drawing.Size(61, 20);
            this.lblDropOff.StateCommon.ShortText.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.lblDropOff.TabIndex = 40;
            this.lblDropOff.Text = "Drop-off:";
            this.lblDropOff.Values.ExtraText = "";
            this.lblDropOff.Values.Image = null;
            this.lblDropOff.Values.Text = "Drop-off:";
            //
            // panelPreferences
            //
            this.panelPreferences.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.panelPreferences.Controls.Add(this.cmbBoxType);
            this.panelPreferences.Controls.Add(this.linkLblMorePreferences);
            this.panelPreferences.Controls.Add(this.lblType);
            this.panelPreferences.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelPreferences.Location = new System.Drawing.Point(0, 374);
            this.panelPreferences.Margin = new System.Windows.Forms.Padding(0);
            this.panelPreferences.Name = "panelPreferences";
            this.panelPreferences.PaletteMode = ComponentFactory.Krypton.Toolkit.PaletteMode.Global;
            this.panelPreferences.PanelBackStyle = ComponentFactory.Krypton.Toolkit.PaletteBackStyle.PanelClient;
            this.panelPreferences.Size = new System.Drawing.Size(300, 77);
            this.panelPreferences.StateCommon.Color1 = System.Drawing.Color.Transparent;
            this.panelPreferences.TabIndex = 5;
            this.panelPreferences.SizeChanged += new System.EventHandler(this.panelPreferences_SizeChanged);
            //
            // linkLblMorePreferences
            //
            this.linkLblMorePreferences.LabelStyle = ComponentFactory.Krypton.Toolkit.LabelStyle.NormalControl;
            this.linkLblMorePreferences.LinkBehavior = ComponentFactory.Krypton.Toolkit.KryptonLinkBehavior.AlwaysUnderline;
            this.linkLblMorePreferences.Location = new System.Drawing.Point(183, 29);
            this.linkLblMorePreferences.Name = "linkLblMorePreferences";
            this.linkLblMorePreferences.OverrideFocus.ShortText.Color1 = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(128)))), ((int)(((byte)(0)))));
            this.linkLblMorePreferences.OverrideFocus.ShortText.Color2 = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(128)))), ((int)(((byte)(0)))));
            this.linkLblMorePreferences.OverrideNotVisited.ShortText.Color1 = System.Drawing.Color.RoyalBlue;
            this.linkLblMorePreferences.OverrideNotVisited.ShortText.Color2 = System.Drawing.Color.RoyalBlue;
            this.linkLblMorePreferences.OverrideVisited.ShortText.Color1 = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(128)))), ((int)(((byte)(0)))));
            this.linkLblMorePreferences.OverrideVisited.ShortText.Color2 = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(128)))), ((int)(((byte)(0)))));
            this.linkLblMorePreferences.PaletteMode = ComponentFactory.Krypton.Toolkit.PaletteMode.Global;
            this.linkLblMorePreferences.Size = new System.Drawing.Size(106, 20);
            this.linkLblMorePreferences.StateCommon.ShortText.Color1 = System.Drawing.Color.RoyalBlue;
            this.linkLblMorePreferences.StateCommon.ShortText.Color2 = System.Drawing.Color.RoyalBlue;
            this.linkLblMorePreferences.StateCommon.ShortText.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.linkLblMorePreferences.StateDisabled.ShortText.Color1 = System.Drawing.Color.Gray;
            this.linkLblMorePreferences.StateDisabled.ShortText.Color2 = System.Drawing.Color.Gray;
            this.linkLblMorePreferences.TabIndex = 8;
            this.linkLblMorePreferences.Text = "More Preferences";
            this.linkLblMorePreferences.Values.ExtraText = "";
            this.linkLblMorePreferences.Values.Image = null;
            this.linkLblMorePreferences.Values.Text = "More Preferences";
            //
            // panelBorder2
            //
            this.panelBorder2.Controls.Add(this.border2);
            this.panelBorder2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelBorder2.Location = new System.Drawing.Point(0, 371);
            this.panelBorder2.Margin = new System.Windows.Forms.Padding(0);
            this.panelBorder2.Name = "panelBorder2";
            this.panelBorder2.PaletteMode = ComponentFactory.Krypton.Toolkit.PaletteMode.Global;
            this.panelBorder2.PanelBackStyle = ComponentFactory.Krypton.Toolkit.PaletteBackStyle.PanelClient;
            this.panelBorder2.Size = new System.Drawing.Size(300, 3);
            this.panelBorder2.StateCommon.Color1 = System.Drawing.Color.Transparent;
            this.panelBorder2.TabIndex = 4;
            //
            // panelBorder1
            //
            this.panelBorder1.Controls.Add(this.border1);
            this.panelBorder1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelBorder1.Location = new System.Drawing.Point(0, 168);
            this.panelBorder1.Margin = new System.Windows.Forms.Padding(0);
            this.panelBorder1.Name = "panelBorder1";
            this.panelBorder1.PaletteMode = ComponentFactory.Krypton.Toolkit.PaletteMode.Global;
            this.panelBorder1.PanelBackStyle = ComponentFactory.Krypton.Toolkit.PaletteBackStyle.PanelClient;
            this.panelBorder1.Size = new System.Drawing.Size(300, 3);
            this.panelBorder1.StateCommon.Color1 = System.Drawing.Color.Transparent;
            this.panelBorder1.TabIndex = 2;
            //
            // CtrlCarPrefs
            //
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.AutoSize = true;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.tableMain);
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "CtrlCarPrefs";
            this.Size = new System.Drawing.Size(300, 451);
            this.tableTime.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.panelChkBoxTime)).EndInit();
            this.panelChkBoxTime.ResumeLayout(false);
            this.panelChkBoxTime.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.panelTime)).EndInit();
            this.panelTime.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.panelTimeCenter)).EndInit();
            this.panelTimeCenter.ResumeLayout(false);
            this.panelTimeCenter.PerformLayout();
            this.tableMain.ResumeLayout(false);
            this.tableMain.PerformLayout();
            this.tableLocation.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.panelChkBoxLocation)).EndInit();
            this.panelChkBoxLocation.ResumeLayout(false);
            this.panelChkBoxLocation.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.panelLocation)).EndInit();
            this.panelLocation.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.panelLocationCenter)).EndInit();
            this.panelLocationCenter.ResumeLayout(false);
            this.panelLocationCenter.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.panelPreferences)).EndInit();
            this.panelPreferences.ResumeLayout(false);
            this.panelPreferences.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.panelBorder2)).EndInit();
            this.panelBorder2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.panelBorder1)).EndInit();
            this.panelBorder1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion //  Component Designer generated code.

        #region Properties

        /// <summary>
        ///   Text Box for the pick up location.
        /// </summary>
        public KryptonTextBox TxtBoxPickUp
        {
            get { return txtBoxPickUp; }
        }

        /// <summary>
        ///   Text Box for the drop off location.
        /// </summary>
        public KryptonTextBox TxtBoxDropOff
        {
            get { return txtBoxDropOff; }
        }

        /// <summary>
        ///   Button Spec for the pick up location.
        /// </summary>
        public ButtonSpecAny BtnSpecPickUp
        {
            // The drop-down button drawn inside txtBoxPickUp, attached through its ButtonSpecs in
            // InitializeComponent.
            get { return btnSpecPickUp; }
        }

        /// <summary>
        ///   Button Spec for the drop off location.
        /// </summary>
        public ButtonSpecAny BtnSpecDropOff
        {
            get { return btnSpecDropOff; }
        }

        /// <summary>
        ///   Drop down to choose the car type.
        /// </summary>
        public KryptonComboBox CmbBoxType
        {
            get { return cmbBoxType; }
        }

        /// <summary>
        ///   Date picker for the start date of the car rental.
        /// </summary>
        public KryptonDateTimePicker DtPickerStart
        {
            // The field is an EldeniaDateTimePicker; callers receive it typed as a
            // KryptonDateTimePicker.
            get { return dtPickerStart; }
        }

        /// <summary>
        ///   Date picker for the end date of the car rental.
        /// </summary>
        public KryptonDateTimePicker DtPickerEnd
        {
            get { return dtPickerEnd; }
        }

        /// <summary>
        ///   Drop down to specify the car pick up time of day.
        /// </summary>
        public KryptonComboBox CmbBoxTimeOfDayStart
        {
            // Its items are the 48 half-hour times filled in by the constructor, in the same order
            // as CmbBoxTimeOfDayEnd.
            get { return cmbBoxTimeOfDayStart; }
        }

        /// <summary>
        ///   Drop down to specify the car drop off time of day.
        /// </summary>
        public KryptonComboBox CmbBoxTimeOfDayEnd
        {
            get { return cmbBoxTimeOfDayEnd; }
        }

        /// <summary>
        ///   LinkLabel to open additional preferences windows
        /// </summary>
        public KryptonLinkLabel LinkLblMorePreferences
        {
            get { return linkLblMorePreferences; }
        }


        /// <summary>
        ///   Whether and how the location checkbox was touched by the end-user.
        /// </summary>
        public FchControlTouchedState LocChkBoxTouchedByUser
        {
            // Keeps the default FchControlTouchedState until the user clicks or presses space on
            // either location checkbox.
            get { return locChkBoxTouchedByUser; }
        }


        /// <summary>
        ///   Whether and how the time checkbox was touched by the end-user.
        /// </summary>
        public FchControlTouchedState TimeChkBoxTouchedByUser
        {
            get { return timeChkBoxTouchedByUser; }
        }

        /// <summary>
        ///   Indicates if the location was deduced by the travel engine, or specified by the used.
        ///   Triggers changes in <see cref="CtrlCarPrefs"/> visual display.
        /// </summary>
        public bool LocationDeduced
        {
            get { return locationDeduced; }
            set
            {
                // The field is set here first, and the handler reached through the checkbox below
                // then sets it to the same value.
                locationDeduced = value;
                if (value)
                {
                    // At rest chkBoxSelectCustomCarLocations2 is checked, so clearing it raises
                    // its CheckedChanged. That handler hides the entry panel, shows the collapsed
                    // checkbox and re-checks the box. If the box is already clear, no event fires
                    // and the panels stay as they are.
                    chkBoxSelectCustomCarLocations2.Checked = !value;
                }
                else
                {
                    // At rest chkBoxSelectCustomCarLocations is unchecked, so checking it raises
                    // its CheckedChanged, which shows the entry panel and clears the box again.
                    chkBoxSelectCustomCarLocations.Checked = !value;
                }
            }
        }

        /// <summary>
        ///   Indicates if the time was deduced by the travel engine, or specified by the used.
        /// Triggers changes in <see cref="CtrlCarPrefs"/> visual display.
        /// </summary>
        public bool TimeDeduced
        {
            get { return timeDeduced; }
            set
            {
                timeDeduced = value;
                if (value)
                {
                    // Works like the location setter: clearing the resting-checked in-panel box
                    // collapses the time section.
                    chkBoxSelectCustomCarTimes2.Checked = !value;
                }
                else
                {
                    // Checking the resting-unchecked collapsed box opens the time entry panel, and
                    // its handler clears the box again.
                    chkBoxSelectCustomCarTimes.Checked = !value;
                }
            }
        }

        /// <summary>
        ///   Enables or disables all location and time check boxes.
        /// </summary>
        public bool CheckBoxesEnabled
        {
            set
            {
                // All four boxes are switched together, so either section's open and collapsed
                // checkboxes change state as one.
                chkBoxSelectCustomCarTimes.Enabled = value;
                chkBoxSelectCustomCarTimes2.Enabled = value;
                chkBoxSelectCustomCarLocations.Enabled = value;
                chkBoxSelectCustomCarLocations2.Enabled = value;
            }
        }

        /// <summary>
        ///   Horizontal/Vertical Layout Orientation. Used to adjust several UI properties.
        /// </summary>
        public VisualOrientationType VisualOrientation
        {
            get { return visualOrientation; }
            set
            {
                // Setting the same value again is a no-op. This matters because the Horizontal
                // branch moves and widens controls relative to where they are now, so each run
                // would shift them further.
                if (visualOrientation == value) return;
                visualOrientation = value;

                // Horizontal task about convert Vertically-aligned panels to horizontally
                // Aligned. Three main tasks
                //  1) Changing the main table alignments and placements
                //  2) Changing the boder panels
                //  3) correcting other parameters and for easier alignments
                if (value == VisualOrientationType.Horizontal)
                {
                    // 1) Changing panel locations
                    tableMain.RowStyles.Clear();
                    tableMain.ColumnStyles.Clear();
                    // The children are removed so each one can be placed in a new cell; the same
                    // five are added back below.
                    tableMain.Controls.Clear();
                    // One 85-pixel row and five absolute columns, 232 + 3 + 339 + 3 + 355 = 932
                    // pixels wide: location, border, time, border, preferences.
                    tableMain.RowStyles.Add(new RowStyle(SizeType.Absolute, 85));
                    tableMain.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 232));
                    tableMain.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 3));
                    tableMain.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 339));
                    tableMain.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 3));
                    tableMain.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 355));
                    tableMain.RowCount = 1;
                    tableMain.ColumnCount = 5;

                    // 2) Changing border panels
                    border1.Height = 79;
                    // The separators change from 286×1 horizontal lines into 1×79 vertical lines
                    // that fit their 3-pixel-wide columns.
                    border1.Width = 1;
                    border1.Location = new System.Drawing.Point(1, 3);
                    border2.Height = 79;
                    border2.Width = 1;
                    border2.Location = new System.Drawing.Point(1, 3);
                    border1.StateCommon.Color1 = System.Drawing.Color.FromArgb(((int)(((byte)(101)))),
                            ((int)(((byte)(147)))), ((int)(((byte)(207)))));
                    border2.StateCommon.Color1 = System.Drawing.Color.FromArgb(((int)(((byte)(101)))),
                            ((int)(((byte)(147)))), ((int)(((byte)(207)))));

                    // Same five children as the vertical layout, now ordered left to right by
                    // column index instead of top to bottom by row.
                    tableMain.Controls.Add(tableLocation, 0, 0);
                    tableMain.Controls.Add(panelBorder1, 1, 0);
                    tableMain.Controls.Add(tableTime, 2, 0);
                    tableMain.Controls.Add(panelBorder2, 3, 0);
                    tableMain.Controls.Add(panelPreferences, 4, 0);

                    // 3) correct some parameters and alignments
                    panelChkBoxLocation.Size = new System.Drawing.Size(tableLocation.Width, tableLocation.Height);
                    // Each inner panel takes its table's current size; a changed size raises
                    // SizeChanged, so the centring handlers reposition content for the new layout.
                    panelLocation.Size =  new System.Drawing.Size(tableLocation.Width, tableLocation.Height);
                    panelChkBoxTime.Size = new System.Drawing.Size(tableTime.Width, tableTime.Height);
                    panelTime.Size = new System.Drawing.Size(tableTime.Width, tableTime.Height);

                    // Worked example from the designer X values: lblType moves from 19 to 1, and
                    // cmbBoxType moves from 65 to 47 while widening from 108 to 182, so it ends at
                    // 229. The link moves from 183 to 183 + 74 − 18 = 239, keeping the 10-pixel
                    // gap after the combo that the designer layout had (173 to 183).
                    int horizontalShift = -18;
                    lblType.Location = new System.Drawing.Point(lblType.Location.X + horizontalShift, lblType.Location.Y);
                    cmbBoxType.Location = new System.Drawing.Point(cmbBoxType.Location.X + horizontalShift, cmbBoxType.Location.Y);
                    linkLblMorePreferences.Location = new System.Drawing.Point(linkLblMorePreferences.Location.X + 74 + horizontalShift, linkLblMorePreferences.Location.Y);
                    cmbBoxType.Width += 74;
                    // Nudges the collapsed location checkbox 8 pixels right of where it currently
                    // sits.
                    chkBoxSelectCustomCarLocations.Location = new System.Drawing.Point(chkBoxSelectCustomCarLocations.Location.X + 8, chkBoxSelectCustomCarLocations.Location.Y);

                }
                else if (value == VisualOrientationType.Vertical)
                {
                    // nothing to do here; the designer produced a vertical layout.
                }
                else
                {
                    // An unexpected value only shows a message; the stored orientation has already
                    // changed and no layout work is done.
                    MessageBox.Show("VisualOrientation unknown: " + value.ToString());
                }
            }
        }

        #endregion // Properties


        /// <summary>
        ///   Creates the control and fills the time of day drop downs.
        /// </summary>
        public CtrlCarPrefs()
            : base()
        {
            // Must run first, because the loop and the Tag assignments below use the controls it
            // creates.
            InitializeComponent();

            // initalize the drop-down menu for start
            for (System.DateTime dateTime = new System.DateTime(2000, 1, 1);
                    dateTime.Day != 2; dateTime = dateTime.AddMinutes(30))
            {
                // The loop starts at midnight and steps 30 minutes until the date rolls over to
                // the 2nd. That gives 48 entries, from 00:00 to 23:30, each formatted with the
                // current culture's short-time pattern.
                string OneTime = dateTime.ToString("t");
                cmbBoxTimeOfDayStart.Items.Add(OneTime);
                // Both drop-downs get identical lists, so an index means the same time of day in
                // either.
                cmbBoxTimeOfDayEnd.Items.Add(OneTime);
            }
            // preset
            cmbBoxTimeOfDayStart.SelectedIndex = 16; //08:00 AM
            // Index 16 is 16 × 30 min = 8:00 and index 42 is 42 × 30 min = 21:00; both rely on the
            // 48-entry list starting at midnight.
            cmbBoxTimeOfDayEnd.SelectedIndex = 42; //09:00 PM

            // tag text boxes 
            this.txtBoxDropOff.Tag = new LocFinderTextBoxTag();
            // UpdateLocationTextBoxes casts these Tags back to LocFinderTextBoxTag, so they must
            // be in place before it is called.
            this.txtBoxPickUp.Tag = new LocFinderTextBoxTag();
            // The date pickers carry a reference back to this control in their Tag.
            dtPickerStart.Tag = this;
            dtPickerEnd.Tag = this;
            linkLblMorePreferences.Tag = "Car";
        }


        /// <summary>
        ///     Turn off location checkbox and show the location entry.
        /// </summary>
        private void chkBoxSelectCustomCarLocations_CheckedChanged(object sender, System.EventArgs e)
        {
            // skip was set by this handler's previous pass just before it reset Checked. The echo
            // event from that reset lands here, is discarded, and the flag is cleared for the next
            // real change.
            if (skip)
            {
                skip = false;
                return;
            }
            // Set before the Checked reset at the end, because that reset raises this event again
            // and the second pass must be ignored.
            skip = true;
            // Layout is suspended so that swapping the two panels' visibility produces a single
            // relayout.
            this.SuspendLayout();

            // With the entry panel now visible, the location counts as user-specified.
            locationDeduced = false;
            panelChkBoxLocation.Visible = false;
            panelLocation.Visible = true;

            this.ResumeLayout(true);
            // Returns the box to its resting unchecked state so the next user check raises
            // CheckedChanged again. The reset raises the event only if Checked actually changes,
            // so the pairing with skip assumes this handler was entered by the box becoming
            // checked.
            chkBoxSelectCustomCarLocations.Checked = false;
        }

        /// <summary>
        ///   Hide the location entry and show the location checkbox again.
        /// </summary>
        private void chkBoxSelectCustomCarLocations2_CheckedChanged(object sender, System.EventArgs e)
        {
            // Same skip protocol as chkBoxSelectCustomCarLocations_CheckedChanged, but mirrored,
            // because this box rests checked inside the entry panel.
            if (skip)
            {
                skip = false;
                return;
            }
            skip = true;
            this.SuspendLayout();

            // With the entry panel hidden, the location is deduced again.
            locationDeduced = true;
            panelLocation.Visible = false;
            panelChkBoxLocation.Visible = true;

            this.ResumeLayout(true);
            // Re-checking puts the box back in its resting state for the next time the entry panel
            // opens; skip swallows the echo event.
            chkBoxSelectCustomCarLocations2.Checked = true;

        }

        /// <summary>
        /// Time counterpart of the collapsed-location handler: it reveals panelTime, marks the time
        /// as user-specified and unchecks the box again under the skip protocol.
        /// </summary>
        private void chkBoxSelectCustomCarTimes_CheckedChanged(object sender, System.EventArgs e)
        {
            // One skip flag serves all four boxes; each handler sets it and has it cleared within
            // a single synchronous call.
            if (skip)
            {
                skip = false;
                return;
            }
            skip = true;
            this.SuspendLayout();

            timeDeduced = false;
            panelChkBoxTime.Visible = false;
            panelTime.Visible = true;

            this.ResumeLayout(true);
            chkBoxSelectCustomCarTimes.Checked = false;
        }

        /// <summary>
        /// Entered when the in-panel time box is cleared: it hides panelTime, shows the collapsed
        /// checkbox, marks the time as deduced and re-checks the box.
        /// </summary>
        private void chkBoxSelectCustomCarTimes2_CheckedChanged(object sender, System.EventArgs e)
        {
            if (skip)
            {
                skip = false;
                return;
            }
            skip = true;
            this.SuspendLayout();

            timeDeduced = true; ;
            panelTime.Visible = false;
            panelChkBoxTime.Visible = true;

            this.ResumeLayout(true);
            chkBoxSelectCustomCarTimes2.Checked = true;
        }


        /// <summary>
        ///   Changes the Height of a row within the time table to adjust for
        ///   infered/specified car times.
        /// </summary>
        private void Car_UseSpecifiedTimes_CheckedChanged(object sender, System.EventArgs e)
        {
            bool bChecked = chkBoxSelectCustomCarTimes.Checked;
            // Row 1 of tableTime holds panelTime; it gets a height of 56 when
            // chkBoxSelectCustomCarTimes is checked and 0 otherwise.
            if (bChecked)
            {
                tableTime.RowStyles[1].Height = 56;
            }
            else
            {
                tableTime.RowStyles[1].Height = 0;
            }
        }

        /// <summary>
        ///   Changes the Height of a row within the location table to adjust for
        ///   infered/specified car locations.
        /// </summary>
        private void chkBoxUseFlightDest_CheckedChanged(object sender, System.EventArgs e)
        {
            bool bChecked = chkBoxSelectCustomCarLocations.Checked;
            if (bChecked)
            {
                // SizeType is forced to Absolute in both branches because the designer rows are
                // AutoSize; an Absolute height of 0 is what collapses the row that holds
                // panelLocation.
                tableLocation.RowStyles[1].SizeType = System.Windows.Forms.SizeType.Absolute;
                tableLocation.RowStyles[1].Height = 58;
            }
            else
            {
                tableLocation.RowStyles[1].SizeType = System.Windows.Forms.SizeType.Absolute;
                tableLocation.RowStyles[1].Height = 0;
            }
        }


        /// <summary>
        ///   Keeps the Car Location checkbox centered in its panel.
        /// </summary>
        private void panelChkBoxLocation_SizeChanged(object sender, System.EventArgs e)
        {
            // panelChkBoxLocation fills its table cell, so its size follows the table. Re-centring
            // on every resize keeps the checkbox in the middle, including after the horizontal
            // layout resizes the panel.
            CtrlTravelPrefs.Center(chkBoxSelectCustomCarLocations, panelChkBoxLocation);
        }

        /// <summary>
        ///   Keeps the Car Time checkbox centered in its panel.
        /// </summary>
        private void panelChkBoxTime_SizeChanged(object sender, System.EventArgs e)
        {
            // Same re-centring for the collapsed time checkbox inside its fill-docked panel.
            CtrlTravelPrefs.Center(chkBoxSelectCustomCarTimes, panelChkBoxTime);
        }

        /// <summary>
        ///   Keeps the location entry centered in its panel.
        /// </summary>
        private void panelLocation_SizeChanged(object sender, System.EventArgs e)
        {
            // Moves the whole centre panel, so the labels, text boxes and in-panel checkbox keep
            // their positions relative to each other.
            CtrlTravelPrefs.Center(panelLocationCenter, panelLocation);
        }

        /// <summary>
        ///   Keeps the time entry centered in its panel.
        /// </summary>
        private void panelTime_SizeChanged(object sender, System.EventArgs e)
        {
            // Moves panelTimeCenter as one block, keeping the date pickers and time drop-downs
            // aligned with their labels.
            CtrlTravelPrefs.Center(panelTimeCenter, panelTime);
        }

        /// <summary>
        ///   Keeps the type menu and the more preferences link vertically centered.
        /// </summary>
        private void panelPreferences_SizeChanged(object sender, System.EventArgs e)
        {
            // Only vertical centring happens here; horizontal positions come from the designer
            // and, in the horizontal layout, from the shifts applied in VisualOrientation.
            CtrlTravelPrefs.CenterVertically(lblType, panelPreferences);
            CtrlTravelPrefs.CenterVertically(cmbBoxType, panelPreferences);
            CtrlTravelPrefs.CenterVertically(linkLblMorePreferences, panelPreferences);
        }

        #region User Actions


        /// <summary>
        ///     Writes the airports of the selected pick-up and drop-off locations
        ///     into the text boxes, once both locations are selected.
        /// </summary>
        public void UpdateLocationTextBoxes()
        {
            // Check if box are initialized
            LocFinderTextBoxTag tagTo = this.txtBoxDropOff.Tag as LocFinderTextBoxTag;
            // Both tags are expected to be the LocFinderTextBoxTag objects the constructor
            // assigns.
            LocFinderTextBoxTag tagFrom = this.txtBoxPickUp.Tag as LocFinderTextBoxTag;
            // Nothing is written until both pick-up and drop-off have a selected location, so one
            // box is never updated without the other.
            if (tagTo.SelectedTravelServiceLocation == null || tagFrom.SelectedTravelServiceLocation == null)
            {
                return;
            }

            // update the text boxes
            txtBoxDropOff.Text = tagTo.SelectedTravelServiceLocation.Airport;
            // Each box shows the Airport of its selected location, replacing whatever text it
            // held.
            txtBoxPickUp.Text = tagFrom.SelectedTravelServiceLocation.Airport;
        }


        /// <summary>
        /// <para>
        ///     Updates the state of the control according to
        ///     (possibly) previous user settings. Where the user did not touch
        ///     a checkbox, the given preference is used.
        /// </para>
        /// </summary>
        /// <param name="locDeducePref"> The location check box state user preference</param>
        /// <param name="timeDeducePref"> The time check box state user preference</param>
        public void UpdateToPreviousUserGivenState(bool locDeducePref, bool timeDeducePref)
        {
            // A touched state wins over the caller's preference, so the user's earlier choice
            // survives a refresh; any other state falls through to the preference.
            if (LocChkBoxTouchedByUser == FchControlTouchedState.TouchedDeduced ||
                LocChkBoxTouchedByUser == FchControlTouchedState.TouchedNotDeduced)
            {
                // Assigned through the property rather than the field, so the panels and
                // checkboxes are switched to match.
                LocationDeduced = LocChkBoxTouchedByUser == FchControlTouchedState.TouchedDeduced;
            }
            else // didn't touch it
            {
                // Example: untouched with locDeducePref true gives LocationDeduced = true, which
                // clears chkBoxSelectCustomCarLocations2 and collapses the location section.
                LocationDeduced = locDeducePref;
            }

            if (TimeChkBoxTouchedByUser == FchControlTouchedState.TouchedDeduced ||
                TimeChkBoxTouchedByUser == FchControlTouchedState.TouchedNotDeduced)
            {
                TimeDeduced = TimeChkBoxTouchedByUser == FchControlTouchedState.TouchedDeduced;
            }
            else
            {
                // Untouched time checkbox: the caller's preference decides, and the property
                // setter switches panels to match.
                TimeDeduced = timeDeducePref;
            }
        }

        /// <summary>
        ///   Records that the location checkbox has been touched by the user.
        /// </summary>
        private void chkBoxSelectCustomCarLocations_Click(object sender, System.EventArgs e)
        {
            // Shared by both location boxes. It stores the deduced state as read when Click is
            // raised, so the recorded value depends on whether CheckedChanged has already updated
            // locationDeduced by then.
            locChkBoxTouchedByUser = LocationDeduced ? FchControlTouchedState.TouchedDeduced :
                FchControlTouchedState.TouchedNotDeduced;
        }
        /// <summary>
        ///   Records that the location checkbox has been touched by the user
        ///   when the user presses space.
        /// </summary>
        private void chkBoxSelectCustomCarLocations_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            // Space key presses are recorded here from KeyDown; the value read is LocationDeduced
            // at the moment the key goes down.
            if (e.KeyCode == System.Windows.Forms.Keys.Space)
            {
                locChkBoxTouchedByUser = LocationDeduced ? FchControlTouchedState.TouchedDeduced :
                                    FchControlTouchedState.TouchedNotDeduced;
            }
        }

        /// <summary>
        ///   Records that the time checkbox has been touched by the user.
        /// </summary>
        private void chkBoxSelectCustomCarTimes_Click(object sender, System.EventArgs e)
        {
            // Time counterpart of the location click handler, shared by both time checkboxes.
            timeChkBoxTouchedByUser =
                        TimeDeduced ? FchControlTouchedState.TouchedDeduced : FchControlTouchedState.TouchedNotDeduced;
        }

        /// <summary>
        ///   Records that the time checkbox has been touched by the user
        ///   when the user presses space.
        /// </summary>
        private void chkBoxSelectCustomCarTimes_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            // Same space-key recording as for the location boxes, reading TimeDeduced at key-down
            // time.
            if (e.KeyCode == System.Windows.Forms.Keys.Space)
            {
                timeChkBoxTouchedByUser =
                            TimeDeduced ? FchControlTouchedState.TouchedDeduced : FchControlTouchedState.TouchedNotDeduced;
            }
        }
        #endregion // User actions


    }
}
