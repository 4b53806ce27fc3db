using System;
using System.Collections.Generic;
using System.Security.Principal;
using System.Xml.Serialization;
using PrintStation.Controls.ListEditor.Data;

namespace PrintStation.Support
{
    /// <summary>The libraries the print station shows, stored as the PublicLibraries setting.</summary>
    [XmlRoot("PublicLibraries")]
    public class PrintSites : List<PrintSiteData>
    {
    }

    /// <summary>One library: its name, root folder and who may see it.</summary>
    public class PrintSiteData : IPanelData
    {
        public PrintSiteData()
        {
            SiteId = Guid.NewGuid();
            IsPublicRootFolder = true;
            ValidVisibleUsers = new List<UserAccountInfo>();
        }

        public string NameToDisplay { get; set; }

        /// <summary>The library's root folder.</summary>
        public string Location { get; set; }

        public Guid SiteId { get; set; }

        public bool ShowNavigationTree { get; set; }

        /// <summary>True: every user sees the library; false: only ValidVisibleUsers.</summary>
        public bool IsPublicRootFolder { get; set; }

        public List<UserAccountInfo> ValidVisibleUsers { get; set; }

        [XmlIgnore]
        public bool HasChanged { get; set; }

        /// <summary>Whether the user sees the library: it is public, or the user or one of the user's groups is listed.</summary>
        public bool IsVisibleTo(WindowsIdentity user)
        {
            if (IsPublicRootFolder)
            {
                return true;
            }
            foreach (UserAccountInfo account in ValidVisibleUsers)
            {
                if (account.SID == user.User.Value || (user.Groups != null && user.Groups.Contains(new SecurityIdentifier(account.SID))))
                {
                    return true;
                }
            }
            return false;
        }
    }
}
