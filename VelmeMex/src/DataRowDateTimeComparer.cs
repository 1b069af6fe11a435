using System;
using System.Collections.Generic;
using System.Collections;
using System.Data;
using SelvoTix;

namespace VelmeMex
{
    public class DataRowDateTimeComparer : IComparer
    {
        private string colName;

        public DataRowDateTimeComparer(string colName)
        {
            this.colName = colName;
        }

        public int Compare(object x, object y)
        {
            try
            {
                DateTime tx = (DateTime)((DataRow)x)[colName];
                DateTime ty = (DateTime)((DataRow)y)[colName];
                return tx.CompareTo(ty);
            }
            catch (Exception e)
            {
                Logger.Default.Error("Exception in Compare: " + e.Message);
                return 0;
            }
        }
    }
}
