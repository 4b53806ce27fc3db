namespace Seagull.DataViewer.DataAccess
{
    /// <summary>A print job as the details panes hand it between threads (014 names it only).</summary>
    public class PrintJob
    {
    }

    /// <summary>A print job's summary as the details panes hand it between threads (014 names it only).</summary>
    public class PrintJobSummary
    {
    }
}
