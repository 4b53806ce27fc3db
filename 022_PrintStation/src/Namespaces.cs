// Namespaces that the print station's files name in their usings without using a type of them.
namespace Seagull.Log { }
namespace Seagull.Framework.Configuration { }
namespace Seagull.Framework.UI.Library { }
namespace Seagull.Framework.Utility.Time { }
namespace Seagull.BtSystem.Support.Validation { }
namespace Seagull.BtSystem.Support.Helpers { }
namespace PrintStation.Library { }
namespace PrintStation.UI.Pages { }
namespace PrintStation.DocumentLibrary.Commands { }
