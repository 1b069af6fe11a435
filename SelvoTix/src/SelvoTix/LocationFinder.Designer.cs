namespace SelvoTix {
  partial class LocationFinder {
    /// <summary>Required designer variable.</summary>
    private System.ComponentModel.IContainer components;

    #region Component Designer generated code
    /// <summary>Required method for Designer support.</summary>
    private void InitializeComponent() {
      this.components = new System.ComponentModel.Container();
      System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
      System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
      System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
      System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
      this.tableLayoutPanelTo = new System.Windows.Forms.TableLayoutPanel();
      this.kryptonSplitContainer3 = new ComponentFactory.Krypton.Toolkit.KryptonSplitContainer();
      this.dgvCities = new ComponentFactory.Krypton.Toolkit.KryptonDataGridView();
      this.panel3 = new System.Windows.Forms.Panel();
      this.labelSearch = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
      this.txtBoxSearch = new ComponentFactory.Krypton.Toolkit.KryptonTextBox();
      this.buttonSpecSearch = new ComponentFactory.Krypton.Toolkit.ButtonSpecAny();
      this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
      this.dgvAirports = new EldeniaDataGridView();
      this.Select = new ComponentFactory.Krypton.Toolkit.KryptonDataGridViewCheckBoxColumn();
      this.Code = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.Distance = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.City = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.AirportName = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.Score = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.tableLayoutPanelTo.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.kryptonSplitContainer3)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.kryptonSplitContainer3.Panel1)).BeginInit();
      this.kryptonSplitContainer3.Panel1.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.kryptonSplitContainer3.Panel2)).BeginInit();
      this.kryptonSplitContainer3.Panel2.SuspendLayout();
      this.kryptonSplitContainer3.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.dgvCities)).BeginInit();
      this.panel3.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.dgvAirports)).BeginInit();
      this.SuspendLayout();
      // 
      // tableLayoutPanelTo
      // 
      this.tableLayoutPanelTo.AutoSize = true;
      this.tableLayoutPanelTo.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
      this.tableLayoutPanelTo.BackColor = System.Drawing.Color.Transparent;
      this.tableLayoutPanelTo.CellBorderStyle = System.Windows.Forms.TableLayoutPanelCellBorderStyle.Single;
      this.tableLayoutPanelTo.ColumnCount = 1;
      this.tableLayoutPanelTo.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
      this.tableLayoutPanelTo.Controls.Add(this.kryptonSplitContainer3, 0, 0);
      this.tableLayoutPanelTo.Controls.Add(this.panel3, 0, 1);
      this.tableLayoutPanelTo.Dock = System.Windows.Forms.DockStyle.Fill;
      this.tableLayoutPanelTo.Location = new System.Drawing.Point(0, 0);
      this.tableLayoutPanelTo.Margin = new System.Windows.Forms.Padding(0);
      this.tableLayoutPanelTo.Name = "tableLayoutPanelTo";
      this.tableLayoutPanelTo.RowCount = 2;
      this.tableLayoutPanelTo.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
      this.tableLayoutPanelTo.RowStyles.Add(new System.Windows.Forms.RowStyle());
      this.tableLayoutPanelTo.Size = new System.Drawing.Size(674, 254);
      this.tableLayoutPanelTo.TabIndex = 1;
      this.tableLayoutPanelTo.SetColumnSpan(this.kryptonSplitContainer3, 4);
      // 
      // kryptonSplitContainer3
      // 
      this.kryptonSplitContainer3.ContainerBackStyle = ComponentFactory.Krypton.Toolkit.PaletteBackStyle.ControlClient;
      this.kryptonSplitContainer3.Cursor = System.Windows.Forms.Cursors.Default;
      this.kryptonSplitContainer3.Dock = System.Windows.Forms.DockStyle.Fill;
      this.kryptonSplitContainer3.Location = new System.Drawing.Point(1, 1);
      this.kryptonSplitContainer3.Margin = new System.Windows.Forms.Padding(0);
      this.kryptonSplitContainer3.Name = "kryptonSplitContainer3";
      this.kryptonSplitContainer3.PaletteMode = ComponentFactory.Krypton.Toolkit.PaletteMode.Office2007Silver;
      // 
      // kryptonSplitContainer3.Panel1
      // 
      this.kryptonSplitContainer3.Panel1.Controls.Add(this.dgvCities);
      this.kryptonSplitContainer3.Panel1.PaletteMode = ComponentFactory.Krypton.Toolkit.PaletteMode.Global;
      this.kryptonSplitContainer3.Panel1.PanelBackStyle = ComponentFactory.Krypton.Toolkit.PaletteBackStyle.PanelAlternate;
      // 
      // kryptonSplitContainer3.Panel2
      // 
      this.kryptonSplitContainer3.Panel2.Controls.Add(this.dgvAirports);
      this.kryptonSplitContainer3.Panel2.PaletteMode = ComponentFactory.Krypton.Toolkit.PaletteMode.Global;
      this.kryptonSplitContainer3.Panel2.PanelBackStyle = ComponentFactory.Krypton.Toolkit.PaletteBackStyle.PanelAlternate;
      this.kryptonSplitContainer3.SeparatorStyle = ComponentFactory.Krypton.Toolkit.SeparatorStyle.HighProfile;
      this.kryptonSplitContainer3.Size = new System.Drawing.Size(672, 192);
      this.kryptonSplitContainer3.SplitterDistance = 234;
      this.kryptonSplitContainer3.TabIndex = 7;
      // 
      // dgvCities
      // 
      this.dgvCities.AllowUserToAddRows = false;
      this.dgvCities.AllowUserToDeleteRows = false;
      this.dgvCities.AllowUserToResizeColumns = false;
      this.dgvCities.AllowUserToResizeRows = false;
      this.dgvCities.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
      this.dgvCities.Dock = System.Windows.Forms.DockStyle.Fill;
      this.dgvCities.GridStyles.Style = ComponentFactory.Krypton.Toolkit.DataGridViewStyle.Sheet;
      this.dgvCities.GridStyles.StyleBackground = ComponentFactory.Krypton.Toolkit.PaletteBackStyle.ControlClient;
      this.dgvCities.GridStyles.StyleColumn = ComponentFactory.Krypton.Toolkit.GridStyle.Sheet;
      this.dgvCities.GridStyles.StyleDataCells = ComponentFactory.Krypton.Toolkit.GridStyle.Sheet;
      this.dgvCities.GridStyles.StyleRow = ComponentFactory.Krypton.Toolkit.GridStyle.Sheet;
      this.dgvCities.Location = new System.Drawing.Point(0, 0);
      this.dgvCities.MultiSelect = false;
      this.dgvCities.Name = "dgvCities";
      this.dgvCities.PaletteMode = ComponentFactory.Krypton.Toolkit.PaletteMode.Global;
      this.dgvCities.ReadOnly = true;
      this.dgvCities.RowHeadersVisible = false;
      this.dgvCities.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
      this.dgvCities.Size = new System.Drawing.Size(234, 192);
      this.dgvCities.StateCommon.Background.Color1 = System.Drawing.Color.White;
      this.dgvCities.StateCommon.BackStyle = ComponentFactory.Krypton.Toolkit.PaletteBackStyle.ControlClient;
      this.dgvCities.StateCommon.DataCell.Border.DrawBorders = ComponentFactory.Krypton.Toolkit.PaletteDrawBorders.None;
      this.dgvCities.TabIndex = 2;
      this.dgvCities.SelectionChanged += new System.EventHandler(this.dgvCities_SelectionChanged);
      // 
      // panel3
      // 
      this.panel3.BackColor = System.Drawing.SystemColors.Control;
      this.panel3.Controls.Add(this.labelSearch);
      this.panel3.Controls.Add(this.txtBoxSearch);
      this.panel3.Dock = System.Windows.Forms.DockStyle.Fill;
      this.panel3.Location = new System.Drawing.Point(1, 194);
      this.panel3.Margin = new System.Windows.Forms.Padding(0);
      this.panel3.Name = "panel3";
      this.panel3.Size = new System.Drawing.Size(672, 59);
      this.panel3.TabIndex = 0;
      // 
      // labelSearch
      // 
      this.labelSearch.LabelStyle = ComponentFactory.Krypton.Toolkit.LabelStyle.NormalControl;
      this.labelSearch.Location = new System.Drawing.Point(7, 3);
      this.labelSearch.Margin = new System.Windows.Forms.Padding(3, 3, 3, 0);
      this.labelSearch.Name = "labelSearch";
      this.labelSearch.PaletteMode = ComponentFactory.Krypton.Toolkit.PaletteMode.Global;
      this.labelSearch.Size = new System.Drawing.Size(72, 18);
      this.labelSearch.StateCommon.ShortText.Color1 = System.Drawing.Color.Navy;
      this.labelSearch.StateCommon.ShortText.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.labelSearch.StateCommon.ShortText.TextH = ComponentFactory.Krypton.Toolkit.PaletteRelativeAlign.Near;
      this.labelSearch.TabIndex = 8;
      this.labelSearch.Text = "Destination";
      this.labelSearch.Values.ExtraText = "";
      this.labelSearch.Values.Image = null;
      this.labelSearch.Values.Text = "Destination";
      // 
      // txtBoxSearch
      // 
      this.txtBoxSearch.ButtonSpecs.AddRange(new ComponentFactory.Krypton.Toolkit.ButtonSpecAny[] {
            this.buttonSpecSearch});
      this.txtBoxSearch.InputControlStyle = ComponentFactory.Krypton.Toolkit.InputControlStyle.Standalone;
      this.txtBoxSearch.Location = new System.Drawing.Point(5, 23);
      this.txtBoxSearch.Name = "txtBoxSearch";
      this.txtBoxSearch.PaletteMode = ComponentFactory.Krypton.Toolkit.PaletteMode.Global;
      this.txtBoxSearch.Size = new System.Drawing.Size(250, 28);
      this.txtBoxSearch.StateCommon.Border.Color1 = System.Drawing.Color.FromArgb(255, 128, 0);
      this.txtBoxSearch.StateCommon.Border.Color2 = System.Drawing.Color.Gray;
      this.txtBoxSearch.StateCommon.Border.DrawBorders = ComponentFactory.Krypton.Toolkit.PaletteDrawBorders.All;
      this.txtBoxSearch.StateCommon.Border.GraphicsHint = ComponentFactory.Krypton.Toolkit.PaletteGraphicsHint.AntiAlias;
      this.txtBoxSearch.StateCommon.Border.Rounding = 3;
      this.txtBoxSearch.StateCommon.Border.Width = 1;
      this.txtBoxSearch.TabIndex = 1;
      this.txtBoxSearch.KeyDown += new System.Windows.Forms.KeyEventHandler(this.TxtBoxSearch_KeyDown);
      this.txtBoxSearch.KeyUp += new System.Windows.Forms.KeyEventHandler(this.txtBoxSearch_KeyUp);
      this.txtBoxSearch.TextChanged += new System.EventHandler(this.txtBoxSearch_TextChanged);
      // 
      // buttonSpecSearch
      // 
      this.buttonSpecSearch.Edge = ComponentFactory.Krypton.Toolkit.PaletteRelativeEdgeAlign.Inherit;
      this.buttonSpecSearch.ExtraText = "";
      this.buttonSpecSearch.Image = Resources.findSmall;
      this.buttonSpecSearch.Orientation = ComponentFactory.Krypton.Toolkit.PaletteButtonOrientation.Inherit;
      this.buttonSpecSearch.Style = ComponentFactory.Krypton.Toolkit.PaletteButtonStyle.Standalone;
      this.buttonSpecSearch.Text = "";
      this.buttonSpecSearch.UniqueName = "C91BF1B491064ECBC91BF1B491064ECB";
      this.buttonSpecSearch.Click += new System.EventHandler(this.buttonSpecSearch_Click);
      // 
      // dgvAirports
      // 
      this.dgvAirports.AllowUserToAddRows = false;
      this.dgvAirports.AllowUserToDeleteRows = false;
      this.dgvAirports.AllowUserToOrderColumns = true;
      this.dgvAirports.AllowUserToResizeRows = false;
      dataGridViewCellStyle1.BackColor = System.Drawing.Color.AliceBlue;
      this.dgvAirports.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle1;
      this.dgvAirports.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
      this.dgvAirports.ColumnHeadersHeight = 24;
      this.dgvAirports.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Select,
            this.Code,
            this.Distance,
            this.City,
            this.AirportName,
            this.Score});
      this.dgvAirports.Dock = System.Windows.Forms.DockStyle.Fill;
      this.dgvAirports.GridStyles.Style = ComponentFactory.Krypton.Toolkit.DataGridViewStyle.Sheet;
      this.dgvAirports.GridStyles.StyleBackground = ComponentFactory.Krypton.Toolkit.PaletteBackStyle.ControlClient;
      this.dgvAirports.GridStyles.StyleColumn = ComponentFactory.Krypton.Toolkit.GridStyle.Sheet;
      this.dgvAirports.GridStyles.StyleDataCells = ComponentFactory.Krypton.Toolkit.GridStyle.Sheet;
      this.dgvAirports.GridStyles.StyleRow = ComponentFactory.Krypton.Toolkit.GridStyle.Sheet;
      this.dgvAirports.Location = new System.Drawing.Point(0, 0);
      this.dgvAirports.Name = "dgvAirports";
      this.dgvAirports.PaletteMode = ComponentFactory.Krypton.Toolkit.PaletteMode.Global;
      this.dgvAirports.RowHeadersVisible = false;
      dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
      this.dgvAirports.RowsDefaultCellStyle = dataGridViewCellStyle2;
      this.dgvAirports.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
      this.dgvAirports.SelectToggle = true;
      this.dgvAirports.Size = new System.Drawing.Size(433, 192);
      this.dgvAirports.StateCommon.Background.Color1 = System.Drawing.Color.White;
      this.dgvAirports.StateCommon.BackStyle = ComponentFactory.Krypton.Toolkit.PaletteBackStyle.ControlClient;
      this.dgvAirports.StateCommon.DataCell.Border.DrawBorders = ComponentFactory.Krypton.Toolkit.PaletteDrawBorders.None;
      this.dgvAirports.TabIndex = 3;
      this.dgvAirports.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(this.dgvAirports_CellFormatting);
      this.dgvAirports.SelectionChanged += new System.EventHandler(this.DgvAirports_SelectionChanged);
      // 
      // Select
      // 
      this.Select.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
      dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
      dataGridViewCellStyle3.NullValue = false;
      this.Select.DefaultCellStyle = dataGridViewCellStyle3;
      this.Select.FalseValue = null;
      this.Select.HeaderText = "";
      this.Select.IndeterminateValue = null;
      this.Select.Name = "Select";
      this.Select.ReadOnly = true;
      this.Select.TrueValue = null;
      this.Select.Width = 7;
      // 
      // Code
      // 
      this.Code.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
      this.Code.HeaderText = "Airport Code";
      this.Code.Name = "Code";
      this.Code.ReadOnly = true;
      this.Code.Width = 104;
      // 
      // Distance
      // 
      dataGridViewCellStyle4.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
      this.Distance.DefaultCellStyle = dataGridViewCellStyle4;
      this.Distance.HeaderText = "Distance (mi.)";
      this.Distance.Name = "Distance";
      this.Distance.ReadOnly = true;
      // 
      // City
      // 
      this.City.HeaderText = "City";
      this.City.Name = "City";
      this.City.ReadOnly = true;
      // 
      // AirportName
      // 
      this.AirportName.HeaderText = "Airport Name";
      this.AirportName.Name = "AirportName";
      this.AirportName.ReadOnly = true;
      // 
      // Score
      // 
      this.Score.HeaderText = "Score";
      this.Score.Name = "Score";
      this.Score.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
      this.Score.Visible = false;
      // 
      // LocationFinder
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Controls.Add(this.tableLayoutPanelTo);
      this.Name = "LocationFinder";
      this.Size = new System.Drawing.Size(674, 254);
      this.SizeChanged += new System.EventHandler(this.LocationFinder_SizeChanged);
      this.tableLayoutPanelTo.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.kryptonSplitContainer3.Panel1)).EndInit();
      this.kryptonSplitContainer3.Panel1.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.kryptonSplitContainer3.Panel2)).EndInit();
      this.kryptonSplitContainer3.Panel2.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.kryptonSplitContainer3)).EndInit();
      this.kryptonSplitContainer3.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.dgvCities)).EndInit();
      this.panel3.ResumeLayout(false);
      this.panel3.PerformLayout();
      ((System.ComponentModel.ISupportInitialize)(this.dgvAirports)).EndInit();
      this.ResumeLayout(false);
      this.PerformLayout();
    }
    #endregion

    private System.Windows.Forms.TableLayoutPanel tableLayoutPanelTo;
    private ComponentFactory.Krypton.Toolkit.KryptonSplitContainer kryptonSplitContainer3;
    private System.Windows.Forms.Panel panel3;
    private ComponentFactory.Krypton.Toolkit.ButtonSpecAny buttonSpecSearch;
    private ComponentFactory.Krypton.Toolkit.KryptonLabel labelSearch;
    private ComponentFactory.Krypton.Toolkit.KryptonTextBox txtBoxSearch;
    private ComponentFactory.Krypton.Toolkit.KryptonDataGridView dgvCities;
    private EldeniaDataGridView dgvAirports;
    private System.Windows.Forms.ToolTip toolTip1;
    private ComponentFactory.Krypton.Toolkit.KryptonDataGridViewCheckBoxColumn Select;
    private System.Windows.Forms.DataGridViewTextBoxColumn Code;
    private System.Windows.Forms.DataGridViewTextBoxColumn Distance;
    private System.Windows.Forms.DataGridViewTextBoxColumn City;
    private System.Windows.Forms.DataGridViewTextBoxColumn AirportName;
    private System.Windows.Forms.DataGridViewTextBoxColumn Score;
  }
}
