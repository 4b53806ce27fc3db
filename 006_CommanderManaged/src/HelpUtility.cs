using System.Windows.Forms;

namespace Commander.Managed {
	/*This Class is used to call html help from .CS Source file in same assembly*/
	public static class HelpUtility {

		/**
		 *  @brief opens a help topic
		 */
		public static void ShowTopic(Control parent, string url) {
			// Does nothing until InitializeHelpPath sets a non-empty path.
			if (!string.IsNullOrEmpty(_helpPath)) {
				// Topics are looked up under "Managed/" inside the help file.
				Help.ShowHelp(parent, _helpPath, "Managed/" + url);
			}
		}

		/**
		 *  @brief initializes the html help path
		 */
		public static void InitializeHelpPath(string helpPath) {
			HelpUtility._helpPath = helpPath;
		}
		private static string _helpPath = string.Empty;

	}
}
