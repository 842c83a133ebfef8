using System;
using System.Configuration;

namespace FT.GenericBL
{
    /// <summary>
    /// Settings of web.config and what follows from them
    /// </summary>
    public static class GenericConfigManager
    {
        /// <summary>
        /// True when the signed-in user's group is the admin group that web.config names
        /// </summary>
        public static bool IsAdminUser
        {
            // A missing AdminGroupId makes Convert.ToInt32 return 0, so group 0 would then count
            // as admin.
            get { return SessionManager.GetLoggedinUser.GroupId == Convert.ToInt32(ConfigurationManager.AppSettings["AdminGroupId"]); }
        }

        /// <summary>
        /// True when the error log is to hold the stack trace
        /// </summary>
        public static bool EXCEPTION_STACKTRACE_STATUS
        {
            // A missing setting gives false. Text other than true or false, in any case, throws.
            get { return Convert.ToBoolean(ConfigurationManager.AppSettings["EXCEPTION_STACKTRACE_STATUS"]); }
        }
    }
}
