/*
 * Shows a passenger's travel credits as a checklist, and the caller reads back the ticked ones.
 * The TravelCredits and PassengerName setters each refresh the heading and enabled state through
 * ShowInfo, so they may be set in either order.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace SelvoTix
{
    /// <summary>
    /// Lists a passenger's travel credits (unused tickets) and lets the user tick the ones to apply
    /// to the trip.
    /// </summary>
    public class FormTravelCredits : Form
    {
        private Label labelInfo;
        private CheckedListBox listCredits;
        private Button btnOK;
        private Button btnCancel;
        /// <summary>
        /// Never null, because the setter maps null to an empty string.
        /// </summary>
        private string passengerName = String.Empty;

        public FormTravelCredits()
        {
            InitializeComponent();
            // Called here so the heading shows the no-credits text before any credits are set.
            ShowInfo();
        }

        /// <summary>
        /// The credits to offer; each is listed by its summary.
        /// </summary>
        public TravelService.TravelCredit[] TravelCredits
        {
            set
            {
                // Each assignment replaces the whole list, and null just clears it.
                listCredits.Items.Clear();
                if (value != null)
                {
                    foreach (TravelService.TravelCredit cred in value)
                        listCredits.Items.Add(new EldeniaTagItem(cred.GetSummary(), cred));
                }
                ShowInfo();
            }
        }

        public string PassengerName
        {
            set
            {
                passengerName = value ?? String.Empty;
                ShowInfo();
            }
        }

        /// <summary>
        /// The ticked credits, in list order; empty when none is ticked.
        /// </summary>
        public TravelService.TravelCredit[] SelectedTravelCredits
        {
            get
            {
                List<TravelService.TravelCredit> creds = new List<TravelService.TravelCredit>();
                // The casts hold only because the TravelCredits setter adds nothing but these
                // items.
                foreach (EldeniaTagItem item in listCredits.CheckedItems)
                    creds.Add((TravelService.TravelCredit)item.Tag1);
                return creds.ToArray();
            }
        }

        private void ShowInfo()
        {
            bool any = listCredits.Items.Count > 0;
            // An empty list is disabled, so nothing can be ticked.
            listCredits.Enabled = any;
            labelInfo.Text = any ?
                "Travel credits of " + passengerName + " that can be used with the selected airlines:" :
                "There are no travel credits of " + passengerName + " that can be used with the selected airlines.";
        }

        private void InitializeComponent()
        {
            this.labelInfo = new Label();
            this.listCredits = new CheckedListBox();
            this.btnOK = new Button();
            this.btnCancel = new Button();
            this.SuspendLayout();
            // 
            // labelInfo
            // 
            this.labelInfo.Location = new Point(12, 9);
            this.labelInfo.Size = new Size(376, 34);
            this.labelInfo.Name = "labelInfo";
            // 
            // listCredits
            // 
            this.listCredits.CheckOnClick = true;
            this.listCredits.Location = new Point(12, 46);
            this.listCredits.Size = new Size(376, 124);
            this.listCredits.Name = "listCredits";
            this.listCredits.TabIndex = 0;
            // 
            // btnOK
            // 
            this.btnOK.DialogResult = DialogResult.OK;
            this.btnOK.Location = new Point(232, 180);
            this.btnOK.Size = new Size(75, 23);
            this.btnOK.Name = "btnOK";
            this.btnOK.Text = "Apply";
            this.btnOK.TabIndex = 1;
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new Point(313, 180);
            this.btnCancel.Size = new Size(75, 23);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Text = "Cancel";
            this.btnCancel.TabIndex = 2;
            // 
            // FormTravelCredits
            // 
            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new Size(400, 215);
            this.Controls.Add(this.labelInfo);
            this.Controls.Add(this.listCredits);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.Icon = Resources.velmerex;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormTravelCredits";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Travel Credits";
            this.ResumeLayout(false);
        }
    }
}
