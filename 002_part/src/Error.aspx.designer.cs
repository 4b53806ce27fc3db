// Controls of Error.aspx (the fields its markup binds).
public partial class Error
{
    protected System.Web.UI.HtmlControls.HtmlHead Head1;
    protected System.Web.UI.HtmlControls.HtmlForm form1;
    protected System.Web.UI.HtmlControls.HtmlGenericControl divAdmin;
    protected System.Web.UI.WebControls.Label lblErrorText;
    protected System.Web.UI.WebControls.Label lblVersion;
    protected System.Web.UI.WebControls.Label lblDemoMode;
    protected System.Web.UI.WebControls.HyperLink hlReturn;
}
