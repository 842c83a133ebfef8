using System;
using System.Configuration;
using System.IO;
using System.Web.Hosting;

namespace FT.GenericBL
{
    /// <summary>
    /// Appends errors to the log file that web.config names
    /// </summary>
    public static class ErrorLog
    {
        /// <summary>
        /// One lock for all requests, so two writes never interleave within the file.
        /// </summary>
        private static readonly object oLock = new object();

        /// <summary>
        /// This method writes an exception to the error log
        /// </summary>
        /// <param name="strPage"></param>
        /// <param name="strMethod"></param>
        /// <param name="bStackTraceStatus"></param>
        /// <param name="ex"></param>
        public static void WriteLog(string strPage, string strMethod, bool bStackTraceStatus, Exception ex)
        {
            // The server's local time. The stack trace is added only when the setting asks for it.
            string strLine = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " " + strPage + " " + strMethod + ": " + ex.Message + Environment.NewLine;
            if (bStackTraceStatus)
            {
                strLine += ex.StackTrace + Environment.NewLine;
            }
            lock (oLock)
            {
                // MapPath turns the setting's virtual path into a file path. AppendAllText creates
                // the file when it is missing.
                File.AppendAllText(HostingEnvironment.MapPath(ConfigurationManager.AppSettings["ErrorLogFile"]), strLine);
            }
        }
    }
}
