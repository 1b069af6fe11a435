/*
 * Builds an Excel expense report for one or more confirmed trips through Excel COM interop.
 * Generate filters the requested trips, then opens either an earlier report with the same
 * generated name or the template. It clears the per-day cost cells, writes header text and marks
 * trip days in the per-diem grid. It then spreads each air, hotel and car cost across day cells
 * and saves. GetDateCell maps a day of the month to a column on a given row, so every month folds
 * onto the same half-month grid. Excel is then shut down and the finished file is opened.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Globalization;
using System.Windows.Forms;
using System.Drawing;
using System.Runtime.InteropServices;
using Excel = Microsoft.Office.Interop.Excel;

namespace SelvoTix
{
    public class TravelExpenseReporter
    {
        /// <summary>
        /// Sheet rows of the rental, hotel and air cost tables; GetDateCell combines them with a
        /// day column to address one cost cell.
        /// </summary>
        const int ROW_CAR = 10;
        const int ROW_HOTEL = 8;
        const int ROW_AIR = 7;

        public TravelExpenseReporter()
        {
        }

        public void Generate(long travId)
        {
            // Wraps the single id so both overloads share the same filtering, naming and output
            // logic.
            long[] travIds = { travId };
            Generate(travIds);
        }

        public void Generate(long[] travIds)
        {
            List<TravelDB.TravelRow> travelRows = new List<TravelDB.TravelRow>();
            string idsStr = string.Empty;
            // Seeded with opposite extremes so the first confirmed trip replaces both; together
            // they span all included trips and feed the file name and header.
            DateTime minStartTime = DateTime.MaxValue;
            DateTime maxEndTime = DateTime.MinValue;
            bool fileGenerated = false;
            // The template must exist even when an earlier report is reopened, because this check
            // runs before the output name is known.
            string templateXlsFile = TravelEngine.RSI_RESOURCE_PATH + @"\ExpenseReportTemplate.xls";

            if (!File.Exists(templateXlsFile))
            {
                ShowErr("Expense report template not found!", MessageBoxIcon.Error);
                return;
            }

            string outputDir = TravelEngine.RSI_USER_DATA_PATH + @"Expense Reports\";

            if (!Directory.Exists(outputDir))
                Directory.CreateDirectory(outputDir);

            // Get trip rows
            for (int t = 0; t < travIds.Length; t++)
            {
                TravelDB.TravelRow travelRow = TravelEngine.DB.Travel.FindById(travIds[t]);

                if (travelRow != null)
                {
                    // A lone unconfirmed trip aborts with a message, while in a multi-trip request
                    // unconfirmed or missing trips are silently skipped.
                    if (travelRow.State != "STATE_CONFIRMED")
                    {
                        if (travIds.Length == 1)
                        {
                            ShowErr("Cannot generate expense report for unconfirmed trips!", MessageBoxIcon.Error);
                            return;
                        }
                    }
                    else
                    {
                        // Ids are concatenated without a separator, so trips 12 and 7 yield "127"
                        // in the file name.
                        idsStr += travelRow.Id;
                        minStartTime = travelRow.StartTime < minStartTime ? travelRow.StartTime : minStartTime;
                        maxEndTime = travelRow.EndTime > maxEndTime ? travelRow.EndTime : maxEndTime;
                        travelRows.Add(travelRow);
                    }
                }
            }

            // Reached when no requested trip exists or none is confirmed.
            if (travelRows.Count == 0)
            {
                ShowErr("Cannot generate expense report for selected trips!", MessageBoxIcon.Error);
                return;
            }

            // Get .xls file path
            string ofile = "VelmerexExpense" + idsStr + "_" + minStartTime.ToString("yyyyMMdd") + "-" + maxEndTime.ToString("yyyyMMdd") + ".xls";
            string outputXlsFile = outputDir + ofile;
            bool existingFile = File.Exists(outputXlsFile);

            Excel.Application excelApp = null;
            Excel.Workbooks workbooks = null;
            Excel._Workbook outputXlsWb = null;
            Excel.Sheets sheets = null;
            Excel._Worksheet sheetData = null;
            Excel._Worksheet sheetRates = null;
            Excel.Range range;

            string cellName = string.Empty;
            string tripName;
            double cellValue = 0;
            object cellValueObj = null;

            // For each day of January, clear the cost cells
            try
            {
                Cursor.Current = Cursors.WaitCursor;

                excelApp = new Excel.ApplicationClass();

                workbooks = excelApp.Workbooks;
                // Type.Missing fills every optional COM parameter so Excel applies its own
                // defaults.
                outputXlsWb = workbooks.Open(existingFile ? outputXlsFile : templateXlsFile,
                    Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing);

                sheets = outputXlsWb.Worksheets;
                sheetData = (Excel._Worksheet)sheets.get_Item(1);
                sheetRates = (Excel._Worksheet)sheets.get_Item(2);

                // January has 31 days, so this walks day numbers 1 to 31 and, because GetDateCell
                // uses only the day, blanks every cost cell of the three rows. A reopened file
                // therefore gets its costs recomputed rather than added on top of the old values.
                for (DateTime dt = new DateTime(DateTime.Today.Year, 1, 1); dt.Month < 2; dt = dt.AddDays(1))
                {
                    cellName = GetDateCell(dt, ROW_AIR);
                    range = sheetData.get_Range(cellName, Type.Missing);
                    range.Value = "";
                    range = null;

                    cellName = GetDateCell(dt, ROW_HOTEL);
                    range = sheetData.get_Range(cellName, Type.Missing);
                    range.Value = "";
                    range = null;

                    cellName = GetDateCell(dt, ROW_CAR);
                    range = sheetData.get_Range(cellName, Type.Missing);
                    range.Value = "";
                    range = null;
                }

                // Fill in traveler name
                range = sheetData.get_Range("A1", Type.Missing);
                // The template label in A1 is read and the first passenger is appended. The
                // passenger names are joined with newlines, and the first piece is kept.
                tripName = (string)range.get_Value(Type.Missing);
                tripName += "  " + travelRows[0].GetPassengerNames("\n").Split("\n".ToCharArray())[0];
                // A reopened report already holds the header text, so writing it again would
                // append the name a second time.
                if (!existingFile)
                    range.Value = tripName;

                // Fill in month and year
                range = sheetData.get_Range("G3", Type.Missing);
                tripName = (string)range.get_Value(Type.Missing);
                tripName += "  " + minStartTime.ToString("MMM");
                // A span crossing months shows both abbreviations, for example "Mar - Apr".
                if (minStartTime.Month != maxEndTime.Month)
                    tripName += " - " + maxEndTime.ToString("MMM");
                if (!existingFile)
                    range.Value = tripName;

                range = sheetData.get_Range("G4", Type.Missing);
                tripName = (string)range.get_Value(Type.Missing);
                tripName += "  " + minStartTime.ToString("yyyy");
                if (minStartTime.Year != maxEndTime.Year)
                    tripName += " - " + maxEndTime.ToString("yyyy");
                if (!existingFile)
                    range.Value = tripName;

                // For each trip
                foreach (TravelDB.TravelRow travelRow in travelRows)
                {
                    // For each day within trip, fill Guaranteed Per Diem table
                    for (DateTime dt = travelRow.StartTime.Date; dt <= travelRow.EndTime.Date; dt = dt.AddDays(1))
                    {
                        int dtDay = dt.Day;
                        cellName = string.Empty;

                        // Days 1 to 15 fill row 5 from column B, so day 1 is B5 and day 15 is P5.
                        // Days 16 to 30 fill row 6 from B, so day 20 is 'B' + 4 = F6. Day 31 is
                        // placed at Q6.
                        if (dtDay >= 1 && dtDay <= 15)
                        {
                            cellName += (char)((ushort)'B' + (ushort)(dtDay - 1));
                            cellName += '5';
                        }
                        else if (dtDay >= 16 && dtDay <= 30)
                        {
                            cellName += (char)((ushort)'B' + (ushort)(dtDay - 16));
                            cellName += '6';
                        }
                        else if (dtDay == 31)
                            cellName = "Q6";

                        if (cellName != string.Empty)
                        {
                            range = sheetData.get_Range(cellName, Type.Missing);
                            Excel.Interior interior = range.Interior;

                            if (interior != null)
                            {
                                interior.Color = ColorTranslator.ToWin32(Color.Yellow);
                                // The interior wrapper is released at once because a new one is
                                // obtained for every highlighted day.
                                if (Marshal.IsComObject(interior)) Marshal.ReleaseComObject(interior); interior = null;
                            }
                        }
                    }

                    // For each air reservation in trip, fill Air Fare table
                    TravelDB.AirResvRow[] airResvRows = travelRow.GetConfAirRows();

                    foreach (TravelDB.AirResvRow airResvRow in airResvRows)
                    {
                        AirResvData airResvData = airResvRow.AirResvData;

                        if (airResvData.CostInfo != null)
                        {
                            cellValue = 0;

                            cellName = GetDateCell(airResvRow.StartTime.Date, ROW_AIR);
                            range = sheetData.get_Range(cellName, Type.Missing);
                            cellValueObj = range.get_Value(Type.Missing);
                            
                            // An empty cell reads back as null and keeps cellValue at 0. A numeric
                            // cell reads as a double, so several fares on the same day add up.
                            if (cellValueObj is double)
                                cellValue = (double)cellValueObj;

                            cellValue += airResvData.CostInfo.TotalEstimatedCost.Amount;
                            // The value is written as a formula with invariant culture, so the
                            // decimal separator is always a period whatever the user's locale.
                            range.Value = "=" + Math.Round(cellValue, 2).ToString(CultureInfo.InvariantCulture);
                        }
                    }

                    // For each hotel reservation in trip, fill Hotel/Lodging table
                    TravelDB.HotelResvRow[] hotelResvRows = travelRow.GetConfHotelRows();

                    foreach (TravelDB.HotelResvRow hotelResvRow in hotelResvRows)
                    {
                        HotelResvData hotelResvData = hotelResvRow.HotelResvData;

                        if (hotelResvData.CostInfo != null)
                        {
                            DateTime dtCheckIn = hotelResvRow.StartTime.Date;
                            DateTime dtCheckOut = hotelResvRow.EndTime.Date;
                            TimeSpan ts = dtCheckOut - dtCheckIn;
                            // A same-day or reversed stay counts as one night so the division
                            // below never divides by zero.
                            int nights = ts.Days > 0 ? ts.Days : 1;
                            double totalCost = hotelResvData.CostInfo.TotalEstimatedCost.Amount;
                            // For example, a total of 100.00 over 3 nights gives 33.333…. Scaled
                            // by 100 this is 3333.33, and its remainder against 3333 is 0.33, so
                            // lastDayCost is true. The rate is then truncated to 33.33.
                            double oneDayCost = Math.Round(totalCost, 2) / nights;
                            bool lastDayCost = (oneDayCost * 100) % (int)(oneDayCost * 100) > 0;
                            oneDayCost = Math.Truncate(oneDayCost * 100) / 100;

                            // Nights are charged on the days after check-in up to and including
                            // check-out, so 3 nights fill 3 cells. A zero-length stay is charged
                            // on the check-in day.
                            for (DateTime dt = (ts.Days > 0 ? dtCheckIn.AddDays(1) : dtCheckIn); dt <= dtCheckOut; dt = dt.AddDays(1))
                            {
                                cellValue = 0;

                                cellName = GetDateCell(dt, ROW_HOTEL);
                                range = sheetData.get_Range(cellName, Type.Missing);
                                cellValueObj = range.get_Value(Type.Missing);

                                if (cellValueObj is double)
                                    cellValue = (double)cellValueObj;

                                cellValue += oneDayCost;

                                // The last date takes the rounding remainder, in the example 100 −
                                // 99.99 = 0.01. This makes the cells sum to the total.
                                if (lastDayCost && dt == dtCheckOut)
                                    cellValue += totalCost - (oneDayCost * nights);

                                range.Value = "=" + Math.Round(cellValue, 2).ToString(CultureInfo.InvariantCulture);
                            }
                        }
                    }

                    // For each rental car reservation in trip, fill Rental table
                    TravelDB.CarResvRow[] carResvRows = travelRow.GetConfCarRows();

                    foreach (TravelDB.CarResvRow carResvRow in carResvRows)
                    {
                        CarResvData carResvData = carResvRow.CarResvData;

                        if (carResvData.CostInfo != null)
                        {
                            DateTime dtPickUp = carResvRow.StartTime.Date;
                            DateTime dtDropOff = carResvRow.EndTime.Date;
                            TimeSpan ts = dtDropOff - dtPickUp;
                            // Rental days follow the same scheme as hotel nights. At least one day
                            // is always counted, and the truncation leftover is added on the
                            // drop-off date.
                            int days = ts.Days > 0 ? ts.Days : 1;
                            double totalCost = carResvData.CostInfo.TotalEstimatedCost.Amount;
                            double oneDayCost = Math.Round(totalCost, 2) / days;
                            bool lastDayCost = (oneDayCost * 100) % (int)(oneDayCost * 100) > 0;
                            oneDayCost = Math.Truncate(oneDayCost * 100) / 100;

                            // The first charged day is the day after pick-up, or the pick-up day
                            // itself when pick-up and drop-off fall on one date.
                            for (DateTime dt = (ts.Days > 0 ? dtPickUp.AddDays(1) : dtPickUp); dt <= dtDropOff; dt = dt.AddDays(1))
                            {
                                cellValue = 0;

                                cellName = GetDateCell(dt, ROW_CAR);
                                range = sheetData.get_Range(cellName, Type.Missing);
                                cellValueObj = range.get_Value(Type.Missing);

                                if (cellValueObj is double)
                                    cellValue = (double)cellValueObj;

                                cellValue += oneDayCost;

                                if (lastDayCost && dt == dtDropOff)
                                    cellValue += totalCost - (oneDayCost * days);

                                range.Value = "=" + Math.Round(cellValue, 2).ToString(CultureInfo.InvariantCulture);
                            }
                        }
                    }
                }

                // Save .xls file
                try
                {
                    // A reopened workbook saves in place, while a template-based one is written
                    // under the new name. A save failure is logged and shown here without being
                    // rethrown.
                    if (existingFile)
                        outputXlsWb.Save();
                    else
                        outputXlsWb.SaveAs(outputXlsFile,
                            Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Excel.XlSaveAsAccessMode.xlNoChange, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing);
                }
                catch (Exception exc)
                {
                    Logger.Default.Error("Exception in TravelExpenseReporter.Generate: " + exc.Message);
                    ShowErr("Cannot save Velmerex expense report file " + ofile, MessageBoxIcon.Error);
                }

                fileGenerated = true;
                Cursor.Current = Cursors.Default;
            }
            catch (Exception exc)
            {
                Logger.Default.Error("Exception in TravelExpenseReporter.Generate (2): " + exc.Message);
                ShowErr(exc.Message, MessageBoxIcon.Error);
            }
            finally
            {
                // This runs on success and failure alike. Excel is asked to quit and each COM
                // wrapper obtained above is released so the Excel process is not held open.
                if (excelApp != null)
                    excelApp.Quit();

                if (excelApp != null && Marshal.IsComObject(excelApp))
                    Marshal.ReleaseComObject(excelApp);
                if (sheetData != null && Marshal.IsComObject(sheetData))
                    Marshal.ReleaseComObject(sheetData);
                if (sheetRates != null && Marshal.IsComObject(sheetRates))
                    Marshal.ReleaseComObject(sheetRates);
                if (sheets != null && Marshal.IsComObject(sheets))
                    Marshal.ReleaseComObject(sheets);
                if (outputXlsWb != null && Marshal.IsComObject(outputXlsWb))
                    Marshal.ReleaseComObject(outputXlsWb);
                if (workbooks != null && Marshal.IsComObject(workbooks))
                    Marshal.ReleaseComObject(workbooks);
                if (excelApp != null && Marshal.IsComObject(excelApp))
                    Marshal.ReleaseComObject(excelApp);
            }

            // The saved report is opened via Helper.OpenUrl only when the main block ran to
            // completion.
            if (fileGenerated)
                Helper.OpenUrl(outputXlsFile);
        }

        /// <summary>
        /// Maps a day of the month to a cell on the given row. Days 1 to 15 give columns B to P,
        /// days 16 to 30 give B to O, and day 31 gives Q. For example, the 17th on row 8 gives
        /// "C8".
        /// </summary>
        private string GetDateCell(DateTime dt, int row)
        {
            string cell = string.Empty;
            int day = dt.Day;
            
            if (day >= 31)
                cell = "Q" + row;
            else if (day >= 16)
            {
                day -= 16;
                cell = char.ConvertFromUtf32(66 + day) + row;
            }
            else
            {
                day -= 1;
                cell = char.ConvertFromUtf32(66 + day) + row;
            }
            
            return cell;
        }

        private void ShowErr(string msg, MessageBoxIcon icon)
        {
            // The product name is used as the dialog caption.
            MessageBox.Show(msg, TravelEngine.RSI_PRODUCT_NAME, MessageBoxButtons.OK, icon);
        }
    }
}
