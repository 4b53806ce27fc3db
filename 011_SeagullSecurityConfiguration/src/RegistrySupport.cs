/*
 * Holds registry string constants: a key path under SOFTWARE and a value name.
 */
using Microsoft.Win32;

namespace Seagull.Security.Configuration
{
	/// <summary>
	/// Common registry constants
	/// </summary>
	public class RegistrySupport
	{
      public const string KeySecurityCenter = @"SOFTWARE\Seagull Scientific\Security Center";
      public const string SharedFileDir = "Shared File Directory";
	}
}
