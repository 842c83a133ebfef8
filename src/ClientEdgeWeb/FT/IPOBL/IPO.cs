using System;
using FT.GenericBL;

namespace FT.IPOBL
{
    /// <summary>
    /// Rules of IPO and bond issues
    /// </summary>
    public static class IPO
    {
        /// <summary>
        /// This method checks a search's dates (mm/dd/yyyy, each may be empty)
        /// </summary>
        /// <param name="strFromDate"></param>
        /// <param name="strToDate"></param>
        /// <returns>ResponseStatus true when each given date is a date and From is not after To</returns>
        public static GenericResponse ValidateDate(string strFromDate, string strToDate)
        {
            GenericResponse oGenericResponse = new GenericResponse();
            // These defaults stand for an empty date, so an empty side always passes the From <=
            // To test.
            DateTime dtFromDate = DateTime.MinValue;
            DateTime dtToDate = DateTime.MaxValue;
            // A null string throws. A failed parse stops the && chain before the comparison. For
            // example, "" and "03/15/2026" compares MinValue with 15 March and gives true.
            oGenericResponse.ResponseStatus = (strFromDate.Length == 0 || DateTime.TryParse(strFromDate, out dtFromDate))
                && (strToDate.Length == 0 || DateTime.TryParse(strToDate, out dtToDate))
                && dtFromDate <= dtToDate;
            return oGenericResponse;
        }
    }
}
