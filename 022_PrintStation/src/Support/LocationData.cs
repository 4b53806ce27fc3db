using Seagull.Repository;
using PrintStation.DocumentLibrary;

namespace PrintStation.Support
{
    /// <summary>
    /// This is the information blob that the Label Browser stores with each last used, recent, and pinned item.
    /// Basically, enough information to get the item reconstructed later. It also contains a pointer to the file
    /// info.
    /// </summary>
    public class LocationData
    {
        /// <param name="path">Should not include the site name. Should be complete with file name.</param>
        public LocationData(ISite site, string path, RepositoryFolder folder)
        {
            Site = site;
            // The string is wrapped in a Path. The site is kept separately in Site, so the path
            // must not start with the site name.
            Path = new Path(path);
            Folder = folder;
        }

        /// <param name="path">Should not include the site name. Should be complete with file name.</param>
        public LocationData(ISite site, Path path, RepositoryFolder folder)
        {
            Site = site;
            Path = path;
            Folder = folder;
        }

        public ISite Site
        {
            get; set;
        }

        public Path Path
        {
            get; set;
        }

        public RepositoryFolder Folder
        {
            get; set;
        }
    }
}
