// Controls of Administration.aspx (the fields its markup binds).
public partial class BTAdmin
{
    protected System.Web.UI.HtmlControls.HtmlHead Head1;
    protected System.Web.UI.WebControls.Label lblVersion;
    protected System.Web.UI.WebControls.Label lblDemoMode;
}
