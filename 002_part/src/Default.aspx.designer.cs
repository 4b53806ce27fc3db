// Controls of Default.aspx (the fields its markup binds).
public partial class _Default
{
    protected System.Web.UI.HtmlControls.HtmlHead Head1;
    protected System.Web.UI.HtmlControls.HtmlForm form1;
    protected System.Web.UI.HtmlControls.HtmlGenericControl divAdmin;
    protected System.Web.UI.WebControls.Label lblVersion;
    protected DataEntryPanel dataEntryPanel;
}
