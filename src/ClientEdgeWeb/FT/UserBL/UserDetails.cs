using FT.GenericBL;

namespace FT.UserBL
{
    /// <summary>
    /// Registration details of a client
    /// </summary>
    public class UserDetails
    {
        private readonly string strConString;

        /// <summary>
        /// The client's type, such as IND or HUF
        /// </summary>
        public string ClientType { get; private set; }

        public UserDetails(string strConString)
        {
            // GetRegisteredClientDetails queries this connection string.
            this.strConString = strConString;
        }

        /// <summary>
        /// This method reads the registered client's details
        /// </summary>
        public void GetRegisteredClientDetails(int iUserId, int iGroupId, string strOMConString, string strPGWDBConString, string strClientCode)
        {
            GenericResponse oGenericResponse = DBHelper.ExecuteDataset(strConString,
                "SELECT client_type FROM users WHERE user_id = @p0 AND group_id = @p1", iUserId, iGroupId);
            // No matching row, or a failed query, leaves ClientType null.
            if (oGenericResponse.ResponseStatus && oGenericResponse.ResponseDataset.Tables[0].Rows.Count > 0)
            {
                // A database NULL gives "", because DBNull.ToString() is empty.
                ClientType = oGenericResponse.ResponseDataset.Tables[0].Rows[0][0].ToString();
            }
        }
    }
}
