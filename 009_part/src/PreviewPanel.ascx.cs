using System;
using System.IO;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using Seagull.BarTender.Print;
using Seagull.BarTender.PrintServer.Tasks;

/// <summary>The wizard's picture of the current format, made anew after each change and print.</summary>
public class PreviewPanel : PanelControl
{
    protected HtmlGenericControl divPanel;
    protected Image imgPreview;

    /// <summary>The file the next preview image is written to (Common.getPreviewName).</summary>
    public string PreviewFilename { get; set; }

    public override bool DeterminePanelVisibility()
    {
        MainVisibleDiv = divPanel;
        return CurrentFormatDoc.Get() != null;
    }

    /// <summary>Writes the current format's image into PreviewFilename, shows it and drops the session's older ones.</summary>
    public void SetPreviewImages()
    {
        LabelFormat format = CurrentFormatDoc.Get();
        if (format == null || string.IsNullOrEmpty(PreviewFilename))
            return;
        Config config = (Config)Application["Config"];
        ExportImageToFileTask task = new ExportImageToFileTask(format, PreviewFilename, ImageType.PNG,
            new Resolution(config.MaxPreviewResolution), ColorDepth.ColorDepth24bit, OverwriteOptions.Overwrite);
        task.CloseFormatAfterCompletion = !config.DocumentCachingEnabled;
        Common.TaskManager.TaskQueue.QueueTaskAndWait(task, Common.TaskTimeout);
        foreach (string old in Directory.GetFiles(Path.GetDirectoryName(PreviewFilename), "preview_" + Session.SessionID + "_*.png"))
        {
            if (old != PreviewFilename)
                File.Delete(old);
        }
        imgPreview.ImageUrl = config.TempFolder + Path.GetFileName(PreviewFilename);
    }

    /// <summary>After a print (which may count a serial number on) the preview is made anew.</summary>
    public void SetPreviewImagesListener(object sender, EventArgs e)
    {
        SetPreviewImages();
    }
}
