/*
 * Lays out one row of Krypton inputs for a traveler's title, first, middle and last name and
 * suffix. Every input is a public field, so the host reads and fills values directly, and the
 * ReadOnly setter locks all five at once.
 */
namespace SelvoTix
{
    using ComponentFactory.Krypton.Toolkit;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    public class TravelerInfoCtrl : UserControl
    {
        private IContainer components = null;
        public KryptonLabel kryptonLabel1;
        public KryptonLabel lblLastName;
        public KryptonTextBox txtBoxFirstName;
        public KryptonTextBox txtBoxLastName;
        public KryptonLabel lblMiddleName;
        public KryptonTextBox txtBoxMiddleName;
        public KryptonLabel lblSuffix;
        public KryptonComboBox cmbBoxSuffix;
        public KryptonComboBox cmbBoxTitle;
        public KryptonLabel lblTitle;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Tab order runs title, first, middle, last, suffix. Both lists accept only their listed
        /// items, and an empty first item stands for none.
        /// </summary>
        private void InitializeComponent()
        {
            this.txtBoxFirstName = new KryptonTextBox();
            this.txtBoxLastName = new KryptonTextBox();
            this.kryptonLabel1 = new KryptonLabel();
            this.lblLastName = new KryptonLabel();
            this.lblMiddleName = new KryptonLabel();
            this.txtBoxMiddleName = new KryptonTextBox();
            this.lblSuffix = new KryptonLabel();
            this.cmbBoxSuffix = new KryptonComboBox();
            this.cmbBoxTitle = new KryptonComboBox();
            this.lblTitle = new KryptonLabel();
            base.SuspendLayout();
            this.txtBoxFirstName.AutoCompleteMode = AutoCompleteMode.SuggestAppend;
            this.txtBoxFirstName.AutoCompleteSource = AutoCompleteSource.CustomSource;
            this.txtBoxFirstName.InputControlStyle = InputControlStyle.Standalone;
            this.txtBoxFirstName.Location = new Point(0x53, 0x19);
            this.txtBoxFirstName.Name = "txtBoxFirstName";
            this.txtBoxFirstName.PaletteMode = PaletteMode.Global;
            this.txtBoxFirstName.Size = new Size(100, 20);
            this.txtBoxFirstName.TabIndex = 2;
            this.txtBoxLastName.AutoCompleteMode = AutoCompleteMode.SuggestAppend;
            this.txtBoxLastName.AutoCompleteSource = AutoCompleteSource.CustomSource;
            this.txtBoxLastName.InputControlStyle = InputControlStyle.Standalone;
            this.txtBoxLastName.Location = new Point(0x10d, 0x19);
            this.txtBoxLastName.Name = "txtBoxLastName";
            this.txtBoxLastName.PaletteMode = PaletteMode.Global;
            this.txtBoxLastName.Size = new Size(100, 20);
            this.txtBoxLastName.TabIndex = 4;
            this.kryptonLabel1.LabelStyle = LabelStyle.NormalControl;
            this.kryptonLabel1.Location = new Point(0x53, 3);
            this.kryptonLabel1.Name = "kryptonLabel1";
            this.kryptonLabel1.PaletteMode = PaletteMode.Global;
            this.kryptonLabel1.Size = new Size(0x49, 20);
            this.kryptonLabel1.StateCommon.ShortText.Font = new Font("Segoe UI", 9f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.kryptonLabel1.TabIndex = 3;
            this.kryptonLabel1.Text = "First  Name";
            this.kryptonLabel1.Values.ExtraText = "";
            this.kryptonLabel1.Values.Image = null;
            this.kryptonLabel1.Values.Text = "First  Name";
            this.lblLastName.LabelStyle = LabelStyle.NormalControl;
            this.lblLastName.Location = new Point(0x10c, 3);
            this.lblLastName.Name = "lblLastName";
            this.lblLastName.PaletteMode = PaletteMode.Global;
            this.lblLastName.Size = new Size(0x44, 20);
            this.lblLastName.StateCommon.ShortText.Font = new Font("Segoe UI", 9f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.lblLastName.TabIndex = 4;
            this.lblLastName.Text = "Last Name";
            this.lblLastName.Values.ExtraText = "";
            this.lblLastName.Values.Image = null;
            this.lblLastName.Values.Text = "Last Name";
            this.lblMiddleName.LabelStyle = LabelStyle.NormalControl;
            this.lblMiddleName.Location = new Point(0xb9, 3);
            this.lblMiddleName.Name = "lblMiddleName";
            this.lblMiddleName.PaletteMode = PaletteMode.Global;
            this.lblMiddleName.Size = new Size(0x55, 20);
            this.lblMiddleName.StateCommon.ShortText.Font = new Font("Segoe UI", 9f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.lblMiddleName.TabIndex = 5;
            this.lblMiddleName.Text = "Middle Name";
            this.lblMiddleName.Values.ExtraText = "";
            this.lblMiddleName.Values.Image = null;
            this.lblMiddleName.Values.Text = "Middle Name";
            this.txtBoxMiddleName.AutoCompleteMode = AutoCompleteMode.SuggestAppend;
            this.txtBoxMiddleName.AutoCompleteSource = AutoCompleteSource.CustomSource;
            this.txtBoxMiddleName.InputControlStyle = InputControlStyle.Standalone;
            this.txtBoxMiddleName.Location = new Point(0xbd, 0x19);
            this.txtBoxMiddleName.Name = "txtBoxMiddleName";
            this.txtBoxMiddleName.PaletteMode = PaletteMode.Global;
            this.txtBoxMiddleName.Size = new Size(0x4a, 20);
            this.txtBoxMiddleName.TabIndex = 3;
            this.lblSuffix.LabelStyle = LabelStyle.NormalControl;
            this.lblSuffix.Location = new Point(0x177, 3);
            this.lblSuffix.Name = "lblSuffix";
            this.lblSuffix.PaletteMode = PaletteMode.Global;
            this.lblSuffix.Size = new Size(40, 20);
            this.lblSuffix.StateCommon.ShortText.Font = new Font("Segoe UI", 9f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.lblSuffix.TabIndex = 7;
            this.lblSuffix.Text = "Suffix";
            this.lblSuffix.Values.ExtraText = "";
            this.lblSuffix.Values.Image = null;
            this.lblSuffix.Values.Text = "Suffix";
            this.cmbBoxSuffix.DropBackStyle = PaletteBackStyle.ControlClient;
            this.cmbBoxSuffix.DropButtonStyle = ButtonStyle.InputControl;
            this.cmbBoxSuffix.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cmbBoxSuffix.DropDownWidth = 0x42;
            this.cmbBoxSuffix.InputControlStyle = InputControlStyle.Standalone;
            this.cmbBoxSuffix.Items.AddRange(new object[] { "", "Jr", "Sr", "II", "III", "IV", "V" });
            this.cmbBoxSuffix.ItemStyle = ButtonStyle.ListItem;
            this.cmbBoxSuffix.Location = new Point(0x177, 0x18);
            this.cmbBoxSuffix.Name = "cmbBoxSuffix";
            this.cmbBoxSuffix.PaletteMode = PaletteMode.Global;
            this.cmbBoxSuffix.Size = new Size(0x42, 0x15);
            this.cmbBoxSuffix.TabIndex = 5;
            this.cmbBoxTitle.DropBackStyle = PaletteBackStyle.ControlClient;
            this.cmbBoxTitle.DropButtonStyle = ButtonStyle.InputControl;
            this.cmbBoxTitle.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cmbBoxTitle.DropDownWidth = 0x42;
            this.cmbBoxTitle.InputControlStyle = InputControlStyle.Standalone;
            this.cmbBoxTitle.Items.AddRange(new object[] { "", "Mr", "Ms", "Mrs", "Miss", "Dr", "Hon", "Mstr", "Prof", "Rev" });
            this.cmbBoxTitle.ItemStyle = ButtonStyle.ListItem;
            this.cmbBoxTitle.Location = new Point(3, 0x18);
            this.cmbBoxTitle.Name = "cmbBoxTitle";
            this.cmbBoxTitle.PaletteMode = PaletteMode.Global;
            this.cmbBoxTitle.Size = new Size(0x4a, 0x15);
            this.cmbBoxTitle.TabIndex = 1;
            this.lblTitle.LabelStyle = LabelStyle.NormalControl;
            this.lblTitle.Location = new Point(3, 3);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.PaletteMode = PaletteMode.Global;
            this.lblTitle.Size = new Size(0x22, 20);
            this.lblTitle.StateCommon.ShortText.Font = new Font("Segoe UI", 9f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.lblTitle.TabIndex = 9;
            this.lblTitle.Text = "Title";
            this.lblTitle.Values.ExtraText = "";
            this.lblTitle.Values.Image = null;
            this.lblTitle.Values.Text = "Title";
            base.AutoScaleDimensions = new SizeF(6f, 13f);
            base.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = SystemColors.Control;
            base.Controls.Add(this.cmbBoxTitle);
            base.Controls.Add(this.lblTitle);
            base.Controls.Add(this.cmbBoxSuffix);
            base.Controls.Add(this.lblSuffix);
            base.Controls.Add(this.txtBoxMiddleName);
            base.Controls.Add(this.lblMiddleName);
            base.Controls.Add(this.lblLastName);
            base.Controls.Add(this.kryptonLabel1);
            base.Controls.Add(this.txtBoxLastName);
            base.Controls.Add(this.txtBoxFirstName);
            this.Name = "TravelerInfoCtrl";
            base.Size = new Size(0x1bd, 0x37);
            base.ResumeLayout(false);
            base.PerformLayout();
        }

        public TravelerInfoCtrl()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Write-only. The combo boxes are disabled rather than made read-only, so they grey out
        /// while the text boxes stay selectable.
        /// </summary>
        public bool ReadOnly
        {
            set
            {
                this.cmbBoxTitle.Enabled = !value;
                this.txtBoxFirstName.ReadOnly = value;
                this.txtBoxMiddleName.ReadOnly = value;
                this.txtBoxLastName.ReadOnly = value;
                this.cmbBoxSuffix.Enabled = !value;
            }
        }
    }
}
