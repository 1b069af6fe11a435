namespace SelvoTix
{
    using System.Drawing;
    using System.Windows.Forms;

    public partial class FormBookingWizard
    {
        /// <summary>
        /// This method is required for Windows Forms designer support.
        /// Do not change the method contents inside the source code editor. The Forms designer might
        /// not be able to load this method if it was changed manually.
        /// </summary>
        private void InitializeComponent()
        {
            this.splitContainerResv = new ComponentFactory.Krypton.Toolkit.KryptonSplitContainer();
            this.travDispCtrl = new TravelDispCtrl();
            this.kNavResv = new ComponentFactory.Krypton.Navigator.KryptonNavigator();
            this.kPageResvLst = new ComponentFactory.Krypton.Navigator.KryptonPage();
            this.kDataGridResv = new ComponentFactory.Krypton.Toolkit.KryptonDataGridView();
            this.kPageSummary = new ComponentFactory.Krypton.Navigator.KryptonPage();
            this.webBrowser = new System.Windows.Forms.WebBrowser();
            this.kPagePassenger = new ComponentFactory.Krypton.Navigator.KryptonPage();
            this.tablePsngr = new System.Windows.Forms.TableLayoutPanel();
            this.hdrGroupResv = new ComponentFactory.Krypton.Toolkit.KryptonHeaderGroup();
            this.btnSpecFeedback = new ComponentFactory.Krypton.Toolkit.ButtonSpecHeaderGroup();
            this.btnSpecStart = new ComponentFactory.Krypton.Toolkit.ButtonSpecHeaderGroup();
            this.btnSpecBack = new ComponentFactory.Krypton.Toolkit.ButtonSpecHeaderGroup();
            this.btnSpecChange = new ComponentFactory.Krypton.Toolkit.ButtonSpecHeaderGroup();
            this.btnSpecSkip = new ComponentFactory.Krypton.Toolkit.ButtonSpecHeaderGroup();
            this.kNavMain = new ComponentFactory.Krypton.Navigator.KryptonNavigator();
            this.kPageResv = new ComponentFactory.Krypton.Navigator.KryptonPage();
            this.kPageStatus = new ComponentFactory.Krypton.Navigator.KryptonPage();
            this.tableStatus = new System.Windows.Forms.TableLayoutPanel();
            this.webBrowserFeeds = new System.Windows.Forms.WebBrowser();
            this.tableStatusProgBar = new System.Windows.Forms.TableLayoutPanel();
            this.labelStatus = new System.Windows.Forms.Label();
            this.progBarStatus = new ProgressCtrl();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.webBrowserTips = new System.Windows.Forms.WebBrowser();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerResv)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerResv.Panel1)).BeginInit();
            this.splitContainerResv.Panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerResv.Panel2)).BeginInit();
            this.splitContainerResv.Panel2.SuspendLayout();
            this.splitContainerResv.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.kNavResv)).BeginInit();
            this.kNavResv.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.kPageResvLst)).BeginInit();
            this.kPageResvLst.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.kDataGridResv)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.kPageSummary)).BeginInit();
            this.kPageSummary.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.kPagePassenger)).BeginInit();
            this.kPagePassenger.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.hdrGroupResv)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.hdrGroupResv.Panel)).BeginInit();
            this.hdrGroupResv.Panel.SuspendLayout();
            this.hdrGroupResv.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.kNavMain)).BeginInit();
            this.kNavMain.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.kPageResv)).BeginInit();
            this.kPageResv.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.kPageStatus)).BeginInit();
            this.kPageStatus.SuspendLayout();
            this.tableStatus.SuspendLayout();
            this.tableStatusProgBar.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // splitContainerResv
            // 
            this.splitContainerResv.ContainerBackStyle = ComponentFactory.Krypton.Toolkit.PaletteBackStyle.GridBackgroundList;
            this.splitContainerResv.Cursor = System.Windows.Forms.Cursors.Default;
            this.splitContainerResv.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainerResv.Location = new System.Drawing.Point(0, 0);
            this.splitContainerResv.Name = "splitContainerResv";
            this.splitContainerResv.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.splitContainerResv.PaletteMode = ComponentFactory.Krypton.Toolkit.PaletteMode.Global;
            // 
            // splitContainerResv.Panel1
            // 
            this.splitContainerResv.Panel1.Controls.Add(this.kNavResv);
            this.splitContainerResv.Panel1.PaletteMode = ComponentFactory.Krypton.Toolkit.PaletteMode.Global;
            this.splitContainerResv.Panel1.PanelBackStyle = ComponentFactory.Krypton.Toolkit.PaletteBackStyle.GridBackgroundList;
            // 
            // splitContainerResv.Panel2
            // 
            this.splitContainerResv.Panel2.Controls.Add(this.travDispCtrl);
            this.splitContainerResv.Panel2.PaletteMode = ComponentFactory.Krypton.Toolkit.PaletteMode.Global;
            this.splitContainerResv.Panel2.PanelBackStyle = ComponentFactory.Krypton.Toolkit.PaletteBackStyle.GridBackgroundList;
            this.splitContainerResv.SeparatorStyle = ComponentFactory.Krypton.Toolkit.SeparatorStyle.HighProfile;
            this.splitContainerResv.Size = new System.Drawing.Size(852, 570);
            this.splitContainerResv.SplitterDistance = 277;
            this.splitContainerResv.TabIndex = 0;
            // 
            // travDispCtrl
            // 
            this.travDispCtrl.AirRows = new TravelDB.AirResvRow[0];
            this.travDispCtrl.AutoScroll = true;
            this.travDispCtrl.CarRows = new TravelDB.CarResvRow[0];
            this.travDispCtrl.CityByCity = false;
            this.travDispCtrl.ConfirmedOnly = true;
            this.travDispCtrl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.travDispCtrl.HotelRows = new TravelDB.HotelResvRow[0];
            this.travDispCtrl.Location = new System.Drawing.Point(0, 0);
            this.travDispCtrl.Margin = new System.Windows.Forms.Padding(4);
            this.travDispCtrl.Name = "travDispCtrl";
            this.travDispCtrl.Size = new System.Drawing.Size(852, 288);
            this.travDispCtrl.TabIndex = 0;
            this.travDispCtrl.TravelId = ((long)(0));
            this.travDispCtrl.TravelSegId = ((long)(0));
            this.travDispCtrl.TripCost = 0;
            // 
            // kNavResv
            // 
            this.kNavResv.Button.CloseButton.Edge = ComponentFactory.Krypton.Toolkit.PaletteRelativeEdgeAlign.Inherit;
            this.kNavResv.Button.CloseButton.ExtraText = "";
            this.kNavResv.Button.CloseButton.Image = null;
            this.kNavResv.Button.CloseButton.Orientation = ComponentFactory.Krypton.Toolkit.PaletteButtonOrientation.Inherit;
            this.kNavResv.Button.CloseButton.Text = "";
            this.kNavResv.Button.CloseButton.UniqueName = "06D49A43A4904E6406D49A43A4904E64";
            this.kNavResv.Button.ContextButton.Edge = ComponentFactory.Krypton.Toolkit.PaletteRelativeEdgeAlign.Inherit;
            this.kNavResv.Button.ContextButton.ExtraText = "";
            this.kNavResv.Button.ContextButton.Image = null;
            this.kNavResv.Button.ContextButton.Orientation = ComponentFactory.Krypton.Toolkit.PaletteButtonOrientation.Inherit;
            this.kNavResv.Button.ContextButton.Text = "";
            this.kNavResv.Button.ContextButton.UniqueName = "FCD7B4764EB64858FCD7B4764EB64858";
            this.kNavResv.Button.NextButton.Edge = ComponentFactory.Krypton.Toolkit.PaletteRelativeEdgeAlign.Inherit;
            this.kNavResv.Button.NextButton.ExtraText = "";
            this.kNavResv.Button.NextButton.Image = null;
            this.kNavResv.Button.NextButton.Orientation = ComponentFactory.Krypton.Toolkit.PaletteButtonOrientation.Inherit;
            this.kNavResv.Button.NextButton.Text = "";
            this.kNavResv.Button.NextButton.UniqueName = "5E448E0321A24C105E448E0321A24C10";
            this.kNavResv.Button.PreviousButton.Edge = ComponentFactory.Krypton.Toolkit.PaletteRelativeEdgeAlign.Inherit;
            this.kNavResv.Button.PreviousButton.ExtraText = "";
            this.kNavResv.Button.PreviousButton.Image = null;
            this.kNavResv.Button.PreviousButton.Orientation = ComponentFactory.Krypton.Toolkit.PaletteButtonOrientation.Inherit;
            this.kNavResv.Button.PreviousButton.Text = "";
            this.kNavResv.Button.PreviousButton.UniqueName = "B174BB36E93E4878B174BB36E93E4878";
            this.kNavResv.Dock = System.Windows.Forms.DockStyle.Fill;
            this.kNavResv.Header.HeaderValuesPrimary.Description = "";
            this.kNavResv.Header.HeaderValuesPrimary.Heading = "(Empty)";
            this.kNavResv.Header.HeaderValuesPrimary.Image = null;
            this.kNavResv.Header.HeaderValuesSecondary.Description = "";
            this.kNavResv.Header.HeaderValuesSecondary.Heading = " ";
            this.kNavResv.Header.HeaderValuesSecondary.Image = null;
            this.kNavResv.Location = new System.Drawing.Point(0, 0);
            this.kNavResv.Name = "kNavResv";
            this.kNavResv.NavigatorMode = ComponentFactory.Krypton.Navigator.NavigatorMode.BarCheckButtonOnly;
            this.kNavResv.Pages.AddRange(new ComponentFactory.Krypton.Navigator.KryptonPage[] {
            this.kPageResvLst,
            this.kPageSummary,
            this.kPagePassenger});
            this.kNavResv.PaletteMode = ComponentFactory.Krypton.Toolkit.PaletteMode.Global;
            this.kNavResv.SelectedIndex = 0;
            this.kNavResv.Size = new System.Drawing.Size(852, 277);
            this.kNavResv.StateCommon.Metrics.PageButtonSpecPadding = new System.Windows.Forms.Padding(-1);
            this.kNavResv.TabIndex = 2;
            // 
            // kPageResvLst
            // 
            this.kPageResvLst.Controls.Add(this.kDataGridResv);
            this.kPageResvLst.LastVisibleSet = true;
            this.kPageResvLst.MinimumSize = new System.Drawing.Size(50, 50);
            this.kPageResvLst.Name = "kPageResvLst";
            this.kPageResvLst.Size = new System.Drawing.Size(852, 277);
            this.kPageResvLst.StateCommon.Metrics.PageButtonSpecPadding = new System.Windows.Forms.Padding(-1);
            this.kPageResvLst.Text = "";
            this.kPageResvLst.ToolTipTitle = "Page ToolTip";
            this.kPageResvLst.UniqueName = "C25F8075AD15499AC25F8075AD15499A";
            // 
            // kDataGridResv
            // 
            this.kDataGridResv.AllowUserToAddRows = false;
            this.kDataGridResv.AllowUserToDeleteRows = false;
            this.kDataGridResv.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.kDataGridResv.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.AllCells;
            this.kDataGridResv.Dock = System.Windows.Forms.DockStyle.Fill;
            this.kDataGridResv.GridStyles.Style = ComponentFactory.Krypton.Toolkit.DataGridViewStyle.Sheet;
            this.kDataGridResv.GridStyles.StyleBackground = ComponentFactory.Krypton.Toolkit.PaletteBackStyle.GridBackgroundSheet;
            this.kDataGridResv.GridStyles.StyleColumn = ComponentFactory.Krypton.Toolkit.GridStyle.Sheet;
            this.kDataGridResv.GridStyles.StyleDataCells = ComponentFactory.Krypton.Toolkit.GridStyle.Sheet;
            this.kDataGridResv.GridStyles.StyleRow = ComponentFactory.Krypton.Toolkit.GridStyle.Sheet;
            this.kDataGridResv.HideOuterBorders = true;
            this.kDataGridResv.Location = new System.Drawing.Point(0, 0);
            this.kDataGridResv.Margin = new System.Windows.Forms.Padding(0);
            this.kDataGridResv.MultiSelect = false;
            this.kDataGridResv.Name = "kDataGridResv";
            this.kDataGridResv.PaletteMode = ComponentFactory.Krypton.Toolkit.PaletteMode.Global;
            this.kDataGridResv.ReadOnly = true;
            this.kDataGridResv.RowHeadersVisible = false;
            this.kDataGridResv.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.AutoSizeToAllHeaders;
            this.kDataGridResv.RowsDefaultCellStyle = new System.Windows.Forms.DataGridViewCellStyle
            {
                WrapMode = System.Windows.Forms.DataGridViewTriState.True,
            };
            this.kDataGridResv.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.kDataGridResv.Size = new System.Drawing.Size(852, 277);
            this.kDataGridResv.StateCommon.Background.Color1 = System.Drawing.Color.Lavender;
            this.kDataGridResv.StateCommon.BackStyle = ComponentFactory.Krypton.Toolkit.PaletteBackStyle.GridBackgroundSheet;
            this.kDataGridResv.StateCommon.DataCell.Content.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.kDataGridResv.StateCommon.DataCell.Content.MultiLine = ComponentFactory.Krypton.Toolkit.InheritBool.True;
            this.kDataGridResv.StateCommon.DataCell.Content.MultiLineH = ComponentFactory.Krypton.Toolkit.PaletteRelativeAlign.Center;
            this.kDataGridResv.StateCommon.DataCell.Content.TextH = ComponentFactory.Krypton.Toolkit.PaletteRelativeAlign.Center;
            this.kDataGridResv.StateCommon.HeaderColumn.Content.Color1 = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(192)))));
            this.kDataGridResv.StateCommon.HeaderColumn.Content.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Underline, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.kDataGridResv.StateCommon.HeaderColumn.Content.MultiLine = ComponentFactory.Krypton.Toolkit.InheritBool.True;
            this.kDataGridResv.StateCommon.HeaderColumn.Content.MultiLineH = ComponentFactory.Krypton.Toolkit.PaletteRelativeAlign.Center;
            this.kDataGridResv.StateCommon.HeaderColumn.Content.TextH = ComponentFactory.Krypton.Toolkit.PaletteRelativeAlign.Center;
            this.kDataGridResv.StateCommon.HeaderRow.Border.DrawBorders = ((ComponentFactory.Krypton.Toolkit.PaletteDrawBorders)((ComponentFactory.Krypton.Toolkit.PaletteDrawBorders.Bottom | ComponentFactory.Krypton.Toolkit.PaletteDrawBorders.Left | ComponentFactory.Krypton.Toolkit.PaletteDrawBorders.Right)));
            this.kDataGridResv.TabIndex = 0;
            this.kDataGridResv.ColumnHeaderMouseClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.kDataGridResv_ColumnHeaderMouseClick);
            this.kDataGridResv.CellParsing += new System.Windows.Forms.DataGridViewCellParsingEventHandler(this.kDataGridResv_CellParsing);
            this.kDataGridResv.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(this.kDataGridResv_CellFormatting);
            this.kDataGridResv.EditingControlShowing += new System.Windows.Forms.DataGridViewEditingControlShowingEventHandler(this.kDataGridResv_EditingControlShowing);
            this.kDataGridResv.SelectionChanged += new System.EventHandler(this.kDataGridResv_SelectionChanged);
            this.kDataGridResv.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.kDataGridResv_CellContentClick);
            // 
            // kPageSummary
            // 
            this.kPageSummary.Controls.Add(this.webBrowser);
            this.kPageSummary.LastVisibleSet = true;
            this.kPageSummary.MinimumSize = new System.Drawing.Size(50, 50);
            this.kPageSummary.Name = "kPageSummary";
            this.kPageSummary.Size = new System.Drawing.Size(250, 150);
            this.kPageSummary.StateCommon.Metrics.PageButtonSpecPadding = new System.Windows.Forms.Padding(-1);
            this.kPageSummary.Text = "";
            this.kPageSummary.ToolTipTitle = "Page ToolTip";
            this.kPageSummary.UniqueName = "85D59AFF0F4A41C485D59AFF0F4A41C4";
            // 
            // webBrowser
            // 
            this.webBrowser.Dock = System.Windows.Forms.DockStyle.Fill;
            this.webBrowser.IsWebBrowserContextMenuEnabled = false;
            this.webBrowser.Location = new System.Drawing.Point(0, 0);
            this.webBrowser.MinimumSize = new System.Drawing.Size(20, 20);
            this.webBrowser.Name = "webBrowser";
            this.webBrowser.ScriptErrorsSuppressed = true;
            this.webBrowser.Size = new System.Drawing.Size(250, 150);
            this.webBrowser.TabIndex = 1;
            // 
            // kPagePassenger
            // 
            this.kPagePassenger.AutoScroll = true;
            this.kPagePassenger.Controls.Add(this.tablePsngr);
            this.kPagePassenger.LastVisibleSet = true;
            this.kPagePassenger.MinimumSize = new System.Drawing.Size(50, 50);
            this.kPagePassenger.Name = "kPagePassenger";
            this.kPagePassenger.Size = new System.Drawing.Size(852, 277);
            this.kPagePassenger.StateCommon.Metrics.PageButtonSpecPadding = new System.Windows.Forms.Padding(-1);
            this.kPagePassenger.StateCommon.Page.Color1 = System.Drawing.Color.Lavender;
            this.kPagePassenger.Text = "";
            this.kPagePassenger.ToolTipTitle = "Page ToolTip";
            this.kPagePassenger.UniqueName = "2B87352AC3C546772B87352AC3C54677";
            this.kPagePassenger.SizeChanged += new System.EventHandler(this.kPagePassenger_SizeChanged);
            // 
            // tablePsngr
            // 
            this.tablePsngr.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.tablePsngr.BackColor = System.Drawing.Color.White;
            this.tablePsngr.CellBorderStyle = System.Windows.Forms.TableLayoutPanelCellBorderStyle.Single;
            this.tablePsngr.ColumnCount = 1;
            this.tablePsngr.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tablePsngr.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tablePsngr.Dock = System.Windows.Forms.DockStyle.Top;
            this.tablePsngr.Location = new System.Drawing.Point(0, 0);
            this.tablePsngr.Name = "tablePsngr";
            this.tablePsngr.RowCount = 1;
            this.tablePsngr.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tablePsngr.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tablePsngr.Size = new System.Drawing.Size(852, 109);
            this.tablePsngr.TabIndex = 0;
            // 
            // hdrGroupResv
            // 
            this.hdrGroupResv.ButtonSpecs.AddRange(new ComponentFactory.Krypton.Toolkit.ButtonSpecHeaderGroup[] {
            this.btnSpecFeedback,
            this.btnSpecStart,
            this.btnSpecBack,
            this.btnSpecChange,
            this.btnSpecSkip});
            this.hdrGroupResv.CollapseTarget = ComponentFactory.Krypton.Toolkit.HeaderGroupCollapsedTarget.CollapsedToPrimary;
            this.hdrGroupResv.Dock = System.Windows.Forms.DockStyle.Fill;
            this.hdrGroupResv.GroupBackStyle = ComponentFactory.Krypton.Toolkit.PaletteBackStyle.GridHeaderColumnList;
            this.hdrGroupResv.GroupBorderStyle = ComponentFactory.Krypton.Toolkit.PaletteBorderStyle.GridHeaderColumn;
            this.hdrGroupResv.HeaderStylePrimary = ComponentFactory.Krypton.Toolkit.HeaderStyle.Primary;
            this.hdrGroupResv.HeaderStyleSecondary = ComponentFactory.Krypton.Toolkit.HeaderStyle.Primary;
            this.hdrGroupResv.HeaderVisibleSecondary = false;
            this.hdrGroupResv.Location = new System.Drawing.Point(0, 0);
            this.hdrGroupResv.Name = "hdrGroupResv";
            this.hdrGroupResv.PaletteMode = ComponentFactory.Krypton.Toolkit.PaletteMode.Global;
            // 
            // hdrGroupResv.Panel
            // 
            this.hdrGroupResv.Panel.Controls.Add(this.kNavMain);
            this.hdrGroupResv.Size = new System.Drawing.Size(921, 601);
            this.hdrGroupResv.StateCommon.HeaderPrimary.Content.AdjacentGap = 5;
            this.hdrGroupResv.StateCommon.HeaderPrimary.Content.Padding = new System.Windows.Forms.Padding(5, 3, -1, 3);
            this.hdrGroupResv.StateCommon.HeaderPrimary.Content.ShortText.Color1 = System.Drawing.Color.Maroon;
            this.hdrGroupResv.StateCommon.HeaderPrimary.Content.ShortText.Font = new System.Drawing.Font("Segoe UI", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.hdrGroupResv.TabIndex = 1;
            this.hdrGroupResv.ValuesPrimary.Description = "";
            this.hdrGroupResv.ValuesPrimary.Heading = "";
            this.hdrGroupResv.ValuesPrimary.Image = null;
            this.hdrGroupResv.ValuesSecondary.Description = "";
            this.hdrGroupResv.ValuesSecondary.Heading = "";
            this.hdrGroupResv.ValuesSecondary.Image = null;
            // 
            // btnSpecFeedback
            // 
            this.btnSpecFeedback.Edge = ComponentFactory.Krypton.Toolkit.PaletteRelativeEdgeAlign.Inherit;
            this.btnSpecFeedback.ExtraText = "";
            this.btnSpecFeedback.Image = global::SelvoTix.Resources.review16;
            this.btnSpecFeedback.Orientation = ComponentFactory.Krypton.Toolkit.PaletteButtonOrientation.Inherit;
            this.btnSpecFeedback.Style = ComponentFactory.Krypton.Toolkit.PaletteButtonStyle.Standalone;
            this.btnSpecFeedback.Text = "Feedback";
            this.btnSpecFeedback.UniqueName = "B5F13E33CA174277B5F13E33CA174277";
            this.btnSpecFeedback.Click += new System.EventHandler(this.btnSpecFeedback_Click);
            // 
            // btnSpecStart
            // 
            this.btnSpecStart.Edge = ComponentFactory.Krypton.Toolkit.PaletteRelativeEdgeAlign.Inherit;
            this.btnSpecStart.ExtraText = "";
            this.btnSpecStart.Image = global::SelvoTix.Resources.startOver16;
            this.btnSpecStart.Orientation = ComponentFactory.Krypton.Toolkit.PaletteButtonOrientation.Inherit;
            this.btnSpecStart.Style = ComponentFactory.Krypton.Toolkit.PaletteButtonStyle.Standalone;
            this.btnSpecStart.Text = "Start Over";
            this.btnSpecStart.UniqueName = "3467E32E62C44B9F3467E32E62C44B9F";
            this.btnSpecStart.Click += new System.EventHandler(this.btnSpecStart_Click);
            // 
            // btnSpecBack
            // 
            this.btnSpecBack.Edge = ComponentFactory.Krypton.Toolkit.PaletteRelativeEdgeAlign.Inherit;
            this.btnSpecBack.ExtraText = "";
            this.btnSpecBack.Image = global::SelvoTix.Resources.arrowLeft1;
            this.btnSpecBack.Orientation = ComponentFactory.Krypton.Toolkit.PaletteButtonOrientation.Inherit;
            this.btnSpecBack.Style = ComponentFactory.Krypton.Toolkit.PaletteButtonStyle.Standalone;
            this.btnSpecBack.Text = "Back";
            this.btnSpecBack.UniqueName = "AB61D2BE307E44B0AB61D2BE307E44B0";
            this.btnSpecBack.Click += new System.EventHandler(this.btnSpecBack_Click);
            // 
            // btnSpecChange
            // 
            this.btnSpecChange.Edge = ComponentFactory.Krypton.Toolkit.PaletteRelativeEdgeAlign.Inherit;
            this.btnSpecChange.ExtraText = "";
            this.btnSpecChange.Image = global::SelvoTix.Resources.change16;
            this.btnSpecChange.Orientation = ComponentFactory.Krypton.Toolkit.PaletteButtonOrientation.Inherit;
            this.btnSpecChange.Style = ComponentFactory.Krypton.Toolkit.PaletteButtonStyle.Standalone;
            this.btnSpecChange.Text = "Change";
            this.btnSpecChange.UniqueName = "2194768ABA7646CB2194768ABA7646CB";
            this.btnSpecChange.Click += new System.EventHandler(this.btnSpecChange_Click);
            // 
            // btnSpecSkip
            // 
            this.btnSpecSkip.Edge = ComponentFactory.Krypton.Toolkit.PaletteRelativeEdgeAlign.Inherit;
            this.btnSpecSkip.ExtraText = "";
            this.btnSpecSkip.Image = global::SelvoTix.Resources.arrowRight1;
            this.btnSpecSkip.Orientation = ComponentFactory.Krypton.Toolkit.PaletteButtonOrientation.Inherit;
            this.btnSpecSkip.Style = ComponentFactory.Krypton.Toolkit.PaletteButtonStyle.Standalone;
            this.btnSpecSkip.Text = "Skip";
            this.btnSpecSkip.UniqueName = "E01E7B036EDC441EE01E7B036EDC441E";
            this.btnSpecSkip.Click += new System.EventHandler(this.btnSpecSkip_Click);
            // 
            // kNavMain
            // 
            this.kNavMain.Button.CloseButton.Edge = ComponentFactory.Krypton.Toolkit.PaletteRelativeEdgeAlign.Inherit;
            this.kNavMain.Button.CloseButton.ExtraText = "";
            this.kNavMain.Button.CloseButton.Image = null;
            this.kNavMain.Button.CloseButton.Orientation = ComponentFactory.Krypton.Toolkit.PaletteButtonOrientation.Inherit;
            this.kNavMain.Button.CloseButton.Text = "";
            this.kNavMain.Button.CloseButton.UniqueName = "08499BE918E940B108499BE918E940B1";
            this.kNavMain.Button.ContextButton.Edge = ComponentFactory.Krypton.Toolkit.PaletteRelativeEdgeAlign.Inherit;
            this.kNavMain.Button.ContextButton.ExtraText = "";
            this.kNavMain.Button.ContextButton.Image = null;
            this.kNavMain.Button.ContextButton.Orientation = ComponentFactory.Krypton.Toolkit.PaletteButtonOrientation.Inherit;
            this.kNavMain.Button.ContextButton.Text = "";
            this.kNavMain.Button.ContextButton.UniqueName = "6B459822A572441C6B459822A572441C";
            this.kNavMain.Button.NextButton.Edge = ComponentFactory.Krypton.Toolkit.PaletteRelativeEdgeAlign.Inherit;
            this.kNavMain.Button.NextButton.ExtraText = "";
            this.kNavMain.Button.NextButton.Image = null;
            this.kNavMain.Button.NextButton.Orientation = ComponentFactory.Krypton.Toolkit.PaletteButtonOrientation.Inherit;
            this.kNavMain.Button.NextButton.Text = "";
            this.kNavMain.Button.NextButton.UniqueName = "4AF5B8D9FD554ABD4AF5B8D9FD554ABD";
            this.kNavMain.Button.PreviousButton.Edge = ComponentFactory.Krypton.Toolkit.PaletteRelativeEdgeAlign.Inherit;
            this.kNavMain.Button.PreviousButton.ExtraText = "";
            this.kNavMain.Button.PreviousButton.Image = null;
            this.kNavMain.Button.PreviousButton.Orientation = ComponentFactory.Krypton.Toolkit.PaletteButtonOrientation.Inherit;
            this.kNavMain.Button.PreviousButton.Text = "";
            this.kNavMain.Button.PreviousButton.UniqueName = "131A94A250F74D92131A94A250F74D92";
            this.kNavMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.kNavMain.Header.HeaderValuesPrimary.Description = "";
            this.kNavMain.Header.HeaderValuesPrimary.Heading = "(Empty)";
            this.kNavMain.Header.HeaderValuesPrimary.Image = null;
            this.kNavMain.Header.HeaderValuesSecondary.Description = "";
            this.kNavMain.Header.HeaderValuesSecondary.Heading = " ";
            this.kNavMain.Header.HeaderValuesSecondary.Image = null;
            this.kNavMain.Location = new System.Drawing.Point(0, 0);
            this.kNavMain.Name = "kNavMain";
            this.kNavMain.NavigatorMode = ComponentFactory.Krypton.Navigator.NavigatorMode.BarCheckButtonOnly;
            this.kNavMain.Pages.AddRange(new ComponentFactory.Krypton.Navigator.KryptonPage[] {
            this.kPageResv,
            this.kPageStatus});
            this.kNavMain.PaletteMode = ComponentFactory.Krypton.Toolkit.PaletteMode.Global;
            this.kNavMain.SelectedIndex = 1;
            this.kNavMain.Size = new System.Drawing.Size(919, 570);
            this.kNavMain.StateCommon.Metrics.PageButtonSpecPadding = new System.Windows.Forms.Padding(-1);
            this.kNavMain.TabIndex = 1;
            // 
            // kPageResv
            // 
            this.kPageResv.Controls.Add(this.splitContainerResv);
            this.kPageResv.LastVisibleSet = true;
            this.kPageResv.MinimumSize = new System.Drawing.Size(50, 50);
            this.kPageResv.Name = "kPageResv";
            this.kPageResv.Size = new System.Drawing.Size(852, 570);
            this.kPageResv.StateCommon.Metrics.PageButtonSpecPadding = new System.Windows.Forms.Padding(-1);
            this.kPageResv.Text = "kPageResv";
            this.kPageResv.ToolTipTitle = "Page ToolTip";
            this.kPageResv.UniqueName = "BA230E9CBE224735BA230E9CBE224735";
            // 
            // kPageStatus
            // 
            this.kPageStatus.Controls.Add(this.tableStatus);
            this.kPageStatus.LastVisibleSet = true;
            this.kPageStatus.MinimumSize = new System.Drawing.Size(50, 50);
            this.kPageStatus.Name = "kPageStatus";
            this.kPageStatus.Size = new System.Drawing.Size(919, 570);
            this.kPageStatus.StateCommon.Metrics.PageButtonSpecPadding = new System.Windows.Forms.Padding(-1);
            this.kPageStatus.Text = "kPageStatus";
            this.kPageStatus.ToolTipTitle = "Page ToolTip";
            this.kPageStatus.UniqueName = "4B1763E9D8D447564B1763E9D8D44756";
            // 
            // tableStatus
            // 
            this.tableStatus.BackColor = System.Drawing.Color.WhiteSmoke;
            this.tableStatus.ColumnCount = 1;
            this.tableStatus.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableStatus.Controls.Add(this.webBrowserFeeds, 0, 1);
            this.tableStatus.Controls.Add(this.tableStatusProgBar, 0, 2);
            this.tableStatus.Controls.Add(this.pictureBox1, 0, 0);
            this.tableStatus.Controls.Add(this.webBrowserTips, 0, 3);
            this.tableStatus.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableStatus.Location = new System.Drawing.Point(0, 0);
            this.tableStatus.Name = "tableStatus";
            this.tableStatus.RowCount = 4;
            this.tableStatus.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 92F));
            this.tableStatus.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 88F));
            this.tableStatus.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableStatus.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 91F));
            this.tableStatus.Size = new System.Drawing.Size(919, 570);
            this.tableStatus.TabIndex = 3;
            this.tableStatus.CellPaint += new System.Windows.Forms.TableLayoutCellPaintEventHandler(this.tableStatus_CellPaint);
            // 
            // webBrowserFeeds
            // 
            this.webBrowserFeeds.AllowWebBrowserDrop = false;
            this.webBrowserFeeds.Dock = System.Windows.Forms.DockStyle.Fill;
            this.webBrowserFeeds.Location = new System.Drawing.Point(0, 93);
            this.webBrowserFeeds.Margin = new System.Windows.Forms.Padding(0, 1, 0, 0);
            this.webBrowserFeeds.MinimumSize = new System.Drawing.Size(20, 20);
            this.webBrowserFeeds.Name = "webBrowserFeeds";
            this.webBrowserFeeds.ScriptErrorsSuppressed = true;
            this.webBrowserFeeds.ScrollBarsEnabled = false;
            this.webBrowserFeeds.Size = new System.Drawing.Size(919, 87);
            this.webBrowserFeeds.TabIndex = 6;
            // 
            // tableStatusProgBar
            // 
            this.tableStatusProgBar.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(239)))), ((int)(((byte)(243)))), ((int)(((byte)(248)))));
            this.tableStatusProgBar.ColumnCount = 3;
            this.tableStatusProgBar.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 15F));
            this.tableStatusProgBar.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 70F));
            this.tableStatusProgBar.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 15F));
            this.tableStatusProgBar.Controls.Add(this.labelStatus, 1, 0);
            this.tableStatusProgBar.Controls.Add(this.progBarStatus, 1, 1);
            this.tableStatusProgBar.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableStatusProgBar.Location = new System.Drawing.Point(0, 181);
            this.tableStatusProgBar.Margin = new System.Windows.Forms.Padding(0, 1, 0, 0);
            this.tableStatusProgBar.Name = "tableStatusProgBar";
            this.tableStatusProgBar.RowCount = 2;
            this.tableStatusProgBar.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 48.45361F));
            this.tableStatusProgBar.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 51.54639F));
            this.tableStatusProgBar.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableStatusProgBar.Size = new System.Drawing.Size(919, 298);
            this.tableStatusProgBar.TabIndex = 4;
            // 
            // labelStatus
            // 
            this.labelStatus.BackColor = System.Drawing.Color.Transparent;
            this.labelStatus.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelStatus.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(161)));
            this.labelStatus.ForeColor = System.Drawing.Color.Navy;
            this.labelStatus.Location = new System.Drawing.Point(140, 1);
            this.labelStatus.Margin = new System.Windows.Forms.Padding(3, 1, 3, 1);
            this.labelStatus.Name = "labelStatus";
            this.labelStatus.Padding = new System.Windows.Forms.Padding(0, 24, 0, 12);
            this.labelStatus.Size = new System.Drawing.Size(637, 142);
            this.labelStatus.TabIndex = 2;
            this.labelStatus.Text = "Your request is being processed.";
            this.labelStatus.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            // 
            // progBarStatus
            // 
            this.progBarStatus.BackColor = System.Drawing.Color.Transparent;
            this.progBarStatus.Dock = System.Windows.Forms.DockStyle.Top;
            this.progBarStatus.Location = new System.Drawing.Point(159, 147);
            this.progBarStatus.Margin = new System.Windows.Forms.Padding(22, 3, 22, 3);
            this.progBarStatus.Name = "progBarStatus";
            this.progBarStatus.Size = new System.Drawing.Size(599, 23);
            this.progBarStatus.StartColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(211)))), ((int)(((byte)(40)))));
            this.progBarStatus.StepSize = 5;
            this.progBarStatus.TabIndex = 3;
            // 
            // pictureBox1
            // 
            this.pictureBox1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(239)))), ((int)(((byte)(243)))), ((int)(((byte)(248)))));
            this.pictureBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pictureBox1.Image = global::SelvoTix.Resources.velmerexLogo64;
            this.pictureBox1.Location = new System.Drawing.Point(0, 0);
            this.pictureBox1.Margin = new System.Windows.Forms.Padding(0);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(919, 92);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.pictureBox1.TabIndex = 7;
            this.pictureBox1.TabStop = false;
            // 
            // webBrowserTips
            // 
            this.webBrowserTips.AllowWebBrowserDrop = false;
            this.webBrowserTips.Dock = System.Windows.Forms.DockStyle.Fill;
            this.webBrowserTips.Location = new System.Drawing.Point(0, 480);
            this.webBrowserTips.Margin = new System.Windows.Forms.Padding(0, 1, 0, 0);
            this.webBrowserTips.MinimumSize = new System.Drawing.Size(20, 20);
            this.webBrowserTips.Name = "webBrowserTips";
            this.webBrowserTips.ScriptErrorsSuppressed = true;
            this.webBrowserTips.ScrollBarsEnabled = false;
            this.webBrowserTips.Size = new System.Drawing.Size(919, 90);
            this.webBrowserTips.TabIndex = 5;
            // 
            // FormBookingWizard
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(921, 601);
            this.Controls.Add(this.hdrGroupResv);
            this.Icon = global::SelvoTix.Resources.velmerex;
            this.Name = "FormBookingWizard";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Velmerex";
            this.Load += new System.EventHandler(this.FormItineraryWizard_Load);
            this.SizeChanged += new System.EventHandler(this.FormBookingWizard_Resize);
            this.Shown += new System.EventHandler(this.FormItineraryWizard_Shown);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormItineraryWizard_FormClosing);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerResv.Panel1)).EndInit();
            this.splitContainerResv.Panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerResv.Panel2)).EndInit();
            this.splitContainerResv.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerResv)).EndInit();
            this.splitContainerResv.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.kNavResv)).EndInit();
            this.kNavResv.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.kPageResvLst)).EndInit();
            this.kPageResvLst.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.kDataGridResv)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.kPageSummary)).EndInit();
            this.kPageSummary.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.kPagePassenger)).EndInit();
            this.kPagePassenger.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.hdrGroupResv.Panel)).EndInit();
            this.hdrGroupResv.Panel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.hdrGroupResv)).EndInit();
            this.hdrGroupResv.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.kNavMain)).EndInit();
            this.kNavMain.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.kPageResv)).EndInit();
            this.kPageResv.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.kPageStatus)).EndInit();
            this.kPageStatus.ResumeLayout(false);
            this.tableStatus.ResumeLayout(false);
            this.tableStatusProgBar.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);

        }
    }
}
