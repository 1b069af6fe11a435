/*
 * Reacts to travel-engine responses for the booking wizard and handles several of its interface
 * chores. CbkTravelEventRspHandler shows each response's status, then uses the status type and the
 * request command to move the wizard back or forward, abort it, or close it as confirmed. It
 * clears the shared travReqCtx once a response is not a progress report. The remaining members
 * collect distinct IATA codes, scale a group score, write HTML pages into the two feed browsers,
 * size the passenger credit column, draw status row separators and save the window size to the
 * traveler record.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using log4net;
using System.Drawing;
using ComponentFactory.Krypton.Navigator;
using System.Linq;

namespace SelvoTix {
    public partial class FormBookingWizard : Form, ITravelManager {
        public void PrintTravel() {
        }

        /// <summary>
        /// The status display is updated before any branching, so progress, error, warning and
        /// success responses all reach ShowTravelStatus with the request's travel segment id.
        /// </summary>
        public void CbkTravelEventRspHandler(TravelEventRspCtx e) {
            ShowTravelStatus(e.status.statusType, e.status.statusDescription,
                e.req.travelSegId);

            // A progress report is not final, so travReqCtx is left in place for the responses
            // still to come.
            if (e.status.statusType == "Progress") {
                return;
            }

            // From here the request is finished, whatever the outcome. Any status type other than
            // Error or ResetContent, including Warning, falls through to the forward navigation
            // below.
            travReqCtx = null;

            // error -> prev stage
            if (e.status.statusType == "Error") {
                // special cases:
                //    - price error, no air/hotel/car are selected
                //    - modify error, all air/hotel/car are removed due to being unavailable
                // when no transactions are left to go forward, something seriously wrong, abort.
                switch (e.req.cmd) {
                // For a pricing error the wizard steps back one stage and no abort follows, even
                // if GoToPrevStage returns false.
                case EldeniaReqCmd.PRICE_QUERY:
                case EldeniaReqCmd.PRICE_EVENT:
                    GoToPrevStage();
                    break;
                case EldeniaReqCmd.MODIFY_QUERY:
                case EldeniaReqCmd.MODIFY_EVENT:
                    // With no selected air, hotel or car rows there is nothing left to modify, so
                    // the wizard aborts without trying to step back. For example, 0 + 0 + 0
                    // aborts, while 1 + 0 + 0 tries GoToPrevStage first.
                    if (GetSelAirRows().Length + GetSelHotelRows().Length + GetSelCarRows().Length <= 0) {
                        Abort();
                    }
                    else if (!GoToPrevStage()) {
                        Abort();
                    }
                    break;
                // A confirm error steps back and aborts only if stepping back fails.
                case EldeniaReqCmd.CONFIRM_QUERY: {
                        if (!GoToPrevStage()) {
                            Abort();
                        }
                    }
                    break;
                // Errors on any other command, such as CREATE_QUERY or PAGE_QUERY, abort right
                // away.
                default:
                    Abort();
                    break;
                }
                // The error dialog appears after the stage change or abort has already run, in
                // every Error branch.
                MessageBox.Show(e.status.statusDescription, TravelEngine.RSI_ERR_CAPTION,
                     MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            // flow to previous page
            if (e.status.statusType == "ResetContent") {
                // ResetContent returns the user to the previous page. The message box is shown
                // only when that step succeeds; otherwise the wizard aborts without it.
                if (!GoToPrevStage()) {
                    Abort();
                }
                else {
                    MessageBox.Show(e.status.statusDescription, TravelEngine.RSI_ERR_CAPTION,
                         MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                return;
            }

            // confirm -> complete when all airs/hotels/cars are confirmed, or there is nothing to confirm
            GetBookingStage();

            // Query commands advance the wizard. Confirm commands end it. Commands not listed here
            // change no stage, but can still show a warning below.
            switch (e.req.cmd) {
            case EldeniaReqCmd.CREATE_QUERY:
            case EldeniaReqCmd.PRICE_QUERY:
            case EldeniaReqCmd.MODIFY_QUERY:
            case EldeniaReqCmd.PAGE_QUERY:
                // The window is flashed only when the stage actually advanced and the wizard is
                // not in the foreground, so a finished background query draws the user's
                // attention.
                if (GoToNextStage()) {
                    if (!IsForegroundWindow()) {
                        FlashWindow();
                    }
                }
                break;
            case EldeniaReqCmd.CONFIRM_QUERY:
            case EldeniaReqCmd.CONFIRM_EVENT:
                // The stage key is kept while the stage value is set to ALL_CONFIRMED, and then
                // the dialog closes with OK for the caller.
                SetBookingStage(curBookingStage.Key, EldeniaBookingStage.ALL_CONFIRMED);
                DialogResult = DialogResult.OK;
                Close();
                break;
            }

            // A warning is shown after navigation, so a Warning response still advances or closes
            // the wizard as a success would.
            if (e.status.statusType == "Warning") {
                MessageBox.Show(e.status.statusDescription, TravelEngine.RSI_ERR_CAPTION,
                     MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// Returns each distinct IATA code in the order first seen across the rows. For example,
        /// rows with {SEA, JFK} and {JFK, LHR} give SEA, JFK, LHR. A null array gives an empty
        /// list. List.Contains makes each check linear in the codes gathered so far.
        /// </summary>
        List<string> GetUniqueAirIatas(TravelDB.AirResvRow[] airRows) {
            List<string> iatas = new List<string>();
            if (airRows != null) {
                foreach (TravelDB.AirResvRow airRow in airRows) {
                    string[] airIatas = airRow.Iatas;
                    foreach (string iata in airIatas) {
                        if (!iatas.Contains(iata)) {
                            iatas.Add(iata);
                        }
                    }
                }
            }
            return iatas;
        }

        /// <summary>
        /// Maps a score within a known group to a fraction placed above that group's base. White
        /// with 0.5 gives (80 + 0.5 * 10) / 100 = 0.85. A group not in the table returns the score
        /// unchanged, and the name match is case-sensitive.
        /// </summary>
        float NormalizeGroupScore(string group, float score) {
            string[,] SCORE_GROUPS = new string[,] 
            {
					{"Requested", "90"}, 
					{"White", "80"}, 
					{"System Recommended", "70"}, 
					{"Gray", "60"}, 
					{"Black", "50"}
            };

            float retVal = 0.0f;
            int i;
            // find group score base
            for (i = 0; i < SCORE_GROUPS.Length / 2; ++i) {
                if (SCORE_GROUPS[i, 0].Equals(group))
                    break;
            }

            // Length counts every cell of the two-column table, so Length / 2 is the row count of
            // 5. Reaching it means no group matched.
            if (i == SCORE_GROUPS.Length / 2)
                return score;

            // Scores of 1.0 or more are capped at the top of the group's band. For example, Gray
            // with 3.0 gives (60 + 10) / 100 = 0.7.
            float groupBase = float.Parse(SCORE_GROUPS[i, 1]);

            // paranoia
            if (score >= 1.0f) {
                retVal = (groupBase + 10) / (float)100;
                return retVal;
            }

            retVal = (groupBase + score * 10) / 100;
            return retVal;
        }

        /// <summary>
        /// Opens the feedback page modally in the application's own browser form, shown inside an
        /// iframe.
        /// </summary>
        private void btnSpecFeedback_Click(object sender, EventArgs e) {
            new FormEldeniaBrowser() {
                Text = "Provide feedback",
                Url = "http://feedback.example/feedback/topics/new?display=inline&style=problem",
                ShowInIframe = true,
            }.ShowDialog();
        }

        /// <summary>
        /// A negative PSNGR_CREDIT_COL means there is no credit column, so there is nothing to
        /// resize.
        /// </summary>
        private void kPagePassenger_SizeChanged(object sender, EventArgs e) {
            if (PSNGR_CREDIT_COL < 0) {
                return;
            }

            int width = kPagePassenger.Width - tablePsngr.Width;
            // When the page is narrower than the table (for example, 600 against 650 gives -50),
            // the credit column is fixed to the width of its header control. Otherwise it goes
            // back to percent sizing and takes up the spare width.
            if (width < 0) {
                Control ctrl = tablePsngr.GetControlFromPosition(PSNGR_CREDIT_COL, PSNGR_HDR_ROW);
                tablePsngr.ColumnStyles[PSNGR_CREDIT_COL].SizeType = SizeType.Absolute;
                tablePsngr.ColumnStyles[PSNGR_CREDIT_COL].Width = ctrl.Width;
            }
            else {
                tablePsngr.ColumnStyles[PSNGR_CREDIT_COL].SizeType = SizeType.Percent;
                tablePsngr.ColumnStyles[PSNGR_CREDIT_COL].Width = 100.0f;
            }
        }

        /// <summary>
        /// Builds a news page for the destination and writes it into webBrowserFeeds. {GEO} takes
        /// the destination as given, and {TITLE} takes it too, except that USA is titled US News.
        /// </summary>
        private void ShowGoogRssFeedDest(string dest) {
            StringBuilder sb = new StringBuilder
            (
            @"            
<!DOCTYPE html PUBLIC ""-//W3C//DTD XHTML 1.0 Strict//EN"" ""http://www.w3.org/TR/xhtml1/DTD/xhtml1-strict.dtd"">
<html xmlns=""http://www.w3.org/1999/xhtml"">
  <head>
    <script src=""http://www.google.com/jsapi?key=YOUR_GOOGLE_API_KEY""></script>
    <script type=""text/javascript"">
    google.load(""elements"", ""1"", {packages : [""newsshow""]});
    
    function onLoad() {
      // Change the geo location to Seattle
      var options = {
        ""queryList"" : [
            {
              ""title"" : ""{TITLE}"",
              ""geo"" : ""{GEO}"",
              ""rsz"" : ""small""
            },
            {
              ""title"" : ""Sports News"",
              ""q"" : ""Sports"",
              ""rsz"" : ""small""
            }
        ],
        ""linkTarget"" : ""_blank"",
        ""displayTime"" : 7000,
        ""transitionTime"" : 100
      }
      var content = document.getElementById('content');
      var newsShow = new google.elements.NewsShow(content, options);
    }
    
    google.setOnLoadCallback(onLoad);
    </script>

    <style type=""text/css"">
    body {
        background-color:#eff3f8;
        margin: 0;
        padding: 0;
        width: 100%;
    }
    #content {
	    /*margin: 0px auto 0px 95px;*/
	}
    </style>
  </head>
  <body>
