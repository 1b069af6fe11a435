/*
 * A dialog for editing the air, hotel and car preferences of one travel event. The constructor
 * finds the default preferences in the first traveler's profile. DataBindTo then fills the
 * controls, taking each value from the event when it is set and from that profile otherwise. On
 * OK, DataBindFrom writes the control values back into the same event preference object, storing
 * null wherever a value equals the profile default. The Load handler and the Selecting handler
 * keep the pages for travel kinds not on the event disabled and unselectable. The filter combo
 * handlers swap the list each chooser offers.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Web;
using System.Windows.Forms;
using TravelService;
using static SelvoTix.TravelCollections;
using static SelvoTix.TravelDB;
using ComponentFactory.Krypton.Navigator;
using ComponentFactory.Krypton.Toolkit;


namespace SelvoTix
{
	public class FormTravelEventPrefExt : System.Windows.Forms.Form
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;
		private Button btnCancel;
		private Button btnOk;
		private KryptonNavigator kNavPref;
		private KryptonPage kPageAir;
		private KryptonPage kPageHotel;
		private KryptonPage kPageCar;
		private KryptonComboBox cbAirSeating;
		private Label label1;
		private CollectionsChooser selAir;
		private CollectionsChooser selHotel;
		private CollectionsChooser selCar;
		private KryptonComboBox cbHotelBedType;
		private TableLayoutPanel tableLayoutPanel1;
		private Panel panel1;
		private Label label2;
		private KryptonComboBox cmbBoxAirPricePolicy;
		private Label label3;
		/// <summary>
		/// The event preference being edited. DataBindFrom writes into it, and the
		/// TravelEventPreference property returns this same reference.
		/// </summary>
		private TravelEventPreference travPref;
		/// <summary>
		/// The traveler profile's preference, used for two things: the fallback when filling
		/// controls and the comparison base when saving. DataBindFrom sets it to null at its end.
		/// </summary>
		private TravelEventPreference defPref;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if (disposing && components != null) 
			{
				components.Dispose();
			}

			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
      this.btnCancel = new System.Windows.Forms.Button();
      this.btnOk = new System.Windows.Forms.Button();
      this.kNavPref = new ComponentFactory.Krypton.Navigator.KryptonNavigator();
      this.kPageAir = new ComponentFactory.Krypton.Navigator.KryptonPage();
      this.label2 = new System.Windows.Forms.Label();
      this.cmbBoxAirPricePolicy = new ComponentFactory.Krypton.Toolkit.KryptonComboBox();
      this.selAir = new SelvoTix.CollectionsChooser();
      this.label1 = new System.Windows.Forms.Label();
      this.cbAirSeating = new ComponentFactory.Krypton.Toolkit.KryptonComboBox();
      this.kPageHotel = new ComponentFactory.Krypton.Navigator.KryptonPage();
      this.label3 = new System.Windows.Forms.Label();
      this.cbHotelBedType = new ComponentFactory.Krypton.Toolkit.KryptonComboBox();
      this.selHotel = new SelvoTix.CollectionsChooser();
      this.kPageCar = new ComponentFactory.Krypton.Navigator.KryptonPage();
      this.selCar = new SelvoTix.CollectionsChooser();
      this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
      this.panel1 = new System.Windows.Forms.Panel();
      ((System.ComponentModel.ISupportInitialize)(this.kNavPref)).BeginInit();
      this.kNavPref.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.kPageAir)).BeginInit();
      this.kPageAir.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.kPageHotel)).BeginInit();
      this.kPageHotel.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.kPageCar)).BeginInit();
      this.kPageCar.SuspendLayout();
      this.tableLayoutPanel1.SuspendLayout();
      this.panel1.SuspendLayout();
      this.SuspendLayout();
      // 
      // btnCancel
      // 
      this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
      this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      this.btnCancel.Location = new System.Drawing.Point(364, 8);
      this.btnCancel.Name = "btnCancel";
      this.btnCancel.Size = new System.Drawing.Size(75, 23);
      this.btnCancel.TabIndex = 1;
      this.btnCancel.Text = "Cancel";
      this.btnCancel.UseVisualStyleBackColor = true;
      this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
      // 
      // btnOk
      // 
      this.btnOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
      this.btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
      this.btnOk.Location = new System.Drawing.Point(283, 8);
      this.btnOk.Name = "btnOk";
      this.btnOk.Size = new System.Drawing.Size(75, 23);
      this.btnOk.TabIndex = 0;
      this.btnOk.Text = "OK";
      this.btnOk.UseVisualStyleBackColor = true;
      this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
      // 
      // kNavPref
      // 
      this.kNavPref.Button.CloseButtonDisplay = ComponentFactory.Krypton.Navigator.ButtonDisplay.Hide;
      // 
      // 
      // 
      this.kNavPref.Button.CloseButton.Edge = ComponentFactory.Krypton.Toolkit.PaletteRelativeEdgeAlign.Inherit;
      this.kNavPref.Button.CloseButton.ExtraText = "";
      this.kNavPref.Button.CloseButton.Image = null;
      this.kNavPref.Button.CloseButton.Orientation = ComponentFactory.Krypton.Toolkit.PaletteButtonOrientation.Inherit;
      this.kNavPref.Button.CloseButton.Text = "";
      this.kNavPref.Button.CloseButton.UniqueName = "BE30B0A324314A76BE30B0A324314A76";
      this.kNavPref.Button.ContextButtonDisplay = ComponentFactory.Krypton.Navigator.ButtonDisplay.Hide;
      // 
      // 
      // 
      this.kNavPref.Button.ContextButton.Edge = ComponentFactory.Krypton.Toolkit.PaletteRelativeEdgeAlign.Inherit;
      this.kNavPref.Button.ContextButton.ExtraText = "";
      this.kNavPref.Button.ContextButton.Image = null;
      this.kNavPref.Button.ContextButton.Orientation = ComponentFactory.Krypton.Toolkit.PaletteButtonOrientation.Inherit;
      this.kNavPref.Button.ContextButton.Text = "";
      this.kNavPref.Button.ContextButton.UniqueName = "4CD2DF1DDBB9476B4CD2DF1DDBB9476B";
      // 
      // 
      // 
      this.kNavPref.Button.NextButton.Edge = ComponentFactory.Krypton.Toolkit.PaletteRelativeEdgeAlign.Inherit;
      this.kNavPref.Button.NextButton.ExtraText = "";
      this.kNavPref.Button.NextButton.Image = null;
      this.kNavPref.Button.NextButton.Orientation = ComponentFactory.Krypton.Toolkit.PaletteButtonOrientation.Inherit;
      this.kNavPref.Button.NextButton.Text = "";
      this.kNavPref.Button.NextButton.UniqueName = "1FC92235DC7E488E1FC92235DC7E488E";
      // 
      // 
      // 
      this.kNavPref.Button.PreviousButton.Edge = ComponentFactory.Krypton.Toolkit.PaletteRelativeEdgeAlign.Inherit;
      this.kNavPref.Button.PreviousButton.ExtraText = "";
      this.kNavPref.Button.PreviousButton.Image = null;
      this.kNavPref.Button.PreviousButton.Orientation = ComponentFactory.Krypton.Toolkit.PaletteButtonOrientation.Inherit;
      this.kNavPref.Button.PreviousButton.Text = "";
      this.kNavPref.Button.PreviousButton.UniqueName = "28379B936ECF484A28379B936ECF484A";
      this.kNavPref.Dock = System.Windows.Forms.DockStyle.Fill;
      // 
      // 
      // 
      this.kNavPref.Header.HeaderValuesPrimary.Description = "";
      this.kNavPref.Header.HeaderValuesPrimary.Heading = "(Empty)";
      this.kNavPref.Header.HeaderValuesPrimary.Image = null;
      // 
      // 
      // 
      this.kNavPref.Header.HeaderValuesSecondary.Description = "";
      this.kNavPref.Header.HeaderValuesSecondary.Heading = " ";
      this.kNavPref.Header.HeaderValuesSecondary.Image = null;
      this.kNavPref.Location = new System.Drawing.Point(0, 0);
      this.kNavPref.Margin = new System.Windows.Forms.Padding(0);
      this.kNavPref.Name = "kNavPref";
      this.kNavPref.Pages.AddRange(new ComponentFactory.Krypton.Navigator.KryptonPage[] {
            this.kPageAir,
            this.kPageHotel,
            this.kPageCar});
      this.kNavPref.PaletteMode = ComponentFactory.Krypton.Toolkit.PaletteMode.Global;
      this.kNavPref.SelectedIndex = 0;
      this.kNavPref.Size = new System.Drawing.Size(446, 253);
      this.kNavPref.StateCommon.Metrics.PageButtonSpecPadding = new System.Windows.Forms.Padding(-1);
      this.kNavPref.TabIndex = 2;
      this.kNavPref.Text = "kryptonNavigator1";
      this.kNavPref.Selecting += new System.EventHandler<ComponentFactory.Krypton.Navigator.KryptonPageCancelEventArgs>(this.kNavPref_Selecting);
      // 
      // kPageAir
      // 
      this.kPageAir.Controls.Add(this.label2);
      this.kPageAir.Controls.Add(this.cmbBoxAirPricePolicy);
      this.kPageAir.Controls.Add(this.selAir);
      this.kPageAir.Controls.Add(this.label1);
      this.kPageAir.Controls.Add(this.cbAirSeating);
      this.kPageAir.ImageSmall = global::SelvoTix.Resources.air16;
      this.kPageAir.LastVisibleSet = true;
      this.kPageAir.MinimumSize = new System.Drawing.Size(50, 50);
      this.kPageAir.Name = "kPageAir";
      this.kPageAir.Size = new System.Drawing.Size(444, 226);
      this.kPageAir.StateCommon.Metrics.PageButtonSpecPadding = new System.Windows.Forms.Padding(-1);
      this.kPageAir.Text = "Flight";
      this.kPageAir.ToolTipTitle = "Page ToolTip";
      this.kPageAir.UniqueName = "F83A36E9C7684086F83A36E9C7684086";
      // 
      // label2
      // 
      this.label2.AutoSize = true;
      this.label2.BackColor = System.Drawing.Color.Transparent;
      this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.label2.ForeColor = System.Drawing.Color.Navy;
      this.label2.Location = new System.Drawing.Point(178, 199);
      this.label2.Name = "label2";
      this.label2.Size = new System.Drawing.Size(52, 16);
      this.label2.TabIndex = 5;
      this.label2.Text = "Priority:";
      // 
      // cmbBoxAirPricePolicy
      // 
      this.cmbBoxAirPricePolicy.DropBackStyle = ComponentFactory.Krypton.Toolkit.PaletteBackStyle.InputControlStandalone;
      this.cmbBoxAirPricePolicy.DropButtonStyle = ComponentFactory.Krypton.Toolkit.ButtonStyle.ListItem;
      this.cmbBoxAirPricePolicy.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.cmbBoxAirPricePolicy.DropDownWidth = 163;
      this.cmbBoxAirPricePolicy.InputControlStyle = ComponentFactory.Krypton.Toolkit.InputControlStyle.Standalone;
      this.cmbBoxAirPricePolicy.ItemStyle = ComponentFactory.Krypton.Toolkit.ButtonStyle.LowProfile;
      this.cmbBoxAirPricePolicy.Location = new System.Drawing.Point(236, 197);
      this.cmbBoxAirPricePolicy.Name = "cmbBoxAirPricePolicy";
      this.cmbBoxAirPricePolicy.PaletteMode = ComponentFactory.Krypton.Toolkit.PaletteMode.Global;
      this.cmbBoxAirPricePolicy.Size = new System.Drawing.Size(197, 21);
      this.cmbBoxAirPricePolicy.TabIndex = 4;
      // 
      // selAir
      // 
      this.selAir.BackColor = System.Drawing.Color.Transparent;
      this.selAir.ComboBoxCollectionFilter.Dock = System.Windows.Forms.DockStyle.Fill;
      this.selAir.ComboBoxCollectionFilter.DropBackStyle = ComponentFactory.Krypton.Toolkit.PaletteBackStyle.InputControlStandalone;
      this.selAir.ComboBoxCollectionFilter.DropButtonStyle = ComponentFactory.Krypton.Toolkit.ButtonStyle.ListItem;
      this.selAir.ComboBoxCollectionFilter.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.selAir.ComboBoxCollectionFilter.DropDownWidth = 132;
      this.selAir.ComboBoxCollectionFilter.InputControlStyle = ComponentFactory.Krypton.Toolkit.InputControlStyle.Standalone;
      this.selAir.ComboBoxCollectionFilter.ItemStyle = ComponentFactory.Krypton.Toolkit.ButtonStyle.LowProfile;
      this.selAir.ComboBoxCollectionFilter.Location = new System.Drawing.Point(55, 0);
      this.selAir.ComboBoxCollectionFilter.Margin = new System.Windows.Forms.Padding(0);
      this.selAir.ComboBoxCollectionFilter.Name = "comboBoxCollectionFilter";
      this.selAir.ComboBoxCollectionFilter.PaletteMode = ComponentFactory.Krypton.Toolkit.PaletteMode.Global;
      this.selAir.ComboBoxCollectionFilter.Size = new System.Drawing.Size(133, 21);
      this.selAir.ComboBoxCollectionFilter.StateCommon.ComboBox.Border.Color1 = System.Drawing.Color.Gray;
      this.selAir.ComboBoxCollectionFilter.StateCommon.ComboBox.Border.DrawBorders = ComponentFactory.Krypton.Toolkit.PaletteDrawBorders.All;
      this.selAir.ComboBoxCollectionFilter.StateCommon.ComboBox.Content.Color1 = System.Drawing.Color.Navy;
      this.selAir.ComboBoxCollectionFilter.StateCommon.Item.Content.ShortText.Prefix = ComponentFactory.Krypton.Toolkit.PaletteTextHotkeyPrefix.None;
      this.selAir.ComboBoxCollectionFilter.TabIndex = 11;
      this.selAir.Dock = System.Windows.Forms.DockStyle.Top;
      this.selAir.LabelCollectionText = "Airlines:";
      this.selAir.LabelSelectionText = "My Preferred Airlines:";
      this.selAir.Location = new System.Drawing.Point(0, 0);
      this.selAir.Margin = new System.Windows.Forms.Padding(4);
      this.selAir.Name = "selAir";
      this.selAir.Padding = new System.Windows.Forms.Padding(11, 8, 11, 8);
      this.selAir.Selection = new object[0];
      this.selAir.Size = new System.Drawing.Size(444, 193);
      this.selAir.TabIndex = 3;
      // 
      // label1
      // 
      this.label1.AutoSize = true;
      this.label1.BackColor = System.Drawing.Color.Transparent;
      this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.label1.ForeColor = System.Drawing.Color.Navy;
      this.label1.Location = new System.Drawing.Point(10, 199);
      this.label1.Name = "label1";
      this.label1.Size = new System.Drawing.Size(57, 16);
      this.label1.TabIndex = 2;
      this.label1.Text = "Seating:";
      // 
      // cbAirSeating
      // 
      this.cbAirSeating.DropBackStyle = ComponentFactory.Krypton.Toolkit.PaletteBackStyle.InputControlStandalone;
      this.cbAirSeating.DropButtonStyle = ComponentFactory.Krypton.Toolkit.ButtonStyle.ListItem;
      this.cbAirSeating.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.cbAirSeating.DropDownWidth = 163;
      this.cbAirSeating.InputControlStyle = ComponentFactory.Krypton.Toolkit.InputControlStyle.Standalone;
      this.cbAirSeating.ItemStyle = ComponentFactory.Krypton.Toolkit.ButtonStyle.LowProfile;
      this.cbAirSeating.Location = new System.Drawing.Point(68, 197);
      this.cbAirSeating.Name = "cbAirSeating";
      this.cbAirSeating.PaletteMode = ComponentFactory.Krypton.Toolkit.PaletteMode.Global;
      this.cbAirSeating.Size = new System.Drawing.Size(104, 21);
      this.cbAirSeating.TabIndex = 1;
      // 
      // kPageHotel
      // 
      this.kPageHotel.Controls.Add(this.label3);
      this.kPageHotel.Controls.Add(this.cbHotelBedType);
      this.kPageHotel.Controls.Add(this.selHotel);
      this.kPageHotel.ImageSmall = global::SelvoTix.Resources.hotel16;
      this.kPageHotel.LastVisibleSet = true;
      this.kPageHotel.MinimumSize = new System.Drawing.Size(50, 50);
      this.kPageHotel.Name = "kPageHotel";
      this.kPageHotel.Size = new System.Drawing.Size(444, 226);
      this.kPageHotel.StateCommon.Metrics.PageButtonSpecPadding = new System.Windows.Forms.Padding(-1);
      this.kPageHotel.Text = "Hotel";
      this.kPageHotel.ToolTipTitle = "Page ToolTip";
      this.kPageHotel.UniqueName = "F37990AC8FA74906F37990AC8FA74906";
      // 
      // label3
      // 
      this.label3.AutoSize = true;
      this.label3.BackColor = System.Drawing.Color.Transparent;
      this.label3.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.label3.ForeColor = System.Drawing.Color.Navy;
      this.label3.Location = new System.Drawing.Point(11, 199);
      this.label3.Name = "label3";
      this.label3.Size = new System.Drawing.Size(71, 16);
      this.label3.TabIndex = 24;
      this.label3.Text = "Bed Type:";
      // 
      // cbHotelBedType
      // 
      this.cbHotelBedType.DropBackStyle = ComponentFactory.Krypton.Toolkit.PaletteBackStyle.InputControlStandalone;
      this.cbHotelBedType.DropButtonStyle = ComponentFactory.Krypton.Toolkit.ButtonStyle.ListItem;
      this.cbHotelBedType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.cbHotelBedType.DropDownWidth = 121;
      this.cbHotelBedType.InputControlStyle = ComponentFactory.Krypton.Toolkit.InputControlStyle.Standalone;
      this.cbHotelBedType.ItemStyle = ComponentFactory.Krypton.Toolkit.ButtonStyle.LowProfile;
      this.cbHotelBedType.Location = new System.Drawing.Point(86, 196);
      this.cbHotelBedType.Name = "cbHotelBedType";
      this.cbHotelBedType.PaletteMode = ComponentFactory.Krypton.Toolkit.PaletteMode.Global;
      this.cbHotelBedType.Size = new System.Drawing.Size(142, 21);
      this.cbHotelBedType.TabIndex = 23;
      // 
      // selHotel
      // 
      this.selHotel.BackColor = System.Drawing.Color.Transparent;
      this.selHotel.ComboBoxCollectionFilter.Dock = System.Windows.Forms.DockStyle.Fill;
      this.selHotel.ComboBoxCollectionFilter.DropBackStyle = ComponentFactory.Krypton.Toolkit.PaletteBackStyle.InputControlStandalone;
      this.selHotel.ComboBoxCollectionFilter.DropButtonStyle = ComponentFactory.Krypton.Toolkit.ButtonStyle.ListItem;
      this.selHotel.ComboBoxCollectionFilter.DropDownHeight = 222;
      this.selHotel.ComboBoxCollectionFilter.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.selHotel.ComboBoxCollectionFilter.DropDownWidth = 132;
      this.selHotel.ComboBoxCollectionFilter.InputControlStyle = ComponentFactory.Krypton.Toolkit.InputControlStyle.Standalone;
      this.selHotel.ComboBoxCollectionFilter.ItemStyle = ComponentFactory.Krypton.Toolkit.ButtonStyle.LowProfile;
      this.selHotel.ComboBoxCollectionFilter.Location = new System.Drawing.Point(52, 0);
      this.selHotel.ComboBoxCollectionFilter.Margin = new System.Windows.Forms.Padding(0);
      this.selHotel.ComboBoxCollectionFilter.Name = "comboBoxCollectionFilter";
      this.selHotel.ComboBoxCollectionFilter.PaletteMode = ComponentFactory.Krypton.Toolkit.PaletteMode.Global;
      this.selHotel.ComboBoxCollectionFilter.Size = new System.Drawing.Size(136, 21);
      this.selHotel.ComboBoxCollectionFilter.StateCommon.ComboBox.Border.Color1 = System.Drawing.Color.Gray;
      this.selHotel.ComboBoxCollectionFilter.StateCommon.ComboBox.Border.DrawBorders = ComponentFactory.Krypton.Toolkit.PaletteDrawBorders.All;
      this.selHotel.ComboBoxCollectionFilter.StateCommon.ComboBox.Content.Color1 = System.Drawing.Color.Navy;
      this.selHotel.ComboBoxCollectionFilter.StateCommon.Item.Content.ShortText.Prefix = ComponentFactory.Krypton.Toolkit.PaletteTextHotkeyPrefix.None;
      this.selHotel.ComboBoxCollectionFilter.TabIndex = 11;
      this.selHotel.Dock = System.Windows.Forms.DockStyle.Top;
      this.selHotel.LabelCollectionText = "Chains:";
      this.selHotel.LabelSelectionText = "My Preferred Chains:";
      this.selHotel.Location = new System.Drawing.Point(0, 0);
      this.selHotel.Margin = new System.Windows.Forms.Padding(4);
      this.selHotel.Name = "selHotel";
      this.selHotel.Padding = new System.Windows.Forms.Padding(11, 8, 11, 8);
      this.selHotel.Selection = new object[0];
      this.selHotel.Size = new System.Drawing.Size(444, 193);
      this.selHotel.TabIndex = 4;
      // 
      // kPageCar
      // 
      this.kPageCar.Controls.Add(this.selCar);
      this.kPageCar.ImageSmall = global::SelvoTix.Resources.car16;
      this.kPageCar.LastVisibleSet = true;
      this.kPageCar.MinimumSize = new System.Drawing.Size(50, 50);
      this.kPageCar.Name = "kPageCar";
      this.kPageCar.Size = new System.Drawing.Size(482, 243);
      this.kPageCar.StateCommon.Metrics.PageButtonSpecPadding = new System.Windows.Forms.Padding(-1);
      this.kPageCar.Text = "Car";
      this.kPageCar.ToolTipTitle = "Page ToolTip";
      this.kPageCar.UniqueName = "D3899F9E9EA24C02D3899F9E9EA24C02";
      // 
      // selCar
      // 
      this.selCar.BackColor = System.Drawing.Color.Transparent;
      this.selCar.ComboBoxCollectionFilter.Dock = System.Windows.Forms.DockStyle.Fill;
      this.selCar.ComboBoxCollectionFilter.DropBackStyle = ComponentFactory.Krypton.Toolkit.PaletteBackStyle.InputControlStandalone;
      this.selCar.ComboBoxCollectionFilter.DropButtonStyle = ComponentFactory.Krypton.Toolkit.ButtonStyle.ListItem;
      this.selCar.ComboBoxCollectionFilter.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.selCar.ComboBoxCollectionFilter.DropDownWidth = 132;
      this.selCar.ComboBoxCollectionFilter.InputControlStyle = ComponentFactory.Krypton.Toolkit.InputControlStyle.Standalone;
      this.selCar.ComboBoxCollectionFilter.ItemStyle = ComponentFactory.Krypton.Toolkit.ButtonStyle.LowProfile;
      this.selCar.ComboBoxCollectionFilter.Location = new System.Drawing.Point(70, 0);
      this.selCar.ComboBoxCollectionFilter.Margin = new System.Windows.Forms.Padding(0);
      this.selCar.ComboBoxCollectionFilter.Name = "comboBoxCollectionFilter";
      this.selCar.ComboBoxCollectionFilter.PaletteMode = ComponentFactory.Krypton.Toolkit.PaletteMode.Global;
      this.selCar.ComboBoxCollectionFilter.Size = new System.Drawing.Size(126, 21);
      this.selCar.ComboBoxCollectionFilter.StateCommon.ComboBox.Border.Color1 = System.Drawing.Color.Gray;
      this.selCar.ComboBoxCollectionFilter.StateCommon.ComboBox.Border.DrawBorders = ComponentFactory.Krypton.Toolkit.PaletteDrawBorders.All;
      this.selCar.ComboBoxCollectionFilter.StateCommon.ComboBox.Content.Color1 = System.Drawing.Color.Navy;
      this.selCar.ComboBoxCollectionFilter.StateCommon.Item.Content.ShortText.Prefix = ComponentFactory.Krypton.Toolkit.PaletteTextHotkeyPrefix.None;
      this.selCar.ComboBoxCollectionFilter.TabIndex = 11;
      this.selCar.ComboBoxCollectionFilter.Visible = false;
      this.selCar.Dock = System.Windows.Forms.DockStyle.Top;
      this.selCar.LabelCollectionText = "Companies:";
      this.selCar.LabelSelectionText = "My Preferred Companies:";
      this.selCar.Location = new System.Drawing.Point(0, 0);
      this.selCar.Margin = new System.Windows.Forms.Padding(4);
      this.selCar.Name = "selCar";
      this.selCar.Padding = new System.Windows.Forms.Padding(11, 8, 11, 8);
      this.selCar.Selection = new object[0];
      this.selCar.Size = new System.Drawing.Size(482, 193);
      this.selCar.TabIndex = 4;
      // 
      // tableLayoutPanel1
      // 
      this.tableLayoutPanel1.ColumnCount = 1;
      this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
      this.tableLayoutPanel1.Controls.Add(this.kNavPref, 0, 0);
      this.tableLayoutPanel1.Controls.Add(this.panel1, 0, 1);
      this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
      this.tableLayoutPanel1.Margin = new System.Windows.Forms.Padding(0);
      this.tableLayoutPanel1.Name = "tableLayoutPanel1";
      this.tableLayoutPanel1.RowCount = 2;
      this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
      this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 39F));
      this.tableLayoutPanel1.Size = new System.Drawing.Size(446, 292);
      this.tableLayoutPanel1.TabIndex = 3;
      // 
      // panel1
      // 
      this.panel1.Controls.Add(this.btnOk);
      this.panel1.Controls.Add(this.btnCancel);
      this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
      this.panel1.Location = new System.Drawing.Point(0, 253);
      this.panel1.Margin = new System.Windows.Forms.Padding(0);
      this.panel1.Name = "panel1";
      this.panel1.Padding = new System.Windows.Forms.Padding(4, 5, 4, 5);
      this.panel1.Size = new System.Drawing.Size(446, 39);
      this.panel1.TabIndex = 3;
      // 
      // FormTravelEventPrefExt
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.AutoSize = true;
      this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
      this.CancelButton = this.btnCancel;
      this.ClientSize = new System.Drawing.Size(457, 301);
      this.Controls.Add(this.tableLayoutPanel1);
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
      this.Icon = global::SelvoTix.Resources.velmerex;
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "FormTravelEventPrefExt";
      this.ShowInTaskbar = false;
      this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
      this.Text = "Additional Travel Preferences";
      this.Load += new System.EventHandler(this.FormTravelEventPreference_Load);
      ((System.ComponentModel.ISupportInitialize)(this.kNavPref)).EndInit();
      this.kNavPref.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.kPageAir)).EndInit();
      this.kPageAir.ResumeLayout(false);
      this.kPageAir.PerformLayout();
      ((System.ComponentModel.ISupportInitialize)(this.kPageHotel)).EndInit();
      this.kPageHotel.ResumeLayout(false);
      this.kPageHotel.PerformLayout();
      ((System.ComponentModel.ISupportInitialize)(this.kPageCar)).EndInit();
      this.kPageCar.ResumeLayout(false);
      this.tableLayoutPanel1.ResumeLayout(false);
      this.panel1.ResumeLayout(false);
      this.ResumeLayout(false);

		}

		/// <summary>
		/// Any value other than "Air" or "Hotel", null included, selects the Car page.
		/// </summary>
		public string ActivePage
		{
			set
			{
				// The comparisons are exact and case-sensitive, so "air" or "hotel" selects the
				// Car page. If the chosen page is disabled, FormTravelEventPreference_Load later
				// moves the selection elsewhere.
				if (value == "Air")
				{
					kNavPref.SelectedPage = kPageAir;
				}
				else if (value == "Hotel")
				{
					kNavPref.SelectedPage = kPageHotel;
				}
				else
				{
					kNavPref.SelectedPage = kPageCar;
				}
			}
		}

		#endregion

		public FormTravelEventPrefExt(TravelEventPreference pref)
		{
			travPref = pref;
			TravelerRow traveler = null;

			// The defaults come from the profile of the first traveler, matched by email. If there
			// is no match, the first traveler row is used.
			if (travPref.Travelers.Length > 0 && travPref.Travelers[0].Traveler != null)
			    traveler = TravelEngine.DB.Traveler.FindByUserName(travPref.Travelers[0].Traveler.Email);
	        
			if (traveler == null)
				traveler = TravelEngine.DB.Traveler[0];

			defPref = traveler.TravelerPreference;

			// This call must come before PreferredSize is read and before the filter handlers are
			// attached, because it creates those controls.
			InitializeComponent();			
			// The height is fixed to the layout's preferred height, and the width is left
			// unbounded.
			MaximumSize = new System.Drawing.Size(
				int.MaxValue, this.PreferredSize.Height); 			

			// Both filter handlers are attached before DataBindTo, because setting the filter's
			// SelectedIndex to 0 there is what first fills the Air and Hotel choosers'
			// collections.
			selAir.ComboBoxCollectionFilter.SelectedIndexChanged +=
				new EventHandler(CbkSelAirCollectionFilterSelIndexChanged);

			selHotel.ComboBoxCollectionFilter.SelectedIndexChanged +=
				new EventHandler(CbkSelHotelCollectionFilterSelIndexChanged);

			// The controls are filled here in the constructor, before Load runs. Load only changes
			// which pages are enabled and which one is selected.
			DataBindTo();
		}
		/// <summary>
		/// Cancel never calls DataBindFrom, so after Cancel this object holds the same values it
		/// had when it was passed in.
		/// </summary>
		public TravelEventPreference TravelEventPreference
		{
			get { return travPref; }
		}

		/// <summary>
		/// Runs before the form is first shown, so any page set through ActivePage is already in
		/// place when its enabled state is checked here.
		/// </summary>
		private void FormTravelEventPreference_Load(object sender, EventArgs e)
		{							
			// Pages for travel kinds not on this event are disabled, and kNavPref_Selecting stops
			// them being chosen.
			kPageAir.Enabled = travPref.Air;
			kPageCar.Enabled = travPref.Auto;
			kPageHotel.Enabled = travPref.Hotel;
      
			// if hidden page selected then select first visible page
			if (!kNavPref.SelectedPage.Enabled)
			{
				// If all three pages are disabled, the Air page stays selected.
				kNavPref.SelectedPage = kPageAir.Enabled ? kPageAir :
					(kPageHotel.Enabled ? kPageHotel :
					(kPageCar.Enabled ? kPageCar : kPageAir));
			}						
		}

		/// <summary>
		/// The designer sets DialogResult.Cancel on this button, so ShowDialog returns Cancel and
		/// travPref is left unchanged.
		/// </summary>
		private void btnCancel_Click(object sender, EventArgs e)
		{
			Close();
		}

		private void btnOk_Click(object sender, EventArgs e)
		{
			// The preference is written back before the result is set and the form closes, so it
			// is updated by the time ShowDialog returns OK.
			DataBindFrom();
			DialogResult = DialogResult.OK;
			Close();		
		}
		/// <summary>
		/// Each section runs only when its travel kind is on for the event. The controls of a page
		/// left disabled stay empty.
		/// </summary>
		private void DataBindTo()
		{
			Preference pref = null;
	
			if (travPref.Air)
			{
				// air preferences
				Helper.FillList(cbAirSeating.Items, travPref.GetConverter("Air_SeatPreference"));
				Helper.FillList(cmbBoxAirPricePolicy.Items, travPref.GetConverter("Air_PricePolicy"));
				selAir.ComboBoxCollectionFilter.Items.Clear();
				selAir.ComboBoxCollectionFilter.Items.Add("Major US");
				selAir.ComboBoxCollectionFilter.Items.Add("Major International");
				selAir.ComboBoxCollectionFilter.Items.Add("All US");
				selAir.ComboBoxCollectionFilter.Items.Add("All");							
				// This assignment raises SelectedIndexChanged, which loads the "Major US" airlines
				// into selAir.
				selAir.ComboBoxCollectionFilter.SelectedIndex = 0;

				// A value set on this event wins over the traveler profile. Null in both leaves
				// the chooser's selection as it was.
				AirCarrier[] airlines = travPref.Air_Airlines != null ?
					travPref.Air_Airlines : defPref.Air_Airlines;

				if (airlines != null)
				{
					// The selection can end up shorter than the stored array. For example, three
					// stored codes with one unknown code give two selected rows.
					List<AirlinesRow> selAirlines = new List<AirlinesRow>(airlines.Length);

					for (int i=0; i < airlines.Length; i++)
					{
						AirlinesRow row = 
							TravelEngine.TC.Airlines.FindByIATA(airlines[i].IATACode);
						// Codes with no row in the lookup table are dropped, so they are lost when
						// the form is saved.
						if (row != null)
							selAirlines.Add(row);									
					}

					// The selection is set after the filter handler has loaded the "Major US" list
					// into the chooser.
					selAir.Selection = selAirlines.ToArray();
				}

				// The same local variable is reused for the seat, price policy and bed type
				// values.
				pref = 	travPref.Air_SeatPreference != null ?
					travPref.Air_SeatPreference : defPref.Air_SeatPreference;
				// With no value on the event or the profile, the first converter item is shown.
				// This assumes the converter list is not empty.
				cbAirSeating.Text = pref != null ? pref.ToString() : cbAirSeating.Items[0].ToString();

				pref = travPref.Air_PricePolicy != null ? travPref.Air_PricePolicy : defPref.Air_PricePolicy;
				cmbBoxAirPricePolicy.Text = pref != null ? pref.ToString() : cmbBoxAirPricePolicy.Items[0].ToString();
			}

			// Car preferences have no filter handler, and the designer hides this chooser's filter
			// combo. So the full car chain list is always shown.
			if (travPref.Auto)
			{
				// auto preferences								
				selCar.Collection = TravelEngine.TC.CarChains.AllRows;

				CarVendor[] vendors = travPref.Auto_Vendors != null ?
					travPref.Auto_Vendors : defPref.Auto_Vendors;

				if (vendors != null)
				{										
					List<CarChainsRow> selCars =
						new List<CarChainsRow>(vendors.Length);

					for (int i=0; i < vendors.Length; i++)
					{
						CarChainsRow row = 
							TravelEngine.TC.CarChains.FindByChainCode(vendors[i].Id);
						if (row != null)
							selCars.Add(row);									
					}

					// Vendor ids are matched to rows by chain code. Ids with no matching row are
					// dropped, just as unknown airline codes are.
					selCar.Selection = selCars.ToArray();										
				}
			}

			if (travPref.Hotel)
			{
				// hotel preferences
				Helper.FillList(cbHotelBedType.Items, travPref.GetConverter("Hotel_BedType"));
				selHotel.ComboBoxCollectionFilter.Items.Clear();	
				// The "All" item has to stay at index 0, because SelectedIndex is set to 0 below.
				selHotel.ComboBoxCollectionFilter.Items.Add(new EldeniaTagItem("All", string.Empty));

				// Each master chain becomes a filter item that shows its RewardsName and carries
				// its Code as a tag. CbkSelHotelCollectionFilterSelIndexChanged reads that code
				// back.
				HotelChainsRow[] masterChains = TravelEngine.TC.HotelChains.MasterChains;
				foreach (HotelChainsRow row in masterChains)
					selHotel.ComboBoxCollectionFilter.Items.Add(
						new EldeniaTagItem(row.RewardsName, row.Code));
				
				// This raises the hotel filter handler. Because "All" has an empty code, the
				// handler loads every hotel chain.
				selHotel.ComboBoxCollectionFilter.SelectedIndex = 0;

				HotelChain[] chains = travPref.Hotel_Chains != null ?
					travPref.Hotel_Chains : defPref.Hotel_Chains;

				if (chains != null)
				{
					List<HotelChainsRow> selChains =
						new List<HotelChainsRow>(chains.Length);

					for (int i=0; i < chains.Length; i++)
					{
						HotelChainsRow row =
							TravelEngine.TC.HotelChains.FindByChainCode(chains[i].Id);
						if (row != null)
							selChains.Add(row);									
					}

					selHotel.Selection = selChains.ToArray();
				}

				pref = travPref.Hotel_BedType != null ?
					travPref.Hotel_BedType : defPref.Hotel_BedType;
				cbHotelBedType.Text = pref != null ?
					pref.ToString() : cbHotelBedType.Items[0].ToString();
			}         
			pref = null;
		}
		/// <summary>
		/// This needs defPref to still be set, so it can run only once per form. It is called only
		/// from btnOk_Click.
		/// </summary>
		private void DataBindFrom()
		{			
			// Values here are compared with the traveler profile that DataBindTo fell back to.
			Preference pref = null;

			if (travPref.Air)
			{				
				// Each selection entry is cast to AirlinesRow, which holds because the chooser's
				// lists come only from the Airlines table.
				AirCarrier[] airlines = new AirCarrier[selAir.Selection.Length];
				for (int i=0; i < selAir.Selection.Length; i++)
				{			
					airlines[i] = new AirCarrier();
					airlines[i].IATACode = ((AirlinesRow)selAir.Selection[i]).IATA;
				}
                
				// A value equal to the default is stored as null, so only choices that differ from
				// the defaults are kept on the event preference. The order of the selection is
				// kept in the array.
				travPref.Air_Airlines = Helper.ArrayEquals(
					airlines, defPref.Air_Airlines) ? null : airlines;
                
				// The combo text is turned back into a Preference by the same converter that
				// filled the list in DataBindTo.
				pref = (Preference)travPref.GetConverter("Air_SeatPreference").ConvertFrom(
					null, null, cbAirSeating.Text);
				// For example, if the profile holds value X and the user leaves X selected, null
				// is stored here. The next DataBindTo then falls back to the profile and shows X
				// again.
				travPref.Air_SeatPreference = pref.Equals(defPref.Air_SeatPreference)
					? null : pref;

				pref = (Preference)travPref.GetConverter("Air_PricePolicy").ConvertFrom(
					null, null, cmbBoxAirPricePolicy.Text);
				travPref.Air_PricePolicy = pref.Equals(defPref.Air_PricePolicy)
					? null : pref;
			}

			if (travPref.Hotel)
			{
				// Hotel ids are written from the row Code, the same field FindByChainCode matched
				// when the selection was loaded.
				HotelChain[] chains = new HotelChain[selHotel.Selection.Length];
				for (int i=0; i < selHotel.Selection.Length; i++)
				{
					chains[i] = new HotelChain();
					chains[i].Id = ((HotelChainsRow)selHotel.Selection[i]).Code;									
				}

				travPref.Hotel_Chains = Helper.ArrayEquals(
					chains, defPref.Hotel_Chains) ? null : chains;

				pref = (Preference)travPref.GetConverter("Hotel_BedType").ConvertFrom(
					null, null, cbHotelBedType.Text);
				// A null bed type is stored as null as well.
				travPref.Hotel_BedType = pref != null && pref.Equals(defPref.Hotel_BedType)
					? null : pref;
			}

			if (travPref.Auto)
			{
				// An empty car selection gives a zero-length array, not null. Whether that counts
				// as equal to the default is up to Helper.ArrayEquals.
				CarVendor[] vendors = new CarVendor[selCar.Selection.Length];
				for (int i=0; i < selCar.Selection.Length; i++)
				{
					vendors[i] = new CarVendor();
					vendors[i].Id = ((CarChainsRow)selCar.Selection[i]).Code;									
				}

				travPref.Auto_Vendors = Helper.ArrayEquals(
					vendors, defPref.Auto_Vendors) ? null : vendors;
			}
			pref = null;
			// After this, calling DataBindFrom again with any travel kind on would dereference the
			// null defPref.
			defPref = null;
		}
		/// <summary>
		/// Cancelling the page change here, together with the Enabled flags set in Load, keeps the
		/// user from switching to a page for a travel kind not on the event.
		/// </summary>
		private void kNavPref_Selecting(object sender, ComponentFactory.Krypton.Navigator.KryptonPageCancelEventArgs e)
		{
			KryptonPage page = e.Item;
			if (!page.Enabled)
				e.Cancel = true;
			
		}

		#region Cbk's
		private void CbkSelAirCollectionFilterSelIndexChanged(object obj, EventArgs e)
		{
			// The text is that of the item just selected, which DataBindTo added as one of four
			// plain strings.
			string key = selAir.ComboBoxCollectionFilter.Text;
			// These strings must match the filter items added in DataBindTo exactly. Any other
			// text shows all airlines.
			if (key.Equals("Major US"))
			{
				selAir.Collection = TravelEngine.TC.Airlines.FindByScore(
					AirlineScore.MAJOR_US);
			}
			else if (key.Equals("Major International"))
			{
				selAir.Collection =
					TravelEngine.TC.Airlines.FindByScore(AirlineScore.MAJOR_INTL);
			}
			else if (key.Equals("All US"))
			{
				// This matches the country value "USA" exactly as written, unlike the score-based
				// lookups of the two "Major" filters.
				selAir.Collection = TravelEngine.TC.Airlines.FindByCountry("USA");
			}
			else
			{
				selAir.Collection = TravelEngine.TC.Airlines.AllRows;
			}
             
		}
		private void CbkSelHotelCollectionFilterSelIndexChanged(
			object obj, EventArgs e)
		{
			// Every item DataBindTo adds is an EldeniaTagItem, so this cast succeeds for those
			// items.
			EldeniaTagItem tagItem = selHotel.ComboBoxCollectionFilter.SelectedItem
				as EldeniaTagItem;
			
			// Tag1 holds a master chain Code, or the empty string for the "All" item.
			string masterCode = tagItem.Tag1 as string;
			// The "All" item carries an empty code. It and a master chain with no matching rows
			// both fall through to the full chain list.
			if (!string.IsNullOrEmpty(masterCode))
			{
				HotelChainsRow[] rows =
					TravelEngine.TC.HotelChains.FindByMasterChainCode(masterCode);
				// For example, a master chain with no matching rows skips this branch and shows
				// all chains, not an empty list.
				if (rows.Length > 0)
				{
					selHotel.Collection = rows;
					return;
				}
			}
			selHotel.Collection = TravelEngine.TC.HotelChains.AllRows;
		}
		#endregion
	}
}
