using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ComponentFactory.Krypton.Toolkit;
using SelvoTix.Maps;
using TravelService;

namespace SelvoTix {
    partial class CtrlTravelPrefs {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose( bool disposing ) {
            if ( disposing && ( components != null ) ) {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CtrlTravelPrefs));
            this.tableMain = new System.Windows.Forms.TableLayoutPanel();
            this.groupHeader = new ComponentFactory.Krypton.Toolkit.KryptonGroup();
            this.btnClose = new ComponentFactory.Krypton.Toolkit.KryptonButton();
            this.lblTripName = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            this.lblDestination = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            this.radioRoundTrip = new ComponentFactory.Krypton.Toolkit.KryptonRadioButton();
            this.txtBoxSubject = new ComponentFactory.Krypton.Toolkit.KryptonTextBox();
            this.contextMenuStripLocFinder = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.radioOneWay = new ComponentFactory.Krypton.Toolkit.KryptonRadioButton();
            this.chkBoxFlight = new ComponentFactory.Krypton.Toolkit.KryptonCheckBox();
            this.txtBoxDestination = new ComponentFactory.Krypton.Toolkit.KryptonTextBox();
            this.btnSpecSearch = new ComponentFactory.Krypton.Toolkit.ButtonSpecAny();
            this.chkBoxHotel = new ComponentFactory.Krypton.Toolkit.KryptonCheckBox();
            this.btnAddCity = new ComponentFactory.Krypton.Toolkit.KryptonButton();
            this.btnCollapseExpand = new ComponentFactory.Krypton.Toolkit.KryptonButton();
            this.radioMultiCity = new ComponentFactory.Krypton.Toolkit.KryptonRadioButton();
            this.chkBoxCar = new ComponentFactory.Krypton.Toolkit.KryptonCheckBox();
            this.groupContent = new ComponentFactory.Krypton.Toolkit.KryptonGroup();
            this.tableContent = new System.Windows.Forms.TableLayoutPanel();
            this.groupFlight = new ComponentFactory.Krypton.Toolkit.KryptonGroup();
            this.groupCarIcon = new ComponentFactory.Krypton.Toolkit.KryptonGroup();
            this.lblRowImgCar = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            this.groupHotelIcon = new ComponentFactory.Krypton.Toolkit.KryptonGroup();
            this.lblRowImgHotel = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            this.groupHotel = new ComponentFactory.Krypton.Toolkit.KryptonGroup();
            this.groupFlightIcon = new ComponentFactory.Krypton.Toolkit.KryptonGroup();
            this.lblRowImgFlight = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            this.groupCar = new ComponentFactory.Krypton.Toolkit.KryptonGroup();
            this.groupSummaryHeader = new ComponentFactory.Krypton.Toolkit.KryptonGroup();
            this.tableSummary = new System.Windows.Forms.TableLayoutPanel();
            this.lblSummaryHeader = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            this.lblHotelImg = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            this.lblPipe2 = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            this.lblPipe1 = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            this.lblAirImg = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            this.lblFromTo = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            this.lblLeaveDate = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            this.lblVarLocality = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            this.lblArrDep = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            this.lblCarImg = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            this.panelSummaryBtns = new ComponentFactory.Krypton.Toolkit.KryptonPanel();
            this.btnCloseSummary = new ComponentFactory.Krypton.Toolkit.KryptonButton();
            this.btnCollapseExpandSummary = new ComponentFactory.Krypton.Toolkit.KryptonButton();
            this.ctrlAirPrefs = new SelvoTix.CtrlAirPrefs();
            this.ctrlHotelPrefs = new SelvoTix.CtrlHotelPrefs();
            this.ctrlCarPrefs = new SelvoTix.CtrlCarPrefs();
            this.tableMain.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.groupHeader.Panel)).BeginInit();
            this.groupHeader.Panel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.groupHeader)).BeginInit();
            this.groupHeader.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.groupContent.Panel)).BeginInit();
            this.groupContent.Panel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.groupContent)).BeginInit();
            this.groupContent.SuspendLayout();
            this.tableContent.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.groupFlight.Panel)).BeginInit();
            this.groupFlight.Panel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.groupFlight)).BeginInit();
            this.groupFlight.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.groupCarIcon.Panel)).BeginInit();
            this.groupCarIcon.Panel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.groupCarIcon)).BeginInit();
            this.groupCarIcon.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.groupHotelIcon.Panel)).BeginInit();
            this.groupHotelIcon.Panel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.groupHotelIcon)).BeginInit();
            this.groupHotelIcon.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.groupHotel.Panel)).BeginInit();
            this.groupHotel.Panel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.groupHotel)).BeginInit();
            this.groupHotel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.groupFlightIcon.Panel)).BeginInit();
            this.groupFlightIcon.Panel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.groupFlightIcon)).BeginInit();
            this.groupFlightIcon.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.groupCar.Panel)).BeginInit();
            this.groupCar.Panel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.groupCar)).BeginInit();
            this.groupCar.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.groupSummaryHeader.Panel)).BeginInit();
            this.groupSummaryHeader.Panel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.groupSummaryHeader)).BeginInit();
            this.groupSummaryHeader.SuspendLayout();
            this.tableSummary.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.panelSummaryBtns)).BeginInit();
            this.panelSummaryBtns.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableMain
            // 
            this.tableMain.AutoSize = true;
            this.tableMain.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.tableMain.ColumnCount = 1;
            this.tableMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableMain.Controls.Add(this.groupHeader, 0, 0);
            this.tableMain.Controls.Add(this.groupContent, 0, 1);
            this.tableMain.Controls.Add(this.groupSummaryHeader, 0, 2);
            this.tableMain.Location = new System.Drawing.Point(0, 0);
            this.tableMain.Margin = new System.Windows.Forms.Padding(0);
            this.tableMain.Name = "tableMain";
            this.tableMain.RowCount = 3;
            this.tableMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableMain.Size = new System.Drawing.Size(987, 400);
            this.tableMain.TabIndex = 0;
            // 
            // groupHeader
            // 
            this.groupHeader.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupHeader.GroupBackStyle = ComponentFactory.Krypton.Toolkit.PaletteBackStyle.ButtonPressed;
            this.groupHeader.GroupBorderStyle = ComponentFactory.Krypton.Toolkit.PaletteBorderStyle.ButtonPressed;
            this.groupHeader.Location = new System.Drawing.Point(0, 0);
            this.groupHeader.Margin = new System.Windows.Forms.Padding(0);
            this.groupHeader.Name = "groupHeader";
            this.groupHeader.PaletteMode = ComponentFactory.Krypton.Toolkit.PaletteMode.Global;
            // 
            // groupHeader.Panel
            // 
            this.groupHeader.Panel.Controls.Add(this.btnClose);
            this.groupHeader.Panel.Controls.Add(this.lblTripName);
            this.groupHeader.Panel.Controls.Add(this.lblDestination);
            this.groupHeader.Panel.Controls.Add(this.radioRoundTrip);
            this.groupHeader.Panel.Controls.Add(this.txtBoxSubject);
            this.groupHeader.Panel.Controls.Add(this.radioOneWay);
            this.groupHeader.Panel.Controls.Add(this.chkBoxFlight);
            this.groupHeader.Panel.Controls.Add(this.txtBoxDestination);
            this.groupHeader.Panel.Controls.Add(this.chkBoxHotel);
            this.groupHeader.Panel.Controls.Add(this.btnAddCity);
            this.groupHeader.Panel.Controls.Add(this.btnCollapseExpand);
            this.groupHeader.Panel.Controls.Add(this.radioMultiCity);
            this.groupHeader.Panel.Controls.Add(this.chkBoxCar);
            this.groupHeader.Size = new System.Drawing.Size(987, 80);
            this.groupHeader.StateCommon.Back.Color1 = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(208)))), ((int)(((byte)(121)))));
            this.groupHeader.StateCommon.Back.Color2 = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(208)))), ((int)(((byte)(121)))));
            this.groupHeader.StateCommon.Back.ColorStyle = ComponentFactory.Krypton.Toolkit.PaletteColorStyle.TabHighProfile;
            this.groupHeader.StateCommon.Back.Draw = ComponentFactory.Krypton.Toolkit.InheritBool.True;
            this.groupHeader.TabIndex = 0;
            // 
            // btnClose
            // 
            this.btnClose.AutoSize = true;
            this.btnClose.ButtonStyle = ComponentFactory.Krypton.Toolkit.ButtonStyle.Form;
            this.btnClose.Location = new System.Drawing.Point(939, 26);
            this.btnClose.Margin = new System.Windows.Forms.Padding(0);
            this.btnClose.Name = "btnClose";
            this.btnClose.PaletteMode = ComponentFactory.Krypton.Toolkit.PaletteMode.Global;
            this.btnClose.Size = new System.Drawing.Size(25, 25);
            this.btnClose.StateCommon.Back.Draw = ComponentFactory.Krypton.Toolkit.InheritBool.False;
            this.btnClose.StateCommon.Border.Draw = ComponentFactory.Krypton.Toolkit.InheritBool.False;
            this.btnClose.StateCommon.Border.DrawBorders = ((ComponentFactory.Krypton.Toolkit.PaletteDrawBorders)((((ComponentFactory.Krypton.Toolkit.PaletteDrawBorders.Top | ComponentFactory.Krypton.Toolkit.PaletteDrawBorders.Bottom) 
            | ComponentFactory.Krypton.Toolkit.PaletteDrawBorders.Left) 
            | ComponentFactory.Krypton.Toolkit.PaletteDrawBorders.Right)));
            this.btnClose.StateCommon.Border.Rounding = 0;
            this.btnClose.StateCommon.Content.Image.ImageH = ComponentFactory.Krypton.Toolkit.PaletteRelativeAlign.Center;
            this.btnClose.StateCommon.Content.Image.ImageV = ComponentFactory.Krypton.Toolkit.PaletteRelativeAlign.Center;
            this.btnClose.StateCommon.Content.Padding = new System.Windows.Forms.Padding(-1, 2, -1, -1);
            this.btnClose.StateTracking.Back.Draw = ComponentFactory.Krypton.Toolkit.InheritBool.True;
            this.btnClose.StateTracking.Border.Draw = ComponentFactory.Krypton.Toolkit.InheritBool.True;
            this.btnClose.StateTracking.Border.DrawBorders = ((ComponentFactory.Krypton.Toolkit.PaletteDrawBorders)((((ComponentFactory.Krypton.Toolkit.PaletteDrawBorders.Top | ComponentFactory.Krypton.Toolkit.PaletteDrawBorders.Bottom) 
            | ComponentFactory.Krypton.Toolkit.PaletteDrawBorders.Left) 
            | ComponentFactory.Krypton.Toolkit.PaletteDrawBorders.Right)));
            this.btnClose.TabIndex = 10;
            this.btnClose.Values.ExtraText = "";
            this.btnClose.Values.Image = SelvoTix.Resources.cross;
            this.btnClose.Values.ImageStates.ImageCheckedNormal = null;
            this.btnClose.Values.ImageStates.ImageCheckedPressed = null;
            this.btnClose.Values.ImageStates.ImageCheckedTracking = null;
            this.btnClose.Values.Text = "";
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            this.btnClose.MouseDown += new System.Windows.Forms.MouseEventHandler(this.btnsTopRight_MouseDown);
            this.btnClose.MouseUp += new System.Windows.Forms.MouseEventHandler(this.btnsTopRight_MouseUp);
            // 
            // lblTripName
            // 
            this.lblTripName.LabelStyle = ComponentFactory.Krypton.Toolkit.LabelStyle.AlwaysNormal;
            this.lblTripName.Location = new System.Drawing.Point(16, 10);
            this.lblTripName.Name = "lblTripName";
            this.lblTripName.PaletteMode = ComponentFactory.Krypton.Toolkit.PaletteMode.Global;
            this.lblTripName.Size = new System.Drawing.Size(74, 26);
            this.lblTripName.StateCommon.ShortText.Font = new System.Drawing.Font("Segoe UI", 16F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            this.lblTripName.TabIndex = 0;
            this.lblTripName.Text = "Subject:";
            this.lblTripName.Values.ExtraText = "";
            this.lblTripName.Values.Image = null;
            this.lblTripName.Values.Text = "Subject:";
            // 
            // lblDestination
            // 
            this.lblDestination.LabelStyle = ComponentFactory.Krypton.Toolkit.LabelStyle.AlwaysNormal;
            this.lblDestination.Location = new System.Drawing.Point(16, 45);
            this.lblDestination.Name = "lblDestination";
            this.lblDestination.PaletteMode = ComponentFactory.Krypton.Toolkit.PaletteMode.Global;
            this.lblDestination.Size = new System.Drawing.Size(106, 26);
            this.lblDestination.StateCommon.ShortText.Font = new System.Drawing.Font("Segoe UI", 16F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.lblDestination.TabIndex = 5;
            this.lblDestination.Text = "Destination:";
            this.lblDestination.Values.ExtraText = "";
            this.lblDestination.Values.Image = null;
            this.lblDestination.Values.Text = "Destination:";
            // 
            // radioRoundTrip
            // 
            this.radioRoundTrip.Checked = true;
            this.radioRoundTrip.LabelStyle = ComponentFactory.Krypton.Toolkit.LabelStyle.AlwaysNormal;
            this.radioRoundTrip.Location = new System.Drawing.Point(573, 41);
            this.radioRoundTrip.Name = "radioRoundTrip";
            this.radioRoundTrip.PaletteMode = ComponentFactory.Krypton.Toolkit.PaletteMode.Office2010Blue;
            this.radioRoundTrip.Size = new System.Drawing.Size(104, 26);
            this.radioRoundTrip.StateCommon.ShortText.Font = new System.Drawing.Font("Segoe UI", 16F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.radioRoundTrip.TabIndex = 6;
            this.radioRoundTrip.Text = "Round Trip";
            this.radioRoundTrip.Values.ExtraText = "";
            this.radioRoundTrip.Values.Image = null;
            this.radioRoundTrip.Values.Text = "Round Trip";
            this.radioRoundTrip.CheckedChanged += new System.EventHandler(this.radioRoundTrip_CheckedChanged);
            // 
            // txtBoxSubject
            // 
            this.txtBoxSubject.ContextMenuStrip = this.contextMenuStripLocFinder;
            this.txtBoxSubject.InputControlStyle = ComponentFactory.Krypton.Toolkit.InputControlStyle.Standalone;
            this.txtBoxSubject.Location = new System.Drawing.Point(128, 7);
            this.txtBoxSubject.Name = "txtBoxSubject";
            this.txtBoxSubject.PaletteMode = ComponentFactory.Krypton.Toolkit.PaletteMode.Global;
            this.txtBoxSubject.Size = new System.Drawing.Size(397, 31);
            this.txtBoxSubject.StateCommon.Border.Color1 = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.txtBoxSubject.StateCommon.Border.DrawBorders = ((ComponentFactory.Krypton.Toolkit.PaletteDrawBorders)((((ComponentFactory.Krypton.Toolkit.PaletteDrawBorders.Top | ComponentFactory.Krypton.Toolkit.PaletteDrawBorders.Bottom) 
            | ComponentFactory.Krypton.Toolkit.PaletteDrawBorders.Left) 
            | ComponentFactory.Krypton.Toolkit.PaletteDrawBorders.Right)));
            this.txtBoxSubject.StateCommon.Border.Rounding = 2;
            this.txtBoxSubject.StateCommon.Content.Font = new System.Drawing.Font("Segoe UI", 16F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.txtBoxSubject.TabIndex = 1;
            // 
            // contextMenuStripLocFinder
            // 
            this.contextMenuStripLocFinder.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.contextMenuStripLocFinder.ImeMode = System.Windows.Forms.ImeMode.On;
            this.contextMenuStripLocFinder.Name = "contextMenuStripLocFinder";
            this.contextMenuStripLocFinder.ShowImageMargin = false;
            this.contextMenuStripLocFinder.ShowItemToolTips = false;
            this.contextMenuStripLocFinder.Size = new System.Drawing.Size(36, 4);
            // 
            // radioOneWay
            // 
            this.radioOneWay.LabelStyle = ComponentFactory.Krypton.Toolkit.LabelStyle.AlwaysNormal;
            this.radioOneWay.Location = new System.Drawing.Point(685, 41);
            this.radioOneWay.Name = "radioOneWay";
            this.radioOneWay.PaletteMode = ComponentFactory.Krypton.Toolkit.PaletteMode.Office2010Blue;
            this.radioOneWay.Size = new System.Drawing.Size(90, 26);
            this.radioOneWay.StateCommon.ShortText.Font = new System.Drawing.Font("Segoe UI", 16F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.radioOneWay.TabIndex = 7;
            this.radioOneWay.Text = "One Way";
            this.radioOneWay.Values.ExtraText = "";
            this.radioOneWay.Values.Image = null;
            this.radioOneWay.Values.Text = "One Way";
            this.radioOneWay.CheckedChanged += new System.EventHandler(this.radioOneWay_CheckedChanged);
            // 
            // chkBoxFlight
            // 
            this.chkBoxFlight.Checked = true;
            this.chkBoxFlight.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkBoxFlight.LabelStyle = ComponentFactory.Krypton.Toolkit.LabelStyle.AlwaysNormal;
            this.chkBoxFlight.Location = new System.Drawing.Point(625, 9);
            this.chkBoxFlight.Name = "chkBoxFlight";
            this.chkBoxFlight.PaletteMode = ComponentFactory.Krypton.Toolkit.PaletteMode.Office2010Blue;
            this.chkBoxFlight.Size = new System.Drawing.Size(65, 26);
            this.chkBoxFlight.StateCommon.ShortText.Font = new System.Drawing.Font("Segoe UI", 16F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.chkBoxFlight.TabIndex = 3;
            this.chkBoxFlight.Text = "Flight";
            this.chkBoxFlight.Values.ExtraText = "";
            this.chkBoxFlight.Values.Image = null;
            this.chkBoxFlight.Values.Text = "Flight";
            this.chkBoxFlight.CheckedChanged += new System.EventHandler(this.chkBoxFHC_CheckedChanged);
            // 
            // txtBoxDestination
            // 
            this.txtBoxDestination.ButtonSpecs.AddRange(new ComponentFactory.Krypton.Toolkit.ButtonSpecAny[] {
            this.btnSpecSearch});
            this.txtBoxDestination.InputControlStyle = ComponentFactory.Krypton.Toolkit.InputControlStyle.Standalone;
            this.txtBoxDestination.Location = new System.Drawing.Point(128, 42);
            this.txtBoxDestination.Name = "txtBoxDestination";
            this.txtBoxDestination.PaletteMode = ComponentFactory.Krypton.Toolkit.PaletteMode.Global;
            this.txtBoxDestination.Size = new System.Drawing.Size(397, 31);
            this.txtBoxDestination.StateCommon.Border.Color1 = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.txtBoxDestination.StateCommon.Border.DrawBorders = ((ComponentFactory.Krypton.Toolkit.PaletteDrawBorders)((((ComponentFactory.Krypton.Toolkit.PaletteDrawBorders.Top | ComponentFactory.Krypton.Toolkit.PaletteDrawBorders.Bottom) 
            | ComponentFactory.Krypton.Toolkit.PaletteDrawBorders.Left) 
            | ComponentFactory.Krypton.Toolkit.PaletteDrawBorders.Right)));
            this.txtBoxDestination.StateCommon.Border.Rounding = 2;
            this.txtBoxDestination.StateCommon.Border.Width = 1;
            this.txtBoxDestination.StateCommon.Content.Font = new System.Drawing.Font("Segoe UI", 16F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.txtBoxDestination.TabIndex = 2;
            // 
            // btnSpecSearch
            // 
            this.btnSpecSearch.Edge = ComponentFactory.Krypton.Toolkit.PaletteRelativeEdgeAlign.Inherit;
            this.btnSpecSearch.ExtraText = "";
            this.btnSpecSearch.Image = Resources.findSmall;
            this.btnSpecSearch.Orientation = ComponentFactory.Krypton.Toolkit.PaletteButtonOrientation.FixedTop;
            this.btnSpecSearch.Style = ComponentFactory.Krypton.Toolkit.PaletteButtonStyle.ButtonSpec;
            this.btnSpecSearch.Tag = "   ";
            this.btnSpecSearch.Text = "";
            this.btnSpecSearch.UniqueName = "A995AB8B5DE34F41A995AB8B5DE34F41";
            // 
            // chkBoxHotel
            // 
            this.chkBoxHotel.Checked = true;
            this.chkBoxHotel.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkBoxHotel.LabelStyle = ComponentFactory.Krypton.Toolkit.LabelStyle.AlwaysNormal;
            this.chkBoxHotel.Location = new System.Drawing.Point(701, 9);
            this.chkBoxHotel.Name = "chkBoxHotel";
            this.chkBoxHotel.PaletteMode = ComponentFactory.Krypton.Toolkit.PaletteMode.Office2010Blue;
            this.chkBoxHotel.Size = new System.Drawing.Size(64, 26);
            this.chkBoxHotel.StateCommon.ShortText.Font = new System.Drawing.Font("Segoe UI", 16F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.chkBoxHotel.TabIndex = 4;
            this.chkBoxHotel.Text = "Hotel";
            this.chkBoxHotel.Values.ExtraText = "";
            this.chkBoxHotel.Values.Image = null;
            this.chkBoxHotel.Values.Text = "Hotel";
            this.chkBoxHotel.CheckedChanged += new System.EventHandler(this.chkBoxFHC_CheckedChanged);
            // 
            // btnAddCity
            // 
            this.btnAddCity.ButtonStyle = ComponentFactory.Krypton.Toolkit.ButtonStyle.Form;
            this.btnAddCity.Location = new System.Drawing.Point(685, 41);
            this.btnAddCity.Name = "btnAddCity";
            this.btnAddCity.PaletteMode = ComponentFactory.Krypton.Toolkit.PaletteMode.Global;
            this.btnAddCity.Size = new System.Drawing.Size(90, 25);
            this.btnAddCity.StateCommon.Border.DrawBorders = ((ComponentFactory.Krypton.Toolkit.PaletteDrawBorders)((((ComponentFactory.Krypton.Toolkit.PaletteDrawBorders.Top | ComponentFactory.Krypton.Toolkit.PaletteDrawBorders.Bottom) 
            | ComponentFactory.Krypton.Toolkit.PaletteDrawBorders.Left) 
            | ComponentFactory.Krypton.Toolkit.PaletteDrawBorders.Right)));
            this.btnAddCity.StateCommon.Border.Rounding = 0;
            this.btnAddCity.TabIndex = 13;
            this.btnAddCity.Text = "Add City";
            this.btnAddCity.Values.ExtraText = "";
            this.btnAddCity.Values.Image = null;
            this.btnAddCity.Values.ImageStates.ImageCheckedNormal = null;
            this.btnAddCity.Values.ImageStates.ImageCheckedPressed = null;
            this.btnAddCity.Values.ImageStates.ImageCheckedTracking = null;
            this.btnAddCity.Values.Text = "Add City";
            this.btnAddCity.Visible = false;
            // 
            // btnCollapseExpand
            // 
            this.btnCollapseExpand.ButtonStyle = ComponentFactory.Krypton.Toolkit.ButtonStyle.Form;
            this.btnCollapseExpand.Location = new System.Drawing.Point(909, 26);
            this.btnCollapseExpand.Margin = new System.Windows.Forms.Padding(0);
            this.btnCollapseExpand.Name = "btnCollapseExpand";
            this.btnCollapseExpand.PaletteMode = ComponentFactory.Krypton.Toolkit.PaletteMode.Global;
            this.btnCollapseExpand.Size = new System.Drawing.Size(25, 25);
            this.btnCollapseExpand.StateCommon.Back.Draw = ComponentFactory.Krypton.Toolkit.InheritBool.False;
            this.btnCollapseExpand.StateCommon.Border.Draw = ComponentFactory.Krypton.Toolkit.InheritBool.False;
            this.btnCollapseExpand.StateCommon.Border.DrawBorders = ((ComponentFactory.Krypton.Toolkit.PaletteDrawBorders)((((ComponentFactory.Krypton.Toolkit.PaletteDrawBorders.Top | ComponentFactory.Krypton.Toolkit.PaletteDrawBorders.Bottom) 
            | ComponentFactory.Krypton.Toolkit.PaletteDrawBorders.Left) 
            | ComponentFactory.Krypton.Toolkit.PaletteDrawBorders.Right)));
            this.btnCollapseExpand.StateCommon.Border.Rounding = 0;
            this.btnCollapseExpand.StateTracking.Back.Draw = ComponentFactory.Krypton.Toolkit.InheritBool.True;
            this.btnCollapseExpand.StateTracking.Border.Draw = ComponentFactory.Krypton.Toolkit.InheritBool.True;
            this.btnCollapseExpand.StateTracking.Border.DrawBorders = ((ComponentFactory.Krypton.Toolkit.PaletteDrawBorders)((((ComponentFactory.Krypton.Toolkit.PaletteDrawBorders.Top | ComponentFactory.Krypton.Toolkit.PaletteDrawBorders.Bottom) 
            | ComponentFactory.Krypton.Toolkit.PaletteDrawBorders.Left) 
            | ComponentFactory.Krypton.Toolkit.PaletteDrawBorders.Right)));
            this.btnCollapseExpand.TabIndex = 9;
            this.btnCollapseExpand.Values.ExtraText = "";
            this.btnCollapseExpand.Values.Image = SelvoTix.Resources.bullet_toggle_minus;
            this.btnCollapseExpand.Values.ImageStates.ImageCheckedNormal = null;
            this.btnCollapseExpand.Values.ImageStates.ImageCheckedPressed = null;
            this.btnCollapseExpand.Values.ImageStates.ImageCheckedTracking = null;
            this.btnCollapseExpand.Values.Text = "";
            this.btnCollapseExpand.Click += new System.EventHandler(this.btnCollapseExpand_Click);
            this.btnCollapseExpand.MouseDown += new System.Windows.Forms.MouseEventHandler(this.btnsTopRight_MouseDown);
            this.btnCollapseExpand.MouseUp += new System.Windows.Forms.MouseEventHandler(this.btnsTopRight_MouseUp);
            // 
            // radioMultiCity
            // 
            this.radioMultiCity.LabelStyle = ComponentFactory.Krypton.Toolkit.LabelStyle.AlwaysNormal;
            this.radioMultiCity.Location = new System.Drawing.Point(782, 41);
            this.radioMultiCity.Name = "radioMultiCity";
            this.radioMultiCity.PaletteMode = ComponentFactory.Krypton.Toolkit.PaletteMode.Office2010Blue;
            this.radioMultiCity.Size = new System.Drawing.Size(94, 26);
            this.radioMultiCity.StateCommon.ShortText.Font = new System.Drawing.Font("Segoe UI", 16F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.radioMultiCity.TabIndex = 8;
            this.radioMultiCity.Text = "Multi City";
            this.radioMultiCity.Values.ExtraText = "";
            this.radioMultiCity.Values.Image = null;
            this.radioMultiCity.Values.Text = "Multi City";
            this.radioMultiCity.CheckedChanged += new System.EventHandler(this.radioMultiCity_CheckedChanged);
            // 
            // chkBoxCar
            // 
            this.chkBoxCar.Checked = true;
            this.chkBoxCar.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkBoxCar.LabelStyle = ComponentFactory.Krypton.Toolkit.LabelStyle.AlwaysNormal;
            this.chkBoxCar.Location = new System.Drawing.Point(776, 9);
            this.chkBoxCar.Name = "chkBoxCar";
            this.chkBoxCar.PaletteMode = ComponentFactory.Krypton.Toolkit.PaletteMode.Office2010Blue;
            this.chkBoxCar.Size = new System.Drawing.Size(49, 26);
            this.chkBoxCar.StateCommon.ShortText.Font = new System.Drawing.Font("Segoe UI", 16F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.chkBoxCar.TabIndex = 5;
            this.chkBoxCar.Text = "Car";
            this.chkBoxCar.Values.ExtraText = "";
            this.chkBoxCar.Values.Image = null;
            this.chkBoxCar.Values.Text = "Car";
            this.chkBoxCar.CheckedChanged += new System.EventHandler(this.chkBoxFHC_CheckedChanged);
            // 
            // groupContent
            // 
            this.groupContent.AutoSize = true;
            this.groupContent.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupContent.GroupBackStyle = ComponentFactory.Krypton.Toolkit.PaletteBackStyle.ButtonPressed;
            this.groupContent.GroupBorderStyle = ComponentFactory.Krypton.Toolkit.PaletteBorderStyle.ButtonPressed;
            this.groupContent.Location = new System.Drawing.Point(0, 80);
            this.groupContent.Margin = new System.Windows.Forms.Padding(0);
            this.groupContent.Name = "groupContent";
            this.groupContent.PaletteMode = ComponentFactory.Krypton.Toolkit.PaletteMode.Global;
            // 
            // groupContent.Panel
            // 
            this.groupContent.Panel.Controls.Add(this.tableContent);
            this.groupContent.Size = new System.Drawing.Size(987, 260);
            this.groupContent.StateCommon.Back.Color1 = System.Drawing.Color.FromArgb(((int)(((byte)(249)))), ((int)(((byte)(249)))), ((int)(((byte)(249)))));
            this.groupContent.StateCommon.Back.ColorStyle = ComponentFactory.Krypton.Toolkit.PaletteColorStyle.RibbonCheckedNormal;
            this.groupContent.StateCommon.Border.Draw = ComponentFactory.Krypton.Toolkit.InheritBool.False;
            this.groupContent.StateCommon.Border.DrawBorders = ((ComponentFactory.Krypton.Toolkit.PaletteDrawBorders)(((ComponentFactory.Krypton.Toolkit.PaletteDrawBorders.Bottom | ComponentFactory.Krypton.Toolkit.PaletteDrawBorders.Left) 
            | ComponentFactory.Krypton.Toolkit.PaletteDrawBorders.Right)));
            this.groupContent.StateCommon.Border.Width = 2;
            this.groupContent.TabIndex = 1;
            // 
            // tableContent
            // 
            this.tableContent.AutoSize = true;
            this.tableContent.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.tableContent.BackColor = System.Drawing.Color.Transparent;
            this.tableContent.ColumnCount = 2;
            this.tableContent.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 50F));
            this.tableContent.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableContent.Controls.Add(this.groupFlight, 1, 0);
            this.tableContent.Controls.Add(this.groupCarIcon, 0, 2);
            this.tableContent.Controls.Add(this.groupHotelIcon, 0, 1);
            this.tableContent.Controls.Add(this.groupHotel, 1, 1);
            this.tableContent.Controls.Add(this.groupFlightIcon, 0, 0);
            this.tableContent.Controls.Add(this.groupCar, 1, 2);
            this.tableContent.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableContent.Location = new System.Drawing.Point(0, 0);
            this.tableContent.Margin = new System.Windows.Forms.Padding(0);
            this.tableContent.Name = "tableContent";
            this.tableContent.RowCount = 3;
            this.tableContent.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableContent.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableContent.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableContent.Size = new System.Drawing.Size(983, 258);
            this.tableContent.TabIndex = 0;
            // 
            // groupFlight
            // 
            this.groupFlight.AutoSize = true;
            this.groupFlight.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupFlight.GroupBackStyle = ComponentFactory.Krypton.Toolkit.PaletteBackStyle.ButtonPressed;
            this.groupFlight.GroupBorderStyle = ComponentFactory.Krypton.Toolkit.PaletteBorderStyle.ButtonPressed;
            this.groupFlight.Location = new System.Drawing.Point(50, 0);
            this.groupFlight.Margin = new System.Windows.Forms.Padding(0);
            this.groupFlight.Name = "groupFlight";
            this.groupFlight.PaletteMode = ComponentFactory.Krypton.Toolkit.PaletteMode.Global;
            // 
            // groupFlight.Panel
            // 
            this.groupFlight.Panel.Controls.Add(this.ctrlAirPrefs);
            this.groupFlight.Size = new System.Drawing.Size(933, 86);
            this.groupFlight.StateCommon.Back.Color1 = System.Drawing.Color.Transparent;
            this.groupFlight.StateCommon.Back.Color2 = System.Drawing.Color.Transparent;
            this.groupFlight.StateCommon.Border.DrawBorders = ((ComponentFactory.Krypton.Toolkit.PaletteDrawBorders)((ComponentFactory.Krypton.Toolkit.PaletteDrawBorders.Bottom | ComponentFactory.Krypton.Toolkit.PaletteDrawBorders.Right)));
            this.groupFlight.TabIndex = 1;
            // 
            // groupCarIcon
            // 
            this.groupCarIcon.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupCarIcon.GroupBackStyle = ComponentFactory.Krypton.Toolkit.PaletteBackStyle.ButtonPressed;
            this.groupCarIcon.GroupBorderStyle = ComponentFactory.Krypton.Toolkit.PaletteBorderStyle.ButtonPressed;
            this.groupCarIcon.Location = new System.Drawing.Point(0, 172);
            this.groupCarIcon.Margin = new System.Windows.Forms.Padding(0);
            this.groupCarIcon.Name = "groupCarIcon";
            this.groupCarIcon.PaletteMode = ComponentFactory.Krypton.Toolkit.PaletteMode.Global;
            // 
            // groupCarIcon.Panel
            // 
            this.groupCarIcon.Panel.Controls.Add(this.lblRowImgCar);
            this.groupCarIcon.Size = new System.Drawing.Size(50, 86);
            this.groupCarIcon.StateCommon.Back.Color1 = System.Drawing.Color.FromArgb(((int)(((byte)(249)))), ((int)(((byte)(249)))), ((int)(((byte)(249)))));
            this.groupCarIcon.StateCommon.Back.Color2 = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.groupCarIcon.StateCommon.Back.ColorStyle = ComponentFactory.Krypton.Toolkit.PaletteColorStyle.RibbonCheckedNormal;
            this.groupCarIcon.StateCommon.Border.DrawBorders = ((ComponentFactory.Krypton.Toolkit.PaletteDrawBorders)(((ComponentFactory.Krypton.Toolkit.PaletteDrawBorders.Bottom | ComponentFactory.Krypton.Toolkit.PaletteDrawBorders.Left) 
            | ComponentFactory.Krypton.Toolkit.PaletteDrawBorders.Right)));
            this.groupCarIcon.TabIndex = 6;
            // 
            // lblRowImgCar
            // 
            this.lblRowImgCar.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblRowImgCar.LabelStyle = ComponentFactory.Krypton.Toolkit.LabelStyle.AlwaysNormal;
            this.lblRowImgCar.Location = new System.Drawing.Point(0, 0);
            this.lblRowImgCar.Name = "lblRowImgCar";
            this.lblRowImgCar.PaletteMode = ComponentFactory.Krypton.Toolkit.PaletteMode.Global;
            this.lblRowImgCar.Size = new System.Drawing.Size(48, 85);
            this.lblRowImgCar.StateCommon.Image.ImageH = ComponentFactory.Krypton.Toolkit.PaletteRelativeAlign.Center;
            this.lblRowImgCar.StateCommon.Image.ImageV = ComponentFactory.Krypton.Toolkit.PaletteRelativeAlign.Center;
            this.lblRowImgCar.TabIndex = 2;
            this.lblRowImgCar.Values.ExtraText = "";
            this.lblRowImgCar.Values.Image = SelvoTix.Resources.Car_32X32;
            this.lblRowImgCar.Values.Text = "";
            // 
            // groupHotelIcon
            // 
            this.groupHotelIcon.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupHotelIcon.GroupBackStyle = ComponentFactory.Krypton.Toolkit.PaletteBackStyle.ButtonPressed;
            this.groupHotelIcon.GroupBorderStyle = ComponentFactory.Krypton.Toolkit.PaletteBorderStyle.ButtonPressed;
            this.groupHotelIcon.Location = new System.Drawing.Point(0, 86);
            this.groupHotelIcon.Margin = new System.Windows.Forms.Padding(0);
            this.groupHotelIcon.Name = "groupHotelIcon";
            this.groupHotelIcon.PaletteMode = ComponentFactory.Krypton.Toolkit.PaletteMode.Global;
            // 
            // groupHotelIcon.Panel
            // 
            this.groupHotelIcon.Panel.Controls.Add(this.lblRowImgHotel);
            this.groupHotelIcon.Size = new System.Drawing.Size(50, 86);
            this.groupHotelIcon.StateCommon.Back.Color1 = System.Drawing.Color.FromArgb(((int)(((byte)(249)))), ((int)(((byte)(249)))), ((int)(((byte)(249)))));
            this.groupHotelIcon.StateCommon.Back.Color2 = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.groupHotelIcon.StateCommon.Back.ColorStyle = ComponentFactory.Krypton.Toolkit.PaletteColorStyle.RibbonCheckedNormal;
            this.groupHotelIcon.StateCommon.Border.DrawBorders = ((ComponentFactory.Krypton.Toolkit.PaletteDrawBorders)(((ComponentFactory.Krypton.Toolkit.PaletteDrawBorders.Bottom | ComponentFactory.Krypton.Toolkit.PaletteDrawBorders.Left) 
            | ComponentFactory.Krypton.Toolkit.PaletteDrawBorders.Right)));
            this.groupHotelIcon.TabIndex = 5;
            // 
            // lblRowImgHotel
            // 
            this.lblRowImgHotel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblRowImgHotel.LabelStyle = ComponentFactory.Krypton.Toolkit.LabelStyle.AlwaysNormal;
            this.lblRowImgHotel.Location = new System.Drawing.Point(0, 0);
            this.lblRowImgHotel.Name = "lblRowImgHotel";
            this.lblRowImgHotel.PaletteMode = ComponentFactory.Krypton.Toolkit.PaletteMode.Global;
            this.lblRowImgHotel.Size = new System.Drawing.Size(48, 85);
            this.lblRowImgHotel.StateCommon.Image.ImageH = ComponentFactory.Krypton.Toolkit.PaletteRelativeAlign.Center;
            this.lblRowImgHotel.StateCommon.Image.ImageV = ComponentFactory.Krypton.Toolkit.PaletteRelativeAlign.Center;
            this.lblRowImgHotel.TabIndex = 1;
            this.lblRowImgHotel.Values.ExtraText = "";
            this.lblRowImgHotel.Values.Image = SelvoTix.Resources.hotel_32X32;
            this.lblRowImgHotel.Values.Text = "";
            // 
            // groupHotel
            // 
            this.groupHotel.AutoSize = true;
            this.groupHotel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupHotel.GroupBackStyle = ComponentFactory.Krypton.Toolkit.PaletteBackStyle.ButtonPressed;
            this.groupHotel.GroupBorderStyle = ComponentFactory.Krypton.Toolkit.PaletteBorderStyle.ButtonPressed;
            this.groupHotel.Location = new System.Drawing.Point(50, 86);
            this.groupHotel.Margin = new System.Windows.Forms.Padding(0);
            this.groupHotel.Name = "groupHotel";
            this.groupHotel.PaletteMode = ComponentFactory.Krypton.Toolkit.PaletteMode.Global;
            // 
            // groupHotel.Panel
            // 
            this.groupHotel.Panel.Controls.Add(this.ctrlHotelPrefs);
            this.groupHotel.Size = new System.Drawing.Size(933, 86);
            this.groupHotel.StateCommon.Back.Color1 = System.Drawing.Color.Transparent;
            this.groupHotel.StateCommon.Back.Color2 = System.Drawing.Color.Transparent;
            this.groupHotel.StateCommon.Border.DrawBorders = ((ComponentFactory.Krypton.Toolkit.PaletteDrawBorders)((ComponentFactory.Krypton.Toolkit.PaletteDrawBorders.Bottom | ComponentFactory.Krypton.Toolkit.PaletteDrawBorders.Right)));
            this.groupHotel.TabIndex = 3;
            // 
            // groupFlightIcon
            // 
            this.groupFlightIcon.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupFlightIcon.GroupBackStyle = ComponentFactory.Krypton.Toolkit.PaletteBackStyle.ButtonPressed;
            this.groupFlightIcon.GroupBorderStyle = ComponentFactory.Krypton.Toolkit.PaletteBorderStyle.ButtonPressed;
            this.groupFlightIcon.Location = new System.Drawing.Point(0, 0);
            this.groupFlightIcon.Margin = new System.Windows.Forms.Padding(0);
            this.groupFlightIcon.Name = "groupFlightIcon";
            this.groupFlightIcon.PaletteMode = ComponentFactory.Krypton.Toolkit.PaletteMode.Global;
            // 
            // groupFlightIcon.Panel
            // 
            this.groupFlightIcon.Panel.Controls.Add(this.lblRowImgFlight);
            this.groupFlightIcon.Size = new System.Drawing.Size(50, 86);
            this.groupFlightIcon.StateCommon.Back.Color1 = System.Drawing.Color.FromArgb(((int)(((byte)(249)))), ((int)(((byte)(249)))), ((int)(((byte)(249)))));
            this.groupFlightIcon.StateCommon.Back.Color2 = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.groupFlightIcon.StateCommon.Back.ColorStyle = ComponentFactory.Krypton.Toolkit.PaletteColorStyle.RibbonCheckedNormal;
            this.groupFlightIcon.StateCommon.Border.DrawBorders = ((ComponentFactory.Krypton.Toolkit.PaletteDrawBorders)(((ComponentFactory.Krypton.Toolkit.PaletteDrawBorders.Bottom | ComponentFactory.Krypton.Toolkit.PaletteDrawBorders.Left) 
            | ComponentFactory.Krypton.Toolkit.PaletteDrawBorders.Right)));
            this.groupFlightIcon.TabIndex = 4;
            // 
            // lblRowImgFlight
            // 
            this.lblRowImgFlight.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblRowImgFlight.LabelStyle = ComponentFactory.Krypton.Toolkit.LabelStyle.AlwaysNormal;
            this.lblRowImgFlight.Location = new System.Drawing.Point(0, 0);
            this.lblRowImgFlight.Name = "lblRowImgFlight";
            this.lblRowImgFlight.PaletteMode = ComponentFactory.Krypton.Toolkit.PaletteMode.Global;
            this.lblRowImgFlight.Size = new System.Drawing.Size(48, 85);
            this.lblRowImgFlight.StateCommon.Image.ImageH = ComponentFactory.Krypton.Toolkit.PaletteRelativeAlign.Center;
            this.lblRowImgFlight.StateCommon.Image.ImageV = ComponentFactory.Krypton.Toolkit.PaletteRelativeAlign.Center;
            this.lblRowImgFlight.TabIndex = 0;
            this.lblRowImgFlight.Values.ExtraText = "";
            this.lblRowImgFlight.Values.Image = SelvoTix.Resources.Flight_32X32;
            this.lblRowImgFlight.Values.Text = "";
            // 
            // groupCar
            // 
            this.groupCar.AutoSize = true;
            this.groupCar.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupCar.GroupBackStyle = ComponentFactory.Krypton.Toolkit.PaletteBackStyle.ButtonPressed;
            this.groupCar.GroupBorderStyle = ComponentFactory.Krypton.Toolkit.PaletteBorderStyle.ButtonPressed;
            this.groupCar.Location = new System.Drawing.Point(50, 172);
            this.groupCar.Margin = new System.Windows.Forms.Padding(0);
            this.groupCar.Name = "groupCar";
            this.groupCar.PaletteMode = ComponentFactory.Krypton.Toolkit.PaletteMode.Global;
            // 
            // groupCar.Panel
            // 
            this.groupCar.Panel.Controls.Add(this.ctrlCarPrefs);
            this.groupCar.Size = new System.Drawing.Size(933, 86);
            this.groupCar.StateCommon.Back.Color1 = System.Drawing.Color.Transparent;
            this.groupCar.StateCommon.Back.Color2 = System.Drawing.Color.Transparent;
            this.groupCar.StateCommon.Border.DrawBorders = ((ComponentFactory.Krypton.Toolkit.PaletteDrawBorders)((ComponentFactory.Krypton.Toolkit.PaletteDrawBorders.Bottom | ComponentFactory.Krypton.Toolkit.PaletteDrawBorders.Right)));
            this.groupCar.TabIndex = 7;
            // 
            // groupSummaryHeader
            // 
            this.groupSummaryHeader.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupSummaryHeader.GroupBackStyle = ComponentFactory.Krypton.Toolkit.PaletteBackStyle.ButtonPressed;
            this.groupSummaryHeader.GroupBorderStyle = ComponentFactory.Krypton.Toolkit.PaletteBorderStyle.ButtonPressed;
            this.groupSummaryHeader.Location = new System.Drawing.Point(0, 340);
            this.groupSummaryHeader.Margin = new System.Windows.Forms.Padding(0);
            this.groupSummaryHeader.Name = "groupSummaryHeader";
            this.groupSummaryHeader.PaletteMode = ComponentFactory.Krypton.Toolkit.PaletteMode.Global;
            // 
            // groupSummaryHeader.Panel
            // 
            this.groupSummaryHeader.Panel.Controls.Add(this.tableSummary);
            this.groupSummaryHeader.Size = new System.Drawing.Size(987, 60);
            this.groupSummaryHeader.StateCommon.Back.Color1 = System.Drawing.Color.FromArgb(((int)(((byte)(227)))), ((int)(((byte)(239)))), ((int)(((byte)(255)))));
            this.groupSummaryHeader.StateCommon.Back.Color2 = System.Drawing.Color.FromArgb(((int)(((byte)(175)))), ((int)(((byte)(210)))), ((int)(((byte)(255)))));
            this.groupSummaryHeader.StateCommon.Back.ColorStyle = ComponentFactory.Krypton.Toolkit.PaletteColorStyle.TabHighProfile;
            this.groupSummaryHeader.TabIndex = 3;
            this.groupSummaryHeader.Visible = false;
            // 
            // tableSummary
            // 
            this.tableSummary.AutoSize = true;
            this.tableSummary.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.tableSummary.BackColor = System.Drawing.Color.Transparent;
            this.tableSummary.ColumnCount = 11;
            this.tableSummary.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 80F));
            this.tableSummary.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 193F));
            this.tableSummary.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 16F));
            this.tableSummary.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 90F));
            this.tableSummary.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 102F));
            this.tableSummary.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 134F));
            this.tableSummary.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 16F));
            this.tableSummary.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 22F));
            this.tableSummary.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 22F));
            this.tableSummary.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableSummary.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 83F));
            this.tableSummary.Controls.Add(this.lblSummaryHeader, 0, 0);
            this.tableSummary.Controls.Add(this.lblHotelImg, 8, 0);
            this.tableSummary.Controls.Add(this.lblPipe2, 6, 0);
            this.tableSummary.Controls.Add(this.lblPipe1, 2, 0);
            this.tableSummary.Controls.Add(this.lblAirImg, 7, 0);
            this.tableSummary.Controls.Add(this.lblFromTo, 1, 0);
            this.tableSummary.Controls.Add(this.lblLeaveDate, 4, 0);
            this.tableSummary.Controls.Add(this.lblVarLocality, 5, 0);
            this.tableSummary.Controls.Add(this.lblArrDep, 3, 0);
            this.tableSummary.Controls.Add(this.lblCarImg, 9, 0);
            this.tableSummary.Controls.Add(this.panelSummaryBtns, 10, 0);
            this.tableSummary.Cursor = System.Windows.Forms.Cursors.Hand;
            this.tableSummary.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableSummary.Location = new System.Drawing.Point(0, 0);
            this.tableSummary.Margin = new System.Windows.Forms.Padding(0);
            this.tableSummary.Name = "tableSummary";
            this.tableSummary.RowCount = 1;
            this.tableSummary.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableSummary.Size = new System.Drawing.Size(985, 58);
            this.tableSummary.TabIndex = 11;
            this.tableSummary.Click += new System.EventHandler(this.btnCollapseExpand_Click);
            // 
            // lblSummaryHeader
            // 
            this.lblSummaryHeader.Cursor = System.Windows.Forms.Cursors.Hand;
            this.lblSummaryHeader.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblSummaryHeader.LabelStyle = ComponentFactory.Krypton.Toolkit.LabelStyle.AlwaysNormal;
            this.lblSummaryHeader.Location = new System.Drawing.Point(15, 3);
            this.lblSummaryHeader.Margin = new System.Windows.Forms.Padding(15, 3, 3, 3);
            this.lblSummaryHeader.Name = "lblSummaryHeader";
            this.lblSummaryHeader.PaletteMode = ComponentFactory.Krypton.Toolkit.PaletteMode.Global;
            this.lblSummaryHeader.Size = new System.Drawing.Size(62, 52);
            this.lblSummaryHeader.StateCommon.ShortText.Font = new System.Drawing.Font("Segoe UI", 16F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.lblSummaryHeader.TabIndex = 3;
            this.lblSummaryHeader.Text = "Leg 1:";
            this.lblSummaryHeader.Values.ExtraText = "";
            this.lblSummaryHeader.Values.Image = null;
            this.lblSummaryHeader.Values.Text = "Leg 1:";
            this.lblSummaryHeader.Click += new System.EventHandler(this.btnCollapseExpand_Click);
            // 
            // lblHotelImg
            // 
            this.lblHotelImg.Cursor = System.Windows.Forms.Cursors.Hand;
            this.lblHotelImg.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblHotelImg.LabelStyle = ComponentFactory.Krypton.Toolkit.LabelStyle.AlwaysNormal;
            this.lblHotelImg.Location = new System.Drawing.Point(656, 3);
            this.lblHotelImg.Name = "lblHotelImg";
            this.lblHotelImg.PaletteMode = ComponentFactory.Krypton.Toolkit.PaletteMode.Global;
            this.lblHotelImg.Size = new System.Drawing.Size(16, 52);
            this.lblHotelImg.StateCommon.ShortText.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblHotelImg.TabIndex = 5;
            this.lblHotelImg.Values.ExtraText = "";
            this.lblHotelImg.Values.Image = SelvoTix.Resources.hotel16;
            this.lblHotelImg.Values.Text = "";
            this.lblHotelImg.Click += new System.EventHandler(this.btnCollapseExpand_Click);
            // 
            // lblPipe2
            // 
            this.lblPipe2.Cursor = System.Windows.Forms.Cursors.Hand;
            this.lblPipe2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblPipe2.LabelStyle = ComponentFactory.Krypton.Toolkit.LabelStyle.AlwaysNormal;
            this.lblPipe2.Location = new System.Drawing.Point(618, 3);
            this.lblPipe2.Name = "lblPipe2";
            this.lblPipe2.PaletteMode = ComponentFactory.Krypton.Toolkit.PaletteMode.Global;
            this.lblPipe2.Size = new System.Drawing.Size(10, 52);
            this.lblPipe2.StateCommon.ShortText.Font = new System.Drawing.Font("Segoe UI", 16F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.lblPipe2.TabIndex = 6;
            this.lblPipe2.Text = "|";
            this.lblPipe2.Values.ExtraText = "";
            this.lblPipe2.Values.Image = null;
            this.lblPipe2.Values.Text = "|";
            this.lblPipe2.Click += new System.EventHandler(this.btnCollapseExpand_Click);
            // 
            // lblPipe1
            // 
            this.lblPipe1.Cursor = System.Windows.Forms.Cursors.Hand;
            this.lblPipe1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblPipe1.LabelStyle = ComponentFactory.Krypton.Toolkit.LabelStyle.AlwaysNormal;
            this.lblPipe1.Location = new System.Drawing.Point(276, 3);
            this.lblPipe1.Name = "lblPipe1";
            this.lblPipe1.PaletteMode = ComponentFactory.Krypton.Toolkit.PaletteMode.Global;
            this.lblPipe1.Size = new System.Drawing.Size(10, 52);
            this.lblPipe1.StateCommon.ShortText.Font = new System.Drawing.Font("Segoe UI", 16F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.lblPipe1.TabIndex = 9;
            this.lblPipe1.Text = "|";
            this.lblPipe1.Values.ExtraText = "";
            this.lblPipe1.Values.Image = null;
            this.lblPipe1.Values.Text = "|";
            this.lblPipe1.Click += new System.EventHandler(this.btnCollapseExpand_Click);
            // 
            // lblAirImg
            // 
            this.lblAirImg.Cursor = System.Windows.Forms.Cursors.Hand;
            this.lblAirImg.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblAirImg.LabelStyle = ComponentFactory.Krypton.Toolkit.LabelStyle.AlwaysNormal;
            this.lblAirImg.Location = new System.Drawing.Point(634, 3);
            this.lblAirImg.Name = "lblAirImg";
            this.lblAirImg.PaletteMode = ComponentFactory.Krypton.Toolkit.PaletteMode.Global;
            this.lblAirImg.Size = new System.Drawing.Size(16, 52);
            this.lblAirImg.StateCommon.ShortText.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblAirImg.TabIndex = 1;
            this.lblAirImg.Values.ExtraText = "";
            this.lblAirImg.Values.Image = SelvoTix.Resources.air16;
            this.lblAirImg.Values.Text = "";
            this.lblAirImg.Click += new System.EventHandler(this.btnCollapseExpand_Click);
            // 
            // lblFromTo
            // 
            this.lblFromTo.Cursor = System.Windows.Forms.Cursors.Hand;
            this.lblFromTo.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblFromTo.LabelStyle = ComponentFactory.Krypton.Toolkit.LabelStyle.AlwaysNormal;
            this.lblFromTo.Location = new System.Drawing.Point(83, 3);
            this.lblFromTo.Name = "lblFromTo";
            this.lblFromTo.PaletteMode = ComponentFactory.Krypton.Toolkit.PaletteMode.Global;
            this.lblFromTo.Size = new System.Drawing.Size(187, 52);
            this.lblFromTo.StateCommon.ShortText.Font = new System.Drawing.Font("Segoe UI", 16F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.lblFromTo.TabIndex = 8;
            this.lblFromTo.Text = "Los Angeles";
            this.lblFromTo.Values.ExtraText = "";
            this.lblFromTo.Values.Image = null;
            this.lblFromTo.Values.Text = "Los Angeles";
            this.lblFromTo.Click += new System.EventHandler(this.btnCollapseExpand_Click);
            // 
            // lblLeaveDate
            // 
            this.lblLeaveDate.Cursor = System.Windows.Forms.Cursors.Hand;
            this.lblLeaveDate.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblLeaveDate.LabelStyle = ComponentFactory.Krypton.Toolkit.LabelStyle.AlwaysNormal;
            this.lblLeaveDate.Location = new System.Drawing.Point(382, 3);
            this.lblLeaveDate.Name = "lblLeaveDate";
            this.lblLeaveDate.PaletteMode = ComponentFactory.Krypton.Toolkit.PaletteMode.Global;
            this.lblLeaveDate.Size = new System.Drawing.Size(96, 52);
            this.lblLeaveDate.StateCommon.ShortText.Font = new System.Drawing.Font("Segoe UI", 16F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.lblLeaveDate.StateCommon.ShortText.MultiLine = ComponentFactory.Krypton.Toolkit.InheritBool.True;
            this.lblLeaveDate.StateCommon.ShortText.MultiLineH = ComponentFactory.Krypton.Toolkit.PaletteRelativeAlign.Center;
            this.lblLeaveDate.StateCommon.ShortText.TextH = ComponentFactory.Krypton.Toolkit.PaletteRelativeAlign.Center;
            this.lblLeaveDate.TabIndex = 2;
            this.lblLeaveDate.Text = "12/16/09\r\n3:00 ";
            this.lblLeaveDate.Values.ExtraText = "";
            this.lblLeaveDate.Values.Image = null;
            this.lblLeaveDate.Values.Text = "12/16/09\r\n3:00 ";
            this.lblLeaveDate.Click += new System.EventHandler(this.btnCollapseExpand_Click);
            // 
            // lblVarLocality
            // 
            this.lblVarLocality.Cursor = System.Windows.Forms.Cursors.Hand;
            this.lblVarLocality.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblVarLocality.LabelStyle = ComponentFactory.Krypton.Toolkit.LabelStyle.AlwaysNormal;
            this.lblVarLocality.Location = new System.Drawing.Point(484, 3);
            this.lblVarLocality.Name = "lblVarLocality";
            this.lblVarLocality.PaletteMode = ComponentFactory.Krypton.Toolkit.PaletteMode.Global;
            this.lblVarLocality.Size = new System.Drawing.Size(128, 52);
            this.lblVarLocality.StateCommon.ShortText.Font = new System.Drawing.Font("Segoe UI", 16F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.lblVarLocality.TabIndex = 0;
            this.lblVarLocality.Text = "( PHX -> LAX )";
            this.lblVarLocality.Values.ExtraText = "";
            this.lblVarLocality.Values.Image = null;
            this.lblVarLocality.Values.Text = "( PHX -> LAX )";
            this.lblVarLocality.Click += new System.EventHandler(this.btnCollapseExpand_Click);
            // 
            // lblArrDep
            // 
            this.lblArrDep.Cursor = System.Windows.Forms.Cursors.Hand;
            this.lblArrDep.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblArrDep.LabelStyle = ComponentFactory.Krypton.Toolkit.LabelStyle.AlwaysNormal;
            this.lblArrDep.Location = new System.Drawing.Point(292, 3);
            this.lblArrDep.Name = "lblArrDep";
            this.lblArrDep.PaletteMode = ComponentFactory.Krypton.Toolkit.PaletteMode.Global;
            this.lblArrDep.Size = new System.Drawing.Size(84, 52);
            this.lblArrDep.StateCommon.ShortText.Font = new System.Drawing.Font("Segoe UI", 16F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.lblArrDep.StateCommon.ShortText.TextH = ComponentFactory.Krypton.Toolkit.PaletteRelativeAlign.Center;
            this.lblArrDep.TabIndex = 10;
            this.lblArrDep.Text = "Arrive:";
            this.lblArrDep.Values.ExtraText = "";
            this.lblArrDep.Values.Image = null;
            this.lblArrDep.Values.Text = "Arrive:";
            this.lblArrDep.Click += new System.EventHandler(this.btnCollapseExpand_Click);
            // 
            // lblCarImg
            // 
            this.lblCarImg.AccessibleRole = System.Windows.Forms.AccessibleRole.None;
            this.lblCarImg.Cursor = System.Windows.Forms.Cursors.Hand;
            this.lblCarImg.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblCarImg.LabelStyle = ComponentFactory.Krypton.Toolkit.LabelStyle.AlwaysNormal;
            this.lblCarImg.Location = new System.Drawing.Point(678, 3);
            this.lblCarImg.Name = "lblCarImg";
            this.lblCarImg.PaletteMode = ComponentFactory.Krypton.Toolkit.PaletteMode.Global;
            this.lblCarImg.Size = new System.Drawing.Size(221, 52);
            this.lblCarImg.TabIndex = 11;
            this.lblCarImg.Values.ExtraText = "";
            this.lblCarImg.Values.Image = SelvoTix.Resources.car16;
            this.lblCarImg.Values.Text = "";
            this.lblCarImg.Click += new System.EventHandler(this.btnCollapseExpand_Click);
            // 
            // panelSummaryBtns
            // 
            this.panelSummaryBtns.Controls.Add(this.btnCloseSummary);
            this.panelSummaryBtns.Controls.Add(this.btnCollapseExpandSummary);
            this.panelSummaryBtns.Cursor = System.Windows.Forms.Cursors.Hand;
            this.panelSummaryBtns.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelSummaryBtns.Location = new System.Drawing.Point(902, 0);
            this.panelSummaryBtns.Margin = new System.Windows.Forms.Padding(0);
            this.panelSummaryBtns.Name = "panelSummaryBtns";
            this.panelSummaryBtns.PaletteMode = ComponentFactory.Krypton.Toolkit.PaletteMode.Global;
            this.panelSummaryBtns.PanelBackStyle = ComponentFactory.Krypton.Toolkit.PaletteBackStyle.Custom1;
            this.panelSummaryBtns.Size = new System.Drawing.Size(83, 58);
            this.panelSummaryBtns.StateCommon.Color1 = System.Drawing.Color.Transparent;
            this.panelSummaryBtns.StateCommon.Color2 = System.Drawing.Color.Transparent;
            this.panelSummaryBtns.TabIndex = 12;
            this.panelSummaryBtns.Click += new System.EventHandler(this.btnCollapseExpand_Click);
            // 
            // btnCloseSummary
            // 
            this.btnCloseSummary.AutoSize = true;
            this.btnCloseSummary.ButtonStyle = ComponentFactory.Krypton.Toolkit.ButtonStyle.Form;
            this.btnCloseSummary.Location = new System.Drawing.Point(37, 16);
            this.btnCloseSummary.Margin = new System.Windows.Forms.Padding(0);
            this.btnCloseSummary.Name = "btnCloseSummary";
            this.btnCloseSummary.PaletteMode = ComponentFactory.Krypton.Toolkit.PaletteMode.Global;
            this.btnCloseSummary.Size = new System.Drawing.Size(25, 25);
            this.btnCloseSummary.StateCommon.Back.Draw = ComponentFactory.Krypton.Toolkit.InheritBool.False;
            this.btnCloseSummary.StateCommon.Border.Draw = ComponentFactory.Krypton.Toolkit.InheritBool.False;
            this.btnCloseSummary.StateCommon.Border.DrawBorders = ((ComponentFactory.Krypton.Toolkit.PaletteDrawBorders)((((ComponentFactory.Krypton.Toolkit.PaletteDrawBorders.Top | ComponentFactory.Krypton.Toolkit.PaletteDrawBorders.Bottom) 
            | ComponentFactory.Krypton.Toolkit.PaletteDrawBorders.Left) 
            | ComponentFactory.Krypton.Toolkit.PaletteDrawBorders.Right)));
            this.btnCloseSummary.StateCommon.Border.Rounding = 0;
            this.btnCloseSummary.StateCommon.Content.Padding = new System.Windows.Forms.Padding(-1, 2, -1, -1);
            this.btnCloseSummary.StateTracking.Back.Draw = ComponentFactory.Krypton.Toolkit.InheritBool.True;
            this.btnCloseSummary.StateTracking.Border.Draw = ComponentFactory.Krypton.Toolkit.InheritBool.True;
            this.btnCloseSummary.StateTracking.Border.DrawBorders = ((ComponentFactory.Krypton.Toolkit.PaletteDrawBorders)((((ComponentFactory.Krypton.Toolkit.PaletteDrawBorders.Top | ComponentFactory.Krypton.Toolkit.PaletteDrawBorders.Bottom) 
            | ComponentFactory.Krypton.Toolkit.PaletteDrawBorders.Left) 
            | ComponentFactory.Krypton.Toolkit.PaletteDrawBorders.Right)));
            this.btnCloseSummary.TabIndex = 13;
            this.btnCloseSummary.Values.ExtraText = "";
            this.btnCloseSummary.Values.Image = SelvoTix.Resources.cross;
            this.btnCloseSummary.Values.ImageStates.ImageCheckedNormal = null;
            this.btnCloseSummary.Values.ImageStates.ImageCheckedPressed = null;
            this.btnCloseSummary.Values.ImageStates.ImageCheckedTracking = null;
            this.btnCloseSummary.Values.Text = "";
            this.btnCloseSummary.Click += new System.EventHandler(this.btnClose_Click);
            this.btnCloseSummary.MouseDown += new System.Windows.Forms.MouseEventHandler(this.btnsTopRight_MouseDown);
            this.btnCloseSummary.MouseUp += new System.Windows.Forms.MouseEventHandler(this.btnsTopRight_MouseUp);
            // 
            // btnCollapseExpandSummary
            // 
            this.btnCollapseExpandSummary.ButtonStyle = ComponentFactory.Krypton.Toolkit.ButtonStyle.Form;
            this.btnCollapseExpandSummary.Location = new System.Drawing.Point(7, 16);
            this.btnCollapseExpandSummary.Margin = new System.Windows.Forms.Padding(0);
            this.btnCollapseExpandSummary.Name = "btnCollapseExpandSummary";
            this.btnCollapseExpandSummary.PaletteMode = ComponentFactory.Krypton.Toolkit.PaletteMode.Global;
            this.btnCollapseExpandSummary.Size = new System.Drawing.Size(25, 25);
            this.btnCollapseExpandSummary.StateCommon.Back.Draw = ComponentFactory.Krypton.Toolkit.InheritBool.False;
            this.btnCollapseExpandSummary.StateCommon.Border.Draw = ComponentFactory.Krypton.Toolkit.InheritBool.False;
            this.btnCollapseExpandSummary.StateCommon.Border.DrawBorders = ((ComponentFactory.Krypton.Toolkit.PaletteDrawBorders)((((ComponentFactory.Krypton.Toolkit.PaletteDrawBorders.Top | ComponentFactory.Krypton.Toolkit.PaletteDrawBorders.Bottom) 
            | ComponentFactory.Krypton.Toolkit.PaletteDrawBorders.Left) 
            | ComponentFactory.Krypton.Toolkit.PaletteDrawBorders.Right)));
            this.btnCollapseExpandSummary.StateCommon.Border.Rounding = 0;
            this.btnCollapseExpandSummary.StateTracking.Back.Draw = ComponentFactory.Krypton.Toolkit.InheritBool.True;
            this.btnCollapseExpandSummary.StateTracking.Border.Draw = ComponentFactory.Krypton.Toolkit.InheritBool.True;
            this.btnCollapseExpandSummary.StateTracking.Border.DrawBorders = ((ComponentFactory.Krypton.Toolkit.PaletteDrawBorders)((((ComponentFactory.Krypton.Toolkit.PaletteDrawBorders.Top | ComponentFactory.Krypton.Toolkit.PaletteDrawBorders.Bottom) 
            | ComponentFactory.Krypton.Toolkit.PaletteDrawBorders.Left) 
            | ComponentFactory.Krypton.Toolkit.PaletteDrawBorders.Right)));
            this.btnCollapseExpandSummary.TabIndex = 12;
            this.btnCollapseExpandSummary.Values.ExtraText = "";
            this.btnCollapseExpandSummary.Values.Image = SelvoTix.Resources.bullet_toggle_plus;
            this.btnCollapseExpandSummary.Values.ImageStates.ImageCheckedNormal = null;
            this.btnCollapseExpandSummary.Values.ImageStates.ImageCheckedPressed = null;
            this.btnCollapseExpandSummary.Values.ImageStates.ImageCheckedTracking = null;
            this.btnCollapseExpandSummary.Values.Text = "";
            this.btnCollapseExpandSummary.Click += new System.EventHandler(this.btnCollapseExpand_Click);
            this.btnCollapseExpandSummary.MouseDown += new System.Windows.Forms.MouseEventHandler(this.btnsTopRight_MouseDown);
            this.btnCollapseExpandSummary.MouseUp += new System.Windows.Forms.MouseEventHandler(this.btnsTopRight_MouseUp);
            // 
            // ctrlAirPrefs
            // 
            this.ctrlAirPrefs.AutoSize = true;
            this.ctrlAirPrefs.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.ctrlAirPrefs.BackColor = System.Drawing.Color.Transparent;
            this.ctrlAirPrefs.Location = new System.Drawing.Point(0, 0);
            this.ctrlAirPrefs.Margin = new System.Windows.Forms.Padding(0);
            this.ctrlAirPrefs.Name = "ctrlAirPrefs";
            this.ctrlAirPrefs.OneWay = false;
            this.ctrlAirPrefs.Size = new System.Drawing.Size(932, 85);
            this.ctrlAirPrefs.TabIndex = 11;
            this.ctrlAirPrefs.VisualOrientation = VisualOrientationType.Horizontal;
            // 
            // ctrlHotelPrefs
            // 
            this.ctrlHotelPrefs.AutoSize = true;
            this.ctrlHotelPrefs.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.ctrlHotelPrefs.BackColor = System.Drawing.Color.Transparent;
            this.ctrlHotelPrefs.Location = new System.Drawing.Point(0, 0);
            this.ctrlHotelPrefs.Margin = new System.Windows.Forms.Padding(0);
            this.ctrlHotelPrefs.Name = "ctrlHotelPrefs";
            this.ctrlHotelPrefs.Size = new System.Drawing.Size(932, 85);
            this.ctrlHotelPrefs.TabIndex = 12;
            this.ctrlHotelPrefs.TimeDeduced = true;
            this.ctrlHotelPrefs.VisualOrientation = VisualOrientationType.Horizontal;
            // 
            // ctrlCarPrefs
            // 
            this.ctrlCarPrefs.AutoSize = true;
            this.ctrlCarPrefs.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.ctrlCarPrefs.BackColor = System.Drawing.Color.Transparent;
            this.ctrlCarPrefs.Location = new System.Drawing.Point(0, 0);
            this.ctrlCarPrefs.LocationDeduced = true;
            this.ctrlCarPrefs.Margin = new System.Windows.Forms.Padding(0);
            this.ctrlCarPrefs.Name = "ctrlCarPrefs";
            this.ctrlCarPrefs.Size = new System.Drawing.Size(932, 85);
            this.ctrlCarPrefs.TabIndex = 13;
            this.ctrlCarPrefs.TimeDeduced = true;
            this.ctrlCarPrefs.VisualOrientation = VisualOrientationType.Horizontal;
            // 
            // CtrlTravelPrefs
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.AutoSize = true;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.tableMain);
            this.DoubleBuffered = true;
            this.Margin = new System.Windows.Forms.Padding(4, 4, 4, 0);
            this.Name = "CtrlTravelPrefs";
            this.Size = new System.Drawing.Size(987, 400);
            this.tableMain.ResumeLayout(false);
            this.tableMain.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.groupHeader.Panel)).EndInit();
            this.groupHeader.Panel.ResumeLayout(false);
            this.groupHeader.Panel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.groupHeader)).EndInit();
            this.groupHeader.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.groupContent.Panel)).EndInit();
            this.groupContent.Panel.ResumeLayout(false);
            this.groupContent.Panel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.groupContent)).EndInit();
            this.groupContent.ResumeLayout(false);
            this.tableContent.ResumeLayout(false);
            this.tableContent.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.groupFlight.Panel)).EndInit();
            this.groupFlight.Panel.ResumeLayout(false);
            this.groupFlight.Panel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.groupFlight)).EndInit();
            this.groupFlight.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.groupCarIcon.Panel)).EndInit();
            this.groupCarIcon.Panel.ResumeLayout(false);
            this.groupCarIcon.Panel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.groupCarIcon)).EndInit();
            this.groupCarIcon.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.groupHotelIcon.Panel)).EndInit();
            this.groupHotelIcon.Panel.ResumeLayout(false);
            this.groupHotelIcon.Panel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.groupHotelIcon)).EndInit();
            this.groupHotelIcon.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.groupHotel.Panel)).EndInit();
            this.groupHotel.Panel.ResumeLayout(false);
            this.groupHotel.Panel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.groupHotel)).EndInit();
            this.groupHotel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.groupFlightIcon.Panel)).EndInit();
            this.groupFlightIcon.Panel.ResumeLayout(false);
            this.groupFlightIcon.Panel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.groupFlightIcon)).EndInit();
            this.groupFlightIcon.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.groupCar.Panel)).EndInit();
            this.groupCar.Panel.ResumeLayout(false);
            this.groupCar.Panel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.groupCar)).EndInit();
            this.groupCar.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.groupSummaryHeader.Panel)).EndInit();
            this.groupSummaryHeader.Panel.ResumeLayout(false);
            this.groupSummaryHeader.Panel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.groupSummaryHeader)).EndInit();
            this.groupSummaryHeader.ResumeLayout(false);
            this.tableSummary.ResumeLayout(false);
            this.tableSummary.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.panelSummaryBtns)).EndInit();
            this.panelSummaryBtns.ResumeLayout(false);
            this.panelSummaryBtns.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.TableLayoutPanel tableMain;
        private ComponentFactory.Krypton.Toolkit.KryptonGroup groupHeader;
        private ComponentFactory.Krypton.Toolkit.KryptonTextBox txtBoxSubject;
        private ComponentFactory.Krypton.Toolkit.KryptonLabel lblTripName;
        private ComponentFactory.Krypton.Toolkit.KryptonTextBox txtBoxDestination;
        private ComponentFactory.Krypton.Toolkit.KryptonLabel lblDestination;
        private ComponentFactory.Krypton.Toolkit.ButtonSpecAny btnSpecSearch;
        private ComponentFactory.Krypton.Toolkit.KryptonButton btnCollapseExpand;
        private ComponentFactory.Krypton.Toolkit.KryptonCheckBox chkBoxCar;
        private ComponentFactory.Krypton.Toolkit.KryptonCheckBox chkBoxHotel;
        private ComponentFactory.Krypton.Toolkit.KryptonCheckBox chkBoxFlight;
        private ComponentFactory.Krypton.Toolkit.KryptonRadioButton radioMultiCity;
        private ComponentFactory.Krypton.Toolkit.KryptonRadioButton radioOneWay;
        private ComponentFactory.Krypton.Toolkit.KryptonRadioButton radioRoundTrip;
        private ComponentFactory.Krypton.Toolkit.KryptonGroup groupContent;
        private System.Windows.Forms.TableLayoutPanel tableContent;
        private CtrlAirPrefs ctrlAirPrefs;
        private CtrlCarPrefs ctrlCarPrefs;
        private ComponentFactory.Krypton.Toolkit.KryptonGroup groupHotel;
        private CtrlHotelPrefs ctrlHotelPrefs;
        private KryptonButton btnAddCity;
        private KryptonGroup groupCarIcon;
        private KryptonGroup groupHotelIcon;
        private KryptonGroup groupFlightIcon;
        private KryptonLabel lblRowImgFlight;
        private KryptonLabel lblRowImgCar;
        private KryptonLabel lblRowImgHotel;
        private ContextMenuStrip contextMenuStripLocFinder;
        private KryptonGroup groupFlight;
        private KryptonGroup groupSummaryHeader;
        private TableLayoutPanel tableSummary;
        private KryptonLabel lblSummaryHeader;
        private KryptonLabel lblHotelImg;
        private KryptonLabel lblPipe2;
        private KryptonLabel lblPipe1;
        private KryptonLabel lblAirImg;
        private KryptonLabel lblFromTo;
        private KryptonLabel lblLeaveDate;
        private KryptonLabel lblVarLocality;
        private KryptonLabel lblArrDep;
        private KryptonLabel lblCarImg;
        private KryptonButton btnCollapseExpandSummary;
        private KryptonPanel panelSummaryBtns;
        private KryptonButton btnClose;
        private KryptonButton btnCloseSummary;
        private KryptonGroup groupCar;
    }
}
