// Controls of PrintPreviewPopup.aspx (the fields its markup binds).
public partial class PrintPreviewPopup
{
    protected System.Web.UI.HtmlControls.HtmlHead Head1;
    protected System.Web.UI.WebControls.Image imagePreview;
    protected System.Web.UI.WebControls.TextBox txtPageNumber;
    protected System.Web.UI.WebControls.Button btnFirstPage;
    protected System.Web.UI.WebControls.Button btnPreviousPage;
    protected System.Web.UI.WebControls.Button btnNextPage;
    protected System.Web.UI.WebControls.Button btnLastPage;
    protected System.Web.UI.WebControls.Label printPreviewHeaderText;
    protected System.Web.UI.WebControls.Label lblTotalPages;
}
