/*
 * Asks why a booking is being abandoned: one radio button per fixed reason, plus free remarks. The
 * caller reads TravelServiceFeedback after the dialog closes.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace SelvoTix
{
    /// <summary>
    /// Asked when the booking wizard is closed before the trip is booked: OK quits the booking and
    /// keeps the reason and remarks the user gave as feedback; Cancel goes back to the booking.
    /// </summary>
    public class FormItineraryCancel : Form
    {
        /// <summary>
        /// The radio buttons follow this order, and the chosen entry's text is sent as the feedback
        /// Reason word for word.
        /// </summary>
        private static readonly string[] Reasons = {
            "The prices are too high",
            "I could not find a suitable flight, hotel or car",
            "I will book this trip later",
            "I want to change my trip details",
            "Other"
        };

        private Label labelQuestion;
        /// <summary>
        /// All the buttons are added straight to the form, so they form one group in which at most
        /// one can be checked.
        /// </summary>
        private RadioButton[] radioReasons;
        private Label labelComments;
        private TextBox txtComments;
        private Button btnQuit;
        private Button btnContinue;

        public FormItineraryCancel()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The feedback of a quit booking: the chosen reason and the remarks; null when the user
        /// gave neither.
        /// </summary>
        public TravelService.TravelServiceFeedback TravelServiceFeedback
        {
            get
            {
                // Array.Find yields null when no button is checked.
                RadioButton reason = Array.Find(radioReasons, r => r.Checked);
                if (reason == null && txtComments.Text.Trim().Length == 0)
                    return null;
                TravelService.TravelServiceFeedback feedback = new TravelService.TravelServiceFeedback();
                // Reason is null when only remarks were given, and Comments is an empty string
                // when only a reason was given.
                feedback.Reason = reason != null ? reason.Text : null;
                feedback.Comments = txtComments.Text.Trim();
                return feedback;
            }
        }

        /// <summary>
        /// Tab order runs through the radio buttons, then the comments, then Quit and Continue.
        /// </summary>
        private void InitializeComponent()
        {
            this.labelQuestion = new Label();
            this.labelComments = new Label();
            this.txtComments = new TextBox();
            this.btnQuit = new Button();
            this.btnContinue = new Button();
            this.SuspendLayout();
            // 
            // labelQuestion
            // 
            this.labelQuestion.Location = new Point(12, 9);
            this.labelQuestion.Size = new Size(376, 34);
            this.labelQuestion.Name = "labelQuestion";
            this.labelQuestion.Text = "Your trip has not been booked. Please tell us why you are leaving, so that we can serve you better:";
            this.Controls.Add(this.labelQuestion);
            // 
            // radioReasons
            // 
            this.radioReasons = new RadioButton[Reasons.Length];
            for (int i = 0; i < Reasons.Length; i++)
            {
                this.radioReasons[i] = new RadioButton();
                this.radioReasons[i].Location = new Point(20, 46 + i * 24);
                this.radioReasons[i].Size = new Size(360, 22);
                this.radioReasons[i].Name = "radioReason" + i;
                this.radioReasons[i].Text = Reasons[i];
                this.radioReasons[i].TabIndex = i;
                this.Controls.Add(this.radioReasons[i]);
            }
            // 
            // labelComments
            // 
            this.labelComments.Location = new Point(12, 170);
            this.labelComments.Size = new Size(376, 18);
            this.labelComments.Name = "labelComments";
            this.labelComments.Text = "Comments:";
            this.Controls.Add(this.labelComments);
            // 
            // txtComments
            // 
            this.txtComments.Location = new Point(12, 190);
            this.txtComments.Multiline = true;
            this.txtComments.Name = "txtComments";
            this.txtComments.ScrollBars = ScrollBars.Vertical;
            this.txtComments.Size = new Size(376, 60);
            this.txtComments.TabIndex = Reasons.Length;
            this.Controls.Add(this.txtComments);
            // 
            // btnQuit
            // 
            this.btnQuit.DialogResult = DialogResult.OK;
            this.btnQuit.Location = new Point(168, 262);
            this.btnQuit.Name = "btnQuit";
            this.btnQuit.Size = new Size(100, 23);
            this.btnQuit.TabIndex = Reasons.Length + 1;
            this.btnQuit.Text = "Quit Booking";
            this.Controls.Add(this.btnQuit);
            // 
            // btnContinue
            // 
            this.btnContinue.DialogResult = DialogResult.Cancel;
            this.btnContinue.Location = new Point(274, 262);
            this.btnContinue.Name = "btnContinue";
            this.btnContinue.Size = new Size(114, 23);
            this.btnContinue.TabIndex = Reasons.Length + 2;
            this.btnContinue.Text = "Continue Booking";
            this.Controls.Add(this.btnContinue);
            // 
            // FormItineraryCancel
            // 
            this.AcceptButton = this.btnQuit;
            this.CancelButton = this.btnContinue;
            this.ClientSize = new Size(400, 297);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.Icon = Resources.velmerex;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormItineraryCancel";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Cancel Booking";
            this.ResumeLayout(false);
        }
    }
}
