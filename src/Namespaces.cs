// Namespaces of the maker's framework and common code that the game's files import and use
// nothing from; declared empty so the imports resolve. The last two belong to the game server's
// protocol (stubs/GameServer): an empty namespace is not seen from another assembly, so they
// are declared here.
namespace EZCollection { }
namespace ShooterGameCommon { }
namespace ShooterGameCommon.Ext { }
namespace ShooterGameCommon.Debugging { }
namespace Jalrinor.Timer { }
namespace Jalrinor.Grids { }
namespace Jalrinor.Net.Act { }
namespace Jalrinor.Maths { }
namespace Jalrinor.Plugins.Hosts { }
namespace Jalrinor.Events { }
namespace Jalrinor.Exts { }
namespace Jalrinor.Signals { }
namespace Jalrinor.Plugins.Unity3d { }
namespace Jalrinor.Net.Unity { }
namespace Jalrinor.Net.Opt { }
namespace Jalrinor.Gen { }
namespace Jalrinor.Convert.C { }
namespace Jalrinor.Json { }
namespace Jalrinor.Json.Conv { }
namespace Jalrinor.Dao { }
namespace Jalrinor.Dbs { }
namespace Jalrinor.Excel { }
namespace Jalrinor.Logging { }
namespace Jalrinor.ExSys { }
namespace Jalrinor.Debugs { }
namespace com.veltevia.gameserver.api { }
namespace Google.ProtocolBuffers { }
