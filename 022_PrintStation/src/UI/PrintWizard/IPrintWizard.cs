namespace PrintStation.UI.PrintWizard
{
    /// <summary>The wizard host a page hands its navigation to.</summary>
    public interface IPrintWizard
    {
        void NextPage();
        void PreviousPage();
        void Finish();
        void Cancel();
        void Preview();
    }
}
