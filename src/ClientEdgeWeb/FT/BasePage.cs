using System;
using System.Web.UI;

namespace FT
{
    /// <summary>
    /// Base class of the site's pages
    /// </summary>
    public class BasePage : Page
    {
        #region Properties
        /// <summary>
        /// Folder of the site's images
        /// </summary>
        public string IMAGESFolder
        {
            get { return "~/Images/"; }
        }
        #endregion

        #region Methods
        /// <summary>
        /// This method shows an error message (HTML list items) at the foot of the page's form
        /// </summary>
        /// <param name="strMessage"></param>
        /// <param name="oPage"></param>
        /// <param name="oType"></param>
        public void ShowCustomizedErrorMessage(string strMessage, Page oPage, Type oType)
        {
            // The fixed key means only the first message of a request is written for a given
            // oType. false inserts the markup as it is, without a script tag.
            oPage.ClientScript.RegisterStartupScript(oType, "CustomizedErrorMessage", "<ul class=\"ErrorMessage\">" + strMessage + "</ul>", false);
        }
        #endregion
    }
}