<div style=""width:100%"">
<div id=""content"" style=""float:left""></div>
<div style=""height: 27px;""></div>
<div style=""text-align:center""><b style=""color:navy;font-family: Arial;font-size: 15px;font-weight:bold"">Velmerex Support<br/>1-800-555-0100</b></div>
</div>
  </body>
</html>"
            );
            sb.Replace(@"{GEO}", dest);
            sb.Replace(@"{TITLE}", (dest == "USA") ? "US News" : dest);

            // OpenNew(true) replaces the current document in the browser's history instead of
            // adding an entry. The page is then written and refreshed so that its scripts run.
            System.Windows.Forms.HtmlDocument htmlDoc = webBrowserFeeds.Document.OpenNew(true);
            htmlDoc.Write(sb.ToString());

            webBrowserFeeds.Refresh();
        }

        /// <summary>
        /// Builds a page that rotates the entries of one feed URL, put in place of {URL1}, and
        /// writes it into webBrowserTips the same way ShowGoogRssFeedDest fills the feed browser.
        /// </summary>
        private void ShowGoogRssFeedTips(string url) {
            StringBuilder sb = new StringBuilder
            (
                @"
<!DOCTYPE html PUBLIC ""-//W3C//DTD XHTML 1.0 Strict//EN"" ""http://www.w3.org/TR/xhtml1/DTD/xhtml1-strict.dtd"">
<html xmlns=""http://www.w3.org/1999/xhtml"">
  <head>
    <meta http-equiv=""content-type"" content=""text/html; charset=utf-8""/>

    <script src=""http://www.google.com/jsapi?
key=YOUR_GOOGLE_API_KEY""></script>
    <!-- Dynamic Feed Control and Stylesheet -->
    <script src=""http://www.google.com/uds/solutions/dynamicfeed/gfdynamicfeedcontrol.js?
key=YOUR_GOOGLE_API_KEY""
            type=""text/javascript""></script>
    <style type=""text/css"">
      @import url(""http://www.google.com/uds/solutions/dynamicfeed/gfdynamicfeedcontrol.css"");
    </style>
    <script type=""text/javascript"">
    /*
    *  How to use the Dynamic Feed Control, which has pretty UI already made for you!
    *  Don't forget to check out the options:
    *  http://www.google.com/uds/solutions/dynamicfeed/reference.html
    */
    
    google.load('feeds', '1');
    
    function OnLoad() {
      var feeds = [
        {
          url: '{URL1}'
        }
      ];
    
      var options = {
        numResults : 100,
        stacked : true,
        horizontal : false,
        displayTime : 10000,
        transitionTime : 100
      };
    
      new GFdynamicFeedControl(feeds, 'content', options);
    }
    
    google.setOnLoadCallback(OnLoad);
    </script>
    <style type=""text/css"">
    body {
        background-color: #eff3f8;
        margin: 0;
        padding: 0;
        width: 100%;
    }
.gfg-title {
  height: 0px;
  min-height: 0px;
  border: 0px;
  line-height : 0px;
      }
.gfg-entry a {
  color: #000099;
  font-size: 12px;
  font-family: arial, sans-serif;
}
.gfg-entry .gf-result .gf-spacer {
    display : none ;
} 
.gfg-entry .gf-result .gf-relativePublishedDate {
  display : none;
}
 .gfg-entry .gf-result .gf-author {
   display : none;
}
    #content {
        margin-top: -1px;
        position:absolute;
        top: 0px;
        left:167px;
	}
#title {
	text-align:center;
	position:absolute; 
	top:30px; 
	color:black; 
	float:left
	min-width:166px; 	
	width:166px;
	font-size: 18px;
	font-family: arial, sans-serif;
}
    </style>
  </head>
  <body style=""font-family: Arial, sans-serif;border: 0 none;"">
  <div style=""width:100%"">
  <div id=""title"">TripTips</div>
  <div id=""content"">
    <span style=""color:#676767;font-size:11px;margin:10px;padding:4px;"">Loading...</span>
  </div>
  </body>
</html>            
"
            );
            sb.Replace(@"{URL1}", url);

            HtmlDocument tipsHtmlDoc = webBrowserTips.Document.OpenNew(true);
            tipsHtmlDoc.Write(sb.ToString());

            webBrowserTips.Refresh();
        }

        /// <summary>
        /// Draws a one-pixel line along the bottom of each cell in every row except the last, so
        /// rows are separated without a trailing border. A new pen is created and disposed for each
        /// painted cell.
        /// </summary>
        private void tableStatus_CellPaint(object sender, TableLayoutCellPaintEventArgs e) {
            if (e.Row + 1 < tableStatus.RowCount) {
                Rectangle r = e.CellBounds;
                Pen p = new Pen(Color.FromArgb(101, 147, 207), 1.0f);
                e.Graphics.DrawLine(p, r.Left, r.Bottom, r.Right, r.Bottom);
                p.Dispose();
            }
        }

        // save size
        private void FormBookingWizard_Resize(object sender, EventArgs e) {
            // A size set while the form is still being built (such as its font scaling) is not
            // the user's, and saving it would overwrite the size that UpdateWindowSize restores.
            if (!this.Created) return;
            // The window size is stored on the first traveler row, which this handler expects to
            // exist.
            TravelDB.TravelerRow travTraveler = TravelEngine.DB.Traveler[0];
            var td = travTraveler.TravelerData;
            if (this.WindowState == FormWindowState.Maximized) {
                // special code
                td.LastUsedSearchWindowWidth = -1;
                td.LastUsedSearchWindowHeight = -1;
            }
            else {
                // Don't use min width since we are allowing the
                // user to resize with smaller widths (min width can be restore later)
                td.LastUsedSearchWindowWidth = Width;
                td.LastUsedSearchWindowHeight = Height;
            }
            // The changed data is assigned back through the TravelerData property so that the new
            // size is set on the row.
            travTraveler.TravelerData = td;
        }

        /// <summary>
        /// Disposes the designer's component container only on an explicit dispose, not from a
        /// finalizer, and then lets the base form release its own resources.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
