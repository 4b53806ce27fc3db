// Namespaces of the suite's shared libraries that the wizard's files name in their usings
// without using a type of them.
namespace Seagull.Framework.Logging { }
namespace Seagull.BtSystem.Client { }
namespace Seagull.BtSystem.WizardLib { }
namespace Seagull.BtSystem.NetClient { }
namespace Seagull.BtSystem.Interfaces { }
namespace Seagull.BtSystem.Common { }
