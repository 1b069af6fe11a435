/*
 * Builds and runs the passenger step of the booking wizard, where a grid has one row per traveler
 * on the booking and one column per loyalty vendor on the selected air, hotel and car
 * reservations. ShowPsngrInfo rebuilds the grid from scratch and records the header row and the
 * key column indexes in fields. FillPsngrMemberships, SavePsngrInfo and the credits link handler
 * all use those fields to find cells again, so they only work after ShowPsngrInfo has run. Leaving
 * a name field refills that row's membership combo boxes from the traveler database. The Done
 * button saves names and memberships back into the booking's travel data before the wizard moves
 * to the next stage.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Drawing;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using ComponentFactory.Krypton.Toolkit;
using ComponentFactory.Krypton.Navigator;

namespace SelvoTix
{
    public partial class FormBookingWizard : Form, ITravelManager
    {
        /// <summary>
        /// Rebuilds the passenger grid, switches the wizard to the passenger stage and brings the
        /// passenger page to the front. Columns are laid out left to right: type, passenger info,
        /// one column per distinct air, hotel and car vendor, a stretching credits column, and a
        /// final column for the Done button. For example, with two airlines, one hotel chain and no
        /// car, the type column is 0, info is 1, air is 2 and 3, hotel is 4, credits is 5 and Done
        /// is 6.
        /// </summary>
        public void ShowPsngrInfo()
        {
            TravelData tr = travRow.TravelData;
            TravelEventPreference trvEvtPref = GetTravelPreference(startSegId);

            travDispCtrl.TravelId = travRow.Id;
            travDispCtrl.RefreshAll();

            if (!Visible) Show(owner);
            SetBookingStage(EldeniaBookingStage.PSNGR_INFO);

            hdrGroupResv.ValuesPrimary.Heading = "Passenger Information";
            hdrGroupResv.ValuesPrimary.Image = Resources.account16;
            TableLayoutPanel tbl = tablePsngr;
            // Clearing the controls, styles and both counts lets the method run again on the same
            // panel without keeping cells from an earlier build.
            tbl.Controls.Clear();
            tbl.RowStyles.Clear();
            tbl.ColumnStyles.Clear();
            tbl.RowCount = 0;
            tbl.ColumnCount = 0;
            tbl.AutoSize = true;

            // Makes a header cell: a filled panel holding a multi-line label with an optional icon
            // scaled to 32 by 32. The tag is stored on the panel so later code can tell vendor
            // columns, which carry a tag, from the other columns, which pass null.
            EldeniaActionRet<Panel, Image, String, Object> fnCreateMemHdr =
                (Image img, String txt, Object tag) =>
                {
                    Panel p = new Panel();
                    p.BackColor = Color.FromArgb(228, 236, 247);
                    p.Margin = new Padding(0);
                    p.Padding = new Padding(6);

                    KryptonLabel lbl = new KryptonLabel();
                    lbl.AutoSize = true;
                    lbl.StateCommon.Image.ImageH = PaletteRelativeAlign.Near;
                    lbl.StateCommon.ShortText.MultiLine = InheritBool.True;
                    lbl.StateCommon.ShortText.MultiLineH = lbl.StateCommon.ShortText.TextH = PaletteRelativeAlign.Center;
                    lbl.StateCommon.ShortText.TextV = PaletteRelativeAlign.Center;
                    lbl.Values.Image = Helper.ScaleImage(img, 32, 32);
                    lbl.Values.Text = txt;
                    p.Controls.Add(lbl);
                    p.AutoSize = true;
                    p.Tag = tag;
                    p.Dock = DockStyle.Fill;
                    lbl.Dock = DockStyle.Fill;

                    return p;
                };

            // These two helpers keep RowCount and ColumnCount in step with their style lists, so
            // each added row or column gets its own AutoSize style.
            EldeniaAction fnSetRowCount =
                () => { tbl.RowCount++; tbl.RowStyles.Add(new RowStyle(SizeType.AutoSize)); };

            EldeniaAction fnSetColCount =
                () => { tbl.ColumnCount++; tbl.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize)); };

            fnSetRowCount();

            #region CREATE PASSENGER COLUMN

            // RowCount was reset to zero and has just become 1, so the header row is always row 0.
            // FillPsngrMemberships depends on this because it reads header tags from row 0
            // directly.
            PSNGR_HDR_ROW = tbl.RowCount - 1;
            fnSetColCount();
            PSNGR_TYPE_COL = tbl.ColumnCount - 1;
            fnSetColCount();
            PSNGR_INFO_COL = tbl.ColumnCount - 1;

            Panel pnlCol = fnCreateMemHdr(null, "Type", null);
            pnlCol.Padding = new Padding(12, 0, 12, 0);
            tbl.Controls.Add(pnlCol, PSNGR_TYPE_COL, PSNGR_HDR_ROW);

            tbl.Controls.Add(fnCreateMemHdr(null, "Passenger Information", null), PSNGR_INFO_COL, PSNGR_HDR_ROW);
            #endregion

            #region CREATE HEADER COLUMNS FOR MEMBERSHIPS

            // One list of seen codes is reused for each vendor category and cleared before each
            // one. Duplicates are removed only within a category, so the same code can still
            // appear as both an air column and a car column.
            List<String> iatas = new List<String>();
            TravelDB.AirResvRow[] airRows = GetSelAirRows();
            TravelDB.HotelResvRow[] hotelRows = GetSelHotelRows();
            TravelDB.CarResvRow[] carRows = GetSelCarRows();
            bool hasAirResv = (airRows != null && airRows.Length > 0);

            iatas.Clear();
            // Airlines are collected from every segment of every selected air reservation. An
            // airline that flies several segments gets only one column.
            foreach (TravelDB.AirResvRow air in airRows)
            {
                foreach (TravelDB.AirSegRow seg in air.GetAirSegRows())
                {
                    AirSegData segData = seg.AirSegData;
                    if (!iatas.Contains(segData.Iata))
                    {
                        iatas.Add(segData.Iata);
                        String memText = segData.Vendor + "\nMembership";
                        Image imgVendorIcon = null;
                        try
                        {
                            String imgPath = TravelEngine.RSI_RESOURCE_PATH + "\\Air\\" + segData.Iata + ".png";
                            // Falls back to the default airline icon when there is no icon for
                            // this code. Any failure while loading is logged, and the header is
                            // then built without an image.
                            if (false == File.Exists(imgPath)) imgPath = TravelEngine.RSI_RESOURCE_PATH + "\\Air\\default.png";
                            imgVendorIcon = Image.FromStream(File.OpenRead(imgPath));
                        }
                        catch (Exception ex)
                        {
                            Logger.Default.Error("Exception in ShowPsngrInfo: " + ex.Message);
                        }
                        fnSetColCount();
                        // The header tag pairs the category with the vendor code. SavePsngrInfo
                        // and FillPsngrMemberships read these back through Text and Tag1 as the
                        // link type and the vendor.
                        tbl.Controls.Add(
                            fnCreateMemHdr(imgVendorIcon, memText, new EldeniaTagItem("Air", segData.Iata)),
                            tbl.ColumnCount - 1,
                            PSNGR_HDR_ROW);
                    }
                }
            }

            iatas.Clear();
            foreach (TravelDB.HotelResvRow hotRow in hotelRows)
            {
                if (false == iatas.Contains(hotRow.ChainCode))
                {
                    iatas.Add(hotRow.ChainCode);
                    String memText = hotRow.Chain + "\nMembership";
                    Image imgVendorIcon = null;
                    try
                    {
                        // Hotel headers always use the generic chain icon, whatever the chain code
                        // is.
                        imgVendorIcon = Image.FromStream(File.OpenRead(TravelEngine.RSI_RESOURCE_PATH + "\\Hotel\\defaultChain.png"));
                    }
                    catch (Exception ex)
                    {
                        Logger.Default.Error("Exception in ShowPsngrInfo (1): " + ex.Message);
                    }
                    fnSetColCount();
                    tbl.Controls.Add(
                        fnCreateMemHdr(imgVendorIcon, memText, new EldeniaTagItem("Hotel", hotRow.ChainCode)),
                        tbl.ColumnCount - 1,
                        PSNGR_HDR_ROW);
                }
            }

            iatas.Clear();
            foreach (TravelDB.CarResvRow carRow in carRows)
            {
                if (false == iatas.Contains(carRow.ChainCode))
                {
                    iatas.Add(carRow.ChainCode);
                    String memText = carRow.Vendor + "\nMembership";
                    Image imgVendorIcon = null;
                    try
                    {
                        String imgPath = TravelEngine.RSI_RESOURCE_PATH + "\\Car\\" + carRow.ChainCode + ".png";
                        if (false == File.Exists(imgPath)) imgPath = TravelEngine.RSI_RESOURCE_PATH + "\\Car\\default.png";
                        imgVendorIcon = Image.FromStream(File.OpenRead(imgPath));
                    }
                    catch (Exception ex)
                    {
                        Logger.Default.Error("Exception in ShowPsngrInfo (2): " + ex.Message);
                    }
                    fnSetColCount();
                    tbl.Controls.Add(
                        fnCreateMemHdr(imgVendorIcon, memText, new EldeniaTagItem("Car", carRow.ChainCode)),
                        tbl.ColumnCount - 1,
                        PSNGR_HDR_ROW);
                }
            }

            // This column takes a 100 percent width, so it absorbs any spare width while the other
            // columns stay at their autosized widths. The credits header and links are placed in
            // it.
            tbl.ColumnCount += 1; //spacer
            tbl.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100));

            // Every vendor column comes before this index. Loops over vendor columns therefore run
            // from PSNGR_INFO_COL + 1 up to, but not including, PSNGR_CREDIT_COL.
            PSNGR_CREDIT_COL = tablePsngr.ColumnCount - 1;
            // Without an air reservation the credits column keeps an empty header, so the layout
            // of the grid stays the same.
            if (hasAirResv)
                tbl.Controls.Add(fnCreateMemHdr(null, "Travel Credits", null), PSNGR_CREDIT_COL, PSNGR_HDR_ROW);
            else
                tbl.Controls.Add(fnCreateMemHdr(null, String.Empty, null), PSNGR_CREDIT_COL, PSNGR_HDR_ROW);

            fnSetColCount(); //Spacer
            tbl.Controls.Add(fnCreateMemHdr(null, String.Empty, null), tbl.ColumnCount - 1, PSNGR_HDR_ROW);
            #endregion

            #region FILLING PASSENGERS

            TravelService.TravelServiceTravelerInfo[] travRowTravelers = travRow.Travelers;
            // The first row of the traveler table is used as the account's profile traveler. It
            // supplies default names here and is the target of the swap in SavePsngrInfo.
            TravelDB.TravelerRow traveler0 = TravelEngine.DB.Traveler[0];

            AutoCompleteStringCollection fnameACSC = null, mnameACSC = null, lnameACSC = null;
            for (int travRowTravInd = 0; travRowTravInd < travRowTravelers.Length; travRowTravInd++)
            {
                TravelService.TravelServiceTravelerInfo travelerInfo = travRowTravelers[travRowTravInd];

                fnSetRowCount();
                int row = tbl.RowCount - 1;
                tbl.Controls.Add(fnCreateMemHdr(null, travelerInfo.TravelerType, null), PSNGR_TYPE_COL, row);
                TravelerInfoCtrl infoCtrl = new TravelerInfoCtrl();
                infoCtrl.Dock = DockStyle.Fill;
                infoCtrl.BackColor = Color.Transparent;
                infoCtrl.ReadOnly = this.changeTravel;

                // Only the first control's autocomplete lists are filled from the traveler
                // database. Later controls reuse the first-name and last-name lists, which are the
                // two that FillPsngrMemberships checks before it looks up a traveler.
                if (fnameACSC == null)
                {
                    fnameACSC = infoCtrl.txtBoxFirstName.AutoCompleteCustomSource;
                    mnameACSC = infoCtrl.txtBoxMiddleName.AutoCompleteCustomSource;
                    lnameACSC = infoCtrl.txtBoxLastName.AutoCompleteCustomSource;
                    foreach (var traveler in TravelEngine.DB.Traveler)
                    {
                        fnameACSC.Add(traveler.FirstName);
                        mnameACSC.Add(traveler.MiddleName);
                        lnameACSC.Add(traveler.LastName);
                    }
                }
                else
                {
                    infoCtrl.txtBoxFirstName.AutoCompleteCustomSource = fnameACSC;
                    infoCtrl.txtBoxLastName.AutoCompleteCustomSource = lnameACSC;
                }

                // Leaving any name, title or suffix field refills this row's membership choices,
                // so the choices follow whatever name is typed.
                infoCtrl.txtBoxFirstName.Leave += CbkPsngrTxtBox_LoseFocus;
                infoCtrl.txtBoxMiddleName.Leave += CbkPsngrTxtBox_LoseFocus;
                infoCtrl.txtBoxLastName.Leave += CbkPsngrTxtBox_LoseFocus;
                infoCtrl.cmbBoxSuffix.Leave += CbkPsngrTxtBox_LoseFocus;
                infoCtrl.cmbBoxTitle.Leave += CbkPsngrTxtBox_LoseFocus;

                #region KEEP TRACK OF PSSNGR ROW
                // The tag stores the index into travRow.Travelers. FillPsngrMemberships uses it to
                // find this row's saved memberships, which does not depend on the grid row number.
                infoCtrl.Tag = travRowTravInd;
                #endregion

                #region FILL OUT TEXT BOXES

                String fname = travelerInfo.Traveler != null ? travelerInfo.Traveler.Firstname : String.Empty;
                String mname = travelerInfo.Traveler != null ? travelerInfo.Traveler.Middlename : String.Empty;
                String lname = travelerInfo.Traveler != null ? travelerInfo.Traveler.Lastname : String.Empty;
                String sufx = travelerInfo.Traveler != null ? travelerInfo.Traveler.Suffix : String.Empty;
                String ttl = travelerInfo.Traveler != null ? travelerInfo.Traveler.Title : String.Empty;

                // When the first traveler has no data yet, it defaults to the profile traveler's
                // name. Other travelers with no data start blank.
                if (travRowTravInd == 0 && travelerInfo.Traveler == null)
                {
                    fname = traveler0.FirstName;
                    mname = traveler0.MiddleName;
                    lname = traveler0.LastName;
                    sufx = traveler0.Suffix;
                    ttl = traveler0.Title;
                }

                infoCtrl.txtBoxFirstName.Text = fname;
                infoCtrl.txtBoxMiddleName.Text = mname;
                infoCtrl.txtBoxLastName.Text = lname;
                infoCtrl.cmbBoxSuffix.Text = sufx;
                infoCtrl.cmbBoxTitle.Text = ttl;
                #endregion

                tbl.Controls.Add(infoCtrl, PSNGR_INFO_COL, row);

                #region MEMBERSHIPS FOR PASSENGER

                // Adds one empty combo box under each vendor column. The top margin lines the
                // combo up with the last-name box inside the info control.
                for (int ind = PSNGR_INFO_COL + 1; ind < PSNGR_CREDIT_COL; ind++)
                {
                    KryptonComboBox cmbBox = new KryptonComboBox();
                    cmbBox.Width = 121;
                    cmbBox.Dock = DockStyle.Fill;
                    cmbBox.Margin = new Padding(5, infoCtrl.txtBoxLastName.Top + 2, 5, 0);
                    tbl.Controls.Add(cmbBox, ind, row);
                }

                #region FILL MEMERSHIP DATA
                // Calls the leave handler directly, so the combo boxes are filled from the
                // database and from saved memberships as soon as the row is built.
                CbkPsngrTxtBox_LoseFocus(infoCtrl.txtBoxLastName, EventArgs.Empty);
                #endregion

                #endregion

                #region TRAVEL CREDITS SUMMARY (ONLY FOR FIRST TRAVELER)
                // Only the first row gets a credits link, and only when there is an air
                // reservation. Its text is the summary of credits already applied, or "Apply
                // Credits" when the summary is empty.
                if (hasAirResv && travRowTravInd == 0)
                {
                    String travCreditSumm = String.Empty;
                    if (trvEvtPref.Travel_Payment != null && trvEvtPref.Travel_Payment.ApplyCredits != null)
                    {
                        travCreditSumm = GetTravelCreditSummary(trvEvtPref.Travel_Payment.ApplyCredits);
                    }
                    LinkLabel credSummLink = new LinkLabel();
                    credSummLink.Dock = DockStyle.Fill;
                    credSummLink.TextAlign = ContentAlignment.MiddleCenter;
                    credSummLink.Text = travCreditSumm == String.Empty ? "Apply Credits" : travCreditSumm;
                    credSummLink.LinkClicked += CbkTravelCreditsLinkClicked;
                    tbl.Controls.Add(credSummLink, PSNGR_CREDIT_COL, row);
                }
                #endregion
            }

            KryptonButton btnDone = new KryptonButton();
            btnDone.Width = 81;
            btnDone.StateCommon.Content.ShortText.Font = new Font("Segoe UI", 9, FontStyle.Bold);
            btnDone.Text = "Done";
            btnDone.Click += CbkPsngrBtnDone_Click;
            btnDone.Dock = DockStyle.Fill;
            // The Done button starts in the row below the header and spans RowCount - 1 rows,
            // which covers every traveler row in the last column.
            tbl.Controls.Add(btnDone, tbl.ColumnCount - 1, PSNGR_HDR_ROW + 1);
            tbl.SetRowSpan(btnDone, tbl.RowCount - 1);

            #endregion

            // The scroll size is set to the grid's preferred size, and the resize handler is then
            // run once so the page lays out for the grid that was just built.
            kPagePassenger.AutoScrollMinSize = new Size(tbl.PreferredSize.Width, tbl.PreferredSize.Height);
            kPagePassenger_SizeChanged(kPagePassenger, EventArgs.Empty);

            kNavMain.SelectedPage = kPageResv;
            kNavResv.SelectedPage = this.kPagePassenger;
        }

        #region SAVING TRAVELER INFORMATION
        /// <summary>
        /// Checks every traveler row and copies names and memberships into the booking's traveler
        /// list. It returns false at the first row that has no info control or is missing a first
        /// or last name, and puts focus on the missing field. Rows before that one have already
        /// been written back when it returns.
        /// </summary>
        private bool SavePsngrInfo()
        {
            TableLayoutPanel tbl = this.tablePsngr;
            int spnIndStart = PSNGR_INFO_COL;
            int spnIndEnd = this.PSNGR_CREDIT_COL;
            int spnRowStart = PSNGR_HDR_ROW + 1;
            int paxInd = -1;
            TravelData tr = this.travRow.TravelData;
            TravelService.TravelServiceTravelerInfo[] travelers = tr.Travelers;
            TravelDB.TravelerRow traveler0 = TravelEngine.DB.Traveler[0];

            for (int ind = 0; ind < travelers.Length; ind++)
            {
                TravelService.TravelServiceTravelerInfo pk = travelers[ind];
                // The traveler at index ind is in grid row ind + 1, the row below the header row.
                int row = (ind + spnRowStart);

                TravelerInfoCtrl infoCtrl = tbl.GetControlFromPosition(PSNGR_INFO_COL, row) as TravelerInfoCtrl;
                if (infoCtrl == null)
                {
                    ShowErr("Please enter all passenger information before proceeding!");
                    return false;
                }
                else if (String.IsNullOrEmpty(infoCtrl.txtBoxFirstName.Text))
                {
                    ShowErr("Passenger's First/Given Name needs to be entered before proceeding!");
                    infoCtrl.txtBoxFirstName.Select();
                    return false;
                }
                else if (String.IsNullOrEmpty(infoCtrl.txtBoxLastName.Text))
                {
                    ShowErr("Passenger's Last Name/Surname needs to be entered before proceeding!");
                    infoCtrl.txtBoxLastName.Select();
                    return false;
                }

                TravelService.Subscriber psngr = new TravelService.Subscriber();
                psngr.Firstname = infoCtrl.txtBoxFirstName.Text;
                psngr.Middlename = infoCtrl.txtBoxMiddleName.Text;
                psngr.Lastname = infoCtrl.txtBoxLastName.Text;
                psngr.Title = infoCtrl.cmbBoxTitle.Text;
                psngr.Suffix = infoCtrl.cmbBoxSuffix.Text;

                // Only the first traveler keeps its email. It is read from the old Traveler object
                // before that object is replaced.
                if (ind == 0 && pk.Traveler != null) psngr.Email = pk.Traveler.Email;

                pk.Traveler = psngr; //NOTE: Always assign pk.Traveler otherwise this traveler info is lost forever!!
                // The match uses case-sensitive equality on first and last name only. If several
                // rows match the profile, paxInd ends up as the last of them.
                if (pk.Traveler != null && traveler0.FirstName.Equals(pk.Traveler.Firstname) && traveler0.LastName.Equals(pk.Traveler.Lastname))
                {
                    paxInd = ind;
                    pk.Traveler.Id = traveler0.UserName;
                }

                // The membership list is built fresh for each traveler, so it fully replaces
                // FrequentMembership. Vendor columns whose combo box is empty add nothing.
                List<TravelService.TravelServiceMembershipInfo> memInfos = new List<TravelService.TravelServiceMembershipInfo>();
                TravelService.TravelServiceMembershipInfo[] tot_mem = pk.FrequentMembership;
                {
                    // The range also includes the info and credits columns. These are skipped
                    // because their header panels have no EldeniaTagItem tag.
                    for (int spnInd = spnIndStart; spnInd <= spnIndEnd; spnInd++)
                    {
                        EldeniaTagItem mi = tbl.GetControlFromPosition(spnInd, PSNGR_HDR_ROW).Tag as EldeniaTagItem;
                        if (mi == null) continue;

                        KryptonComboBox comboBox = tbl.GetControlFromPosition(spnInd, row) as KryptonComboBox;
                        if (comboBox == null) continue;

                        String linkType = mi.Text;
                        String vendor = mi.Tag1 as String;
                        String memId = String.Empty;

                        // Removes any entry already added under this column's vendor code, so at
                        // most one entry per vendor is kept from the columns read so far.
                        int itemIndex = memInfos.FindIndex(ml => ml.ProviderCode == vendor);
                        if (itemIndex >= 0) memInfos.RemoveAt(itemIndex);
                        if (false == String.IsNullOrEmpty(comboBox.Text))
                        {
                            // The text can be "code number" or just "number". For "AA   12345" the
                            // empty entries are dropped, giving vendor AA and id 12345. For
                            // "12345" the header's vendor is kept and the id is 12345. Both the
                            // three-space item text and the one-space saved text split the same
                            // way.
                            String[] thruth = comboBox.Text.Split(" ".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                            vendor = thruth.Length > 1 ? thruth[0] : vendor;
                            memId = thruth.Length > 1 ? thruth[1] : thruth[0];
                            memInfos.Add(new TravelService.TravelServiceMembershipInfo { MembershipId = memId, ProviderCode = vendor, Type = linkType });
                        }
                    }
                    pk.FrequentMembership = memInfos.ToArray();
                }
            }

            // Moves the traveler whose name matches the profile to index 0. A match that is
            // already at index 0 needs no swap.
            if (paxInd > 0)
            { //Always make first passenger's name the name in PROFILE
                TravelService.TravelServiceTravelerInfo pk = travelers[0];
                travelers[0] = travelers[paxInd];
                travelers[paxInd] = pk;
            }

            // The traveler array is written back into the row's travel data, and the saved flag is
            // set only on this success path.
            this.travRow.TravelData = tr;
            psngrMemSaved = true;
            return true;
        }

        /// <summary>
        /// The wizard moves to the next stage only when saving succeeds. On a failed save the grid
        /// stays as it is, with the error already shown.
        /// </summary>
        private void CbkPsngrBtnDone_Click(Object obj, EventArgs e)
        {
            if (!SavePsngrInfo()) return;
            GoToNextStage();
        }
        #endregion

        #region PASSENGER INFORMATION RELATED CALLBACKS

        /// <summary>
        /// The sender's parent must be a TravelerInfoCtrl inside tablePsngr so the grid row can be
        /// found. Any failure here is logged and the event is ignored.
        /// </summary>
        private void CbkPsngrTxtBox_LoseFocus(Object obj, EventArgs e)
        {
            try
            {
                Control ctrlTxtBox = obj as Control;
                TravelerInfoCtrl infoCtrl = ctrlTxtBox.Parent as TravelerInfoCtrl;
                int row = tablePsngr.GetCellPosition(infoCtrl).Row;
                FillPsngrMemberships(row);
                return;
            }
            catch (Exception ex)
            {
                Logger.Default.Error("Exception in CbkPsngrTxtBox_LoseFocus: " + ex.Message);
            }
        }

        /// <summary>
        /// Refills each vendor combo box in a grid row. The database traveler is looked up only
        /// when both the first and last name appear in the autocomplete lists, so a typed name that
        /// is not in the database gives empty item lists. Saved memberships can still set the text
        /// in that case.
        /// </summary>
        private void FillPsngrMemberships(int row)
        { //Call when we need to fill out passenger's memberships from DB
            try
            {
                TableLayoutPanel tbl = tablePsngr;
                TravelerInfoCtrl infoCtrl = tbl.GetControlFromPosition(PSNGR_INFO_COL, row) as TravelerInfoCtrl;
                TravelService.TravelServiceTravelerInfo travelerInfo = travRow.Travelers[(int)infoCtrl.Tag];
                TravelDB.TravelerRow traveler = null;

                String fname = infoCtrl.txtBoxFirstName.Text;
                String mname = infoCtrl.txtBoxMiddleName.Text;
                String lname = infoCtrl.txtBoxLastName.Text;
                String ttl = infoCtrl.cmbBoxTitle.Text;
                String sufx = infoCtrl.cmbBoxSuffix.Text;
                if (infoCtrl.txtBoxFirstName.AutoCompleteCustomSource.Contains(fname) &&
                    infoCtrl.txtBoxLastName.AutoCompleteCustomSource.Contains(lname))
                {
                    traveler = TravelEngine.DB.Traveler.FindByName(fname, mname, lname, ttl, sufx);
                }

                int spnEnd = PSNGR_CREDIT_COL;
                for (int spnInd = PSNGR_INFO_COL + 1; spnInd < spnEnd; spnInd++)
                {
                    KryptonComboBox comboBox = tbl.GetControlFromPosition(spnInd, row) as KryptonComboBox;
                    // The loop stops at the first cell that is not a combo box.
                    if (comboBox == null) break;

                    // Row 0 is the header row, and its panel tags hold the link type and vendor
                    // for this column.
                    EldeniaTagItem mi = tbl.GetControlFromPosition(spnInd, 0).Tag as EldeniaTagItem;
                    String linkTypeAndTtl = mi.Text;
                    String linkTypeAndTtl_vendor = mi.Tag1 as String;
                    bool isFirst = false;

                    comboBox.Items.Clear();
                    if (traveler != null)
                    {
                        TravelDB.MembershipsRow[] mems = traveler.GetMemberships(linkTypeAndTtl);
                        TravelDB.MembershipsRow curMem = traveler.GetMemberships(linkTypeAndTtl, linkTypeAndTtl_vendor);

                        // The traveler's membership for this exact vendor is put first in the
                        // list. For example, with Air memberships "AA 111" and "UA 222" under an
                        // AA column, the items become "AA   111" then "UA   222".
                        for (int memInd = 0; memInd < mems.Length; memInd++)
                        {
                            if (mems[memInd] == curMem)
                            {
                                comboBox.Items.Insert(0, mems[memInd].VendorCode + "   " + mems[memInd].MemNumber);
                                isFirst = true;
                            }
                            else
                            {
                                comboBox.Items.Add(mems[memInd].VendorCode + "   " + mems[memInd].MemNumber);
                            }
                        }
                    }

                    TravelService.TravelServiceMembershipInfo memInfo = TravelService.TravelServiceMembershipInfo.Find(
                        travelerInfo.FrequentMembership, linkTypeAndTtl, linkTypeAndTtl_vendor);
                    // The text comes from the first of these that applies: a membership already
                    // saved on the booking ("AA 111"), then the traveler's membership for this
                    // column's vendor, then empty.
                    comboBox.Text = memInfo != null ?
                        memInfo.ProviderCode + " " + memInfo.MembershipId :
                        isFirst ? comboBox.Items[0].ToString() : String.Empty;
                }

                return;
            }
            catch (Exception ex)
            {
                Logger.Default.Error("Exception populating Memberships in ItWizard: " + ex.Message);
            }
        }

        /// <summary>
        /// Opens the credits picker for the traveler named in the clicked row, or for the profile
        /// traveler when that name does not match. The credits offered are filtered to the
        /// booking's distinct airlines.
        /// </summary>
        private void CbkTravelCreditsLinkClicked(Object sender, LinkLabelLinkClickedEventArgs e)
        {
            LinkLabel credSummLink = sender as LinkLabel;
            int row = tablePsngr.GetCellPosition(credSummLink).Row;
            TravelerInfoCtrl infoCtrl = tablePsngr.GetControlFromPosition(PSNGR_INFO_COL, row) as TravelerInfoCtrl;
            TravelDB.TravelerRow traveler = null;

            if (infoCtrl != null)
            {
                traveler = TravelEngine.DB.Traveler.FindByName(
                             infoCtrl.txtBoxFirstName.Text,
                             infoCtrl.txtBoxMiddleName.Text,
                             infoCtrl.txtBoxLastName.Text);
            }

            if (traveler == null) traveler = TravelEngine.DB.Traveler[0];

            List<String> iatas = GetUniqueAirIatas(GetSelAirRows());
            FormTravelCredits fmTravelCredits = new FormTravelCredits();
            fmTravelCredits.TravelCredits = traveler.GetApplicableCredits(iatas);
            fmTravelCredits.PassengerName = traveler.DisplayName;

            // Canceling, or confirming with no credits selected, leaves the preference and the
            // link unchanged. When credits are selected, the notice is shown and the code then
            // goes on to store the selection on the trip's payment preference and to refresh the
            // link text.
            if (fmTravelCredits.ShowDialog(this) == DialogResult.OK)
            {
                if (fmTravelCredits.SelectedTravelCredits.Length > 0)
                {
                    ShowErr("This feature will be available in a subsequent release!");
                }
                else
                {
                    return;
                }

                TravelEventPreference trvlPref = GetTravelPreference(startSegId);
                // A payment option is created on demand, so credits can be stored on a preference
                // that had no payment yet.
                if (trvlPref.Travel_Payment == null) trvlPref.Travel_Payment = new TravelService.PaymentOption();
                trvlPref.Travel_Payment.ApplyCredits = fmTravelCredits.SelectedTravelCredits;
                String travCreditSumm = GetTravelCreditSummary(trvlPref.Travel_Payment.ApplyCredits);
                credSummLink.Text = travCreditSumm == String.Empty ? "Apply Credits" : travCreditSumm;
            }
        }

        /// <summary>
        /// Joins the summary of each credit with newlines. A null or empty array returns an empty
        /// string, which callers show as "Apply Credits".
        /// </summary>
        private String GetTravelCreditSummary(TravelService.TravelCredit[] travCredits)
        {
            String travCreditSumm = String.Empty;
            if (travCredits != null)
            {
                foreach (TravelService.TravelCredit cred in travCredits)
                {
                    travCreditSumm += (travCreditSumm != String.Empty ? "\n" : String.Empty);
                    travCreditSumm += cred.GetSummary();
                }
            }
            return travCreditSumm;
        }
        #endregion
    }
}
