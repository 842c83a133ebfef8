// STAND-IN for the product's sign-in page, which is not part of this code.
// It signs a session that holds no user in as the UserId and GroupId that the query string names,
// else as web.config's default user (DefaultUserId, DefaultGroupId), with the connection strings of web.config.
// web.config registers it as an HTTP module.
using System;
using System.Configuration;
using System.Web;
using FT.GenericBL;

namespace FT.Stubs
{
    public class SignInModule : IHttpModule
    {
        public void Init(HttpApplication oApplication)
        {
            oApplication.PostAcquireRequestState += SignIn;
        }

        private static void SignIn(object sender, EventArgs e)
        {
            HttpContext oContext = ((HttpApplication)sender).Context;
            if (oContext.Session == null || oContext.Session[SessionManager.LOGGEDIN_USER] != null)
            {
                return;
            }
            oContext.Session[SessionManager.LOGGEDIN_USER] = new LoggedinUser
            {
                UserId = Convert.ToInt32(oContext.Request.QueryString["UserId"] ?? ConfigurationManager.AppSettings["DefaultUserId"]),
                GroupId = Convert.ToInt32(oContext.Request.QueryString["GroupId"] ?? ConfigurationManager.AppSettings["DefaultGroupId"]),
                UserInfo = new UserInfo
                {
                    IPOWEBConString = ConfigurationManager.ConnectionStrings["IPOWEBConString"].ConnectionString,
                    OMConString = ConfigurationManager.ConnectionStrings["OMConString"].ConnectionString,
                    PGWDBConString = ConfigurationManager.ConnectionStrings["PGWDBConString"].ConnectionString
                }
            };
        }

        public void Dispose()
        {
        }
    }
}
