// Stand-in for the namespaces that the scripts import with `using` but of which they call nothing:
// UniRx, Vexe (VFW), Eggs and UnityEngine.Assertions. An empty namespace is not kept in an assembly,
// so src/Game.csproj compiles this file with the scripts.
namespace UniRx { }
namespace Vexe.Runtime.Extensions { }
namespace Vexe.Runtime.Types { }
namespace Vexe.Runtime.Helpers { }
namespace Eggs { }
namespace UnityEngine.Assertions { }
