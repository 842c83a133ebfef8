using System;
using System.Configuration;
using FT.GenericBL;

namespace FT.UserBL
{
    /// <summary>
    /// A user of the site
    /// </summary>
    public class User
    {
        /// <summary>
        /// The products the user may use
        /// </summary>
        public int ProductsAllowed { get; private set; }

        /// <summary>
        /// Reads the user from the database
        /// </summary>
        /// <param name="iUserId"></param>
        /// <param name="iGroupId"></param>
        public User(int iUserId, int iGroupId)
        {
            // Reads web.config's IPOWEBConString, not the one held for the signed-in user.
            GenericResponse oGenericResponse = DBHelper.ExecuteDataset(ConfigurationManager.ConnectionStrings["IPOWEBConString"].ConnectionString,
                "SELECT products_allowed FROM users WHERE user_id = @p0 AND group_id = @p1", iUserId, iGroupId);
            // No matching row, or a failed query, leaves ProductsAllowed at 0.
            if (oGenericResponse.ResponseStatus && oGenericResponse.ResponseDataset.Tables[0].Rows.Count > 0)
            {
                ProductsAllowed = Convert.ToInt32(oGenericResponse.ResponseDataset.Tables[0].Rows[0][0]);
            }
        }
    }
}
