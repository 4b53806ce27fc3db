// Controls of BTFormatSelect.aspx (the fields its markup binds).
public partial class BTFormatSelect
{
    protected System.Web.UI.HtmlControls.HtmlHead Head1;
    protected System.Web.UI.HtmlControls.HtmlForm form1;
    protected System.Web.UI.HtmlControls.HtmlGenericControl divAdmin;
    protected System.Web.UI.WebControls.Label lblVersion;
}
