/*
 * Collects the card that pays for a trip, its billing name and address, and an optional promotion
 * code. The constructor looks the trip up in TravelEngine.DB to show its total and prefill the
 * billing name. btnOK_Click checks the fields and closes the dialog with OK only when they pass.
 * The caller then reads CardInfo and PromotionInfo, which build fresh objects from the current
 * field text on every read. InitializeComponent lays the fields out through AddRow, one row per
 * field, in a two-column table.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

namespace SelvoTix
{
    /// <summary>
    /// Asks for the credit card that pays for a trip, its billing name and address, and an
    /// optional promotion code. The trip's total is shown and the billing name starts as the
    /// first traveller's name.
    /// </summary>
    public class FormCreditCardNew : Form
    {
        /// <summary>
        /// Captions go in column 0 and inputs in column 1; RowCount doubles as the index of the
        /// next free row.
        /// </summary>
        private TableLayoutPanel table;
        private Label labelTotal;
        private ComboBox cmbCardType;
        private TextBox txtCardNumber;
        private ComboBox cmbExpMonth;
        private ComboBox cmbExpYear;
        private TextBox txtCvv2;
        private TextBox txtName;
        private TextBox txtStreet;
        private TextBox txtCity;
        private TextBox txtState;
        private TextBox txtZip;
        private TextBox txtCountry;
        private TextBox txtPromoCode;
        private Button btnOK;
        private Button btnCancel;

        public FormCreditCardNew(long travelId)
        {
            // This must run first, because the lines below write into labelTotal and txtName.
            InitializeComponent();
            TravelDB.TravelRow travRow = TravelEngine.DB.Travel.FindById(travelId);
            if (travRow == null)
                return;
            // Uses the current culture's currency format, so under en-US a price of 1234.5 shows
            // as "$1,234.50".
            labelTotal.Text = "Trip total: " + travRow.Price.ToString("C", CultureInfo.CurrentCulture);
            TravelService.TravelServiceTravelerInfo[] travelers = travRow.Travelers;
            // Only the first traveller is used, and a null array, an empty array or a null
            // Traveler all leave the name blank.
            if (travelers != null && travelers.Length > 0 && travelers[0].Traveler != null)
                txtName.Text = travelers[0].Traveler.FullName;
        }

        public TravelService.CreditCard CardInfo
        {
            get
            {
                // None of these values is checked here; the only checks are in btnOK_Click.
                TravelService.CreditCard card = new TravelService.CreditCard();
                card.CardType = cmbCardType.Text;
                card.CardNumber = CardDigits;
                card.Cvv2 = txtCvv2.Text.Trim();
                card.Expiration = new TravelService.CreditCardExpiration();
                // Month is two digits ("01" to "12") and year four digits, as InitializeComponent
                // fills the lists.
                card.Expiration.Month = cmbExpMonth.Text;
                card.Expiration.Year = cmbExpYear.Text;
                card.BillingName = new TravelService.CreditCardBillingName();
                card.BillingName.FullName = txtName.Text.Trim();
                card.BillingAddress = new TravelService.Address();
                card.BillingAddress.Street_1 = txtStreet.Text.Trim();
                card.BillingAddress.City = txtCity.Text.Trim();
                card.BillingAddress.State = txtState.Text.Trim();
                card.BillingAddress.ZipCode = txtZip.Text.Trim();
                card.BillingAddress.Country = txtCountry.Text.Trim();
                return card;
            }
        }

        /// <summary>
        /// The promotion code entered, as one promotion; none when the field is empty.
        /// </summary>
        public TravelService.TravelServicePromotion[] PromotionInfo
        {
            get
            {
                string code = txtPromoCode.Text.Trim();
                // Whitespace-only input counts as empty, and an empty array is returned rather
                // than null.
                if (code.Length == 0)
                    return new TravelService.TravelServicePromotion[0];
                TravelService.TravelServicePromotion promo = new TravelService.TravelServicePromotion();
                promo.PromotionCode = code;
                return new TravelService.TravelServicePromotion[] { promo };
            }
        }

        private string CardDigits
        {
            // Only spaces and hyphens are removed, so "4111-1111 1111 1111" becomes
            // "4111111111111111"; any other character is kept and makes IsDigits fail.
            get { return txtCardNumber.Text.Replace(" ", String.Empty).Replace("-", String.Empty); }
        }

        /// <summary>
        /// The dialog closes with OK only when every field but the promotion code is filled in and
        /// the card number and security code are digits.
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            string missing = null;
            // The first failing check sets the message, so only one problem is reported at a time.
            // For example, "1234 5678 901" has 11 digits and is rejected.
            if (CardDigits.Length < 12 || !IsDigits(CardDigits))
                missing = "a valid card number";
            else if (txtCvv2.Text.Trim().Length < 3 || !IsDigits(txtCvv2.Text.Trim()))
                missing = "the card's security code";
            else if (txtName.Text.Trim().Length == 0)
                missing = "the name on the card";
            else if (txtStreet.Text.Trim().Length == 0 || txtCity.Text.Trim().Length == 0 || txtZip.Text.Trim().Length == 0)
                missing = "the billing address";
            if (missing != null)
            {
                MessageBox.Show(this, "Please enter " + missing + ".", Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                // Returning without setting DialogResult keeps the dialog open.
                return;
            }
            // btnOK has no DialogResult of its own, so pressing Enter (AcceptButton) also goes
            // through these checks before the dialog closes.
            DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// Returns true for an empty string, so callers test the length first.
        /// </summary>
        private static bool IsDigits(string s)
        {
            foreach (char c in s)
                if (!Char.IsDigit(c))
                    return false;
            return true;
        }

        private void AddRow(string caption, Control ctrl)
        {
            // Places the caption label and then the control in the same row, so the order of
            // AddRow calls is the order on screen.
            table.Controls.Add(new Label { Text = caption, AutoSize = true, Anchor = AnchorStyles.Left }, 0, table.RowCount);
            ctrl.Dock = DockStyle.Fill;
            // Gives the control a name such as "CardNumber" from "Card Number".
            ctrl.Name = caption.Replace(" ", String.Empty);
            table.Controls.Add(ctrl, 1, table.RowCount);
            table.RowCount++;
        }

        /// <summary>
        /// labelTotal fills row 0 across both columns, and RowCount is set to 1 before the AddRow
        /// calls so that the first field lands in row 1.
        /// </summary>
        private void InitializeComponent()
        {
            this.table = new TableLayoutPanel();
            this.labelTotal = new Label();
            this.cmbCardType = new ComboBox();
            this.txtCardNumber = new TextBox();
            this.cmbExpMonth = new ComboBox();
            this.cmbExpYear = new ComboBox();
            this.txtCvv2 = new TextBox();
            this.txtName = new TextBox();
            this.txtStreet = new TextBox();
            this.txtCity = new TextBox();
            this.txtState = new TextBox();
            this.txtZip = new TextBox();
            this.txtCountry = new TextBox();
            this.txtPromoCode = new TextBox();
            this.btnOK = new Button();
            this.btnCancel = new Button();
            this.SuspendLayout();
            // 
            // table
            // 
            this.table.ColumnCount = 2;
            this.table.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
            this.table.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.table.Location = new Point(12, 12);
            this.table.Name = "table";
            this.table.Size = new Size(376, 330);
            this.table.RowCount = 0;
            // 
            // labelTotal
            // 
            this.labelTotal.AutoSize = true;
            this.labelTotal.Font = new Font("Segoe UI", 9F, FontStyle.Bold);
            this.labelTotal.ForeColor = Color.Maroon;
            this.table.Controls.Add(this.labelTotal, 0, 0);
            this.table.SetColumnSpan(this.labelTotal, 2);
            this.table.RowCount = 1;
            // 
            // card fields
            // 
            this.cmbCardType.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cmbCardType.Items.AddRange(new object[] { "Visa", "MasterCard", "American Express", "Discover" });
            this.cmbCardType.SelectedIndex = 0;
            AddRow("Card Type", this.cmbCardType);
            AddRow("Card Number", this.txtCardNumber);
            this.cmbExpMonth.DropDownStyle = ComboBoxStyle.DropDownList;
            for (int m = 1; m <= 12; m++)
                this.cmbExpMonth.Items.Add(m.ToString("00"));
            this.cmbExpMonth.SelectedIndex = DateTime.Today.Month - 1;
            AddRow("Expiration Month", this.cmbExpMonth);
            this.cmbExpYear.DropDownStyle = ComboBoxStyle.DropDownList;
            for (int y = 0; y <= 10; y++)
                this.cmbExpYear.Items.Add((DateTime.Today.Year + y).ToString());
            this.cmbExpYear.SelectedIndex = 0;
            AddRow("Expiration Year", this.cmbExpYear);
            this.txtCvv2.MaxLength = 4;
            AddRow("Security Code", this.txtCvv2);
            AddRow("Name on Card", this.txtName);
            AddRow("Billing Address", this.txtStreet);
            AddRow("City", this.txtCity);
            AddRow("State", this.txtState);
            AddRow("Zip Code", this.txtZip);
            this.txtCountry.Text = "USA";
            AddRow("Country", this.txtCountry);
            AddRow("Promotion Code", this.txtPromoCode);
            // 
            // btnOK
            // 
            this.btnOK.Location = new Point(232, 354);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new Size(75, 23);
            this.btnOK.Text = "Purchase";
            this.btnOK.Click += new EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new Point(313, 354);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(75, 23);
            this.btnCancel.Text = "Cancel";
            // 
            // FormCreditCardNew
            // 
            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new Size(400, 389);
            this.Controls.Add(this.table);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.Icon = Resources.velmerex;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormCreditCardNew";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Payment";
            this.ResumeLayout(false);
        }
    }
}
