using System.IO;
using Seagull.BarTender.Print;
using Seagull.BarTender.PrintServer.Tasks;
using Seagull.Repository;
using Path = System.IO.Path;

/// <summary>A label format the site offers: its name in the list, its file and its thumbnail image.</summary>
public class WPSDocument
{
    private readonly string m_thumbnailPath;

    public WPSDocument(RepositoryFile file, string formatFolder, string thumbnailPath, string thumbnailUrl)
    {
        RepositoryFile = file;
        // The name is the path below the format folder without the extension, with '/' between folders.
        string relative = file.FullName.Substring(formatFolder.Length).TrimStart(Path.DirectorySeparatorChar);
        DisplayName = Path.ChangeExtension(relative, null).Replace(Path.DirectorySeparatorChar, '/');
        string thumbnail = DisplayName.Replace('/', '_') + ".png";
        m_thumbnailPath = Path.Combine(thumbnailPath, thumbnail);
        ThumbnailUrl = thumbnailUrl + Common.EscapeURIString(thumbnail);
    }

    public string DisplayName { get; private set; }

    public RepositoryFile RepositoryFile { get; private set; }

    public string ThumbnailUrl { get; private set; }

    /// <summary>Makes the thumbnail (at 96 dpi; the list page scales it to width x height) when there is none, or always when forced.</summary>
    public void SaveThumbnail(bool force, int width, int height)
    {
        if (!force && File.Exists(m_thumbnailPath))
            return;
        Directory.CreateDirectory(Path.GetDirectoryName(m_thumbnailPath));
        LabelFormat format = new LabelFormat(RepositoryFile.FullName);
        ExportImageToFileTask task = new ExportImageToFileTask(format, m_thumbnailPath, ImageType.PNG,
            new Resolution(96), ColorDepth.ColorDepth24bit, OverwriteOptions.Overwrite);
        Common.TaskManager.TaskQueue.QueueTaskAndWait(task, Common.TaskTimeout);
    }
}
