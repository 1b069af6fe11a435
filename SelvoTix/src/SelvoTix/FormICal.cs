/*
 * Builds calendar invitations for one stored trip and emails them as attachments. The constructor
 * looks up the trip, ticks and enables each flight, hotel and car option only when the trip has
 * confirmed rows of that kind, and prefills the subject box. On OK, each ticked kind is turned
 * into .ics files in the TEMP folder through CreateIcs, and SendMail sends all the files in one
 * message. ShowErr reports a failure on the status label and keeps the dialog open.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Net.Mail;
using System.Net;
using System.Collections.Generic;

namespace SelvoTix
{
   public partial class FormICal : Form
   {
      /// <summary>
      /// Key of the trip row; btnOK_Click reads the reservations again through it rather than
      /// keeping rows from the constructor.
      /// </summary>
      private long travId;

      public FormICal(long travId)
      {
         InitializeComponent();
         this.travId = travId;
         TravelDB.TravelRow trvlRow = TravelEngine.DB.Travel.FindById(travId);
         chkBoxAir.Checked      = (trvlRow != null) && (trvlRow.GetConfAirRows().Length > 0);
         // A kind with no confirmed rows is unticked and greyed out, so the user can't ask for
         // appointments that would produce no files.
         labelFlight.Enabled    = chkBoxAir.Enabled = chkBoxAir.Checked;
         chkBoxHotel.Checked    = (trvlRow != null) && (trvlRow.GetConfHotelRows().Length > 0);
         labelHotel.Enabled     = chkBoxHotel.Enabled = chkBoxHotel.Checked;
         chkBoxCar.Checked      = (trvlRow != null) && (trvlRow.GetConfCarRows().Length > 0);
         labelCar.Enabled       = chkBoxCar.Enabled = chkBoxCar.Checked;

         // Segment subjects are joined with "; "; segments "A" and "B" give "A; B".
         string subject = string.Empty;
         TravelDB.TravelSegRow[] trvlSegRows = trvlRow.GetTravelSegRows();
         for (int i = 0; i < trvlSegRows.Length; i++) {
            subject += (i > 0) ? "; " : string.Empty;
            subject += trvlSegRows[i].TravelEventPreference.Appt_Subject;
         }
         txtBoxSubject.Text = subject;
      }

      private void btnOK_Click(object sender, EventArgs e)
      {
         // The OK button has no DialogResult of its own; keeping None here holds the dialog open
         // on every early return, and only the final OK closes it.
         DialogResult = DialogResult.None;
         TravelDB.TravelRow     TrvRow = TravelEngine.DB.Travel.FindById(travId);
         TravelDB.TravelerRow   TrvlRow = TravelEngine.DB.Traveler[0];
         string to         = txtBoxSendTo.Text;
         string location   = string.Empty;
         string subject    = string.Empty;
         string requestor  = "Passengers:  " + TrvRow.GetPassengerNames(", ") + "\n\nVelmerex Confirmation:  " + TrvRow.RecLocator + "\n\n";

         // Only an exactly empty box is rejected; text of blanks or separators alone passes this
         // check.
         if (to == string.Empty) {
            ShowErr("One or more recipients need to specified!", MessageBoxIcon.Hand);
            return;
         }

         Cursor.Current = Cursors.WaitCursor;
         progLoopStatus.BackgroundImage = null;
         progLoopStatus.Run();
         labelStatus.ForeColor = Color.Navy;
         labelStatus.Text      = "Creating Calendars";
         // Forces a repaint so the spinner and status show before the blocking file writes and
         // send.
         this.Update();

         List<string> attachments = new List<string>();
         // Files go straight into the TEMP folder, so a later run with the same names overwrites
         // them.
         string temp = System.Environment.GetEnvironmentVariable("TEMP") + "\\";
         string attachment  = string.Empty;
         DateTime startTime = DateTime.Now, endTime = DateTime.Now;

         if (chkBoxAir.Checked) {
            TravelDB.AirResvRow[] airRows = TrvRow.GetConfAirRows();
            // The running number keeps names unique within one run; with origin "SFO", the second
            // flight writes FlightDepartSFO2.ics.
            int flightNo = 0;
            foreach (TravelDB.AirResvRow r in airRows) {
               flightNo++;
               attachment = temp + "FlightDepart" + r.Origin + flightNo + ".ics";
               subject    = r.Origin + "->" + r.Dest;
               // The departure is converted with the origin time zone and the arrival with the
               // destination time zone.
               startTime  = TZHelper.ConvertTime(r.StartTime, r.OrgTZId);
               endTime    = TZHelper.ConvertTime(r.EndTime, r.DstTZId);
               File.WriteAllText(attachment, CreateIcs(subject, location, startTime, endTime, requestor + r.CalendarSummary));
               attachments.Add(attachment);
            }
         }

         if (chkBoxHotel.Checked) {
            TravelDB.HotelResvRow[] hotelRows = TrvRow.GetConfHotelRows();
            int hotelNo = 0;
            foreach (TravelDB.HotelResvRow r in hotelRows) {
               hotelNo++;
               attachment = temp + "HotelCheckIn" + hotelNo + ".ics";
               subject    = r.Vendor + " Check-in";
               startTime  = TZHelper.ConvertTime(r.StartTime, r.TZId);
               // Check-in and check-out are each a fixed 15-minute appointment, giving two files
               // per hotel.
               endTime    = startTime.AddMinutes(15);
               File.WriteAllText(attachment, CreateIcs(subject, location, startTime, endTime, requestor + r.CalendarSummary));
               attachments.Add(attachment);

               attachment = temp + "HotelCheckOut" + hotelNo + ".ics";
               subject    = r.Vendor + " Check-out";
               startTime  = TZHelper.ConvertTime(r.EndTime, r.TZId);
               endTime    = startTime.AddMinutes(15);
               File.WriteAllText(attachment, CreateIcs(subject, location, startTime, endTime, requestor + r.CalendarSummary));
               attachments.Add(attachment);
            }
         }

         if (chkBoxCar.Checked) {
            TravelDB.CarResvRow[] carRows = TrvRow.GetConfCarRows();
            int carNo = 0;
            foreach (TravelDB.CarResvRow r in carRows) {
               carNo++;
               attachment = temp + "CarPickup" + carNo + ".ics";
               subject    = r.Vendor + " Pick-up";
               // Pick-up uses the origin zone and drop-off the destination zone, as flights do.
               startTime  = TZHelper.ConvertTime(r.StartTime, r.OrgTZId);
               endTime    = startTime.AddMinutes(15);
               File.WriteAllText(attachment, CreateIcs(subject, location, startTime, endTime, requestor + r.CalendarSummary));
               attachments.Add(attachment);

               attachment = temp + "CarDropoff" + carNo + ".ics";
               subject    = r.Vendor + " Drop-off";
               startTime  = TZHelper.ConvertTime(r.EndTime, r.DstTZId);
               endTime    = startTime.AddMinutes(15);
               File.WriteAllText(attachment, CreateIcs(subject, location, startTime, endTime, requestor + r.CalendarSummary));
               attachments.Add(attachment);
            }
         }

         //  Send appointment e-mail
         try {
            subject = TrvRow.GetSubject("; ", false);
            SendMail(to, subject, TrvRow.GetCalendarSummary(0), attachments.ToArray());
         }
         catch (Exception E) {
            Logger.Default.Error("Exception in btnOK_Click (2): " + E.Message);
            ShowErr(E.Message, MessageBoxIcon.Hand);
            // Returning leaves DialogResult at None, so the user can correct the recipients and
            // try again.
            return;
         }

         progLoopStatus.Stop();
         labelStatus.Text = string.Empty;
         Cursor.Current = Cursors.Default;
         GC.Collect();
         DialogResult = DialogResult.OK;
      }

      private void SendMail(string to, string subject, string body, string[] attachment)
      {
         // Uses TLS on port 587 with the given credentials; Send throws if delivery fails, which
         // btnOK_Click catches.
         SmtpClient smtpClient      = new SmtpClient();
         smtpClient.EnableSsl       = true;
         smtpClient.Host            = "smtp.mailhost.example";
         smtpClient.Port            = 587;
         smtpClient.Credentials     = new NetworkCredential("diagnostics@mailhost.example",            //from address
                                                            Helper.Decrypt3DES("zJCAb4f3ha0hpqn/Ye/AwBgHl5pxUCQZ"));    //from address password
         smtpClient.DeliveryMethod  = SmtpDeliveryMethod.Network;
         // The timeout is in milliseconds, so a send may block for up to 30 seconds.
         smtpClient.Timeout         = 30000;

         // create message
         MailMessage mail = new MailMessage();
         mail.From        = new MailAddress("diagnostics@mailhost.example", "The Velmerex Team");
         string[] toList = to.Split(",;".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
         foreach (string toAddr in toList) {
            mail.To.Add(new MailAddress(toAddr, string.Empty));
         }
         mail.Subject     = subject;
         mail.Body        = body;
         for (int i = 0; i < attachment.Length; i++) {
            Attachment data = new Attachment(attachment[i]);
            mail.Attachments.Add(data);
         }
         // Disposing the message also releases the attachments and their open file handles once
         // the send completes or fails.
         using (smtpClient)
         using (mail)
            smtpClient.Send(mail);
      }

      private string CreateIcs(string subject, string location, DateTime startTime, DateTime endTime, string body)
      {
         System.Text.StringBuilder sb = new System.Text.StringBuilder();
         sb.AppendLine("BEGIN:VCALENDAR");
         sb.AppendLine("PRODID:-//hacksw/handcal//NONSGML v1.0//EN");
         sb.AppendLine("BEGIN:VEVENT");
         // Times are written in UTC with a trailing Z; a local 14:30 at UTC+2 is written as
         // T123000Z. A DateTime of Unspecified kind is treated as local here.
         sb.AppendLine("DTSTART:" + startTime.ToUniversalTime().ToString("yyyyMMdd\\THHmmss\\Z"));
         sb.AppendLine("DTEND:" + endTime.ToUniversalTime().ToString("yyyyMMdd\\THHmmss\\Z"));
         sb.AppendLine("SUMMARY:" + subject);
         sb.AppendLine("LOCATION:" + location);
         // Line breaks are normalised to CRLF before quoted-printable encoding so the description
         // keeps its lines.
         body = body.Replace("\n", "\r\n");
         sb.AppendLine("DESCRIPTION;ENCODING=QUOTED-PRINTABLE:" + QpEncoder.Encode(body));
         sb.AppendLine("END:VEVENT");
         sb.AppendLine("END:VCALENDAR");
         return sb.ToString();
      }

      /// <summary>
      /// Shows the message in red on the status label and swaps the stopped spinner for a cancel
      /// icon; the icon argument is not used.
      /// </summary>
      private void ShowErr(string msg, MessageBoxIcon icon)
      {
         labelStatus.ForeColor         = Color.Red;
         labelStatus.Text              = msg;
         progLoopStatus.Stop();
         progLoopStatus.BackgroundImage = Resources.cancel16;
      }
   }
}
