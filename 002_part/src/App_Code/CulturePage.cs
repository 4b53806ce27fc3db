/// <summary>Base of the site's pages: they speak the browser's language where the site has it.</summary>
public class CulturePage : System.Web.UI.Page
{
    protected override void InitializeCulture()
    {
        UICulture = "auto";
        Culture = "auto";
        base.InitializeCulture();
    }
}
