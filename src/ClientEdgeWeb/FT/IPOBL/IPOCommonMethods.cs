namespace FT.IPOBL
{
    /// <summary>
    /// Helpers shared by the IPO and bond pages
    /// </summary>
    public static class IPOCommonMethods
    {
        /// <summary>
        /// This method turns dd/mm/yyyy or dd-mm-yyyy into mm/dd/yyyy; anything else is returned as it is
        /// </summary>
        /// <param name="strDate"></param>
        /// <returns></returns>
        public static string ConvertToNormalDate(string strDate)
        {
            // Either separator splits, even when mixed: "15/03-2026" gives "03/15/2026". "" splits
            // into one part and so comes back empty.
            string[] arrDateParts = strDate.Split('/', '-');
            if (arrDateParts.Length != 3)
            {
                return strDate;
            }
            return arrDateParts[1] + "/" + arrDateParts[0] + "/" + arrDateParts[2];
        }

        /// <summary>
        /// This method doubles each apostrophe, as in an SQL string literal
        /// </summary>
        /// <param name="strValue"></param>
        /// <returns></returns>
        public static string ReplaceApostrophe(string strValue)
        {
            // Null throws. "o'neil" becomes "o''neil".
            return strValue.Replace("'", "''");
        }
    }
}
