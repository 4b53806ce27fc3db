using System;
using System.Windows.Controls;
using System.Windows.Data;
using Seagull.BtSystem.Support.Helpers;
using Seagull.BtSystem.Support;
using Seagull.Repository;
using PrintStation.Library.Helpers;

namespace PrintStation.ValidationRules
{
    /// <summary>
    /// Validates whether a folder exists
    /// </summary>
    public class FolderExistsRule : ValidationRule
    {
        /// <summary>
        /// True marks the value invalid when the folder is missing. False marks it invalid when the
        /// folder exists.
        /// </summary>
        public bool ShouldExist { get; set; }

        public override ValidationResult Validate(object value, System.Globalization.CultureInfo cultureInfo)
        {
            string path = value as string;
            if (String.IsNullOrEmpty(path))
            {
                // This should only happen if validation is turned on in
                // the Binding (i.e. ValidatesOnTargetUpdated="True") and the
                // path is null or empty.  Likewise, then why make it "validate"
                // if the path is empty?  Just return invalid.
                return new ValidationResult(false, Properties.Resources.Message_MustSpecifyFolder);
            }

            bool folderExists = false;

            // If the path is a "lib://..." path and we're not on the lib, return false
            bool isLibraryLocation = path.StartsWith("lib://");
            if (isLibraryLocation && !BtEditionHelper.IsBtEdition(BtEdition.Librarian, true))
                return new ValidationResult(false, Properties.Resources.Control_LibrarianEditionRequirement);

            try
            {
                // Any exception from the lookup counts as the folder not existing.
                folderExists = RepositoryFactory.CreateInstance(path) != null;
            }
            catch
            {
                // unsupported or invalid protocol
            }

            // Create information about the reason we are invalid
            if (folderExists == !ShouldExist)
            {
                // Longer paths keep their first 19 characters plus "...". A 30-character path
                // shows as 22 characters.
                if (path.Length > 20)
                    path = path.Substring(0, 19) + "..."; // truncate

                string errStr = string.Format(Properties.Resources.Message_InvalidFolder, path);
                return new ValidationResult(false, errStr);
            }

            return new ValidationResult(true, null);
        }
    }
}
