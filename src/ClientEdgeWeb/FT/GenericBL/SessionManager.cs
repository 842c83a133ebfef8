using System.Web;

namespace FT.GenericBL
{
    /// <summary>
    /// The signed-in user held in the session
    /// </summary>
    public static class SessionManager
    {
        /// <summary>
        /// The session key under which the signed-in user is stored and read.
        /// </summary>
        public const string LOGGEDIN_USER = "LoggedinUser";

        public static LoggedinUser GetLoggedinUser
        {
            // Null when the session holds no user. Throws when the request has no session state.
            get { return (LoggedinUser)HttpContext.Current.Session[LOGGEDIN_USER]; }
        }
    }

    /// <summary>
    /// A signed-in user
    /// </summary>
    public class LoggedinUser
    {
        public int UserId { get; set; }
        public int GroupId { get; set; }
        public UserInfo UserInfo { get; set; }
    }

    /// <summary>
    /// The connection strings of a signed-in user
    /// </summary>
    public class UserInfo
    {
        public string IPOWEBConString { get; set; }
        public string OMConString { get; set; }
        public string PGWDBConString { get; set; }
    }
}
