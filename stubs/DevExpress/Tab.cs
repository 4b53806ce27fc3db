// Stand-in for the DevExpress tab control (DevExpress.XtraTab).
namespace DevExpress.XtraTab
{
    public enum TabHeaderLocation { Top, Bottom, Left, Right }
}
