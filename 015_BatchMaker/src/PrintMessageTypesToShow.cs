/*
 * Three print message levels; each later member adds one message type.
 */
using System.Windows.Forms;

namespace BatchMaker
{
	public enum PrintMessageTypesToShow
	{
		Errors,
		ErrorsWarnings,
		ErrorsWarningsInformation
	}
}
