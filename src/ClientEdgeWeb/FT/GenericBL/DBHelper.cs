using System;
using System.Data;
using Npgsql;

namespace FT.GenericBL
{
    /// <summary>
    /// Runs queries on the PostgreSQL database
    /// </summary>
    public static class DBHelper
    {
        /// <summary>
        /// This method runs a query whose parameters are named @p0, @p1, ... in the order given
        /// </summary>
        /// <param name="strConString"></param>
        /// <param name="strQuery"></param>
        /// <param name="arrParams"></param>
        /// <returns>the rows read; ResponseStatus false when the query failed</returns>
        public static GenericResponse ExecuteDataset(string strConString, string strQuery, params object[] arrParams)
        {
            GenericResponse oGenericResponse = new GenericResponse();
            try
            {
                using (NpgsqlConnection oConnection = new NpgsqlConnection(strConString))
                using (NpgsqlCommand oCommand = new NpgsqlCommand(strQuery, oConnection))
                {
                    // Names follow position, so arrParams[0] binds @p0 wherever it stands in the
                    // query: GetPastPrFutureBond uses @p1 before @p0.
                    for (int i = 0; i < arrParams.Length; i++)
                    {
                        oCommand.Parameters.AddWithValue("p" + i, arrParams[i]);
                    }
                    DataSet dsResult = new DataSet();
                    // Fill opens the closed connection and closes it when done.
                    new NpgsqlDataAdapter(oCommand).Fill(dsResult);
                    oGenericResponse.ResponseDataset = dsResult;
                    oGenericResponse.ResponseStatus = true;
                }
            }
            catch (Exception ex)
            {
                // Any failure is only logged: the caller gets ResponseStatus false and
                // ResponseDataset null.
                ErrorLog.WriteLog("DBHelper", "ExecuteDataset", GenericConfigManager.EXCEPTION_STACKTRACE_STATUS, ex);
            }
            return oGenericResponse;
        }

        /// <summary>
        /// This method runs a query that answers yes or no
        /// </summary>
        /// <returns>ResponseStatus true when the query answered true</returns>
        public static GenericResponse ExecuteCheck(string strConString, string strQuery, params object[] arrParams)
        {
            GenericResponse oGenericResponse = ExecuteDataset(strConString, strQuery, arrParams);
            // && stops before the null dataset of a failed query. The query must return at least
            // one row, since Rows[0] of an empty table throws outside the catch above.
            oGenericResponse.ResponseStatus = oGenericResponse.ResponseStatus && Convert.ToBoolean(oGenericResponse.ResponseDataset.Tables[0].Rows[0][0]);
            return oGenericResponse;
        }
    }
}
