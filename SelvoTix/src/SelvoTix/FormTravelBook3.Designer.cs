namespace SelvoTix {
    partial class FormTravelBook3 {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing) {
                // The drop-down is a top-level window of its own, not one of the form's controls;
                // nor is the location finder that it hosts.
                tsDropDown.Dispose();
                locFinderDropDown.Dispose();
                if (components != null) components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.panelTop = new System.Windows.Forms.Panel();
            this.lblBookingMode = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            this.cmbBoxBookingMode = new ComponentFactory.Krypton.Toolkit.KryptonComboBox();
            this.panelContent = new System.Windows.Forms.Panel();
            this.tableContent = new System.Windows.Forms.TableLayoutPanel();
            this.panelButtons = new System.Windows.Forms.Panel();
            this.btnOK = new ComponentFactory.Krypton.Toolkit.KryptonButton();
            this.btnCancel = new ComponentFactory.Krypton.Toolkit.KryptonButton();
            this.toolTipInfo = new System.Windows.Forms.ToolTip(this.components);
            this.timerDropDown = new System.Windows.Forms.Timer(this.components);
            this.locFinderDropDown = new SelvoTix.LocationFinder();
            this.tsDropDown = new System.Windows.Forms.ToolStripDropDown();
            this.panelTop.SuspendLayout();
            this.panelContent.SuspendLayout();
            this.panelButtons.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelTop
            // 
            this.panelTop.Controls.Add(this.lblBookingMode);
            this.panelTop.Controls.Add(this.cmbBoxBookingMode);
            this.panelTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelTop.Name = "panelTop";
            this.panelTop.Size = new System.Drawing.Size(1012, 36);
            this.panelTop.TabIndex = 0;
            // 
            // lblBookingMode
            // 
            this.lblBookingMode.Location = new System.Drawing.Point(12, 9);
            this.lblBookingMode.Name = "lblBookingMode";
            this.lblBookingMode.StateCommon.ShortText.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.lblBookingMode.TabIndex = 0;
            this.lblBookingMode.Values.Text = "Booking mode:";
            // 
            // cmbBoxBookingMode
            // 
            this.cmbBoxBookingMode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbBoxBookingMode.Items.AddRange(new object[] {
            "Menu",
            "Preferred"});
            this.cmbBoxBookingMode.Location = new System.Drawing.Point(110, 6);
            this.cmbBoxBookingMode.Name = "cmbBoxBookingMode";
            this.cmbBoxBookingMode.Size = new System.Drawing.Size(110, 23);
            this.cmbBoxBookingMode.StateCommon.ComboBox.Content.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.cmbBoxBookingMode.TabIndex = 1;
            // 
            // panelContent
            // 
            this.panelContent.AutoScroll = true;
            this.panelContent.Controls.Add(this.tableContent);
            this.panelContent.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelContent.Name = "panelContent";
            this.panelContent.TabIndex = 1;
            // 
            // tableContent
            // 
            this.tableContent.AutoSize = true;
            this.tableContent.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.tableContent.ColumnCount = 1;
            this.tableContent.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableContent.Location = new System.Drawing.Point(0, 0);
            this.tableContent.Margin = new System.Windows.Forms.Padding(0);
            this.tableContent.Name = "tableContent";
            this.tableContent.TabIndex = 0;
            this.tableContent.SizeChanged += new System.EventHandler(this.tableContent_SizeChanged);
            // 
            // panelButtons
            // 
            this.panelButtons.Controls.Add(this.btnOK);
            this.panelButtons.Controls.Add(this.btnCancel);
            this.panelButtons.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelButtons.Name = "panelButtons";
            this.panelButtons.Size = new System.Drawing.Size(1012, 42);
            this.panelButtons.TabIndex = 2;
            // 
            // btnOK
            // 
            this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOK.Location = new System.Drawing.Point(838, 8);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(80, 26);
            this.btnOK.TabIndex = 0;
            this.btnOK.Values.Text = "OK";
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.Location = new System.Drawing.Point(924, 8);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(80, 26);
            this.btnCancel.TabIndex = 1;
            this.btnCancel.Values.Text = "Cancel";
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // timerDropDown
            // 
            this.timerDropDown.Interval = 1200;
            this.timerDropDown.Tick += new System.EventHandler(this.timerDropDown_Tick);
            // 
            // locFinderDropDown
            // 
            this.locFinderDropDown.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.locFinderDropDown.DropDownStyle = true;
            this.locFinderDropDown.Margin = new System.Windows.Forms.Padding(0);
            this.locFinderDropDown.Name = "locFinderDropDown";
            this.locFinderDropDown.SearchLabelText = "Search:";
            this.locFinderDropDown.Size = new System.Drawing.Size(674, 254);
            // 
            // tsDropDown
            // 
            this.tsDropDown.AutoClose = false;
            this.tsDropDown.Items.Add(new System.Windows.Forms.ToolStripControlHost(this.locFinderDropDown) { AutoSize = false, Size = this.locFinderDropDown.Size });
            this.tsDropDown.Padding = new System.Windows.Forms.Padding(0);
            this.tsDropDown.Closed += new System.Windows.Forms.ToolStripDropDownClosedEventHandler(this.tsDropDown_Closed);
            // 
            // FormTravelBook3
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(1012, 480);
            this.Controls.Add(this.panelContent);
            this.Controls.Add(this.panelTop);
            this.Controls.Add(this.panelButtons);
            this.Icon = global::SelvoTix.Resources.velmerex;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormTravelBook3";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormTravelBook3_FormClosing);
            this.panelTop.ResumeLayout(false);
            this.panelTop.PerformLayout();
            this.panelContent.ResumeLayout(false);
            this.panelContent.PerformLayout();
            this.panelButtons.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.Panel panelTop;
        private ComponentFactory.Krypton.Toolkit.KryptonLabel lblBookingMode;
        private ComponentFactory.Krypton.Toolkit.KryptonComboBox cmbBoxBookingMode;
        private System.Windows.Forms.Panel panelContent;
        private System.Windows.Forms.TableLayoutPanel tableContent;
        private System.Windows.Forms.Panel panelButtons;
        private ComponentFactory.Krypton.Toolkit.KryptonButton btnOK;
        private ComponentFactory.Krypton.Toolkit.KryptonButton btnCancel;
        private System.Windows.Forms.ToolTip toolTipInfo;
        private System.Windows.Forms.Timer timerDropDown;
        private SelvoTix.LocationFinder locFinderDropDown;
        private System.Windows.Forms.ToolStripDropDown tsDropDown;
    }
}
