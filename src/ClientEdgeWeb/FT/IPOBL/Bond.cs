using FT.GenericBL;

namespace FT.IPOBL
{
    /// <summary>
    /// Bond issues
    /// </summary>
    public static class Bond
    {
        /// <summary>
        /// Quoted aliases keep their case, which PostgreSQL would otherwise fold to lower case. The
        /// text ends in WHERE, so each caller appends its own conditions.
        /// </summary>
        private const string BOND_LIST_QUERY = "SELECT bond_code AS \"sBondCode\", bond_name AS \"sBondName\", issue_start AS \"dtIssueStart\", issue_end AS \"dtIssueEnd\", " +
            "status AS \"iStatus\", issue_price AS \"nIssuePrice\", coupon_rate AS \"nCouponRate\", url AS \"sURL\" FROM bonds WHERE ";
        /// <summary>
        /// bond_code breaks ties between bonds opening at the same time, so the order is stable
        /// from one page to the next.
        /// </summary>
        private const string BOND_LIST_ORDER = " ORDER BY issue_start, bond_code";

        /// <summary>
        /// This method lists the bonds whose issue is open now ("C"), has closed ("P") or has not opened yet ("F")
        /// </summary>
        /// <param name="strConString"></param>
        /// <param name="strMode"></param>
        /// <param name="iType">0 lists every bond, 1 only the active ones</param>
        /// <returns></returns>
        public static GenericResponse GetPastPrFutureBond(string strConString, string strMode, int iType)
        {
            // @p0 is strMode and @p1 is iType, bound by position. Any mode but P or F lists the
            // current issues. BETWEEN includes both ends, so an issue ending at this very moment
            // still counts as current.
            return DBHelper.ExecuteDataset(strConString, BOND_LIST_QUERY + "(@p1 = 0 OR status = 1) AND CASE @p0 WHEN 'P' THEN issue_end < localtimestamp " +
                "WHEN 'F' THEN issue_start > localtimestamp ELSE localtimestamp BETWEEN issue_start AND issue_end END" + BOND_LIST_ORDER, strMode, iType);
        }

        /// <summary>
        /// This method searches the bonds by part of the name, part of the code and the opening date
        /// </summary>
        /// <param name="strConString"></param>
        /// <param name="strBondName">upper case, its apostrophes doubled: it goes into the query as a literal</param>
        /// <param name="strBondCode">upper case</param>
        /// <param name="strFromDate">mm/dd/yyyy or empty</param>
        /// <param name="strToDate">mm/dd/yyyy or empty</param>
        /// <returns></returns>
        public static GenericResponse ListBonds(string strConString, string strBondName, string strBondCode, string strFromDate, string strToDate)
        {
            // Only the code and the dates are bound. An empty code matches every bond ('%%'). An
            // empty date becomes NULL, and then -infinity or infinity, which leaves that side
            // open. ::date drops the time, so From = To lists every bond opening at any time on
            // that day.
            return DBHelper.ExecuteDataset(strConString, BOND_LIST_QUERY + "UPPER(bond_name) LIKE '%" + strBondName + "%' AND UPPER(bond_code) LIKE '%' || @p0 || '%' " +
                "AND issue_start::date BETWEEN COALESCE(to_date(NULLIF(@p1, ''), 'MM/DD/YYYY'), '-infinity') AND COALESCE(to_date(NULLIF(@p2, ''), 'MM/DD/YYYY'), 'infinity')" +
                BOND_LIST_ORDER, strBondCode, strFromDate, strToDate);
        }

        /// <summary>
        /// This method tells whether a time ("yyyy-MM-dd HH:mm") has passed
        /// </summary>
        /// <returns>ResponseStatus true once the time has passed</returns>
        public static GenericResponse IsBondExpired(string strConString, string strEndDate)
        {
            // A string that is not a time makes the cast fail, and that gives false, the same as a
            // time that has not passed.
            return DBHelper.ExecuteCheck(strConString, "SELECT CAST(@p0 AS timestamp) < localtimestamp", strEndDate);
        }

        /// <summary>
        /// This method tells whether a time ("yyyy-MM-dd HH:mm") is still ahead
        /// </summary>
        /// <returns>ResponseStatus true while the time is ahead</returns>
        public static GenericResponse IsBondForthComing(string strConString, string strStartDate)
        {
            // A string that is not a time gives false here too, the same as a time already passed.
            return DBHelper.ExecuteCheck(strConString, "SELECT CAST(@p0 AS timestamp) > localtimestamp", strStartDate);
        }

        /// <summary>
        /// This method reads the client types that may apply for a bond, as a comma list
        /// </summary>
        /// <param name="strConString"></param>
        /// <param name="strBondCode"></param>
        /// <returns></returns>
        public static GenericResponse GetClientTypeforBond(string strConString, string strBondCode)
        {
            // An unknown code gives an empty table, not a failure.
            return DBHelper.ExecuteDataset(strConString, "SELECT client_types FROM bonds WHERE bond_code = @p0", strBondCode);
        }
    }
}
