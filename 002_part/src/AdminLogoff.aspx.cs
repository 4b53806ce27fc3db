/*
 * Releases the application-wide admin lock when this page loads, but only if the current session
 * is the one holding it.
 */
using System;
using System.Web;
using System.Web.UI;

public partial class AdminLogoff : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        string locked = "ADMIN_LOCKED";
        object admin = Application[locked];
        
        if (admin == null || admin.ToString() != Session.SessionID)
            return;

        Application[locked] = null;
    }
}
