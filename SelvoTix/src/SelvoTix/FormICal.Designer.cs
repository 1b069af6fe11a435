namespace SelvoTix
{
    partial class FormICal
    {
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
            if (disposing && (components != null))
            {
                components.Dispose();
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
            this.txtBoxSendTo = new ComponentFactory.Krypton.Toolkit.KryptonTextBox();
            this.kryptonLabel1 = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            this.kryptonLabel2 = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            this.txtBoxSubject = new ComponentFactory.Krypton.Toolkit.KryptonTextBox();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnOK = new System.Windows.Forms.Button();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.chkBoxCar = new ComponentFactory.Krypton.Toolkit.KryptonCheckBox();
            this.chkBoxHotel = new ComponentFactory.Krypton.Toolkit.KryptonCheckBox();
            this.labelCar = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            this.labelHotel = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            this.labelFlight = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            this.chkBoxAir = new ComponentFactory.Krypton.Toolkit.KryptonCheckBox();
            this.kryptonLabel3 = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            this.progLoopStatus = new SelvoTix.ProgressLoop();
            this.labelStatus = new System.Windows.Forms.Label();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // txtBoxSendTo
            // 
            this.txtBoxSendTo.InputControlStyle = ComponentFactory.Krypton.Toolkit.InputControlStyle.Standalone;
            this.txtBoxSendTo.Location = new System.Drawing.Point(61, 6);
            this.txtBoxSendTo.Name = "txtBoxSendTo";
            this.txtBoxSendTo.PaletteMode = ComponentFactory.Krypton.Toolkit.PaletteMode.Inherit;
            this.txtBoxSendTo.Size = new System.Drawing.Size(374, 20);
            this.txtBoxSendTo.TabIndex = 0;
            // 
            // kryptonLabel1
            // 
            this.kryptonLabel1.LabelStyle = ComponentFactory.Krypton.Toolkit.LabelStyle.NormalControl;
            this.kryptonLabel1.Location = new System.Drawing.Point(3, 6);
            this.kryptonLabel1.Name = "kryptonLabel1";
            this.kryptonLabel1.PaletteMode = ComponentFactory.Krypton.Toolkit.PaletteMode.Inherit;
            this.kryptonLabel1.Size = new System.Drawing.Size(58, 20);
            this.kryptonLabel1.StateCommon.ShortText.Color1 = System.Drawing.Color.Navy;
            this.kryptonLabel1.TabIndex = 1;
            this.kryptonLabel1.Text = "Send To:";
            this.kryptonLabel1.Values.ExtraText = "";
            this.kryptonLabel1.Values.Image = null;
            this.kryptonLabel1.Values.Text = "Send To:";
            // 
            // kryptonLabel2
            // 
            this.kryptonLabel2.LabelStyle = ComponentFactory.Krypton.Toolkit.LabelStyle.NormalControl;
            this.kryptonLabel2.Location = new System.Drawing.Point(3, 33);
            this.kryptonLabel2.Name = "kryptonLabel2";
            this.kryptonLabel2.PaletteMode = ComponentFactory.Krypton.Toolkit.PaletteMode.Inherit;
            this.kryptonLabel2.Size = new System.Drawing.Size(53, 20);
            this.kryptonLabel2.StateCommon.ShortText.Color1 = System.Drawing.Color.Navy;
            this.kryptonLabel2.TabIndex = 2;
            this.kryptonLabel2.Text = "Subject:";
            this.kryptonLabel2.Values.ExtraText = "";
            this.kryptonLabel2.Values.Image = null;
            this.kryptonLabel2.Values.Text = "Subject:";
            // 
            // txtBoxSubject
            // 
            this.txtBoxSubject.InputControlStyle = ComponentFactory.Krypton.Toolkit.InputControlStyle.Standalone;
            this.txtBoxSubject.Location = new System.Drawing.Point(61, 33);
            this.txtBoxSubject.Name = "txtBoxSubject";
            this.txtBoxSubject.PaletteMode = ComponentFactory.Krypton.Toolkit.PaletteMode.Inherit;
            this.txtBoxSubject.Size = new System.Drawing.Size(374, 20);
            this.txtBoxSubject.TabIndex = 3;
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(360, 164);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 0;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // btnOK
            // 
            this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOK.Location = new System.Drawing.Point(279, 164);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 1;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.CellBorderStyle = System.Windows.Forms.TableLayoutPanelCellBorderStyle.Single;
            this.tableLayoutPanel1.ColumnCount = 3;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 33.33334F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 33.33334F));
            this.tableLayoutPanel1.Controls.Add(this.chkBoxCar, 2, 1);
            this.tableLayoutPanel1.Controls.Add(this.chkBoxHotel, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.labelCar, 2, 0);
            this.tableLayoutPanel1.Controls.Add(this.labelHotel, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.labelFlight, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.chkBoxAir, 0, 1);
            this.tableLayoutPanel1.Location = new System.Drawing.Point(9, 86);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 2;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.AutoSize));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(426, 61);
            this.tableLayoutPanel1.TabIndex = 4;
            // 
            // chkBoxCar
            // 
            this.chkBoxCar.Checked = true;
            this.chkBoxCar.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkBoxCar.Dock = System.Windows.Forms.DockStyle.Fill;
            this.chkBoxCar.LabelStyle = ComponentFactory.Krypton.Toolkit.LabelStyle.NormalControl;
            this.chkBoxCar.Location = new System.Drawing.Point(286, 29);
            this.chkBoxCar.Name = "chkBoxCar";
            this.chkBoxCar.PaletteMode = ComponentFactory.Krypton.Toolkit.PaletteMode.Inherit;
            this.chkBoxCar.Size = new System.Drawing.Size(136, 28);
            this.chkBoxCar.TabIndex = 19;
            this.chkBoxCar.Text = "Pick-up/Drop-off";
            this.chkBoxCar.Values.ExtraText = "";
            this.chkBoxCar.Values.Image = null;
            this.chkBoxCar.Values.Text = "Pick-up/Drop-off";
            // 
            // chkBoxHotel
            // 
            this.chkBoxHotel.Checked = true;
            this.chkBoxHotel.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkBoxHotel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.chkBoxHotel.LabelStyle = ComponentFactory.Krypton.Toolkit.LabelStyle.NormalControl;
            this.chkBoxHotel.Location = new System.Drawing.Point(145, 29);
            this.chkBoxHotel.Name = "chkBoxHotel";
            this.chkBoxHotel.PaletteMode = ComponentFactory.Krypton.Toolkit.PaletteMode.Inherit;
            this.chkBoxHotel.Size = new System.Drawing.Size(134, 28);
            this.chkBoxHotel.TabIndex = 18;
            this.chkBoxHotel.Text = "Check-in/Check-out";
            this.chkBoxHotel.Values.ExtraText = "";
            this.chkBoxHotel.Values.Image = null;
            this.chkBoxHotel.Values.Text = "Check-in/Check-out";
            // 
            // labelCar
            // 
            this.labelCar.Dock = System.Windows.Forms.DockStyle.Top;
            this.labelCar.ForeColor = System.Drawing.Color.Navy;
            this.labelCar.LabelStyle = ComponentFactory.Krypton.Toolkit.LabelStyle.NormalControl;
            this.labelCar.Location = new System.Drawing.Point(286, 4);
            this.labelCar.Name = "labelCar";
            this.labelCar.PaletteMode = ComponentFactory.Krypton.Toolkit.PaletteMode.Inherit;
            this.labelCar.Size = new System.Drawing.Size(136, 18);
            this.labelCar.StateCommon.Image.ImageH = ComponentFactory.Krypton.Toolkit.PaletteRelativeAlign.Near;
            this.labelCar.StateCommon.ShortText.Color1 = System.Drawing.Color.Navy;
            this.labelCar.StateCommon.ShortText.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.labelCar.StateCommon.ShortText.TextH = ComponentFactory.Krypton.Toolkit.PaletteRelativeAlign.Near;
            this.labelCar.TabIndex = 17;
            this.labelCar.Text = "Car";
            this.labelCar.Values.ExtraText = "";
            this.labelCar.Values.Image = global::SelvoTix.Resources.car16;
            this.labelCar.Values.Text = "Car";
            // 
            // labelHotel
            // 
            this.labelHotel.Dock = System.Windows.Forms.DockStyle.Top;
            this.labelHotel.ForeColor = System.Drawing.Color.Navy;
            this.labelHotel.LabelStyle = ComponentFactory.Krypton.Toolkit.LabelStyle.NormalControl;
            this.labelHotel.Location = new System.Drawing.Point(145, 4);
            this.labelHotel.Name = "labelHotel";
            this.labelHotel.PaletteMode = ComponentFactory.Krypton.Toolkit.PaletteMode.Inherit;
            this.labelHotel.Size = new System.Drawing.Size(134, 18);
            this.labelHotel.StateCommon.Image.ImageH = ComponentFactory.Krypton.Toolkit.PaletteRelativeAlign.Near;
            this.labelHotel.StateCommon.ShortText.Color1 = System.Drawing.Color.Navy;
            this.labelHotel.StateCommon.ShortText.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.labelHotel.StateCommon.ShortText.TextH = ComponentFactory.Krypton.Toolkit.PaletteRelativeAlign.Near;
            this.labelHotel.TabIndex = 16;
            this.labelHotel.Text = "Hotel";
            this.labelHotel.Values.ExtraText = "";
            this.labelHotel.Values.Image = global::SelvoTix.Resources.hotel16;
            this.labelHotel.Values.Text = "Hotel";
            // 
            // labelFlight
            // 
            this.labelFlight.Dock = System.Windows.Forms.DockStyle.Top;
            this.labelFlight.ForeColor = System.Drawing.Color.Navy;
            this.labelFlight.LabelStyle = ComponentFactory.Krypton.Toolkit.LabelStyle.NormalControl;
            this.labelFlight.Location = new System.Drawing.Point(4, 4);
            this.labelFlight.Name = "labelFlight";
            this.labelFlight.PaletteMode = ComponentFactory.Krypton.Toolkit.PaletteMode.Inherit;
            this.labelFlight.Size = new System.Drawing.Size(134, 18);
            this.labelFlight.StateCommon.Image.ImageH = ComponentFactory.Krypton.Toolkit.PaletteRelativeAlign.Near;
            this.labelFlight.StateCommon.ShortText.Color1 = System.Drawing.Color.Navy;
            this.labelFlight.StateCommon.ShortText.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.labelFlight.StateCommon.ShortText.TextH = ComponentFactory.Krypton.Toolkit.PaletteRelativeAlign.Near;
            this.labelFlight.TabIndex = 15;
            this.labelFlight.Text = "Flight";
            this.labelFlight.Values.ExtraText = "";
            this.labelFlight.Values.Image = global::SelvoTix.Resources.air16;
            this.labelFlight.Values.Text = "Flight";
            // 
            // chkBoxAir
            // 
            this.chkBoxAir.Checked = true;
            this.chkBoxAir.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkBoxAir.Dock = System.Windows.Forms.DockStyle.Fill;
            this.chkBoxAir.LabelStyle = ComponentFactory.Krypton.Toolkit.LabelStyle.NormalControl;
            this.chkBoxAir.Location = new System.Drawing.Point(4, 29);
            this.chkBoxAir.Name = "chkBoxAir";
            this.chkBoxAir.PaletteMode = ComponentFactory.Krypton.Toolkit.PaletteMode.Inherit;
            this.chkBoxAir.Size = new System.Drawing.Size(134, 28);
            this.chkBoxAir.TabIndex = 1;
            this.chkBoxAir.Text = "Deparure/Arrival";
            this.chkBoxAir.Values.ExtraText = "";
            this.chkBoxAir.Values.Image = null;
            this.chkBoxAir.Values.Text = "Deparure/Arrival";
            // 
            // kryptonLabel3
            // 
            this.kryptonLabel3.LabelStyle = ComponentFactory.Krypton.Toolkit.LabelStyle.NormalControl;
            this.kryptonLabel3.Location = new System.Drawing.Point(9, 64);
            this.kryptonLabel3.Name = "kryptonLabel3";
            this.kryptonLabel3.PaletteMode = ComponentFactory.Krypton.Toolkit.PaletteMode.Inherit;
            this.kryptonLabel3.Size = new System.Drawing.Size(146, 20);
            this.kryptonLabel3.StateCommon.ShortText.Color1 = System.Drawing.Color.Navy;
            this.kryptonLabel3.TabIndex = 5;
            this.kryptonLabel3.Text = "Create appointments for:";
            this.kryptonLabel3.Values.ExtraText = "";
            this.kryptonLabel3.Values.Image = null;
            this.kryptonLabel3.Values.Text = "Create appointments for:";
            // 
            // progLoopStatus
            // 
            this.progLoopStatus.BackColor = System.Drawing.Color.Transparent;
            this.progLoopStatus.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.progLoopStatus.Color = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(128)))), ((int)(((byte)(0)))));
            this.progLoopStatus.InnerCircleRadius = 8;
            this.progLoopStatus.isRunning = false;
            this.progLoopStatus.Location = new System.Drawing.Point(10, 159);
            this.progLoopStatus.LoopDensity = 10;
            this.progLoopStatus.LoopLineThickness = 4;
            this.progLoopStatus.Name = "progLoopStatus";
            this.progLoopStatus.OuterCircleRadius = 10;
            this.progLoopStatus.RotationSpeed = 100;
            this.progLoopStatus.Size = new System.Drawing.Size(24, 24);
            this.progLoopStatus.TabIndex = 18;
            this.progLoopStatus.Text = "progressLoop1";
            this.progLoopStatus.VisibleOnStop = false;
            // 
            // labelStatus
            // 
            this.labelStatus.ForeColor = System.Drawing.Color.Red;
            this.labelStatus.Location = new System.Drawing.Point(40, 154);
            this.labelStatus.Name = "labelStatus";
            this.labelStatus.Size = new System.Drawing.Size(234, 35);
            this.labelStatus.TabIndex = 19;
            this.labelStatus.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // FormICal
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(447, 199);
            this.Controls.Add(this.labelStatus);
            this.Controls.Add(this.progLoopStatus);
            this.Controls.Add(this.kryptonLabel3);
            this.Controls.Add(this.tableLayoutPanel1);
            this.Controls.Add(this.txtBoxSubject);
            this.Controls.Add(this.kryptonLabel2);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.txtBoxSendTo);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.kryptonLabel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = global::SelvoTix.Resources.velmerex;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormICal";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Forward your itinerary as calendars";
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private ComponentFactory.Krypton.Toolkit.KryptonTextBox txtBoxSendTo;
        private ComponentFactory.Krypton.Toolkit.KryptonLabel kryptonLabel1;
        private ComponentFactory.Krypton.Toolkit.KryptonLabel kryptonLabel2;
        private ComponentFactory.Krypton.Toolkit.KryptonTextBox txtBoxSubject;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private ComponentFactory.Krypton.Toolkit.KryptonCheckBox chkBoxAir;
        private ComponentFactory.Krypton.Toolkit.KryptonLabel labelFlight;
        private ComponentFactory.Krypton.Toolkit.KryptonLabel labelHotel;
        private ComponentFactory.Krypton.Toolkit.KryptonCheckBox chkBoxCar;
        private ComponentFactory.Krypton.Toolkit.KryptonCheckBox chkBoxHotel;
        private ComponentFactory.Krypton.Toolkit.KryptonLabel labelCar;
        private ComponentFactory.Krypton.Toolkit.KryptonLabel kryptonLabel3;
        private ProgressLoop progLoopStatus;
        private System.Windows.Forms.Label labelStatus;
    }
}
